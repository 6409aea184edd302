/*
 * Checks how S_Locate chooses a country, language and font pack: from the system culture on first
 * start, from the saved locate file afterwards, and again from the system when that file is
 * unreadable or unsupported. It also checks which edition each game mode forces, the refusal of
 * bad codes, and that changing the country carries over to flags, texts, fonts and the store.
 * SetSystemCulture changes what the next Start reads, and the base class sets fr-FR before each
 * test.
 */
using System;
using System.Globalization;
using System.IO;
using Google2u;
using SolraRix;
using TimesUp;
using Xunit;

public class LocaleTests : SceneTest
{
	static void SetSystemCulture(string p_name)
	{
		// Sets both cultures, so number formats and UI texts follow the same name.
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(p_name);
	}

	/// <summary>Writes a `locate` file as S_Locate saves it (its settings class is internal to the game).</summary>
	void WriteSettings(int p_country, string p_language, string p_fontPack)
	{
		// Builds the game's internal LocateSettings by reflection with the three constructor
		// values, then saves it under the same file name the game reads.
		object l_settings = Activator.CreateInstance(typeof(S_Locate).Assembly.GetType("LocateSettings", true), p_country, p_language, p_fontPack);
		Assert.True(IO.SerializeToFile<object>(l_settings, "locate", m_dataPath));
	}

	[Fact]
	public void FirstStartBuildsTheSettingsFromTheSystemAndTheNextStartReadsThem()
	{
		SetSystemCulture("en-GB");
		Start();
		Assert.Contains("Flag: [Flag_GB-en]", Screen());
		Assert.True(File.Exists(Path.Combine(m_dataPath, "locate")));

		SetSystemCulture("fr-FR");
		Start();
		// The saved British settings win over the new French system culture.
		Assert.Contains("Flag: [Flag_GB-en]", Screen());

		// A system language with another alphabet gets its own font pack
		File.Delete(Path.Combine(m_dataPath, "locate"));
		// With the file gone, the Greek culture is read again and picks the Greek font pack.
		SetSystemCulture("el-GR");
		Start();
		Assert.Equal("Greek", S_Locate.Instance.CurrentFontPack.Name);
	}

	/// <summary>
	/// Each case writes a locate file that cannot be used: unreadable text when the language is
	/// null, or an unknown country, language or font pack. The fr-FR system culture then decides.
	/// </summary>
	[Theory]
	[InlineData(-1, null, null)]
	[InlineData(999, "en", "Latin")]      // unknown country
	[InlineData(826, "xx", "Latin")]      // unknown language
	[InlineData(826, "en", "Cyrillic")]   // unknown font pack
	public void UnreadableOrUnsupportedSettingsAreRebuiltFromTheSystem(int p_country, string p_language, string p_fontPack)
	{
		if (p_language == null)
			File.WriteAllText(Path.Combine(m_dataPath, "locate"), "not a settings file");
		else
			WriteSettings(p_country, p_language, p_fontPack);
		Start();
		Assert.Contains("Flag: [Flag_FR-fr]", Screen());

		// Rebuilt and saved: the next start reads it back, whatever the system says
		SetSystemCulture("en-GB");
		Start();
		// The rebuilt settings were saved, so a British system no longer changes them.
		Assert.Contains("Flag: [Flag_FR-fr]", Screen());
	}

	/// <summary>
	/// Each mode offers only some editions. The system country is used when its edition exists in
	/// that mode, otherwise the edition of the system language, otherwise FR-fr; a language the
	/// edition does not take becomes the edition's own.
	/// </summary>
	[Theory]
	[InlineData(GameMode.Party, "it-IT", "FR-fr")]      // IT only in Family
	[InlineData(GameMode.Family, "it-IT", "IT-it")]
	[InlineData(GameMode.Classic, "de-DE", "FR-fr")]   // DE and CZ only in Family
	[InlineData(GameMode.Party, "cs-CZ", "FR-fr")]
	[InlineData(GameMode.Party, "fr-CA", "FR-fr")]     // CA only in Classic
	[InlineData(GameMode.Classic, "fr-CA", "CA-fr")]
	[InlineData(GameMode.Party, "en-US", "GB-en")]     // no edition: the system language's
	[InlineData(GameMode.Party, "ja-JP", "FR-fr")]     // neither: the default
	[InlineData(GameMode.Party, "ca-ES", "ES-ca")]     // ES takes es and ca
	[InlineData(GameMode.Party, "en-ES", "ES-es")]     // any other language is forced to the edition's
	public void GameStartForcesASupportedEditionAndLanguage(GameMode p_mode, string p_culture, string p_edition)
	{
		SetSystemCulture(p_culture);
		Start(p_mode);
		Assert.Contains("Flag: [Flag_" + p_edition + "]", Screen());
	}

