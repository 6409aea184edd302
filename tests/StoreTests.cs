/*
 * Drives the store: the packs listed for each edition, the buy pop-up, unpaid and paid purchases,
 * restoring them, and how packs saved in the CardsPack file merge with the free ones. It also
 * checks the top bar, the top offset of the store content and the share button. StoreStandIn.Paid
 * decides how a purchase ends. The helpers write and read the packs file and count the tappable
 * controls in the last tap line of the screen.
 */
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using SolraRix;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The store, the top bar, the store content's top offset and the share button.</summary>
public class StoreTests : SceneTest
{
	const string k_packsFile = "CardsPack";

	[Fact]
	public void StoreListsTheEditionPacksAndAnUnpaidBuyLeavesThePackLocked()
	{
		Start();
		Tap("Store");
		string l_store = Screen();
		Assert.Contains("PackButton(Clone): [Pack_FR-fr_1_Unlocked]", l_store);
		for (int l_pack = 2; l_pack <= 4; ++l_pack)
			Assert.Contains("PackButton(Clone): [Pack_FR-fr_" + l_pack + "_Locked]\n  Price: 0.99 €", l_store);
		Assert.DoesNotContain("GR-el", l_store);
		// Only the three locked packs are tappable, so the unlocked pack 1 is not on the tap line.
		Assert.Equal(3, Count(TapLine(), "PackButton(Clone)"));

		// The first tappable pack button is pack 2.
		Tap("PackButton(Clone)");
		string l_popUp = Screen();
		Assert.Contains("Picture: [Pack_FR-fr_2]", l_popUp);
		Assert.Contains("Title: Pack 2 (FR-fr)", l_popUp);
		Assert.Contains("Description: 110 cards", l_popUp);
		Assert.Contains("Price: Acheter (0.99 €)", l_popUp);

		// Buy shows the wait panel at once; the store answers on the next frame
		GameObject.Find("Buy").GetComponent<Button>().Press();
		Assert.Contains("PleaseWait", Screen());
		// The unpaid answer closes the pop-up, leaves the pack locked and saves nothing.
		PlayerLoop.Run(0.1f, 0.02f);

		string l_after = Screen();
		Assert.DoesNotContain("PleaseWait", l_after);
		Assert.DoesNotContain("Title: Pack 2", l_after);
		Assert.Contains("[Pack_FR-fr_2_Locked]", l_after);
		Assert.False(IsSaved("FR-fr", 2));

		// A store shown again listens once to the purchases
		Tap("Home");
		Tap("Store");
		// Each subscription appears once in the invocation list; a second one from Boutique would
		// handle a purchase twice.
		Assert.Single(S_Purchaser.Instance.m_onItemBuyedDelegate.GetInvocationList(), p_handler => p_handler.Target is Boutique);
	}

	[Fact]
	public void PaidBuyUnlocksAndSavesThePackAndRestoreReplaysIt()
	{
		Start();
		Tap("Store");
		Tap("PackButton(Clone)");
		// Setting Paid makes the next purchase succeed.
		StoreStandIn.Paid = true;
		Tap("Buy");

		Assert.Contains("PackButton(Clone): [Pack_FR-fr_2_Unlocked]\n  PackButton(Clone): [Pack_FR-fr_3_Locked]", Screen());
		Assert.Equal(2, Count(TapLine(), "PackButton(Clone)"));
		Assert.True(IsSaved("FR-fr", 2));

		// A new install (no saved packs) on the same store account
		Assert.Empty(PlayerLoop.Errors);
		// Removing the packs file makes the next start behave like a new install.
		File.Delete(Path.Combine(m_dataPath, k_packsFile));
		Start();
		Tap("Store");
		Assert.Contains("[Pack_FR-fr_2_Locked]", Screen());

		// Restoring replays the purchases already paid, which unlocks pack 2 and saves it again.
		Find<Boutique>().RestorePurchase();
		PlayerLoop.Run(0.1f, 0.02f);
		Assert.Contains("[Pack_FR-fr_2_Unlocked]", Screen());
		Assert.True(IsSaved("FR-fr", 2));
	}

	[Fact]
	public void BuyingAnOwnedPackIsIgnored()
	{
		Start();
		Tap("Store");
		Boutique l_store = Find<Boutique>();
		// Opens the pop-up directly on free pack 1, which is already unlocked.
		l_store.m_IAPPopUpPanel.SetCardsPack(Find<CardsPackManager>().m_FreeCardsPacks[0], true);
		Tap("Buy");

		// Asking the store would have closed the pop-up with its unpaid answer
		string l_screen = Screen();
		Assert.Contains("Title: Pack 1 (FR-fr)", l_screen);
		Assert.DoesNotContain("PleaseWait", l_screen);
	}

