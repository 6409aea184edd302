using UnityEngine;
using System;
using UnityEngine.UI;
using SolraRix;
using TimesUp;

/// <summary>
/// Maps a two-letter country code to a playable edition code, and decides which language goes with
/// an edition. All comparisons are exact and case-sensitive, so "fr" or a null code never matches a
/// country branch.
/// </summary>
public static class GameVersionSelector
{
    /// <summary>
    /// Gets the supported version for a country.
    /// </summary>
    /// <returns>The country code of the supported version.</returns>
    public static string GetSupportedVersion(string p_CountryAlpha2)
    {
        //If user country is in the list, then display the corresponding version --> stay the current country.
        
		if(string.Equals(p_CountryAlpha2, "FR"))
		{
			// Return FR version
			return p_CountryAlpha2;
		}

		if(string.Equals(p_CountryAlpha2, "GR"))
		{
			// Return GR version
			return p_CountryAlpha2;
		}
        
		if(string.Equals(p_CountryAlpha2, "GB"))
		{
			// Return GB version
			return p_CountryAlpha2;
		}

        if (string.Equals(p_CountryAlpha2, "PL"))
		{
			// Return PL version
			return p_CountryAlpha2;
		}
        
		if(string.Equals(p_CountryAlpha2, "NL"))
		{
			// Return NL version
			return p_CountryAlpha2;
		}

		if(string.Equals(p_CountryAlpha2, "ES"))
		{
			// Return ES version
			return p_CountryAlpha2;
		}

        // CA is offered only in Classic mode, and IT, CZ and DE only in Family mode. In the other
        // mode those countries fall through to the system-language switch below.
        if(GameController.Instance.m_GameMode == GameMode.Classic)
        {
            if (string.Equals(p_CountryAlpha2, "CA"))
            {
                // Return CA version
                return p_CountryAlpha2;
            }
        } 
        else if(GameController.Instance.m_GameMode == GameMode.Family)
        {
            if (string.Equals(p_CountryAlpha2, "IT"))
            {
                // Return IT version
                return p_CountryAlpha2;
            }
            if (string.Equals(p_CountryAlpha2, "CZ"))
            {
                // Return CZ version
                return p_CountryAlpha2;
            }
			if (string.Equals(p_CountryAlpha2, "DE"))
			{
				// Return DE version
				return p_CountryAlpha2;
			}
        }

        //If user country isn't in the list, select the version by the user language, FR by default

        switch(Application.systemLanguage)
        {
            case SystemLanguage.French:
                return "FR";
            case SystemLanguage.Greek:
                return "GR";
            case SystemLanguage.Polish:
                return "PL";
            case SystemLanguage.Czech:
                if(GameController.Instance.m_GameMode == GameMode.Family)
                    return "CZ";
                else
                    return "FR";
            case SystemLanguage.Dutch:
                return "NL";
            case SystemLanguage.English:
                return "GB";
            case SystemLanguage.German:
                if(GameController.Instance.m_GameMode == GameMode.Family)
                    return "DE";
                else
                    return "FR";
            case SystemLanguage.Spanish:
                return "ES";
			// Catalan speakers share the ES edition. Their column is swapped in
			// ComputeDBLocalizedColumn.
			case SystemLanguage.Catalan:
				return "ES";
            case SystemLanguage.Italian:
                // The IT edition exists only in Family mode, so Italian in Classic mode drops to
                // the FR default.
                if(GameController.Instance.m_GameMode == GameMode.Family)
                    return "IT";
                else
                    return "FR";
            default:
                return "FR";
        }       
    }

    /// <summary>
    /// Computes the database column name, using the catalan column when the current language is catalan.
    /// </summary>
    /// <returns>The localized column name.</returns>
    /// <param name="p_column">The column name.</param>
    public static string ComputeDBLocalizedColumn(string p_column)
    {
        // This is a substring replace, so every "ES" in the name is rewritten. For example,
        // "TXT_ES" becomes "TXT_ES-ca" only while the current language is Catalan.
        if(p_column.Contains("ES") && S_Locate.Instance.CurrentLanguage.Language == SystemLanguage.Catalan){
            return p_column.Replace("ES", "ES-ca");
        }

        return p_column;
    }

    /// <summary>
    /// Gets the valid language for country.
    /// </summary>
    /// <returns>The valid language for country.</returns>
    /// <param name="p_countryAlpha2">P country alpha2.</param>
    public static string GetValidLanguageForCountry(string p_countryAlpha2)
    {
        if(string.Equals(p_countryAlpha2, "FR")){
            return "fr";
        } else if (string.Equals(p_countryAlpha2, "GR"))
        {
            return "el";
        }
        else if (string.Equals(p_countryAlpha2, "GB"))
        {
            return "en";
        }
        else if (string.Equals(p_countryAlpha2, "PL"))
        {
            return "pl";
        } 
        else if (string.Equals(p_countryAlpha2, "NL"))
        {
            return "nl";
        }      
        else if (string.Equals(p_countryAlpha2, "ES"))
        {
            return "es";
        }
        else if (string.Equals(p_countryAlpha2, "CA"))
        {
            return "fr";    // The CA version is only available in FR at the moment
        }
        else if (string.Equals(p_countryAlpha2, "IT"))
        {
            return "it";
        }
        else if (string.Equals(p_countryAlpha2, "CZ"))
        {
            return "cs";
        }
		else if (string.Equals(p_countryAlpha2, "DE"))
		{
			return "de";
		}

        return "fr";
    }

    /// <summary>
    /// True only for the exact country/language pairs listed. ES is the one country with two
    /// languages, "es" and "ca". Any other pair, including nulls, returns false.
    /// </summary>
    public static bool IsLanguageSupportedForCountry(string p_language, string p_countryAlpha2)
    {
        // Handle the FR Country DB
        if(string.Equals(p_countryAlpha2, "FR"))
        {
            if (string.Equals(p_language, "fr"))
            {
                return true;
            }
        } 
        else if(string.Equals(p_countryAlpha2, "GR"))
        {
            if(string.Equals(p_language, "el"))
            {
                return true;
            }
        }
        else if (string.Equals(p_countryAlpha2, "GB"))
        {
            if (string.Equals(p_language, "en"))
            {
                return true;
            }
        }
        else if (string.Equals(p_countryAlpha2, "PL"))
        {
            if (string.Equals(p_language, "pl"))
            {
                return true;
            }
        }
        else if (string.Equals(p_countryAlpha2, "NL"))
        {
            if (string.Equals(p_language, "nl"))
            {
                return true;
            }
        }
        else if (string.Equals(p_countryAlpha2, "ES"))
        {
            if (string.Equals(p_language, "es"))
            {
                return true;
            }
            if (string.Equals(p_language, "ca"))
            {
                return true;
            }
        }
        else if (string.Equals(p_countryAlpha2, "CA"))
        {
            if (string.Equals(p_language, "fr"))
            {
                return true;
            }
        }
        else if (string.Equals(p_countryAlpha2, "IT"))
        {
            if (string.Equals(p_language, "it"))
            {
                return true;
            }
        }
        else if (string.Equals(p_countryAlpha2, "CZ"))
        {
            if (string.Equals(p_language, "cs"))
            {
                return true;
            }
        }
		else if (string.Equals(p_countryAlpha2, "DE"))
		{
			if (string.Equals(p_language, "de"))
			{
				return true;
			}
		}

        return false;
    }
}
