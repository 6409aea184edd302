/*
 * Keeps the list of card packs the player may use, stored as CardsPackData in a file under the
 * persistent data path. Awake loads that list, discards it when it is missing or names a pack
 * absent from m_CardsPacks, adds the free packs, saves it and then starts store initialization. A
 * successful purchase reported by S_Purchaser is matched to a configured pack by its store id,
 * appended, announced through OnPackAddedDelegate and saved again. Lookups by country and language
 * build an id such as "FR-fr" and filter the configured or unlocked lists by it.
 */
using System.Collections.Generic;
using UnityEngine;
using SolraRix;
//---------------------------------------------------------
public class CardsPackManager : Singleton< CardsPackManager >
{
    //---------------------------------------------------------
    public delegate void OnPackAdded(CardsPack p_cardsPack);

    /// <summary>
    /// Tous les packs existants du jeu
    /// </summary>
    [Tooltip("Tous les packs existants du jeu")]
    public List<CardsPack> m_CardsPacks;

    /// <summary>
    /// Liste des paquets des cartes disponibles gratuitement
    /// </summary>
    [Tooltip("Liste des paquets des cartes disponibles gratuitement")]
    public List<CardsPack> m_FreeCardsPacks;

    /// <summary>
    /// Invoked after a newly bought pack is added to the unlocked list and before the list is
    /// saved; null means no listener.
    /// </summary>
    public OnPackAdded OnPackAddedDelegate;

    private const string TAG                       = "CardsPackManager";
    /// <summary>
    /// File name of the unlocked list, combined with Application.persistentDataPath for both load
    /// and save.
    /// </summary>
    private const string CARDSPACK_FILE            = "CardsPack";

	/// <summary>
	/// Unlocked packs as saved data; filled in Awake before any purchase handler is subscribed, so
	/// the handlers can append to it.
	/// </summary>
	private List< CardsPackData > m_AvailableCardsPacksData;

    //---------------------------------------------------------
    private void Awake()
    {
        // Loading runs first so the unlocked list exists before purchasing starts; Unity calls
        // OnEnable, which subscribes the purchase handlers, after Awake.
        LoadUnlockedCardsPack();
        S_Purchaser.Instance.InitializePurchasing();
    }

    //---------------------------------------------------------
    private void OnEnable()
    {
        // These subscriptions are matched by the removals in OnDisable, so disabling and enabling
        // again does not add duplicate handlers.
        S_Purchaser.Instance.m_onInitializedDelegate += HandleOnInitializedDelegate;
        S_Purchaser.Instance.m_onItemBuyedDelegate += HandleOnItemBuyedDelegate;

        //Si au resume du jeu (ex : crash de l'app de payement) OnInitialized n'est jamais appelé
        if (S_Purchaser.Instance.IsInitialized())
        {
            Trace.TLog(TAG, "S_Purchaser already initialized");
        }
    }

    //---------------------------------------------------------
    private void OnDisable()
    {
        // The Unity null check skips the purchaser once it is destroyed, e.g. during shutdown.
        if (S_Purchaser.Instance)
        {
            S_Purchaser.Instance.m_onInitializedDelegate -= HandleOnInitializedDelegate;
            S_Purchaser.Instance.m_onItemBuyedDelegate -= HandleOnItemBuyedDelegate;
        }
    }
    
    //---------------------------------------------------------
    /// <summary>
    /// Retourne tous les packs de la langue et du pays demandées
    /// </summary>
    /// <param name="p_country"> Code du pays sur deux lettres : FR, ES, US... </param>
    /// <param name="p_language"> Code du langage sur deux lettres : fr, es, en... </param>
    public List<CardsPack> GetAllCardsPackByCountryAndLanguage(string p_country, string p_language)
    {
        // Country and language join with a hyphen, e.g. "ES" and "ca" give "ES-ca", the form
        // compared against each pack's CountryID.
        return GetAllCardsPackByCountryID(string.Format("{0}-{1}", p_country, p_language));
    }
    
    //---------------------------------------------------------
    public string[] GetUnlockedCardsPackByCountryAndLanguage(string p_country, string p_language)
    {
        return GetUnlockedCardsPackByCountryID(string.Format("{0}-{1}", p_country, p_language));
    }
    
    //---------------------------------------------------------
    /// <summary>
    /// Retourne tous CardsPack correspondant au countryID (FR-fr, ES-es , ect...)
    /// </summary>
    private List<CardsPack> GetAllCardsPackByCountryID(string p_countryID)
    {
        List<CardsPack> l_allCountryCardsPack = new List<CardsPack>();

        foreach(CardsPack l_cardsPack in m_CardsPacks)
        {
            // Case is ignored here, so "fr-FR" also matches a pack whose CountryID is "FR-fr".
            if (string.Equals(l_cardsPack.CountryID, p_countryID, System.StringComparison.OrdinalIgnoreCase))
            {
                l_allCountryCardsPack.Add(l_cardsPack);
            }
        }

        return l_allCountryCardsPack;
    }

