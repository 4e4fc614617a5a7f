using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class InappController: MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so the store connection outlives this component and is not set up twice when the
    /// scene reloads.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public Text pack1Price;
    public Text pack2Price;
    public Text pack3Price;
    public Text pack4Price;
    public Text pack5Price;
    public Text pack6Price;
    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers
    private static string pack1Consumable =    "com.lanbenex.insatiaio.pack1";
    private static string pack2Consumable = "com.lanbenex.insatiaio.pack2";
    private static string pack3Consumable = "com.lanbenex.insatiaio.pack3";
    private static string pack4Consumable = "com.lanbenex.insatiaio.pack4";
    private static string pack5Consumable = "com.lanbenex.insatiaio.pack5";
    private static string pack6Consumable = "com.lanbenex.insatiaio.pack6";

    private static string kProductIDNonConsumable = "com.lanbenex.insatiaio.noads";

    // Store-specific product identifiers
    private static string kProductNameNoAds = "com.lanbenex.insatiaio.noads";

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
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
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each pack uses the same product ID on Google Play and the Apple App Store, so the same
        // IDs must exist in both store dashboards.
        builder.AddProduct(pack1Consumable, ProductType.Consumable, new IDs(){
				{ pack1Consumable, GooglePlay.Name },
					{ pack1Consumable, AppleAppStore.Name }});
        builder.AddProduct(pack2Consumable, ProductType.Consumable, new IDs(){
				{ pack2Consumable, GooglePlay.Name },
					{ pack2Consumable, AppleAppStore.Name }});
        builder.AddProduct(pack3Consumable, ProductType.Consumable, new IDs(){
				{ pack3Consumable, GooglePlay.Name },
					{ pack3Consumable, AppleAppStore.Name }});
        builder.AddProduct(pack4Consumable, ProductType.Consumable, new IDs(){
				{ pack4Consumable, GooglePlay.Name },
					{ pack4Consumable, AppleAppStore.Name }});
        builder.AddProduct(pack5Consumable, ProductType.Consumable, new IDs(){
				{ pack5Consumable, GooglePlay.Name },
					{ pack5Consumable, AppleAppStore.Name }});
        builder.AddProduct(pack6Consumable, ProductType.Consumable, new IDs(){
				{ pack6Consumable, GooglePlay.Name },
					{ pack6Consumable, AppleAppStore.Name }});
 
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

	/// <summary>
	/// Pack numbers 1 to 6 map to the six coin packs; any other number is logged as a click but
	/// buys nothing.
	/// </summary>
	public void BuyConsumable(int packNumber)
	{
        AnalyticLogManager.InnAppClicked(packNumber);
        if (packNumber == 1)
            BuyProductID(pack1Consumable);
        else if (packNumber == 2)
            BuyProductID(pack2Consumable);
        else if (packNumber == 3)
            BuyProductID(pack3Consumable);
        else if (packNumber == 4)
            BuyProductID(pack4Consumable);
        else if (packNumber == 5)
            BuyProductID(pack5Consumable);
        else if (packNumber == 6)
            BuyProductID(pack6Consumable);
	}

	public void BuyNonConsumable()
	{
	}

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {
            // Buying before OnInitialized has run only logs a message, so the caller gets no
            // purchase callback for that tap.
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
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
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((bool result) => {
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
    }


    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

		// Fills the price labels with the store's localized price string; a pack the store did not
		// return keeps its label's existing text.
		foreach (var item in m_StoreController.products.all) {
			if (item.definition.id.Equals (pack1Consumable)) {
				pack1Price.text = item.metadata.localizedPriceString;
			} else if (item.definition.id.Equals (pack2Consumable)) {
				pack2Price.text = item.metadata.localizedPriceString;
			} else if (item.definition.id.Equals (pack3Consumable)) {
				pack3Price.text = item.metadata.localizedPriceString;
			} else if (item.definition.id.Equals (pack4Consumable)) {
				pack4Price.text = item.metadata.localizedPriceString;
			} else if (item.definition.id.Equals (pack5Consumable)) {
				pack5Price.text = item.metadata.localizedPriceString;
			} else if (item.definition.id.Equals (pack6Consumable)) {
				pack6Price.text = item.metadata.localizedPriceString;
			}
		}
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Coins are granted here in memory; returning Complete tells the store the purchase is
    /// finished, so it will not be delivered again on the next launch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, pack1Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Every coin pack also turns ads off, so all six branches set IsNoAds.
            Items.coinCountPlayerHas += 600;
            Items.IsNoAds = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack2Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Items.coinCountPlayerHas += 1300;
            Items.IsNoAds = true;
        }   
        else if (String.Equals(args.purchasedProduct.definition.id, pack3Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Items.coinCountPlayerHas += 4200;
            Items.IsNoAds = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack4Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Items.coinCountPlayerHas += 9500;
            Items.IsNoAds = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack5Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Items.coinCountPlayerHas += 20000;
            Items.IsNoAds = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack6Consumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Items.coinCountPlayerHas += 56000;
            Items.IsNoAds = true;
        }
        // Runs for every purchased product, including IDs that match no pack and grant nothing.
        AnalyticLogManager.InnAppBuy(args.purchasedProduct.definition.id);
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