	[Fact]
	public void LocateRefusesBadCodes()
	{
		Start();
		S_Locate l_locate = S_Locate.Instance;
		string l_file = Path.Combine(m_dataPath, "locate");
		byte[] l_saved = File.ReadAllBytes(l_file);
		int l_events = 0;
		l_locate.OnCountryChangedDelegate += p_country => ++l_events;
		l_locate.OnLanguageChangedDelegate += p_language => ++l_events;

		// Each refused call returns false and changes nothing: no event fires and the saved file
		// keeps the same bytes.
		Assert.False(l_locate.SetCurrentCountry(null));
		// Three-letter codes and unknown two-letter codes are both refused.
		Assert.False(l_locate.SetCurrentCountry("GBR"));
		Assert.False(l_locate.SetCurrentCountry("ZZ"));
		Assert.False(l_locate.SetCurrentCountry("FR"));   // already current
		Assert.False(l_locate.SetCurrentLanguage("eng"));
		Assert.False(l_locate.SetCurrentLanguage("zz"));
		Assert.False(l_locate.SetCurrentLanguage("ja"));  // a language without a font pack here

		Assert.Equal("FR", l_locate.CurrentCountry.Alpha2);
		Assert.Equal("fr", l_locate.CurrentLanguage.Alpha2);
		Assert.Equal("Latin", l_locate.CurrentFontPack.Name);
		Assert.Equal(0, l_events);
		Assert.Equal(l_saved, File.ReadAllBytes(l_file));
	}

	[Fact]
	public void CountryChoiceCyclesTheFlagsAndTheTextsAndStoreFollow()
	{
		Start();
		Tap("Next");
		Assert.Contains("Flag: [Flag_GR-el]", Screen());
		Tap("Rules");
		Assert.Contains("RulesText: Βοηθήστε την ομάδα σας", Screen());
		// The Greek edition switches the rules text to the Greek font asset.
		Assert.Equal("Main_Greek", Find<FontSwitcher>().GetComponent<TMPro.TMP_Text>().font.name);

		Tap("Home");
		Tap("Store");
		Assert.Contains("[Pack_GR-el_1_Unlocked]", Screen());
		Tap("Previous");
		Assert.Contains("Flag: [Flag_FR-fr]", Screen());
		Assert.Contains("[Pack_FR-fr_1_Unlocked]", Screen());
		// The store lists only the packs of the current edition.
		Assert.DoesNotContain("GR-el", Screen());
		Tap("Previous");
		Assert.Contains("Flag: [Flag_DE-de]", Screen());
		// Going back past FR-fr reaches DE-de, and the language follows the country.
		Assert.Equal("DE", S_Locate.Instance.CurrentCountry.Alpha2);
		Assert.Equal("de", S_Locate.Instance.CurrentLanguage.Alpha2);
	}

	[Fact]
	public void CatalanGameDealsTheCatalanCardNames()
	{
		SetSystemCulture("ca-ES");
		Start();
		Tap("Play");
		Assert.Equal("ca", S_Locate.Instance.CurrentLanguage.Alpha2);
		int l_differ = 0;
		foreach (TUpCard l_card in GameController.Instance.Cards)
		{
			IGoogle2uRow l_row = TUp_Cards.Instance.GetGenRow(l_card.id);
			// Every dealt card takes its title from the Nom_ES-ca column.
			Assert.Equal(l_row.GetStringData("Nom_ES-ca"), l_card.title);
			if (l_card.title != l_row.GetStringData("Nom_ES"))
				++l_differ;
		}
		// At least one Catalan name must differ from the Nom_ES column, so the test cannot pass by
		// reading the Spanish names.
		Assert.True(l_differ > 0);
	}
}