    //---------------------------------------------------------
    /// <summary>
    /// Retourne tous les packs du pays et de la langue demandé auquels on a accès
    /// </summary>
    private string[] GetUnlockedCardsPackByCountryID(string p_countryID)
    {
        List< string > l_unlockedCardsPackForSpecificCountry = new List< string >();

        // Returns each matching entry's Tag, not its PackID, in list order; no match gives an
        // empty array.
        foreach(CardsPackData l_cardsPackData in m_AvailableCardsPacksData)
        {
            if(string.Equals(l_cardsPackData.CountryID, p_countryID, System.StringComparison.OrdinalIgnoreCase))
            {
                l_unlockedCardsPackForSpecificCountry.Add(l_cardsPackData.Tag);
            }
        }
        
        return l_unlockedCardsPackForSpecificCountry.ToArray();
    }

    //---------------------------------------------------------
    public bool IsCardPackAvailable(CardsPack p_cardPack)
    {
        foreach(CardsPackData l_cardsPackData in m_AvailableCardsPacksData)
        {
            // A pack counts as unlocked when both PackID and CountryID match, the country compared
            // case-sensitively, unlike the country filters above.
            if(p_cardPack.PackID == l_cardsPackData.PackID && string.Equals(p_cardPack.CountryID, l_cardsPackData.CountryID))
            {
                return true;
            }
        }
        return false;
    }

    //---------------------------------------------------------
    public void BuyCardsPack(CardsPack p_cardPack)
    {
        // Only starts the store purchase; the pack is unlocked later in HandleOnItemBuyedDelegate
        // if the store reports success.
        S_Purchaser.Instance.BuyProductID(p_cardPack.UnityIAPID);
    }

    //---------------------------------------------------------
    public string GetStringPriceStore(CardsPack p_cardPack)
    {
        if( p_cardPack == null )
        {
            return string.Empty;
        }

        IAPObject l_products = S_Purchaser.Instance.GetUpdatedIAP( p_cardPack.UnityIAPID );
        
        // An unknown store product gives an empty string, as a null pack does.
        return(null!=l_products) ? l_products.priceString : string.Empty;
    }
    
    //---------------------------------------------------------
    private void AddUnlockedCardPack(CardsPack p_cardsPack)
    {
        // A pack already unlocked is ignored: no delegate call and no save.
        if(IsCardPackAvailable(p_cardsPack))
        {
            if( Debug.isDebugBuild )
                Trace.TLogWarning(TAG, "Tentative d'ajout d'un card pack déjà possédé : {0}", p_cardsPack.UnityIAPID);
            return;
        }

		// Appended before the delegate runs, so listeners already see the pack as available.
		m_AvailableCardsPacksData.Add(p_cardsPack.Data);

        if( Debug.isDebugBuild )
            Trace.TLog(TAG, "Ajout d'un card pack disponible : {0}", p_cardsPack.UnityIAPID);
        
        if(null != OnPackAddedDelegate)
            OnPackAddedDelegate(p_cardsPack);
        
        // Saving after every unlock keeps the file in step with the list.
        SaveUnlockedCardsPack();
    }
    
    //---------------------------------------------------------
    private void HandleOnInitializedDelegate(bool p_Success, string p_FailureMessage)
    {
        // Only logs the outcome; no state changes here either way.
        if (p_Success)
        {
            Trace.TLog(TAG, "Purchasing Initialized : SUCCESS");
        }
        else
        {
            Trace.TLog(TAG, "Purchasing Initialized : FAILED");
        }
    }

    //---------------------------------------------------------
    private void HandleOnItemBuyedDelegate(IAPObject p_IAP, bool p_Success, string p_FailureMessage)
    {
        // A failed purchase only logs its message; a successful one unlocks the configured pack
        // with the same store id.
        if (p_Success)
        {
            CardsPack l_cardsPack = GetCardsPackFromIAP(p_IAP);
            if(null != l_cardsPack)
            {
                Trace.TLog(TAG, "Achat du pack : {0}", l_cardsPack.UnityIAPID);
                AddUnlockedCardPack(l_cardsPack);
            }
            else
            {
                Trace.TLogError(TAG, "Impossible de retrouver le cards pack correspondant à l'achat : {0}", p_IAP.objectName);
            }
        }
        else
        {
            Trace.TLog(TAG, "Achat impossible : {0}", p_FailureMessage);
        }
    }
    
