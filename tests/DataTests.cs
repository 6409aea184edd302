/*
 * xUnit tests that check analytics events, the biographies screen, text and font switching, and
 * the database, font-pack and ISO lookups. Scene tests call Start(), move through the menus by
 * tapping named objects, and read the host's Screen() text or the events in Analytics.Sent.
 * FindAllCards plays a whole round as a single turn. The data-lookup tests at the end call the
 * static tables directly, without a scene.
 */
using System.Collections.Generic;
using Google2u;
using SolraRix;
using TimesUp;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>Analytics, biographies, texts and fonts, and the data lookups.</summary>
public class DataTests : SceneTest
{
	/// <summary>A database whose strings tell which row and column were asked, for FontSwitcher.</summary>
	class EchoDataBase : PRIDERELDataBase
	{
		/// <summary>
		/// The test changes this prefix to tell whether a text was fetched again after
		/// OnDataBaseChangedDelegate.
		/// </summary>
		public string m_version = "v1";
		/// <summary>
		/// Echoes its inputs, so version v1, id TXT_A and column fr give "v1:TXT_A/fr".
		/// </summary>
		public override string GetString(string p_stringID, string p_columnID) { return m_version + ":" + p_stringID + "/" + p_columnID; }
	}

	// ---- Analytics ----

	[Fact]
	public void TurnsRoundsAndGamesSendTheirStats()
	{
		// Start, Play and Start begin a game, one round is played in a single turn, and Settings
		// then Quit end the game.
		Start();
		Tap("Play");
		Tap("Start");
		FindAllCards();
		Tap("Settings");
		Tap("Quit");

		// The single turn's cards fill one TurnStats and then three TurnStatsEx events. RoundStats
		// and GameStats follow, making six events in all.
		Assert.Equal(new[] { "TurnStats", "TurnStatsEx", "TurnStatsEx", "TurnStatsEx", "RoundStats", "GameStats" }, Sent().ConvertAll(p_event => p_event.Key).ToArray());
		List<TUpCard> l_played = GameController.Instance.TurnCards;
		// Each CardN entry packs several fields into one long, which ExtractValue reads back with
		// a field's mask.
		long l_first = (long)Sent()[0].Value["Card0"];
		// CardNumber parses the id's last three digits, so "CARD_007" gives 7.
		Assert.Equal(CardNumber(l_played[0]), TurnStatsData.ExtractValue(TurnStatsData.CardNumber, l_first));
		Assert.Equal(1L, TurnStatsData.ExtractValue(TurnStatsData.RoundNumber, l_first));
		// No edition was chosen, so the starting French one is expected.
		Assert.Equal((long)ECountryCodes.FR, TurnStatsData.ExtractValue(TurnStatsData.CountryCode, l_first));
		Assert.Equal((long)CardState.Success, TurnStatsData.ExtractValue(TurnStatsData.CardState, l_first));
		// A full TurnStats holds ten entries, Card0 to Card9.
		Assert.Equal(10, Sent()[0].Value.Count);
		// The 11th card opens the first TurnStatsEx
		Assert.Equal(CardNumber(l_played[10]), TurnStatsData.ExtractValue(TurnStatsData.CardNumber, (long)Sent()[1].Value["Card0"]));

		Dictionary<string, object> l_round = Sent()[4].Value;
		Assert.Equal(1, l_round["RoundID"]);
		Assert.Equal(1, l_round["TurnCount"]);
		Assert.Equal((int)ECountryCodes.FR, l_round["Country"]);
		// EventCount equals the six events in the sequence checked above, GameStats included.
		Assert.Equal(6, Sent()[5].Value["EventCount"]);
	}

	[Fact]
	public void TurnStatsPackingRoundTripsEachFieldAndMasksOverflow()
	{
		// The masks, the values and the widths line up by index.
		long[] l_masks = { TurnStatsData.CardNumber, TurnStatsData.CountryCode, TurnStatsData.CardState, TurnStatsData.RoundNumber, TurnStatsData.CardPlayTime, TurnStatsData.TurnPlayTime };
		long[] l_values = { 0xABC, 0xDE, 0x7, 0x9, 0xC3, 0x5A };
		// Each width is one past its field's largest value: 4096 for a 12-bit field, 256 for 8
		// bits and 16 for 4 bits. Every test value fits its field, for example 0xABC is below
		// 4096.
		long[] l_widths = { 4096, 256, 16, 16, 256, 256 };
		long l_data = 0;
		for (int i = 0; i < l_masks.Length; ++i)
			l_data = TurnStatsData.EmbedValue(l_values[i], l_masks[i], l_data);
		for (int i = 0; i < l_masks.Length; ++i)
		{
			Assert.Equal(l_values[i], TurnStatsData.ExtractValue(l_masks[i], l_data));
			// One past the field's range loses its high bits instead of spilling into the next field
			Assert.Equal(0L, TurnStatsData.EmbedValue(l_widths[i], l_masks[i], 0));
		}
		// 17 is 0x11, which does not fit the 4-bit round field, so only its low bits (1) are kept.
		Assert.Equal(1L, TurnStatsData.ExtractValue(TurnStatsData.RoundNumber, TurnStatsData.EmbedValue(17, TurnStatsData.RoundNumber, 0)));
	}

