/*
 * Each frame, makes its Toggle clickable only while it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleRules : MonoBehaviour {

	public int m_rulesManche;

	Toggle m_toggle;

	void Awake()
	{
		m_toggle = GetComponent<Toggle>();
	}

	void Update()
	{
		m_toggle.interactable = !m_toggle.isOn;
	}

}