    //---------------------------------------------------------
    private CardsPack GetCardsPackFromIAP(IAPObject p_ProductID)
    {
        Trace.TLog(TAG, "Recherche du pack correspondant au produit : " + p_ProductID.unityIAPID);
        foreach(CardsPack l_cardsPack in m_CardsPacks)
        {
            // Store ids compare ignoring case; the first matching configured pack wins, and no
            // match gives null, which the caller logs.
            if(string.Equals(l_cardsPack.UnityIAPID, p_ProductID.unityIAPID, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return l_cardsPack;
            }
        }
        return null;
    }

    //---------------------------------------------------------
    private void LoadUnlockedCardsPack()
    {
        // A null result from deserialization is treated like a corrupt file below.
        m_AvailableCardsPacksData = IO.DeserializeFromFile< List< CardsPackData > >(CARDSPACK_FILE, Application.persistentDataPath);

        bool l_ReloadFromScratch = false;
		if (m_AvailableCardsPacksData == null)
		{
			l_ReloadFromScratch = true;
		}
		else
		{
			// One saved entry with no configured pack of the same PackID and exact CountryID
			// discards the whole saved list, not just that entry; e.g. three saved packs with one
			// unknown leave an empty list before the free packs are re-added.
			foreach (CardsPackData l_cardsPackData in m_AvailableCardsPacksData)
			{
				bool l_Found = false;
				foreach (CardsPack l_cardsPack in m_CardsPacks)
				{
					if (l_cardsPack.PackID == l_cardsPackData.PackID
						&& string.Equals(l_cardsPack.CountryID, l_cardsPackData.CountryID))
					{
						l_Found = true;
						break;
					}
				}
				if (l_Found == false)
				{
					if (Debug.isDebugBuild)
						Trace.TLogWarning(gameObject, TAG, "Cards packs Corrupted");
					l_ReloadFromScratch = true;
					break;
				}
			}
		}

        if(l_ReloadFromScratch)
        {
            if(Debug.isDebugBuild)
                Trace.TLogWarning(gameObject, TAG, "Cards packs failed to load");
            // Compute default cardsPack set
            m_AvailableCardsPacksData = new List<CardsPackData>();
        }
        else
        {
            if(Debug.isDebugBuild)
                Trace.TLog(gameObject, TAG, "Cards packs successfully loaded");
        }

        // Add the default free cards pack
        foreach(CardsPack l_cardPack in m_FreeCardsPacks)
            AddIfNeeded(l_cardPack.Data);

        // The list is saved even after a clean load, so the file also gets any free packs added
        // just above.
        SaveUnlockedCardsPack();
    }

    //---------------------------------------------------------
    private bool IsCardPackInAvailableCardsPacks(CardsPackData p_cardPackData)
    {
        // Same PackID plus exact CountryID rule as IsCardPackAvailable, but taking saved data
        // instead of a pack.
        foreach(CardsPackData l_cardsPackData in m_AvailableCardsPacksData)
        {
            if(p_cardPackData.PackID == l_cardsPackData.PackID && string.Equals(p_cardPackData.CountryID, l_cardsPackData.CountryID))
            {
                return true;
            }
        }

        return false;
    }

    //---------------------------------------------------------
	private void AddIfNeeded(CardsPackData p_cardPackData)
    {
        // Keeps free packs from being listed twice when the saved file already has them.
        if(!IsCardPackInAvailableCardsPacks(p_cardPackData))
        {
            m_AvailableCardsPacksData.Add(p_cardPackData);
        }
    }

    //---------------------------------------------------------
    private void SaveUnlockedCardsPack()
    {
        // Null only before LoadUnlockedCardsPack has run; the file is then left untouched.
        if (m_AvailableCardsPacksData == null )
        {
            if( Debug.isDebugBuild )
                Trace.TLogError(gameObject, TAG, "Unable to save unlocked cards pack. 'm_UnlockedCardsPacks' is null.");
            return;
        }

        // A failed write is only logged; the in-memory list keeps the change either way.
        if (IO.SerializeToFile< List< CardsPackData > >( m_AvailableCardsPacksData, CARDSPACK_FILE, Application.persistentDataPath))
        {
            if(Debug.isDebugBuild)
                Trace.TLog(gameObject, TAG, "Unlocked cards pack saved to '{0}'.", CARDSPACK_FILE);
        }
        else
        {
            if( Debug.isDebugBuild )
                Trace.TLogError(gameObject, TAG, "Unlocked cards pack failed to save to '{0}'.", CARDSPACK_FILE);
        }
    }
}
