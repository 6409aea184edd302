/*
 * Drives a tabbed rules page where the selected toggle decides which animated panel ScreenManager
 * opens. Toggles and panels are matched by index between m_Toggles and m_PanelRulesAnimator.
 * m_activeToggle remembers the tab on show, so selecting it again does nothing. A country change
 * closes the current panel and reopens the selected one half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolraRix;

public class Rules : MonoBehaviour {

	public ScreenManager m_screenManager;

	[Tooltip("Le premier de la liste est le toggle activé par défaut à l'ouverture de la page")]
	public Toggle[] m_Toggles;
	[Tooltip("Liste des panels (doit avoir le même ordre que les toggle!)")]
	public Animator[] m_PanelRulesAnimator;

	ToggleGroup m_toggleGroup;
	Toggle m_activeToggle;

	void Awake ()
	{
		m_toggleGroup = GetComponent<ToggleGroup>();
	}

	void OnEnable()
	{
		InitToggleAndPanel();
		// Subscribed on enable and removed on disable, so only a visible rules page reacts to
		// country changes.
		S_Locate.Instance.OnCountryChangedDelegate += HandleOnCountryChanged;
	}

	void OnDisable()
	{
		if (S_Locate.Instance)
		{
			S_Locate.Instance.OnCountryChangedDelegate -= HandleOnCountryChanged;
		}
	}

	void HandleOnCountryChanged(ISO3166Country p_country)
	{
		StartCoroutine(ReloadPanel());
	}

	IEnumerator ReloadPanel()
	{
		m_screenManager.CloseCurrent();// close before refreshing datas

		// The selected toggle is read before the wait, and that same tab's panel is reopened after
		// it.
		Toggle toggle = GetActiveToggle(m_toggleGroup);

		yield return new WaitForSeconds(0.5f);

		for(int i=0; i<m_Toggles.Length; ++i)
		{
			if(m_Toggles[i] == toggle)
			{
				m_screenManager.OpenPanel(m_PanelRulesAnimator[i]);
				m_activeToggle = m_Toggles[i];
			}
		}
	}
	
	public void InitToggleAndPanel()
	{
		// toggles
		for(int i=0; i<m_Toggles.Length; ++i)
		{
			m_Toggles[i].isOn = (i == 0);
		}
		// Resets the cache to the first tab; no panel is opened here.
		m_activeToggle = m_Toggles[0];
	}

	public void ShowRules(Toggle p_ToggleToActivate)
	{
		if(m_activeToggle == p_ToggleToActivate) return;
		
		for(int i=0; i<m_Toggles.Length; ++i)
		{
			if(m_Toggles[i] == p_ToggleToActivate)
			{
				m_screenManager.OpenPanel(m_PanelRulesAnimator[i]);
				m_activeToggle = m_Toggles[i];
			}
		}
	}

	public void ToggleSwitch()
	{
		Toggle toggle = GetActiveToggle(m_toggleGroup);

		if(!toggle) return;

		ShowRules(toggle);
	}

	Toggle GetActiveToggle(ToggleGroup p_toggleGroup)
	{
		// Returns the first toggle ActiveToggles yields, or null when none is on.
		foreach (Toggle t in p_toggleGroup.ActiveToggles())
		{
			return t;
		}
		return null;
	}

}
