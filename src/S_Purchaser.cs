using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using SolraRix;

/// <summary>
/// The store: initialises it with the IAPObjects set on this component, buys and restores them, and
/// reports the results through m_onInitializedDelegate and m_onItemBuyedDelegate.
/// </summary>
public class S_Purchaser : Singleton<S_Purchaser>, IStoreListener
{
    private static string k_tag = "S_Purchaser";

    [Tooltip("Every product of the game")]
    public List<IAPObject> m_IAPObjects;

    public delegate void OnInitializedDelegate(bool p_Success, string p_FailureMessage);
    /// <summary>
    /// Called once the store answers the initialisation, on success or failure.
    /// </summary>
    public OnInitializedDelegate m_onInitializedDelegate;

    public delegate void OnItemBuyedDelegate(IAPObject p_IAP, bool p_Success, string p_FailureMessage);
    /// <summary>
    /// Called for every purchase that succeeds (restored ones included) or fails.
    /// </summary>
    public OnItemBuyedDelegate m_onItemBuyedDelegate;

    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Set while the store has not answered an initialisation request, so it is asked only once.
    /// </summary>
    private bool m_Initializing;

    //---------------------------------------------------------
    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //---------------------------------------------------------
    /// <summary>
    /// Asks the store to initialise with every store item of m_IAPObjects. The answer comes later,
    /// through OnInitialized or OnInitializeFailed. Does nothing when initialised or waiting.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized() || m_Initializing)
            return;

        ConfigurationBuilder l_builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        if (m_IAPObjects != null)
        {
            foreach (IAPObject l_iap in m_IAPObjects)
            {
                if (l_iap.storeItem)
                    l_builder.AddProduct(l_iap.unityIAPID, l_iap.productType);
            }
        }

        m_Initializing = true;
        UnityPurchasing.Initialize(this, l_builder);
    }

    //---------------------------------------------------------
    /// <summary>
    /// Starts the purchase of a product. The result comes through m_onItemBuyedDelegate; it fails at
    /// once when the store is not initialised or does not sell the product.
    /// </summary>
    public void BuyProductID(string p_productId)
    {
        IAPObject l_iap = FindIAP(p_productId);

        if (!IsInitialized())
        {
            PurchaseFailed(l_iap, string.Format("Purchasing not initialized, unable to buy '{0}'", p_productId));
            return;
        }

        Product l_product = (l_iap != null) ? m_StoreController.products.WithID(l_iap.unityIAPID) : null;
        if (l_product == null || !l_product.availableToPurchase)
        {
            PurchaseFailed(l_iap, string.Format("Product '{0}' not found or not available for purchase", p_productId));
            return;
        }

        Trace.TLog(k_tag, "Purchasing product '{0}'", l_product.definition.id);
        m_StoreController.InitiatePurchase(l_product);
    }

    //---------------------------------------------------------
    /// <summary>
    /// Asks the store for the products already owned; each one comes back through ProcessPurchase.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Trace.TLogWarning(k_tag, "Purchasing not initialized, unable to restore purchases");
            return;
        }

        Trace.TLog(k_tag, "Restoring purchases");
        IAppleExtensions l_apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
        l_apple.RestoreTransactions(OnTransactionsRestored);
    }

    //---------------------------------------------------------
    /// <summary>
    /// The IAPObject of a product, its priceString refreshed from the store when the store gives
    /// one; null when no IAPObject has that id.
    /// </summary>
    public IAPObject GetUpdatedIAP(string p_productId)
    {
        IAPObject l_iap = FindIAP(p_productId);
        if (l_iap == null || !IsInitialized())
            return l_iap;

        Product l_product = m_StoreController.products.WithID(l_iap.unityIAPID);
        if (l_product != null && l_product.metadata != null && !string.IsNullOrEmpty(l_product.metadata.localizedPriceString))
            l_iap.priceString = l_product.metadata.localizedPriceString;

        return l_iap;
    }

    //---------------------------------------------------------
    /// <summary>
    /// The IAPObject with that id, compared ignoring case as CardsPackManager does; null if none.
    /// </summary>
    private IAPObject FindIAP(string p_productId)
    {
        if (m_IAPObjects == null)
            return null;

        foreach (IAPObject l_iap in m_IAPObjects)
        {
            if (string.Equals(l_iap.unityIAPID, p_productId, System.StringComparison.OrdinalIgnoreCase))
                return l_iap;
        }
        return null;
    }

    //---------------------------------------------------------
    private void PurchaseFailed(IAPObject p_iap, string p_message)
    {
        Trace.TLogWarning(k_tag, p_message);

        if (null != m_onItemBuyedDelegate)
            m_onItemBuyedDelegate(p_iap, false, p_message);
    }

    //---------------------------------------------------------
    private void OnTransactionsRestored(bool p_result)
    {
        // The restored products have already come through ProcessPurchase.
        Trace.TLog(k_tag, "Restore purchases finished : {0}", p_result ? "SUCCESS" : "FAILED");
    }

    #region IStoreListener
    //---------------------------------------------------------
    public void OnInitialized(IStoreController p_controller, IExtensionProvider p_extensions)
    {
        m_Initializing = false;
        m_StoreController = p_controller;
        m_StoreExtensionProvider = p_extensions;

        Trace.TLog(k_tag, "Purchasing initialized with {0} products", p_controller.products.all.Length);

        if (null != m_onInitializedDelegate)
            m_onInitializedDelegate(true, null);
    }

    //---------------------------------------------------------
    public void OnInitializeFailed(InitializationFailureReason p_error)
    {
        // A later InitializePurchasing may ask again.
        m_Initializing = false;

        Trace.TLogWarning(k_tag, "Purchasing initialization failed : {0}", p_error);

        if (null != m_onInitializedDelegate)
            m_onInitializedDelegate(false, p_error.ToString());
    }

    //---------------------------------------------------------
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs p_args)
    {
        string l_productId = p_args.purchasedProduct.definition.id;
        IAPObject l_iap = FindIAP(l_productId);

        if (l_iap == null)
        {
            Trace.TLogError(k_tag, "Purchase of an unknown product '{0}'", l_productId);
        }
        else
        {
            Trace.TLog(k_tag, "Purchase of '{0}' succeeded", l_productId);

            if (null != m_onItemBuyedDelegate)
                m_onItemBuyedDelegate(l_iap, true, null);
        }

        return PurchaseProcessingResult.Complete;
    }

    //---------------------------------------------------------
    public void OnPurchaseFailed(Product p_product, PurchaseFailureReason p_reason)
    {
        Trace.TLogWarning(k_tag, "Purchase of '{0}' failed : {1}", p_product.definition.id, p_reason);

        if (null != m_onItemBuyedDelegate)
            m_onItemBuyedDelegate(FindIAP(p_product.definition.id), false, p_reason.ToString());
    }
    #endregion
}
