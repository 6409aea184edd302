/*
 * Keeps the app's current country, language and font pack, persists them to a serialized "locate"
 * file under Application.persistentDataPath, and notifies listeners through public delegate
 * fields. Awake loads the LocalisationConfig resource and then calls LoadSettings. LoadSettings
 * reads the file and checks each stored value against the ISO tables and the font packs. If the
 * file is missing or any value fails, it builds defaults from the device language and locale and
 * saves them. The setters validate their input, write into the shared m_settings object,
 * optionally save and fire their delegate; because they write m_settings, they need a successful
 * LoadSettings first.
 */
using UnityEngine;
using SolraRix;

public class S_Locate : Singleton<S_Locate>
{
    private static string k_tag = "PRIDEREL-Locate";

    public ISO639Language CurrentLanguage { get; private set; }
    public ISO3166Country CurrentCountry { get; private set; }
    /// <summary>
    /// The font pack follows the language: SetCurrentLanguage switches it through
    /// SetCurrentFontPack, and LoadSettings assigns all three properties together.
    /// </summary>
    public FontPack CurrentFontPack { get; private set; }
    public LocalisationConfig LocalisationConfig { get; private set; }

    // DISPATCHER :
    // delegate
    public delegate void OnFontPackChanged(FontPack p_fontPack);
    public delegate void OnLanguageChanged(ISO639Language p_language);
    public delegate void OnCountryChanged(ISO3166Country p_country);
    // Delegate
    public OnFontPackChanged OnFontPackChangedDelegate = null;
    /// <summary>
    /// These are plain delegate fields, so listeners attach with += and an assignment with =
    /// replaces every existing listener; each is invoked only after the new value is stored.
    /// </summary>
    public OnLanguageChanged OnLanguageChangedDelegate = null;
    public OnCountryChanged OnCountryChangedDelegate = null;


    /// <summary>
    /// Mirrors what is written to the settings file; it is null until LoadSettings reads or creates
    /// it, and every setter writes into it.
    /// </summary>
    private LocateSettings m_settings = null;
    /// <summary>
    /// Set only at the very end of a successful LoadSettings, so any early return there leaves it
    /// false and a later call can try again.
    /// </summary>
    private bool m_locateSettingsLoaded = false;
    public bool LocateSettingsLoaded { get { return m_locateSettingsLoaded; } }

    /// <summary>
    /// File name handed to IO together with Application.persistentDataPath as the folder, for both
    /// loading and saving.
    /// </summary>
    private static string LOCATE_SETTINGS_FILE = "locate";