	[Fact]
	public void SavedPacksOfTheCatalogueAreKeptAndTheFreePacksAdded()
	{
		SavePacks(Pack("FR-fr", 3));
		Start();
		Tap("Store");
		Assert.Contains("[Pack_FR-fr_3_Unlocked]", Screen());
		List<CardsPackData> l_saved = IO.DeserializeFromFile<List<CardsPackData>>(k_packsFile, m_dataPath);
		// The saved list keeps the catalogue pack and adds one free pack per edition.
		Assert.Equal(1 + Scene.k_editions.Length, l_saved.Count);
		Assert.True(IsSaved("GR-el", 1));
	}

	[Fact]
	public void AnUnknownSavedPackResetsTheList()
	{
		// Pack 9 is not in the catalogue, so the whole list is dropped, valid pack 3 included, and
		// only the free packs are saved.
		SavePacks(Pack("FR-fr", 3), Pack("FR-fr", 9));
		Start();
		Tap("Store");
		Assert.Contains("[Pack_FR-fr_3_Locked]", Screen());
		Assert.Contains("[Pack_FR-fr_1_Unlocked]", Screen());
		Assert.False(IsSaved("FR-fr", 3));
		Assert.Equal(Scene.k_editions.Length, IO.DeserializeFromFile<List<CardsPackData>>(k_packsFile, m_dataPath).Count);
	}

	[Fact]
	public void TopBarShowsItsButtonsAndContentAndHomeOpensTheMainMenu()
	{
		Start();
		Tap("Store");
		// The store's top bar holds the country choice as its content panel
		Assert.Contains("== Store ==\n  Flag: [Flag_FR-fr]\n", Screen());
		Assert.StartsWith("  tap: Home, Previous, Next, PackButton", TapLine());
		// The store's top bar has no Settings button, and the game's top bar has Settings but no
		// Home.
		Assert.DoesNotContain("Settings", TapLine());

		Tap("Home");
		Assert.StartsWith("== MainMenu ==", Screen());

		Tap("Play");
		Assert.Contains("Settings", TapLine());
		Assert.DoesNotContain("Home", TapLine());
	}

	[Fact]
	public void StoreContentTopOffsetIsResetEachTimeItIsShown()
	{
		Start();
		Tap("Store");
		RectTransform l_content = (RectTransform)Find<AutoResetTopPosition>().transform;
		Tap("Home");
		// The content is moved while the store is hidden. Showing the store again resets only the
		// top offset (y) and keeps x.
		l_content.offsetMax = new Vector2(5f, -40f);
		Tap("Store");
		Assert.Equal(5f, l_content.offsetMax.x);
		Assert.Equal(0f, l_content.offsetMax.y);
	}

	[Fact]
	public void ShareInitialisesOnWakeAndResumeAndSendsTheEditionTexts()
	{
		Start();
		Assert.True(FB.IsInitialized);
		// Reset clears the initialisation, so the resume command must run it again.
		FB.Reset();
		Program.Command("pause");
		Assert.False(FB.IsInitialized);
		Program.Command("resume");
		Assert.True(FB.IsInitialized);

		Tap("Next");	// the Greek edition
		Tap("Share");
		Assert.Single(FB.Shares);
		// The four values sent come from the Greek edition's share texts.
		Assert.Equal(new[] { "http://www.guessing-game.example/", "Ένα τρελό παιχνίδι!", "Κερδίσαμε το παιχνίδι :)", "http://www.guessing-game.example/images/share.png" }, FB.Shares[0]);
	}

	static CardsPackData Pack(string p_countryID, int p_packID)
	{
		return new CardsPackData { CountryID = p_countryID, PackID = p_packID };
	}

	void SavePacks(params CardsPackData[] p_packs)
	{
		Assert.True(IO.SerializeToFile(new List<CardsPackData>(p_packs), k_packsFile, m_dataPath));
	}

	/// <summary>
	/// Reads the file again on each call, so it reflects what the game saved last.
	/// </summary>
	bool IsSaved(string p_countryID, int p_packID)
	{
		List<CardsPackData> l_saved = IO.DeserializeFromFile<List<CardsPackData>>(k_packsFile, m_dataPath);
		return l_saved.Exists(p_data => p_data.CountryID == p_countryID && p_data.PackID == p_packID);
	}

	/// <summary>
	/// Returns the last tap line of the screen; the +1 skips its newline and keeps the two-space
	/// indent. If there is no tap line, −1 + 1 gives 0 and the whole screen is returned.
	/// </summary>
	static string TapLine()
	{
		string l_screen = Screen();
		return l_screen.Substring(l_screen.LastIndexOf("\n  tap:") + 1);
	}

	/// <summary>
	/// Splitting on the word gives one more piece than there are matches: "a X b X" splits into 3
	/// pieces, so the count is 2.
	/// </summary>
	static int Count(string p_text, string p_word)
	{
		return p_text.Split(p_word).Length - 1;
	}
}
