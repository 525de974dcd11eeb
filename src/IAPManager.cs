using UnityEngine;
using UnityEngine.Purchasing;
using System;

/// <summary>
/// Bridges Unity IAP and GameManager. IStoreListener receives the initialization and purchase
/// callbacks from the store.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance { get; set; }
    /// <summary>
    /// These are static, so a new IAPManager in a reloaded scene sees them already set and its
    /// Start skips initializing again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	/// <summary>
	/// These IDs must match the store's product identifiers exactly. ProcessPurchase compares them
	/// ordinally, so case matters.
	/// </summary>
	public static string PRODUCT_FEMALE_CHAR = "female_character";
	public static string PRODUCT_FEMALE_TATTOOS = "female_tattoos";
	public static string PRODUCT_MALE_TATTOOS = "male_tattoos";
	public static string PRODUCT_NO_ADS = "no_ads";
	private static Action<bool> dd;
	
	void Awake() {
		Instance = this;
	}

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

		// All four are NonConsumable, so the store keeps ownership and a restore can deliver them
		// again through ProcessPurchase.
		builder.AddProduct (PRODUCT_FEMALE_CHAR, ProductType.NonConsumable);
		builder.AddProduct (PRODUCT_FEMALE_TATTOOS, ProductType.NonConsumable);
		builder.AddProduct (PRODUCT_MALE_TATTOOS, ProductType.NonConsumable);
		builder.AddProduct (PRODUCT_NO_ADS, ProductType.NonConsumable);

		// This is asynchronous. Until OnInitialized sets both references, every Buy and
		// RestorePurchases call returns without doing anything.
		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyFemaleCharacter()
	{
		BuyProductID(PRODUCT_FEMALE_CHAR);
	}

	public void BuyFemaleTattoos()
	{
		BuyProductID(PRODUCT_FEMALE_TATTOOS);
	}

	public void BuyMaleTattoos()
	{
		BuyProductID(PRODUCT_MALE_TATTOOS);
	}

	public void BuyNoAds()
	{
		BuyProductID(PRODUCT_NO_ADS);
	}

	/// <summary>
	/// Returns silently when not initialized, when the ID is unknown to this store, or when the
	/// product is unavailable. The caller gets no signal.
	/// </summary>
	void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... stop restoring.
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Previously purchased products
			// are delivered through ProcessPurchase.
			apple.RestoreTransactions((result) => {
			});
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
	}


	/// <summary>
	/// On failure both references stay null, so purchases are ignored until InitializePurchasing is
	/// called again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
	}


	/// <summary>
	/// Runs for fresh purchases and for restored ones, so the GameManager handlers can run more
	/// than once for the same product.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_FEMALE_CHAR, StringComparison.Ordinal))
		{
			GameManager.Instance.BoughtFemaleCharacter();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_FEMALE_TATTOOS, StringComparison.Ordinal))
		{
			GameManager.Instance.BoughtFemaleTattoos();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_MALE_TATTOOS, StringComparison.Ordinal))
		{
			GameManager.Instance.BoughtMaleTattoos();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
		{
			GameManager.Instance.BoughtNoAds();
		}

		// Or ... an unknown product has been purchased by this user.
		else 
		{
			// Unknown IDs still fall through to Complete below, so the store will not deliver them
			// again.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
		// and when that save is delayed.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
