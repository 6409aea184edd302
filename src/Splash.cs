/*
 * Holds the splash screen until the purchaser reports initialisation or m_SplashTimeOut seconds
 * pass, whichever comes first. It then waits for locate settings to be loaded before opening the
 * main menu through the parent ScreenManager.
 */
using UnityEngine;
using UnityEngine.U2D;
using SolraRix;

public class Splash: MonoBehaviour
{
	public Animator m_MainMenuAnim;

	ScreenManager m_ScreenManager;

	public float m_SplashTimeOut = 5f;
	bool m_splashEndReached;

	void Awake()
	{
		m_ScreenManager = GetComponentInParent<ScreenManager>();
	}

	void OnEnable()
	{
		S_Purchaser.Instance.m_onInitializedDelegate += OnPurchaserInitialized;
		Invoke("OnSplashTimeOut", m_SplashTimeOut);
	}

	void OnDisable()
	{
		CancelInvoke();
		if(S_Purchaser.Instance)
			S_Purchaser.Instance.m_onInitializedDelegate -= OnPurchaserInitialized;
	}

	void OnPurchaserInitialized(bool p_Success, string p_message)
	{
		// Initialisation ends the wait whether it succeeded or not, and cancels the pending
		// timeout.
		CancelInvoke();
		m_splashEndReached = true;
	}

	void OnSplashTimeOut()
	{
		m_splashEndReached = true;
	}

	void Update()
	{
		// Both the end flag and loaded locate settings are needed; the purchaser callback is
		// unsubscribed before the menu opens.
		if(m_splashEndReached && S_Locate.Instance.LocateSettingsLoaded)
		{
			if(S_Purchaser.Instance)
				S_Purchaser.Instance.m_onInitializedDelegate -= OnPurchaserInitialized;
			SplashEnd();
		}
	}

	void SplashEnd()
	{

		if(m_ScreenManager != null)
		{
			m_ScreenManager.OpenPanel(m_MainMenuAnim);
		}
		else if(Debug.isDebugBuild)
		{
			Trace.LogError("ScreenManager not found !");
		}
	}

}
