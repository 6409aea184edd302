using UnityEngine;
using System;
using UnityEngine.UI;
using SolraRix;
using TimesUp;

/// <summary>
/// Cycles through the configured country/language flags and pushes the chosen pair to S_Locate.
/// </summary>
public class CountryChoicePanel : MonoBehaviour
{
	// Les drapeaux des différents pays utilisables
	public UnityEngine.UI.Image m_FlagImage;	

    [Serializable]
    public class CountryFlag
    {
        public string CountryCode;
        public string LanguageCode;
        public Sprite Flag;
    }

	public CountryFlag[] m_CountryFlagArray;
	// L'index du drapeau actuel
	private int m_currentIndex;

	private void OnEnable()
	{
        // Retrieve current index from game CountryCode / Language
        m_currentIndex = Mathf.Max(0, FindIndexForCountryAndLanguage(S_Locate.Instance.CurrentCountry.Alpha2, S_Locate.Instance.CurrentLanguage.Alpha2));
        UpdateUI();

        // Register an event to monitor country changed
        S_Locate.Instance.OnCountryChangedDelegate += HandleOnCountryChanged;
	}

    private void OnDisable()
    {
        // Unregister the event that monitor country changed
        if (S_Locate.Instance)
        {
            S_Locate.Instance.OnCountryChangedDelegate -= HandleOnCountryChanged;
        }
    }

	/// <summary>
	/// Appuie sur le bouton suivant
	/// </summary>
	public void OnNext()
	{
		GameController.Instance.ClickUp();
		// Wraps forward. With 4 flags, index 3 goes to 0.
		m_currentIndex = ++m_currentIndex % m_CountryFlagArray.Length;
        // The flag image is updated from HandleOnCountryChanged, not here.
        UpdateLocalization();
	}

	/// <summary>
	/// Appuie sur le bouton précédent
	/// </summary>
	public void OnPrevious()
	{
		GameController.Instance.ClickUp();
		// Adding Length keeps the value non-negative before the modulo. With 4 flags, index 0 goes
		// to (−1+4)%4 = 3.
		m_currentIndex = (--m_currentIndex + m_CountryFlagArray.Length) % m_CountryFlagArray.Length;
        UpdateLocalization();
	}

    void UpdateLocalization()
    {
        S_Locate.Instance.SetCurrentCountryAndLanguage(m_CountryFlagArray[m_currentIndex].CountryCode, m_CountryFlagArray[m_currentIndex].LanguageCode);
    }

    void HandleOnCountryChanged(ISO3166Country p_country)
    {
        int t_index = FindIndexForCountryAndLanguage(p_country.Alpha2, S_Locate.Instance.CurrentLanguage.Alpha2);
        // If the new pair is not in the array, the previous flag stays shown.
        if(t_index >= 0)
        {
            m_currentIndex = t_index;
            UpdateUI();
        }
    }

    int FindIndexForCountryAndLanguage(string p_countryCode, string p_languageCode)
    {
        for(int i = 0; i < m_CountryFlagArray.Length; ++i)
        {
            if(String.Equals(m_CountryFlagArray[i].CountryCode, p_countryCode) && String.Equals(m_CountryFlagArray[i].LanguageCode, p_languageCode))
            {
                return i;
            }
        }
        return -1;
    }

	/// <summary>
	/// Met à jour le drapeau du pays que l'on a sélectionné
	/// </summary>
	private void UpdateUI()
	{
		m_FlagImage.sprite = m_CountryFlagArray[m_currentIndex].Flag;
	}
}