	[Fact]
	public void TurnStatsHoldsTenCardsEachOnTheTurnBaseThenRefuses()
	{
		// Round 2, turn play time 30 and Greece, as the checks on Card9 below show.
		AE_TurnStats l_event = new AE_TurnStats(2, 30, (long)ECountryCodes.GR);
		for (int i = 1; i <= 10; ++i)
			Assert.True(l_event.AddCardPlayed(i, i, (long)CardState.Passed));
		// The eleventh card is refused, and Params stays at ten entries.
		Assert.False(l_event.AddCardPlayed(11, 11, (long)CardState.Passed));
		Assert.Equal(10, l_event.Params.Count);

		// Keys run from Card0, so Card9 holds the tenth card, number 10.
		long l_last = (long)l_event.Params["Card9"];
		Assert.Equal(10L, TurnStatsData.ExtractValue(TurnStatsData.CardNumber, l_last));
		Assert.Equal(10L, TurnStatsData.ExtractValue(TurnStatsData.CardPlayTime, l_last));
		Assert.Equal(2L, TurnStatsData.ExtractValue(TurnStatsData.RoundNumber, l_last));
		Assert.Equal(30L, TurnStatsData.ExtractValue(TurnStatsData.TurnPlayTime, l_last));
		Assert.Equal((long)ECountryCodes.GR, TurnStatsData.ExtractValue(TurnStatsData.CountryCode, l_last));
	}

	// ---- Biographies ----

	[Fact]
	public void BiographiesListTheCardsAndShowADetailInClassicModeOnly()
	{
		Start();
		Tap("Play");
		Tap("Start");
		// Three full rounds, with NextRound between them, so that every dealt card has been played
		// before Biographies opens.
		for (int l_round = 1; l_round <= 3; ++l_round)
		{
			if (l_round > 1)
				Tap("NextRound");
			FindAllCards();
		}
		Tap("Biographies");
		List<TUpCard> l_cards = GameController.Instance.Cards;
		string l_list = Screen();
		foreach (TUpCard l_card in l_cards)
			Assert.Contains("Title: " + l_card.title + "\n", l_list);

		// Outside Classic mode, tapping a biography entry opens no detail.
		Tap("Biographie(Clone)", 2);
		Assert.DoesNotContain("CardTitle", Screen());

		// A Classic scene deals no deck, so the mode is switched once the cards are dealt
		GameController.Instance.m_GameMode = GameMode.Classic;
		Tap("Biographie(Clone)", 2);
		// The same tap now shows the detail, titled with l_cards[1].
		Assert.Contains("CardTitle: " + l_cards[1].title + "\n", Screen());
		Tap("CloseBio");
		Assert.DoesNotContain("CardTitle", Screen());
	}

	// ---- Texts and fonts ----

	[Fact]
	public void RulesTextFollowsTheEditionWithItsAlphabetFont()
	{
		Start();
		Tap("Next");	// the Greek edition
		Tap("Rules");
		// Find only returns active objects, so the rules panel must be showing.
		TMP_Text l_text = GameObject.Find("RulesText").GetComponent<TMP_Text>();
		Assert.Equal(Core("TXT_RoundRules1")._GR, l_text.text);
		// The Greek edition switches the text to the Greek variant of the Main font.
		Assert.Equal("Main_Greek", l_text.font.name);

		Tap("Previous");	// back to France, from the rules' top bar
		// Fifty frames of 0.02 s, so that any Invoke, coroutine or posted answer due within the
		// second has run before the text is looked up again.
		PlayerLoop.Run(1f, 0.02f);
		l_text = GameObject.Find("RulesText").GetComponent<TMP_Text>();
		Assert.Equal(Core("TXT_RoundRules1")._FR, l_text.text);
		Assert.Equal("Main", l_text.font.name);
	}

