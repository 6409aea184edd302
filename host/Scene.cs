/*
 * Builds the whole game scene in code for one GameMode, after PlayerLoop.Reset and between
 * BeginScene and EndScene. Build makes the managers first, then the store packs and their
 * products, then the canvas. The canvas panels are inactive Animators switched by three
 * ScreenManagers: one on Canvas, one on the Game panel and one on the Rules panel. Buttons get
 * their onClick listeners as they are made, through small helpers built on Make that share m_font
 * and m_prefabs. Templates go under an inactive Prefabs root. Overlays that only an Animator
 * trigger reveals are recorded in k_overlays, which Program reads to hide them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using RandomchaosLtd.SAUIM;
using SolraRix;
using TimesUp;

/// <summary>
/// Builds in code what the scene file holds in the engine: the managers with their inspector values,
/// the canvas with its panels, the prefabs, and the listeners of each button's onClick list.
/// </summary>
public static class Scene
{
	/// <summary>The editions, as the country choice offers them (country, language).</summary>
	public static readonly string[][] k_editions = new string[][] {
		new[] { "FR", "fr" }, new[] { "GR", "el" }, new[] { "GB", "en" }, new[] { "PL", "pl" },
		new[] { "NL", "nl" }, new[] { "ES", "es" }, new[] { "ES", "ca" }, new[] { "CA", "fr" },
		new[] { "IT", "it" }, new[] { "CZ", "cs" }, new[] { "DE", "de" } };

	/// <summary>Overlays that their Animator shows and hides: each is seen after its show trigger only.</summary>
	public static readonly Dictionary<GameObject, string> k_overlays = new Dictionary<GameObject, string>();

	/// <summary>
	/// Loaded at the start of Build, before any Text call. Every TextMeshPro text made by Text
	/// takes this font.
	/// </summary>
	static TMP_FontAsset m_font;
	/// <summary>
	/// The inactive root for templates: the store and rules CountryChoice, PackButton, Proposition
	/// and Biographie.
	/// </summary>
	static Transform m_prefabs;

	public static void Build(GameMode p_mode)
	{
		// The overlay map is cleared along with the loop, so a second Build keeps no Settings or
		// Detail object from the previous scene.
		PlayerLoop.Reset();
		k_overlays.Clear();
		PlayerLoop.BeginScene();
		m_font = Resources.Load<TMP_FontAsset>("Main");
		// Made inactive and with no parent, so it is a root of its own and hides every template
		// under it.
		m_prefabs = Make("Prefabs", null, false).transform;

		// Managers (S_Locate first: every text and database reads it when enabled)
		S_Locate l_locate = Make("S_Locate", null).AddComponent<S_Locate>();
		// This core text database is handed below to GameController, FBController, the store
		// pop-up, the rules pages, the round panels and both score modules.
		CoreDataBaseCtrl l_coreDB = Make("CoreDataBase", null).AddComponent<CoreDataBaseCtrl>();
		CardsDataBaseCtrl l_cardsDB = Make("CardsDataBase", null).AddComponent<CardsDataBaseCtrl>();

		GameObject l_gcObject = Make("GameController", null);
		GameController l_gc = l_gcObject.AddComponent<GameController>();
		l_gc.m_GameMode = p_mode;
		// Two colors and two pictures, one per team, matching the two ScoreModules built under
		// RoundEnd for team IDs 1 and 2.
		l_gc.m_TeamColors = new List<Color> { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.4f, 0.9f) };
		l_gc.m_TeamPictos = new List<Sprite> { Picture("Team1"), Picture("Team2") };
		l_gc.m_coreDB = l_coreDB;
		l_gc.m_cardsDB = l_cardsDB;
		// Each sound is an AudioSource on its own child object of GameController.
		l_gc.m_timerSound = Sound("TimerSound", l_gcObject);
		l_gc.m_bellSound = Sound("BellSound", l_gcObject);
		l_gc.m_okSound = Sound("OkSound", l_gcObject);
		l_gc.m_koSound = Sound("KoSound", l_gcObject);
		l_gc.m_clickDownSound = Sound("ClickDownSound", l_gcObject);
		l_gc.m_clickUpSound = Sound("ClickUpSound", l_gcObject);
		l_gc.m_endGameJingle = Sound("EndGameJingle", l_gcObject);

		// One pack list per edition, the Pack1s free, and one store product per pack
		S_Purchaser l_purchaser = Make("S_Purchaser", null).AddComponent<S_Purchaser>();
		l_purchaser.m_IAPObjects = new List<IAPObject>();
		CardsPackManager l_packs = Make("CardsPackManager", null).AddComponent<CardsPackManager>();
		l_packs.m_CardsPacks = new List<CardsPack>();
		l_packs.m_FreeCardsPacks = new List<CardsPack>();
		// Eleven editions times four packs gives 44 CardsPacks and 44 store products, one product
		// per pack with the same IAP id. Only the eleven packs with ID 1 also go into
		// m_FreeCardsPacks.
		foreach (string[] l_edition in k_editions)
		{
			for (int l_packID = 1; l_packID <= 4; ++l_packID)
			{
				CardsPack l_pack = ScriptableObject.CreateInstance<CardsPack>();
				// Country and language are joined with a dash, so FR-fr and CA-fr stay distinct,
				// as do ES-es and ES-ca.
				l_pack.Data.CountryID = l_edition[0] + "-" + l_edition[1];
				l_pack.Data.PackID = l_packID;
				// The pack takes its IAP id as its name. Its pictures are named from it with the
				// _Locked and _Unlocked suffixes, and the product picture uses the bare name.
				l_pack.name = l_pack.UnityIAPID;
				l_pack.SpriteLock = Picture(l_pack.name + "_Locked");
				l_pack.SpriteUnlock = Picture(l_pack.name + "_Unlocked");
				l_packs.m_CardsPacks.Add(l_pack);
				if (l_packID == 1)
					l_packs.m_FreeCardsPacks.Add(l_pack);

				IAPObject l_iap = ScriptableObject.CreateInstance<IAPObject>();
				l_iap.productType = UnityEngine.Purchasing.ProductType.NonConsumable;
				l_iap.unityIAPID = l_pack.UnityIAPID;
				// For example, the first pack of an edition is named Pack 1 followed by the pack's
				// CountryID in brackets.
				l_iap.objectName = string.Format("Pack {0} ({1})", l_packID, l_pack.CountryID);
				l_iap.description = "110 cards";
				l_iap.picture = Picture(l_pack.name);
				l_purchaser.m_IAPObjects.Add(l_iap);
			}
		}
		FBController l_fb = Make("FBController", null).AddComponent<FBController>();
		l_fb.m_dataBase = l_coreDB;

		// Canvas and its panels
		GameObject l_canvas = Make("Canvas", null);
		// This ScreenManager switches the five panels directly under Canvas, and GameController is
		// given it too.
		ScreenManager l_screens = l_canvas.AddComponent<ScreenManager>();
		l_gc.m_ScreenManager = l_screens;
		Animator l_splash = Panel("Splash", l_canvas.transform);
		Animator l_menu = Panel("MainMenu", l_canvas.transform);
		Animator l_store = Panel("Store", l_canvas.transform);
		Animator l_rules = Panel("Rules", l_canvas.transform);
		Animator l_game = Panel("Game", l_canvas.transform);
		// Splash is the panel open at start, and it is given the main menu's Animator.
		l_screens.m_InitiallyOpen = l_splash;
		l_gc.m_MainPanelAnimator = l_menu;
		l_splash.gameObject.AddComponent<Splash>().m_MainMenuAnim = l_menu;

		// Main menu
		l_menu.gameObject.AddComponent<MainMenu>();
		// The main menu gets its own active country choice. The second one, under Prefabs, is the
		// content template for the store and rules top bars.
		CountryChoice(l_menu.transform);
		// The top bars of the store and the rules hold the country choice too
		GameObject l_countryChoice = CountryChoice(m_prefabs).gameObject;
		// Game gets its own ScreenManager so that its inner panels can switch while Game stays
		// open on the canvas one.
		ScreenManager l_gameScreens = l_game.gameObject.AddComponent<ScreenManager>();
		Animator l_teams = Panel("FormationEquipes", l_game.transform);
		// Listeners are added in this order: the click sound, opening Game on the canvas, opening
		// team forming inside Game, then starting a new game.
		Button("Play", l_menu.transform, l_gc.ClickDown, () => l_screens.OpenPanel(l_game), () => l_gameScreens.OpenPanel(l_teams), l_gc.StartNewGame);
		Button("Store", l_menu.transform, l_gc.ClickUp, () => l_screens.OpenPanel(l_store));
		Button("Rules", l_menu.transform, l_gc.ClickUp, () => l_screens.OpenPanel(l_rules));
		Button("Share", l_menu.transform, l_fb.Share);

		// Store, with its pop-up and the pack button prefab
		TopBar("StoreTopBar", l_store.transform, false, true, l_countryChoice);
		Boutique l_boutique = l_store.gameObject.AddComponent<Boutique>();
		GameObject l_storeContent = Make("Content", l_store.transform);
		l_storeContent.AddComponent<AutoResetTopPosition>();
		l_boutique.m_ContentTransform = l_storeContent.transform;
		// The waiting panel and the pop-up start inactive, and Close only deactivates the pop-up
		// again.
		l_boutique.m_PanelWait = Make("Wait", l_store.transform, false);
		Text("PleaseWait", l_boutique.m_PanelWait.transform, "...");
		l_boutique.m_BtnRestore = Button("Restore", l_store.transform, l_boutique.RestorePurchase).gameObject;
		GameObject l_popUp = Make("PopUp", l_store.transform, false);
		IAPPopUpPanel l_popUpPanel = l_popUp.AddComponent<IAPPopUpPanel>();
		l_popUpPanel.m_db = l_coreDB;
		l_popUpPanel.m_IAPImage = Image("Picture", l_popUp.transform);
		l_popUpPanel.m_IAPTitle = Text("Title", l_popUp.transform);
		l_popUpPanel.m_IAPDesc = Text("Description", l_popUp.transform);
		l_popUpPanel.m_IAPPrice = Text("Price", l_popUp.transform);
		Button("Buy", l_popUp.transform, l_popUpPanel.HandleClickToBuy);
		Button("Close", l_popUp.transform, () => l_popUp.SetActive(false));
		l_boutique.m_IAPPopUpPanel = l_popUpPanel;
		// The pack button template lives under Prefabs, with its click wired to its own
		// PackButton. Boutique gets it as m_PackButtonPrefab.
		GameObject l_packButton = Make("PackButton", m_prefabs);
		PackButton l_packButtonScript = l_packButton.AddComponent<PackButton>();
		l_packButtonScript.m_Image = l_packButton.AddComponent<Image>();
		l_packButtonScript.m_button = l_packButton.AddComponent<Button>();
		l_packButtonScript.m_button.onClick.AddListener(l_packButtonScript.ClickOnPack);
		l_packButtonScript.m_PnlPrice = Make("PricePanel", l_packButton.transform);
		l_packButtonScript.m_TxtPrice = Text("Price", l_packButtonScript.m_PnlPrice.transform);
		l_boutique.m_PackButtonPrefab = l_packButton;

		// Rules: one toggle and one page per round, the pages under their own screen manager
		TopBar("RulesTopBar", l_rules.transform, false, true, l_countryChoice);
		// The ToggleGroup keeps at most one of the three round toggles on at a time.
		ToggleGroup l_toggleGroup = l_rules.gameObject.AddComponent<ToggleGroup>();
		ScreenManager l_rulesScreens = l_rules.gameObject.AddComponent<ScreenManager>();
		Rules l_rulesScript = l_rules.gameObject.AddComponent<Rules>();
		l_rulesScript.m_screenManager = l_rulesScreens;
		l_rulesScript.m_Toggles = new Toggle[3];
		l_rulesScript.m_PanelRulesAnimator = new Animator[3];
		for (int i = 0; i < 3; ++i)
		{
			GameObject l_toggleObject = Make("Round" + (i + 1), l_rules.transform);
			Toggle l_toggle = l_toggleObject.AddComponent<Toggle>();
			l_toggle.group = l_toggleGroup;
			// The new value is ignored, so ToggleSwitch runs on every change, both when a toggle
			// turns off and when one turns on.
			l_toggle.onValueChanged.AddListener(p_on => l_rulesScript.ToggleSwitch());
			// Rounds are numbered 1 to 3 here, while the arrays m_Toggles and m_PanelRulesAnimator
			// use indexes 0 to 2.
			l_toggleObject.AddComponent<ToggleRules>().m_rulesManche = i + 1;
			l_rulesScript.m_Toggles[i] = l_toggle;
			Animator l_page = Panel("RulesPage" + (i + 1), l_rules.transform);
			FontSwitcher l_switcher = Text("RulesText", l_page.transform).gameObject.AddComponent<FontSwitcher>();
			// The ids TXT_RoundRules1 to TXT_RoundRules3 name rows of the core text table.
			l_switcher.m_stringID = "TXT_RoundRules" + (i + 1);
			l_switcher.m_dataBase = l_coreDB;
			l_switcher.m_updateMode = FontSwitcher.DataUpdateMode.COUNTRY;
			l_rulesScript.m_PanelRulesAnimator[i] = l_page;
		}
		// The first rules page is the one open when the rules screen manager starts.
		l_rulesScreens.m_InitiallyOpen = l_rulesScript.m_PanelRulesAnimator[0];

		// Game
		GamePanel l_gamePanel = l_game.gameObject.AddComponent<GamePanel>();
		l_gamePanel.m_FormationEquipesPanel = l_teams;
		Animator l_roundStart = Panel("RoundStart", l_game.transform);
		Animator l_turn = Panel("Turn", l_game.transform);
		Animator l_turnStats = Panel("TurnStats", l_game.transform);
		Animator l_turnNext = Panel("TurnNext", l_game.transform);
		Animator l_roundEnd = Panel("RoundEnd", l_game.transform);
		Animator l_bio = Panel("Biography", l_game.transform);
		l_gamePanel.m_RoundStartPanel = l_roundStart;
		l_gamePanel.m_TurnPanel = l_turn;
		l_gamePanel.m_TurnStatsPanel = l_turnStats;
		l_gamePanel.m_TurnNextPanel = l_turnNext;
		l_gamePanel.m_RoundEndPanel = l_roundEnd;
		l_gamePanel.m_BiographyPanel = l_bio;
		// Start on the team forming panel opens RoundStart inside Game.
		Button("Start", l_teams.transform, () => l_gameScreens.OpenPanel(l_roundStart));

		RoundStartPanel l_roundStartScript = l_roundStart.gameObject.AddComponent<RoundStartPanel>();
		l_roundStartScript.m_db = l_coreDB;
		l_roundStartScript.m_Round1Image = Picture("Round1");
		l_roundStartScript.m_Round2Image = Picture("Round2");
		l_roundStartScript.m_Round3Image = Picture("Round3");
		l_roundStartScript.m_TopBarText = Text("TopBarText", l_roundStart.transform);
		l_roundStartScript.m_RoundPicto = Image("RoundPicto", l_roundStart.transform);
		l_roundStartScript.m_MancheTxt = Text("Round", l_roundStart.transform);
		l_roundStartScript.m_MancheQuickRules = Text("QuickRules", l_roundStart.transform);
		l_roundStartScript.m_MancheRules = Text("Rules", l_roundStart.transform);
		// StartRound is called before Turn opens, so the round has begun by the time the turn
		// panel comes up.
		Button l_startRound = Button("StartRound", l_roundStart.transform, () => l_gc.StartRound(), () => l_gameScreens.OpenPanel(l_turn));
		l_roundStartScript.m_ButtonPicto = Image("TeamPicto", l_startRound.transform);
		l_roundStartScript.m_ButtonTxt = Text("Label", l_startRound.transform);

		TurnPanel l_turnScript = l_turn.gameObject.AddComponent<TurnPanel>();
		l_turnScript.m_db = l_coreDB;
		l_turnScript.m_TopBarText = Text("TopBarText", l_turn.transform);
		l_turnScript.m_TeamColorBar = Image("TeamColor", l_turn.transform);
		l_turnScript.m_TeamPicto = Image("TeamPicto", l_turn.transform);
		l_turnScript.m_TimeLeft = Text("Timer", l_turn.transform);
		l_turnScript.m_CardTitle = Text("Card", l_turn.transform);
		l_turnScript.m_CardLeft = Text("CardsLeft", l_turn.transform);
		Button("Success", l_turn.transform, l_gc.OnPlayerSuccess);
		l_turnScript.m_PassButton = Button("Pass", l_turn.transform, l_gc.OnPlayerPass).gameObject;
		l_turnScript.m_ErrorButton = Button("Error", l_turn.transform, l_gc.OnPlayerError).gameObject;

		TurnStats l_turnStatsScript = l_turnStats.gameObject.AddComponent<TurnStats>();
		l_turnStatsScript.m_db = l_coreDB;
		l_turnStatsScript.m_TopBarText = Text("TopBarText", l_turnStats.transform);
		l_turnStatsScript.m_MancheTxt = Text("Round", l_turnStats.transform);
		l_turnStatsScript.m_MancheQuickRules = Text("QuickRules", l_turnStats.transform);
		l_turnStatsScript.m_MotsTrouve = Text("WordsFound", l_turnStats.transform);
		GameObject l_statsContent = Make("Content", l_turnStats.transform);
		// CascadeToALLChildren is switched on for the stats list content.
		l_statsContent.AddComponent<SoftMaskScript>().CascadeToALLChildren = true;
		l_turnStatsScript.m_ContentTransform = l_statsContent.transform;
		Button("Validate", l_turnStats.transform, l_turnStatsScript.OnValidate);
		// The proposition template uses a UI Text for its card name, unlike the TextMeshPro texts
		// elsewhere. Program's Screen reads both kinds.
		GameObject l_proposition = Make("Proposition", m_prefabs);
		Proposition l_propositionScript = l_proposition.AddComponent<Proposition>();
		l_propositionScript.m_BackgroundImg = l_proposition.AddComponent<Image>();
		l_proposition.AddComponent<Button>().onClick.AddListener(l_propositionScript.OnButtonPressed);
		l_propositionScript.m_CardName = UIText("CardName", l_proposition.transform);
		l_propositionScript.m_StatusBtnImg = Image("Status", l_proposition.transform);
		l_propositionScript.m_YesSprite = Picture("Yes");
		l_propositionScript.m_NoSprite = Picture("No");
		l_propositionScript.m_YesBackground = Picture("YesBackground");
		l_propositionScript.m_NoBackground = Picture("NoBackground");
		l_propositionScript.m_YesTextColor = new Color(0.1f, 0.6f, 0.1f);
		l_propositionScript.m_NoTextColor = new Color(0.6f, 0.1f, 0.1f);
		l_turnStatsScript.m_PropositionPrefab = l_proposition;

		TurnNext l_turnNextScript = l_turnNext.gameObject.AddComponent<TurnNext>();
		l_turnNextScript.m_db = l_coreDB;
		l_turnNextScript.m_TopBarText = Text("TopBarText", l_turnNext.transform);
		l_turnNextScript.m_MancheTxt = Text("Round", l_turnNext.transform);
		l_turnNextScript.m_MancheQuickRules = Text("QuickRules", l_turnNext.transform);
		l_turnNextScript.m_TeamPicto = Image("TeamPicto", l_turnNext.transform);
		// The same order as StartRound: the turn starts first, then the Turn panel opens.
		Button l_startTurn = Button("StartTurn", l_turnNext.transform, () => l_gc.StartTurn(), () => l_gameScreens.OpenPanel(l_turn));
		l_turnNextScript.m_ButtonText = Text("Label", l_startTurn.transform);

		RoundEndPanel l_roundEndScript = l_roundEnd.gameObject.AddComponent<RoundEndPanel>();
		l_roundEndScript.m_db = l_coreDB;
		l_roundEndScript.m_TopBarText = Text("TopBarText", l_roundEnd.transform);
		l_roundEndScript.m_MancheTxt = Text("Round", l_roundEnd.transform);
		l_roundEndScript.m_FinDeManche = Text("EndOfRound", l_roundEnd.transform);
		for (int l_teamID = 1; l_teamID <= 2; ++l_teamID)
		{
			// Score panels are made active, unlike the other panels, so they show whenever
			// RoundEnd is open. Their parent has no ScreenManager, so Program does not count them
			// as screens.
			Animator l_score = Panel("Score" + l_teamID, l_roundEnd.transform, true);
			ScoreModule l_module = l_score.gameObject.AddComponent<ScoreModule>();
			l_module.m_db = l_coreDB;
			l_module.m_TeamID = l_teamID;
			l_module.m_TeamPicto = Image("TeamPicto", l_score.transform);
			l_module.m_TeamName = Text("Team", l_score.transform);
			l_module.m_ScoreRound1 = Text("Round1", l_score.transform);
			l_module.m_ScoreRound2 = Text("Round2", l_score.transform);
			l_module.m_ScoreRound3 = Text("Round3", l_score.transform);
			l_module.m_ScoreTotal = Text("Total", l_score.transform);
			l_module.m_TotalBGImage = Image("TotalBackground", l_score.transform);
			l_module.m_WinBorderImage = Image("WinBorder", l_score.transform);
		}
		// NextRoundPanel and EndGamePanel are plain children, both active when built. The buttons
		// of EndGamePanel are added further down, once the settings handler exists.
		l_roundEndScript.m_NextRoundPanel = Make("NextRoundPanel", l_roundEnd.transform);
		Button("NextRound", l_roundEndScript.m_NextRoundPanel.transform, l_gc.NextRound, () => l_gameScreens.OpenPanel(l_roundStart));
		l_roundEndScript.m_EndGamePanel = Make("EndGamePanel", l_roundEnd.transform);

		BioPanel l_bioScript = l_bio.gameObject.AddComponent<BioPanel>();
		GameObject l_bioContent = Make("Content", l_bio.transform);
		l_bioContent.AddComponent<SoftMaskScript>().CascadeToALLChildren = true;
		l_bioScript.m_ContentTransform = l_bioContent.transform;
		GameObject l_bioDetail = Make("Detail", l_bio.transform);
		// Detail is seen only after the ShowBio trigger. It has no Animator, so Program checks the
		// Biography panel's Animator instead.
		k_overlays[l_bioDetail] = "ShowBio";
		l_bioScript.m_CardTitle = Text("CardTitle", l_bioDetail.transform);
		l_bioScript.m_CardBio = Text("CardBio", l_bioDetail.transform);
		Button("CloseBio", l_bioDetail.transform, l_gc.HideBiography);
		// Back returns to RoundEnd inside Game.
		Button("Back", l_bio.transform, () => l_gameScreens.OpenPanel(l_roundEnd));
		GameObject l_biography = Make("Biographie", m_prefabs);
		Biographie l_biographyScript = l_biography.AddComponent<Biographie>();
		l_biography.AddComponent<Button>().onClick.AddListener(l_biographyScript.OnClickBiography);
		l_biographyScript.m_title = UIText("Title", l_biography.transform);
		l_bioScript.m_BioPrefab = l_biography;

		// The settings overlay and the top bar, over every game panel
		TopBar("GameTopBar", l_game.transform, true, false, null);
		// Settings is made after GameTopBar under Game, so it comes later in the depth-first
		// order. Its own Animator and its ScreenManager parent make Screen list it as a screen
		// whenever ShowSettings has made it visible.
		GameObject l_settings = Make("Settings", l_game.transform);
		k_overlays[l_settings] = "ShowSettings";
		l_settings.AddComponent<Animator>();
		l_settings.AddComponent<GameSettingsHandler>();
		GamePanelSettings l_settingsButtons = l_settings.AddComponent<GamePanelSettings>();
		// Both settings buttons play the click sound first.
		Button("Resume", l_settings.transform, l_settingsButtons.PlayClickSound, l_settingsButtons.HideSettings);
		Button("Quit", l_settings.transform, l_settingsButtons.PlayClickSound, l_settingsButtons.QuitCurrentParty);
		Button("Biographies", l_roundEndScript.m_EndGamePanel.transform, () => l_gameScreens.OpenPanel(l_bio));
		Button("Share", l_roundEndScript.m_EndGamePanel.transform, l_fb.Share);
		// Home on the end-game panel quits the party through the same handler as Quit in settings.
		Button("Home", l_roundEndScript.m_EndGamePanel.transform, l_settingsButtons.QuitCurrentParty);

		// Closes the scene begun at the top of Build.
		PlayerLoop.EndScene();
	}

	/// <summary>
	/// Builds one country selector with a flag entry per edition, in k_editions order, plus
	/// Previous and Next buttons. Build calls it twice: once for the main menu and once for the
	/// template.
	/// </summary>
	static CountryChoicePanel CountryChoice(Transform p_parent)
	{
		CountryChoicePanel l_countries = Make("CountryChoice", p_parent).AddComponent<CountryChoicePanel>();
		l_countries.m_FlagImage = Image("Flag", l_countries.transform);
		List<CountryChoicePanel.CountryFlag> l_flags = new List<CountryChoicePanel.CountryFlag>();
		foreach (string[] l_edition in k_editions)
			l_flags.Add(new CountryChoicePanel.CountryFlag { CountryCode = l_edition[0], LanguageCode = l_edition[1], Flag = Picture("Flag_" + l_edition[0] + "-" + l_edition[1]) });
		l_countries.m_CountryFlagArray = l_flags.ToArray();
		Button("Previous", l_countries.transform, l_countries.OnPrevious);
		Button("Next", l_countries.transform, l_countries.OnNext);
		return l_countries;
	}

	static GameObject Make(string p_name, Transform p_parent, bool p_active = true)
	{
		GameObject l_object = new GameObject(p_name);
		if (p_parent != null)
			l_object.transform.SetParent(p_parent, false);
		// Objects are active unless asked otherwise, while Panel flips that default to inactive.
		l_object.SetActive(p_active);
		return l_object;
	}

	/// <summary>A screen: an inactive object with the Animator that the screen managers drive.</summary>
	static Animator Panel(string p_name, Transform p_parent, bool p_active = false)
	{
		return Make(p_name, p_parent, p_active).AddComponent<Animator>();
	}

	static Sprite Picture(string p_name)
	{
		// A bare sprite that carries only its name, which is what Screen prints in brackets.
		Sprite l_sprite = new Sprite();
		l_sprite.name = p_name;
		return l_sprite;
	}

	static AudioSource Sound(string p_name, GameObject p_parent)
	{
		return Make(p_name, p_parent.transform).AddComponent<AudioSource>();
	}

	static TextMeshProUGUI Text(string p_name, Transform p_parent, string p_text = "")
	{
		TextMeshProUGUI l_text = Make(p_name, p_parent).AddComponent<TextMeshProUGUI>();
		// Takes whatever m_font holds, so Build must load the font before the first Text call.
		l_text.font = m_font;
		l_text.text = p_text;
		return l_text;
	}

	static Text UIText(string p_name, Transform p_parent)
	{
		return Make(p_name, p_parent).AddComponent<Text>();
	}

	static Image Image(string p_name, Transform p_parent)
	{
		return Make(p_name, p_parent).AddComponent<Image>();
	}

	/// <summary>
	/// Listeners are added in the order passed, and with none the button has an empty onClick.
	/// </summary>
	static Button Button(string p_name, Transform p_parent, params UnityAction[] p_listeners)
	{
		Button l_button = Make(p_name, p_parent).AddComponent<Button>();
		foreach (UnityAction l_listener in p_listeners)
			l_button.onClick.AddListener(l_listener);
		return l_button;
	}

	/// <summary>
	/// Every top bar gets both a Settings and a Home button, and the two flags are passed to TopBar
	/// as given. The game bar sets settings on and home off. The store and rules bars do the
	/// reverse and take the CountryChoice template as content.
	/// </summary>
	static void TopBar(string p_name, Transform p_parent, bool p_settings, bool p_home, GameObject p_content)
	{
		GameObject l_object = Make(p_name, p_parent);
		TopBar l_bar = l_object.AddComponent<TopBar>();
		l_bar.TobBarTitle = Text("Title", l_object.transform);
		l_bar.SettingsButton = Button("Settings", l_object.transform, l_bar.ShowSettings);
		l_bar.HomeButton = Button("Home", l_object.transform, l_bar.GoToHome);
		l_bar.IsSettingsButton = p_settings;
		l_bar.IsHomeButton = p_home;
		l_bar.ContentPanelPrefab = p_content;
		l_bar.ContentPanelTransform = Make("Content", l_object.transform).transform;
	}
}
