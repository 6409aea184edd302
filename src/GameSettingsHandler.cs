using UnityEngine;
using SolraRix;
using DG.Tweening;

/// <summary>
/// Toggles the in-game settings overlay, and closes the current screen when the party is quit.
/// </summary>
public class GameSettingsHandler : MonoBehaviour {

	// The Animator
	private Animator m_Animator;
	private int m_ShowSettingsHash;
	private int m_HideSettingsHash;

	private bool m_SettingsShowed;

    private ScreenManager m_ScreenManager;

    private void Awake()
    {
        // Take the Animator
        m_Animator = GetComponent<Animator>();

        // Get The Screen Manager
        m_ScreenManager = transform.parent.GetComponent<ScreenManager>();

        m_ShowSettingsHash = Animator.StringToHash("ShowSettings");
        m_HideSettingsHash = Animator.StringToHash("HideSettings");
    }

	private void OnEnable() 
	{
		// Assumes the overlay is hidden on enable, so the first show event always plays
		// ShowSettings.
		m_SettingsShowed = false;


		// Bind The Player Settings Show and Hide event
		GameController.Instance.OnShowGameSettingsDelegate += OnShowGameSettings;
		GameController.Instance.OnHideGameSettingsDelegate += OnHideGameSettings;
		GameController.Instance.OnQuitCurrentPartyDelegate += OnQuitCurrentParty;
	}

	private void OnDisable()
	{
		// Unbind the events
		GameController.Instance.OnShowGameSettingsDelegate -= OnShowGameSettings;
		GameController.Instance.OnHideGameSettingsDelegate -= OnHideGameSettings;
		GameController.Instance.OnQuitCurrentPartyDelegate -= OnQuitCurrentParty;
	}

	private void OnShowGameSettings()
	{	// First click on settings button
		// The same show event acts as a toggle: a second press hides the overlay.
		if (!m_SettingsShowed)
		{
			m_Animator.SetTrigger(m_ShowSettingsHash);
			m_SettingsShowed = true;
		}
		else // Second click if the settings where already showed
		{
			OnHideGameSettings();
		}
	}

	private void OnHideGameSettings()
	{
		m_Animator.SetTrigger(m_HideSettingsHash);
		m_SettingsShowed = false;
	}

    private void OnQuitCurrentParty()
    {
        m_ScreenManager.CloseCurrent();
    }
}