	[Fact]
	public void FontSwitcherFollowsTheChangesOfItsModeOnlyWhileEnabled()
	{
		Start();
		// Added after the scene has loaded, so this component gets Awake and OnEnable at once.
		EchoDataBase l_db = new GameObject("EchoDB").AddComponent<EchoDataBase>();
		// LANGUAGE reads the current language code and COUNTRY the current country code. DATABASE
		// keeps the fixed column given here ("GB").
		FontSwitcher l_language = Switcher("TXT_A", l_db, FontSwitcher.DataUpdateMode.LANGUAGE, null);
		FontSwitcher l_country = Switcher("TXT_B", l_db, FontSwitcher.DataUpdateMode.COUNTRY, null);
		FontSwitcher l_data = Switcher("TXT_C", l_db, FontSwitcher.DataUpdateMode.DATABASE, "GB");
		Assert.Equal("v1:TXT_A/fr", l_language.Text);
		Assert.Equal("v1:TXT_B/FR", l_country.Text);
		Assert.Equal("v1:TXT_C/GB", l_data.Text);

		// Only the language switcher refetches its text. The country switcher keeps FR but still
		// takes the Greek font.
		S_Locate.Instance.SetCurrentLanguage("el");
		Assert.Equal("v1:TXT_A/el", l_language.Text);
		Assert.Equal("v1:TXT_B/FR", l_country.Text);
		Assert.Equal("Main_Greek", l_country.GetComponent<TMP_Text>().font.name);

		S_Locate.Instance.SetCurrentCountry("GR");
		Assert.Equal("v1:TXT_B/GR", l_country.Text);

		// A database change refetches only the DATABASE switcher; the language switcher keeps its
		// v1 text.
		l_db.m_version = "v2";
		l_db.OnDataBaseChangedDelegate();
		Assert.Equal("v2:TXT_C/GB", l_data.Text);
		Assert.Equal("v1:TXT_A/el", l_language.Text);

		// An inactive switcher ignores the country change and keeps GR.
		l_country.gameObject.SetActive(false);
		S_Locate.Instance.SetCurrentCountry("FR");
		Assert.Equal("v1:TXT_B/GR", l_country.Text);
	}

	// ---- Data lookups ----

	[Fact]
	public void CatalanGameDealsPackOneCardsWithCatalanNamesAndTexts()
	{
		Start();
		// Six Next taps from France reach the Catalan edition, shown by its flag tag.
		for (int i = 0; i < 6; ++i)
			Tap("Next");
		Assert.Contains("[Flag_ES-ca]", Screen());
		Tap("Play");
		Tap("Start");
		Assert.Contains("Label: Equip 1, comenceu!", Screen());
		Tap("StartRound");

		List<TUpCard> l_cards = GameController.Instance.Cards;
		Assert.Equal(40, l_cards.Count);
		foreach (TUpCard l_card in l_cards)
		{
			// Every dealt card comes from Pack1 and is titled from the _Nom_ES_ca column.
			TUp_CardsRow l_row = (TUp_CardsRow)TUp_Cards.Instance.GetGenRow(l_card.id);
			Assert.Equal("Pack1", l_row._Pack);
			Assert.Equal(l_row._Nom_ES_ca, l_card.title);
		}
		Assert.Contains("Card: " + GameController.Instance.CurrentCard.title + "\n", Screen());
	}

	[Fact]
	public void DatabaseLookupsByColumnAndTheirMisses()
	{
		Start();
		CoreDataBaseCtrl l_core = GameController.Instance.m_coreDB;
		CardsDataBaseCtrl l_cards = GameController.Instance.m_cardsDB;
		Assert.Equal("Αγορά", l_core.GetString("TXT_Buy", "GR"));
		// An unknown column gives an empty string, while an unknown row gives null.
		Assert.Equal("", l_core.GetString("TXT_Buy", "XX"));
		Assert.Null(l_core.GetString("TXT_Nothing", "FR"));
		Assert.Equal("Abeille", l_cards.GetString("CARD_001", "Nom"));
		Assert.Null(l_cards.GetString("CARD_999", "Nom"));

		// The ES column is swapped for the Catalan one in Catalan only
		S_Locate.Instance.SetCurrentCountryAndLanguage("ES", "es");
		// With Spanish as the language, the ES column still reads Spanish.
		Assert.Equal("¡Una partida de locos!", l_core.GetString("TXT_FacebookTitle", "ES"));
		Assert.Equal("Abeja", l_cards.GetString("CARD_001", "Nom"));
		S_Locate.Instance.SetCurrentLanguage("ca");
		Assert.Equal("Una partida boja!", l_core.GetString("TXT_FacebookTitle", "ES"));
		Assert.Equal("Abella", l_cards.GetString("CARD_001", "Nom"));
	}