    /// <summary>
    /// The tag must be listed in LocalisationConfig and must map to a FontPack, otherwise the
    /// result is false. It returns true without saving or raising an event when that pack is
    /// already current. On a change it stores the pack name in m_settings, saves unless told not
    /// to, and then raises OnFontPackChangedDelegate.
    /// </summary>
    public bool SetCurrentFontPack(string p_tag, bool p_saveSettings = true)
    {
        // Look if p_tag is supported
        if (LocalisationConfig.IsTagSupported(p_tag) == false)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "Language tag '{0}' not supported in this project. (see LocalisationConfig)", p_tag);
            }
            return false;
        }

        // Get the corresponding fontpack
        FontPack fontPack = FontPackManager.FromTag(p_tag);
        if (fontPack == null)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "No FontPack found for language tag '{0}'.", p_tag);
            }
            return false;
        }
        
        // Same fontpack exit
        if(CurrentFontPack == fontPack)
        {
            // Returning true here matters to SetCurrentLanguage, which treats false as failure;
            // this lets two languages that share one font pack switch freely.
            return true;
        }

        // Set new fontpack
        CurrentFontPack = fontPack;

        // Save seting
        m_settings.FontPackName = CurrentFontPack.Name;
        // m_settings is updated even when saving is deferred, so the caller's later SaveSettings
        // writes this name too.
        if (p_saveSettings)
        {
            SaveSettings();
        }

        if (Debug.isDebugBuild)
        {
            Trace.TLog(gameObject, k_tag, "FontPack set to '{0}'.", CurrentFontPack.Name);
        }


        // Send event
        if (OnFontPackChangedDelegate != null)
        {
            // The event fires even when saving was deferred; SetCurrentLanguage passes false, so
            // font-pack listeners hear of the change before CurrentLanguage is updated.
            OnFontPackChangedDelegate(CurrentFontPack);    
        }

        return true;
    }

    /// <summary>
    /// Both setters run with saving and events off, and both are called before the || test, so
    /// neither is skipped by short-circuiting. The file is then written once if either changed,
    /// followed by the country delegate.
    /// </summary>
    public void SetCurrentCountryAndLanguage(string p_countryChar2, string p_languageChar2)
    {
        bool countryChanged = SetCurrentCountry(p_countryChar2, false);
        bool languageChanged = SetCurrentLanguage(p_languageChar2, false);

        if (countryChanged || languageChanged)
        {
            SaveSettings();


            if (OnCountryChangedDelegate != null)
            {
                OnCountryChangedDelegate(CurrentCountry);
            }
        }
    }

    /// <summary>
    /// Expects a two-letter ISO 3166-1 alpha-2 code, looked up through ISO3166.FromAlpha2. It
    /// returns false for a wrong length, for an unknown code and also when that country is already
    /// current, so false means "nothing changed" as well as failure. SetCurrentCountryAndLanguage
    /// relies on this to decide whether to save.
    /// </summary>
    public bool SetCurrentCountry(string p_contryChar2, bool p_updateSettings = true)
    {
        // Check if "country char2" is has the right format
        if (p_contryChar2 == null || p_contryChar2.Length != 2)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "'{0}' is not a valid ISO 3166-1 Country Char 2 Code", p_contryChar2);
            }
            return false;
        }

        // Try to get country
        ISO3166Country countryObject = ISO3166.FromAlpha2(p_contryChar2);
        if (countryObject == null)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "Unable to Set Current Country to '{0}'. Currently not supported", p_contryChar2);
            }
            return false;
        }

        // Already that country, skip
        if (CurrentCountry == countryObject)
        {
            return false;
        }

		CurrentCountry = countryObject;
        // The file keeps the numeric code rather than the alpha-2 text; LoadSettings turns it back
        // into a country with ISO3166.FromNumericCode.
        m_settings.CountryCode = CurrentCountry.NumericCode;

        if (Debug.isDebugBuild)
        {
            Trace.TLog(gameObject, k_tag, "Current Country set to '{0}'({1}).", CurrentCountry.Alpha2, CurrentCountry.Name);
        }

        // With false, saving and the country event are left to the caller, as
        // SetCurrentCountryAndLanguage does.
        if (p_updateSettings)
        {
            SaveSettings();

            if (OnCountryChangedDelegate != null)
            {
                OnCountryChangedDelegate(CurrentCountry);
            }
        }

        return true;
    }

    /// <summary>
    /// Uses the same return rules as SetCurrentCountry: false for a bad length, an unknown code or
    /// an unchanged language. It also requires a font pack for the language's alpha-2 tag. The pack
    /// is switched first, so if no pack exists, CurrentLanguage and m_settings.LanguageISO2 stay
    /// untouched.
    /// </summary>
    public bool SetCurrentLanguage(string p_languageChar2, bool p_updateSettings = true)
    {
        // Check if "Language char2" is has the right format
        if (p_languageChar2.Length != 2)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "'{0}' is not a valid ISO 639-1 Language Char 2 Code", p_languageChar2);
            }
            return false;
        }

        // Try to get language
        ISO639Language languageObject = ISO639.FromAlpha2(p_languageChar2);
        if (languageObject == null)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "Unable to Set Current Language to '{0}'. Currently not supported", p_languageChar2);
            }
            return false;
        }

        // Already that language, skip
        if (CurrentLanguage == languageObject)
        {
            return false;
        }

        // Set the corresponding fontpack
        if (SetCurrentFontPack(languageObject.Alpha2, false) == false)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "Unable to Set FontPack for '{0}' language. ", p_languageChar2);
            }
            return false;
        }

        // Set new language
		CurrentLanguage = languageObject;
		// The language is stored only after its font pack was accepted, which keeps
		// CurrentLanguage and CurrentFontPack consistent.
		m_settings.LanguageISO2 = CurrentLanguage.Alpha2;

		if (Debug.isDebugBuild)
		{
			Trace.TLog(gameObject, k_tag, "Current Language set to '{0}'({1}).", CurrentLanguage.Alpha2, CurrentLanguage.Name);
		}

        // With false, the file is not written and OnLanguageChangedDelegate is not raised here,
        // although the font-pack event above has already fired.
        if (p_updateSettings)
        {
            // Save Setting
            SaveSettings();


            if (OnLanguageChangedDelegate != null)
            {
                OnLanguageChangedDelegate(CurrentLanguage);
            }
        }

        return true;
    }

    /// <summary>
    /// Runs its work only once; later calls just log a warning. If the file exists and all three
    /// stored values resolve, they become current without being saved again. Otherwise fresh
    /// defaults are built and written. Any return before the end leaves the Current* properties and
    /// the loaded flag unchanged.
    /// </summary>
    public void LoadSettings()
    {
        if (m_locateSettingsLoaded == true)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogWarning(gameObject, k_tag, "Locate settings already loaded. Skipping this call");
            }
            return;
        }

        if (Debug.isDebugBuild)
        {
            Trace.TLog(gameObject, k_tag, "Load Locate settings from '{0}'.", LOCATE_SETTINGS_FILE);
        }

        // Attempt to read settings from file
        m_settings = IO.DeserializeFromFile<LocateSettings>(LOCATE_SETTINGS_FILE, Application.persistentDataPath);


        //
        // Setting checker
        //
        ISO639Language lang = null;
        ISO3166Country country = null;
        FontPack fontPack = null;

        // Check setting id existing and valid
        bool createSetting = false;
        // Each value is looked up the way the setters store it: country by numeric code, language
        // by alpha-2 text and font pack by name.
        if (m_settings != null)
        {
            // Check if setting are inside supported keys
            country = ISO3166.FromNumericCode(m_settings.CountryCode);
            lang = ISO639.FromAlpha2(m_settings.LanguageISO2);
            fontPack = FontPackManager.FromFontPackName(m_settings.FontPackName);

            // Not supported settings (need a new setting file)
            if (lang == null || country == null || fontPack == null)
            {
                // One bad value discards all three. For example, a valid country with an unknown
                // font pack name still ends in new defaults for country and language as well.
                createSetting = true;

                if (Debug.isDebugBuild)
                {
                    string errorFeedBack = "Locate settings not supported";
                    if (country == null)
                    {
                        errorFeedBack = string.Format(", {0} Country Code '{1}' not supported", errorFeedBack, m_settings.CountryCode);
                    }
                    if (lang == null)
                    {
                        errorFeedBack = string.Format(", {0} iso2 Language '{1}' not supported", errorFeedBack, m_settings.LanguageISO2);
                    }
                    if (fontPack == null)
                    {
                        errorFeedBack = string.Format(", {0} fontPack '{1}' not supported", errorFeedBack, m_settings.FontPackName);
                    }
                    errorFeedBack = string.Format("{0}. Create new Locate settings with default values.", errorFeedBack, m_settings.FontPackName);


                    Trace.TLogError(gameObject, k_tag, errorFeedBack);
                }
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogWarning(gameObject, k_tag, "Unable to load Locate settings. File '{0}' not found. Generating a new one", LOCATE_SETTINGS_FILE);
            }            
        }

        // Generate the new locate settings file
        if (createSetting == true || m_settings == null)
        {

            // Check for Localisation config
            if (LocalisationConfig == null)
            {
                if (Debug.isDebugBuild)
                {
                    Trace.TLogError(gameObject, k_tag, "Unable to Create Locate settings. 'LocalisationConfig' is null. (Please create one in PRIDEREL/Assets/Create/[PRIDEREL] Localisation Config)");
                }
                // Without the config, neither the language check nor the default language is
                // available, so nothing is created and the loaded flag stays false.
                return;
            }

            //
            // Find language/country default
            //
            // Language
            lang = ISO639.FromLanguage(Application.systemLanguage);     // by default use the device language
            // The device language is kept only if ISO639 knows it and LocalisationConfig supports
            // its tag. Otherwise DefaultLanguageAlpha2 is used, and that value is only checked
            // against ISO639 below.
            if (lang == null || LocalisationConfig.IsTagSupported(lang.Alpha2) == false)
            {
				if (Debug.isDebugBuild)
				{
                    // System langage not supported by PRIDEREL Locate
                    if (lang == null)
                    {
                        Trace.TLog(gameObject, k_tag, "The system language is not supported. Using default language '{0}'", LocalisationConfig.DefaultLanguageAlpha2);
                    }
                    else
                    {
                        Trace.TLog(gameObject, k_tag, "The system language '{0}' ({1}) is not supported. Using default language '{2}'", lang.Alpha2, lang.Name, LocalisationConfig.DefaultLanguageAlpha2);
                    }
				}

                // Use the default Language
				lang = ISO639.FromAlpha2(LocalisationConfig.DefaultLanguageAlpha2);

                // Make sure default language is supported
				if (lang == null)
				{
					if (Debug.isDebugBuild)
					{
						Trace.TLogError(gameObject, k_tag, "Unable to Create Locate settings. The default language '{0}' is not supported. ", LocalisationConfig.DefaultLanguageAlpha2);
					}
					return;
				}
            }

            // Country
            string countryAlpha2 = Locate.CurrentLocaleCountryCode();
			// A null from Locate.CurrentLocaleCountryCode falls back to the fixed code "FR", which
			// must still resolve in ISO3166 below.
			if (countryAlpha2 == null)
			{
				if (Debug.isDebugBuild)
				{
					Trace.TLogWarning(gameObject, k_tag, "Unable to determine current Country Code, maybe this plateform is not supported for 'Locate'. Set the default country to 'FR'.");
				}
                countryAlpha2 = "FR";
            }

            // Make sure country is supported
            country = ISO3166.FromAlpha2(countryAlpha2);
            if (country == null)
            {
                if (Debug.isDebugBuild)
                {
                    Trace.TLogError(gameObject, k_tag, "Unable to Create Locate settings. The default country '{0}' is not supported.", countryAlpha2);
                }
                return;
            }

            // FontPack of the chosen language
            fontPack = FontPackManager.FromTag(lang.Alpha2);
            // The font pack is found from the chosen language's alpha-2 tag, the same lookup
            // SetCurrentFontPack uses.
            if(fontPack == null)
            {
                if (Debug.isDebugBuild)
                {
                    Trace.TLogError(gameObject, k_tag, "Unable to Create Locate settings. No FontPack found for language '{0}'. (Please create one in PRIDEREL/Assets/Create/[PRIDEREL] FontPack)", lang.Alpha2);
                }
                return;
            }

            //
            // Create the new setting file
            //
            m_settings = new LocateSettings(country.NumericCode, lang.Alpha2, fontPack.Name);
            // The defaults are written at once, so the next start reads them instead of building
            // them again.
            SaveSettings();
        }
        


        //
        // Local static member
        //
        CurrentCountry = country;
        // On the valid-file path these are the values resolved from the file; on the default path
        // they are the newly chosen ones.
        CurrentLanguage = lang;
        CurrentFontPack = fontPack;

        // Log Setting
        if (Debug.isDebugBuild)
        {
            if(CurrentCountry == null || CurrentLanguage == null || CurrentFontPack == null)
            {
                Trace.TLogError(gameObject, k_tag, "LoadSettings : something went really wrong.", LocalisationConfig.m_defaultLanguage);
            }
        }

        // Unlock
        m_locateSettingsLoaded = true;
    }

    /// <summary>
    /// Writes m_settings with IO.SerializeToFile to the same file LoadSettings reads. Success or
    /// failure is only logged; callers get no result.
    /// </summary>
    public void SaveSettings()
    {
        if(m_settings == null)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "Unable to save Locate settings. 'LocateSettings' is null.");
            }
            return;
        }

        // Save file
        if (IO.SerializeToFile<LocateSettings>(m_settings, LOCATE_SETTINGS_FILE, Application.persistentDataPath) == true)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLog(gameObject, k_tag, "Locate settings saved to '{0}'.", LOCATE_SETTINGS_FILE);
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "Locate settings failed to save to '{0}'.", LOCATE_SETTINGS_FILE);
            }
        }
    }

	//==================================================================================
	// Unity
	//==================================================================================
	void Awake()
    {
        // Grap PRIDEREL Localise config
        LocalisationConfig = Resources.Load<LocalisationConfig>("LocalisationConfig");
        // When the config is missing, LoadSettings is not run. m_settings then stays null and the
        // setters, which use both the config and m_settings, cannot be used.
        if (LocalisationConfig == null)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLogError(gameObject, k_tag, "LocalisationConfig not found. Please create one -> 'PRIDEREL/Assets/Create/[PRIDEREL] Localisation Config'");
            }
            return;
        }

        // Load locate settings and set languages
        LoadSettings();
    }
}
