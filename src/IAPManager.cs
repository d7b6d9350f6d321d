/*
 * Sets up Unity IAP with four consumable coin packs and one non-consumable ad-removal product,
 * then grants the reward when the store confirms a purchase. Start calls InitializePurchasing, and
 * the store answers later through OnInitialized, which stores the controller and extension
 * provider. Until that happens, IsInitialized is false and every buy request is logged and
 * dropped. The public Buy methods all go through BuyProductID, which starts a purchase; the store
 * then calls ProcessPurchase on success or OnPurchaseFailed, and these show congoPanel or
 * tryAgainPanel. Coin totals live in DataHelperScript.COINS and are copied to PlayerPrefs after
 * each grant.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Implements IStoreListener so that UnityPurchasing.Initialize can take this object as the
/// receiver of the initialization and purchase callbacks.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    //PANELS
    public GameObject congoPanel, tryAgainPanel;

    /// <summary>
    /// Null until OnInitialized runs. Both this and the extension provider must be set before
    /// BuyProductID will start a purchase.
    /// </summary>
    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    //Instance of IAP
    public static IAPManager Instance { set; get; }

    //PRODUCT_ID'S
    public static string PRODUCT_1500_COINS = "coins1500";
    /// <summary>
    /// These IDs, with the one above, are matched ordinally in ProcessPurchase, so the ID
    /// configured in the store must match exactly, case included.
    /// </summary>
    public static string PRODUCT_3000_COINS = "coins3000";
    public static string PRODUCT_7000_COINS = "coins7000";
    public static string PRODUCT_10000_COINS = "coins10000";
    public static string PRODUCT_NO_ADS = "noads";

    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";


    private void Awake()
    {
        // Plain assignment with no duplicate check, so the IAPManager whose Awake runs last
        // becomes Instance. IAPModel's buttons reach the store through this property.
        Instance = this;
    }

    private void Start()
    {
        // InitializePurchasing also returns early once initialized, so this check only avoids
        // building a second configuration.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    //CREATING THE PRODUCT BUILDER AND ADDING PRODUCT
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_1500_COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_3000_COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_7000_COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_10000_COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);

        // Initialization is asynchronous: the outcome arrives later in OnInitialized or
        // OnInitializeFailed, not on return from this call.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are assigned together in OnInitialized, so they become non-null at the
        // same moment.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy1500Coins()
    {
        BuyProductID(PRODUCT_1500_COINS);
    }
    public void Buy3000Coins()
    {
        BuyProductID(PRODUCT_3000_COINS);
    }
    public void Buy7000Coins()
    {
        BuyProductID(PRODUCT_7000_COINS);
    }
    public void Buy10000Coins()
    {
        BuyProductID(PRODUCT_10000_COINS);
    }
    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }

    //BUY
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID gives null for an ID missing from the catalog, and availableToPurchase can be
            // false for a product the store does not offer, so both cases fall through to the FAIL
            // log.
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Returns at once. The result comes back later through ProcessPurchase or
                // OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logged. The controller stays null, so every later buy takes the "Not initialized"
        // branch unless InitializePurchasing is called again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    //PROCESSING THE PURCHASED PRODUCT
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1500_COINS, StringComparison.Ordinal))
        {
            Debug.Log("Bought 1500 coins");
            // Adds to the shared in-memory total and then saves it under "Coins". For example, 200
            // coins becomes 1700, and 1700 is stored.
            DataHelperScript.COINS += 1500;
            PlayerPrefs.SetInt("Coins", DataHelperScript.COINS);
            congoPanel.GetComponentInChildren<Text>().text = "Bought 1500 coins";
            congoPanel.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_3000_COINS, StringComparison.Ordinal))
        {
            Debug.Log("Bought 3000 coins");
            DataHelperScript.COINS += 3000;
            PlayerPrefs.SetInt("Coins", DataHelperScript.COINS);
            congoPanel.GetComponentInChildren<Text>().text = "Bought 3000 coins";
            congoPanel.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_7000_COINS, StringComparison.Ordinal))
        {
            Debug.Log("Bought 7000 coins");
            DataHelperScript.COINS += 7000;
            PlayerPrefs.SetInt("Coins", DataHelperScript.COINS);
            congoPanel.GetComponentInChildren<Text>().text = "Bought 7000 coins";
            congoPanel.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_10000_COINS, StringComparison.Ordinal))
        {
            Debug.Log("Bought 10000 coins");
            DataHelperScript.COINS += 10000;
            PlayerPrefs.SetInt("Coins", DataHelperScript.COINS);
            congoPanel.GetComponentInChildren<Text>().text = "Bought 10000 coins";
            congoPanel.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            Debug.Log("Bought No Ads");
            congoPanel.SetActive(true);
            congoPanel.GetComponentInChildren<Text>().text = "Ads Removed!!";
            // The ad flag is cleared both in memory and in PlayerPrefs under "Ads", so the
            // purchase carries over to the next launch.
            DataHelperScript.Ads = 0;
            PlayerPrefs.SetInt("Ads", 0);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            // An unknown product shows the try-again panel, but the method still reports Complete
            // below.
            tryAgainPanel.SetActive(true);
        }

        // Complete tells the store that the purchase is finished, so consumables can be bought
        // again. The return value is the same for every branch.
        return PurchaseProcessingResult.Complete;
    }

    //IF PURCHASE FAILS
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID, not definition.id, so it may differ from the constants
        // above.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        tryAgainPanel.SetActive(true);
    }
}
