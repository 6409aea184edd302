/*
 * Opens the in-game sub-panels through a ScreenManager in response to game controller events. A
 * turn ending opens the turn stats panel, a turn change opens the next-turn panel, and a round
 * ending opens the round end panel. On disable, all seven sub-panel objects are deactivated, so
 * none stays open when the panel is next shown.
 */
using UnityEngine;
using SolraRix;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour {

    public Animator m_FormationEquipesPanel;
    public Animator m_RoundStartPanel;
    public Animator m_TurnPanel;
    public Animator m_TurnStatsPanel;
    public Animator m_TurnNextPanel;
    public Animator m_RoundEndPanel;
    public Animator m_BiographyPanel;
    private ScreenManager m_ScreenManager;

    void Awake()
    {
        // A ScreenManager must be on this same GameObject, because the three event handlers below
        // use it.
        m_ScreenManager = GetComponent<ScreenManager>();

        // Bind events
        GameController.Instance.OnRoundEndedDelegate += OnRoundEnded;
        GameController.Instance.OnTurnChangedDelegate += OnTurnChanged;
        GameController.Instance.OnTurnEndedDelegate += OnTurnEnded;
    }

    void OnDisable()
    {
        // Be sure that everything is clean at exit
        m_FormationEquipesPanel.gameObject.SetActive(false);
        m_RoundStartPanel.gameObject.SetActive(false);
        m_TurnPanel.gameObject.SetActive(false);
        m_TurnStatsPanel.gameObject.SetActive(false);
        m_TurnNextPanel.gameObject.SetActive(false);
        m_RoundEndPanel.gameObject.SetActive(false);
        m_BiographyPanel.gameObject.SetActive(false);
    }

    void OnTurnEnded()
    {
        m_ScreenManager.OpenPanel(m_TurnStatsPanel);
    }

    void OnTurnChanged()
    {
        m_ScreenManager.OpenPanel(m_TurnNextPanel);
    }

    public void OnRoundEnded()
    {
        m_ScreenManager.OpenPanel(m_RoundEndPanel);
    }
}
