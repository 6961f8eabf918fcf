// Stand-in for the native plugin suite's in-app billing (Google Play billing through
// AndroidInAppPurchaseManager, StoreKit through IOSInAppPurchaseManager) and its message pop-ups.
// The store is unavailable: nothing is owned, every request fails and the failure is reported
// through the same events a working store would raise.
using System;
using System.Collections.Generic;
using UnityEngine;

// --- Android (Google Play billing) ---

public class GoogleProductTemplate
{
	public string SKU;
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string token;
}

public class BillingResult
{
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
}

/// <summary>What the player owns: nothing.</summary>
public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();

	public bool IsProductPurchased(string SKU) { return false; }
}

public class AndroidInAppPurchaseManager
{
	// Google Play's BILLING_UNAVAILABLE and ITEM_NOT_OWNED responses.
	const int BillingUnavailable = 3, ItemNotOwned = 8;

	public static AndroidInAppPurchaseManager Client { get; } = new AndroidInAppPurchaseManager();

	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	public AndroidInventory Inventory { get; } = new AndroidInventory();

	static BillingResult Failure(int response, string message) { return new BillingResult { isSuccess = false, response = response, message = message }; }

	/// <summary>Registers a product id with the store; nothing is sold.</summary>
	public void AddProduct(string SKU) { }

	public void Connect(string base64EncodedPublicKey) { ActionBillingSetupFinished?.Invoke(Failure(BillingUnavailable, "Billing service unavailable")); }

	public void RetrieveProducDetails() { ActionRetrieveProducsFinished?.Invoke(Failure(BillingUnavailable, "Billing service unavailable")); }

	public void Purchase(string SKU) { ActionProductPurchased?.Invoke(Failure(BillingUnavailable, "Billing service unavailable")); }

	public void Consume(string SKU) { ActionProductConsumed?.Invoke(Failure(ItemNotOwned, "Item not owned")); }
}

/// <summary>A native message box on Android: only logged.</summary>
public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("[AndroidMessage] " + title + ": " + message);
		return new AndroidMessage();
	}
}

// --- iOS (StoreKit) ---

public class ISN_Error
{
	public int Code;
	public string Description;
}

public class ISN_Result
{
	public bool IsSucceeded;
	public ISN_Error Error;

	internal static ISN_Result Failed(string description) { return new ISN_Result { IsSucceeded = false, Error = new ISN_Error { Code = 1, Description = description } }; }
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSStoreKitResult
{
	public string ProductIdentifier;
	public InAppPurchaseState State;
	public string Receipt;
	public string TransactionIdentifier;
	public ISN_Error Error;
}

public class IOSStoreKitVerificationResponse
{
	public int status;
	public string receipt;
	public string originalJSON;
	public string productIdentifier;
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
	// Apple's verifyReceipt status for "the receipt could not be authenticated".
	const int ReceiptNotAuthenticated = 21003;

	public static event Action<ISN_Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;
	public static event Action<bool> OnPurchasesStateSettingsLoaded;

	public bool IsStoreLoaded { get { return false; } }

	public bool IsWaitingLoadResult { get { return false; } }

	public bool IsInAppPurchasesEnabled { get { return false; } }

	public List<string> products { get; } = new List<string>();

	/// <summary>Registers a product id with the store; nothing is sold.</summary>
	public void addProductId(string productId) { }

	public void loadStore() { OnStoreKitInitComplete?.Invoke(ISN_Result.Failed("The store is unavailable")); }

	public void buyProduct(string productId)
	{
		var error = new ISN_Error { Code = 0, Description = "The store is unavailable" }; // StoreKit's SKErrorUnknown
		OnTransactionComplete?.Invoke(new IOSStoreKitResult { ProductIdentifier = productId, State = InAppPurchaseState.Failed, Error = error });
	}

	public void VerifyLastPurchase(string url) { OnVerificationComplete?.Invoke(new IOSStoreKitVerificationResponse { status = ReceiptNotAuthenticated }); }

	/// <summary>Nothing was bought, so nothing is restored.</summary>
	public void RestorePurchases() { }
}

/// <summary>A native message box on iOS: only logged.</summary>
public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message) { Debug.Log("[IOSNativePopUp] " + title + ": " + message); }
}