	[Fact]
	public void CardsListFiltersByPack()
	{
		Start();
		CardsDataBaseCtrl l_cards = GameController.Instance.m_cardsDB;
		List<string> l_pack2 = l_cards.GetCardsList("Pack2");
		Assert.Equal(110, l_pack2.Count);
		// Pack2 runs from CARD_111 to CARD_220 in order.
		Assert.Equal("CARD_111", l_pack2[0]);
		Assert.Equal("CARD_220", l_pack2[109]);
		Assert.Equal(220, l_cards.GetCardsList("Pack1", "Pack3", "Pack1").Count);
		Assert.Empty(l_cards.GetCardsList("Pack9"));
		// With no pack named, all 440 cards are listed; an unknown pack gives an empty list.
		Assert.Equal(440, l_cards.GetCardsList().Count);
	}

	[Fact]
	public void G2UDataBaseReadsTheNamedColumn()
	{
		Assert.Equal("Buy", G2UDataBase.GetString(TUp_Core.Instance, "TXT_Buy", "GB"));
		// This static call takes the full column name ("Nom_GR"), while CardsDataBaseCtrl takes
		// "Nom".
		Assert.Equal("Μέλισσα", G2UDataBase.GetString(TUp_Cards.Instance, "CARD_001", "Nom_GR"));
		Assert.Null(G2UDataBase.GetString(TUp_Core.Instance, "TXT_Nothing", "GB"));
		// A null table gives null rather than throwing.
		Assert.Null(G2UDataBase.GetString(null, "TXT_Buy", "GB"));
	}

	[Fact]
	public void FontPacksAreFoundByLanguageCountryTagAndName()
	{
		Assert.Equal("Greek", FontPackManager.FromISO(ISO639.FromAlpha2("el")).Name);
		// No "fr-FR" tag: the language alone decides
		Assert.Equal("Latin", FontPackManager.FromISO(ISO639.FromAlpha2("fr"), ISO3166.FromAlpha2("FR")).Name);
		Assert.Equal("Latin", FontPackManager.FromTag("cs").Name);
		// No pack covers "ru", and no "Cyrillic" pack exists below.
		Assert.Null(FontPackManager.FromTag("ru"));
		Assert.Equal("Greek", FontPackManager.FromFontPackName("Greek").Suffix);
		Assert.Null(FontPackManager.FromFontPackName("Cyrillic"));
	}

	[Fact]
	public void IsoTablesFindLanguagesAndCountriesByExactCode()
	{
		Assert.Equal(SystemLanguage.Greek, ISO639.FromAlpha2("el").Language);
		Assert.Equal("ca", ISO639.FromLanguage(SystemLanguage.Catalan).Alpha2);
		// Codes must match exactly: languages are lower case and countries upper case, so "EN" and
		// "fr" miss.
		Assert.Null(ISO639.FromAlpha2("EN"));
		Assert.Equal(300, ISO3166.FromAlpha2("GR").NumericCode);
		Assert.Equal("ES", ISO3166.FromNumericCode(724).Alpha2);
		Assert.Null(ISO3166.FromAlpha2("fr"));
		Assert.Null(ISO3166.FromNumericCode(0));
	}

	// ---- Helpers ----

	/// <summary>Plays a round in one turn: every card found, then the turn validated.</summary>
	static void FindAllCards()
	{
		Tap("StartRound");
		// Keeps tapping Success until Program.Tap reports that no Success button could be tapped.
		while (Program.Tap("Success")) { }
		Tap("Validate");
	}

	static List<KeyValuePair<string, Dictionary<string, object>>> Sent() { return Analytics.Sent; }

	static long CardNumber(TUpCard p_card) { return long.Parse(p_card.id.Substring(p_card.id.Length - 3)); }

	static TUp_CoreRow Core(string p_id) { return (TUp_CoreRow)TUp_Core.Instance.GetGenRow(p_id); }

	static FontSwitcher Switcher(string p_id, PRIDERELDataBase p_db, FontSwitcher.DataUpdateMode p_mode, string p_column)
	{
		GameObject l_object = new GameObject(p_id);
		// Inactive, so that AddComponent sends no Awake or OnEnable before the fields are set;
		// SetActive(true) then sends both.
		l_object.SetActive(false);
		// Starts on the Main font, which the switcher replaces by language, as the Greek check
		// above shows.
		l_object.AddComponent<TextMeshProUGUI>().font = Resources.Load<TMP_FontAsset>("Main");
		FontSwitcher l_switcher = l_object.AddComponent<FontSwitcher>();
		l_switcher.m_stringID = p_id;
		l_switcher.m_dataBase = p_db;
		l_switcher.m_updateMode = p_mode;
		l_switcher.m_columnID = p_column;
		l_object.SetActive(true);
		return l_switcher;
	}
}
