using UnityEngine;
using System.Collections.Generic;
using SolraRix;
using UnityEngine.Purchasing;

/// <summary>
/// Store screen: lists the card packs for the current country and language, and routes pack taps to
/// the IAP pop-up and then to the purchase.
/// </summary>
public class Boutique : MonoBehaviour {

    public Transform m_ContentTransform;
    public GameObject m_PackButtonPrefab;
    public GameObject m_PanelWait;
    public GameObject m_BtnRestore;
    public IAPPopUpPanel m_IAPPopUpPanel;

    private void OnEnable()
    {
        // Make sure the Purchaser is Initialized
        SetMode(S_Purchaser.Instance.IsInitialized() );
        m_IAPPopUpPanel.gameObject.SetActive(false);

        // Subscribe the OnInitializedDelegate, to update the UI
        S_Purchaser.Instance.m_onInitializedDelegate += HandleOnInitializedDelegate;

        // Subscribe the onItemBuyed delegate to hide the popup
        S_Purchaser.Instance.m_onItemBuyedDelegate += HandleOnItemBuyedDelegate;

        // If the purchaser is not initialized, well, request it !
        if(!S_Purchaser.Instance.IsInitialized())
        {
            // Completion is reported through m_onInitializedDelegate, which calls SetMode again.
            S_Purchaser.Instance.InitializePurchasing();
        }

        // Handle Country changement
        S_Locate.Instance.OnCountryChangedDelegate += HandleOnCountryChanged;

        // Handle pack addition
        CardsPackManager.Instance.OnPackAddedDelegate += HandleOnPackAdded;

        // Subscribe to the IAP DelegatePopup event
        m_IAPPopUpPanel.OnClickToBuyHandleDelegate += HandleOnClickToBuy;
    }

    private void OnDisable()
    {
        // Unsubscribe the country changed event
        if(S_Locate.Instance)
        {
            S_Locate.Instance.OnCountryChangedDelegate -= HandleOnCountryChanged;
        }

        // Unsubscribe the OnPackAddedDelegate
        if(CardsPackManager.Instance)
        {
            CardsPackManager.Instance.OnPackAddedDelegate -= HandleOnPackAdded;
        }

        if(S_Purchaser.Instance)
        {
            S_Purchaser.Instance.m_onInitializedDelegate -= HandleOnInitializedDelegate;
            S_Purchaser.Instance.m_onItemBuyedDelegate -= HandleOnItemBuyedDelegate;
        }

        // Unsubscribe to the IAP DelegatePopup event
        if(m_IAPPopUpPanel)
        {
            m_IAPPopUpPanel.OnClickToBuyHandleDelegate -= HandleOnClickToBuy;
        }
    }

    private void HandleOnInitializedDelegate(bool p_Success, string p_FailureMessage)
    {
        SetMode( S_Purchaser.Instance.IsInitialized() );
    }

    private void HandleOnPackAdded(CardsPack p_cardsPack)
    {
        UpdatePackListUI();
    }

    private void HandleOnCountryChanged(ISO3166Country p_country)
    {
        UpdatePackListUI();
    }

    private void UpdatePackListUI()
    {
        ClearContent();
        // Add packs linked to the current country and language 
        Populate( CardsPackManager.Instance.GetAllCardsPackByCountryAndLanguage(S_Locate.Instance.CurrentCountry.Alpha2, S_Locate.Instance.CurrentLanguage.Alpha2));
    }

    private void ClearContent()
    {
        foreach (Transform child in m_ContentTransform)
            Destroy(child.gameObject);
    }

    /// <summary>
    /// Sets the mode, to dsplay the wait panel if necessary
    /// </summary>
    private void SetMode(bool p_available)
    {
        // The wait panel stays up until the purchaser is initialized. The restore button is always
        // hidden here.
        if (p_available)
        {
            UpdatePackListUI();
        }
        else
        {
            ClearContent();
        }

        m_PanelWait.SetActive(!p_available);
        m_BtnRestore.SetActive(false);
    }

    /// <summary>
    /// Handles the on item buyed delegate.
    /// </summary>
    /// <param name="p_ProductID">P product I.</param>
    /// <param name="p_Success">If set to <c>true</c> p success.</param>
    /// <param name="p_FailureMessage">P failure message.</param>
    private void HandleOnItemBuyedDelegate(IAPObject p_ProductID, bool p_Success, string p_FailureMessage)
    {
        // Hide the wait panel and the pop up
        m_PanelWait.SetActive(false);

        m_IAPPopUpPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Populate this panel with TuP cards
    /// </summary>
    private void Populate(List<CardsPack> cardsPacks)
    {
        // An empty or missing list leaves the store blank and only logs an error.
        if(cardsPacks == null || cardsPacks.Count == 0)
        {
            Debug.LogError("Unable to populate the store. No CardsPack found");
            return;
        }

        foreach (CardsPack cardsPack in cardsPacks)
        {
            var packButton = Instantiate(m_PackButtonPrefab);

            PackButton packButtonScript = packButton.GetComponent<PackButton>() ;
            // Each new button gets its own subscription. The buttons are destroyed on every
            // refresh, which drops those subscriptions with them.
            packButtonScript.OnClickOnPackDelegate += HandleOnClickOnPack;

            packButtonScript.SetCardsPack(cardsPack);

            packButton.transform.SetParent(m_ContentTransform, false);
        }
    }

    /// <summary>
    /// Handles the on click on pack delegate.
    /// </summary>
    /// <param name="p_cardsPack">P cards pack.</param>
    void HandleOnClickOnPack(CardsPack p_cardsPack)
    {
        // If null, do nothing
        if (p_cardsPack == null)
        {
            Trace.LogWarning("Tryning to show pop up iap for null cardsPack");
            return;
        }

        // Show the pop up iap for this pack
        m_IAPPopUpPanel.SetCardsPack(p_cardsPack, true);
    }

    void HandleOnClickToBuy(CardsPack p_cardsPack)
    {
        // If null, do nothing
        if (p_cardsPack == null)
        {
            Trace.LogWarning("Tryning to buy null cardsPack");
            return;
        }

        // Packs that are already available are ignored. The wait panel is shown until the
        // item-bought callback hides it again.
        if (p_cardsPack && !Singleton<CardsPackManager>.Instance.IsCardPackAvailable(p_cardsPack))
        {
            if (Debug.isDebugBuild)
            {
                Trace.Log("Buying {0} pack (ID : {1})", p_cardsPack.CountryID, p_cardsPack.PackID);
            }

            m_PanelWait.SetActive(true);
            Singleton<CardsPackManager>.Instance.BuyCardsPack(p_cardsPack);
        }

    }

    public void RestorePurchase()
    {
        Singleton<S_Purchaser>.Instance.RestorePurchases();
    }
}
