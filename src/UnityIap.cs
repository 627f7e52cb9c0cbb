using System;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;


public class UnityIap : MonoBehaviour, IStoreListener
{
    public static UnityIap Instance;
    public bool IsRequesting = false;
    public Action OnBuyFailed;
    public Action OnBuyCompleted;
    public Action<string> OnPurchasingComplete;

    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    private string _curProductId;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            Debug.Log("Init Iap");
            // Begin to configure our connection to Purchasing

            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        // Create a builder, first passing in a suite of Unity provided stores.
        var module = StandardPurchasingModule.Instance();

        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        Debug.Log("Add Iap key done");

        foreach (var info in UnityIapKey.CoinPack)
        {
            if(info.Key!= string.Empty)
                builder.AddProduct(info.Key, ProductType.NonConsumable);
        }
        
     
        foreach (var info in UnityIapKey.ShipPack)
        {
            if (info.Key != string.Empty)
                builder.AddProduct(info.Key, ProductType.Consumable);
        }
        
        
        foreach (var info in UnityIapKey.DronePack)
        {
            if (info.Key != string.Empty)
                builder.AddProduct(info.Key, ProductType.Consumable);
        }

        builder.AddProduct(UnityIapKey.RemoveAdsKey, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyConsumable(string id, Action onBuyCompleted = null, Action onBuyFailed = null)
    {
        if (IsRequesting)
            return;
        OnBuyCompleted = onBuyCompleted;
        OnBuyFailed = onBuyFailed;
        IsRequesting = true;
        BuyProductID(id);
    }
    
    public void BuyNonConsumable(string id, Action onBuyCompleted = null, Action onBuyFailed = null)
    {
        if (IsRequesting)
            return;
        OnBuyCompleted = onBuyCompleted;
        OnBuyFailed = onBuyFailed;
        IsRequesting = true;
        BuyProductID(id);
    }

    public void BuySubscription()
    {
    }

    void BuyProductID(string productId)
    {
        _curProductId = productId;
        FirebaseAnalytics.LogEvent("iap", "click_buy", productId);
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                IsRequesting = false;
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
            IsRequesting = false;
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

        IsRequesting = false;
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    public string GetLocalPrice(string id)
    {
        if (m_StoreController != null)
        {
            return m_StoreController.products.WithID(id).metadata.localizedPriceString;
        }

        return string.Empty;
    }
    
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        IsRequesting = false;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (OnPurchasingComplete != null)
        {
            OnPurchasingComplete(args.purchasedProduct.definition.id);
        }

        {
                if (OnBuyCompleted != null)
                {
                    OnBuyCompleted();
                    FirebaseAnalytics.LogEvent("iap", "buy_complete", args.purchasedProduct.definition.id);
                }
        }

        // Indicate we have handled this purchase, we will not be informed of it again.
        IsRequesting = false;
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        if (OnBuyFailed != null)
        {
            OnBuyFailed();
            FirebaseAnalytics.LogEvent("iap", "buy_failed", _curProductId);
        }

        IsRequesting = false;
    }
}
