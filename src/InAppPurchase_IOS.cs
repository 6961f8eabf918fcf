using UnityEngine;
using System.Collections.Generic;

public class InAppPurchase_IOS : MonoBehaviour {
	
	private static string  purchaseProductID = string.Empty;
	private static List<string> listOfPurchase = new List<string>();
	private static bool IsInitialized = false;
	
	private void Start() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			init();
		}
	}

	public void init() {
		if(!IOSInAppPurchaseManager.instance.IsStoreLoaded && !IOSInAppPurchaseManager.instance.IsWaitingLoadResult) {
			IOSInAppPurchaseManager.instance.addProductId("small_gem_set");
			IOSInAppPurchaseManager.instance.addProductId("medium_gems_set");
			IOSInAppPurchaseManager.instance.addProductId("suitcae_gems_set");
			IOSInAppPurchaseManager.instance.addProductId("wooden_box_set");
			IOSInAppPurchaseManager.instance.addProductId("bulk_package_set");
			IOSInAppPurchaseManager.instance.addProductId("giant_gems_set");
			
			IOSInAppPurchaseManager.instance.addProductId("welcomepack_1");
			IOSInAppPurchaseManager.instance.addProductId("special_pack_1");

			IOSInAppPurchaseManager.instance.addProductId("small_money_set");
			IOSInAppPurchaseManager.instance.addProductId("medium_money_set");
			IOSInAppPurchaseManager.instance.addProductId("suitcase_money_set");
			IOSInAppPurchaseManager.instance.addProductId("box_of_money");
			IOSInAppPurchaseManager.instance.addProductId("bulk_money_set");
			IOSInAppPurchaseManager.instance.addProductId("giant_money_set");
			
			IOSInAppPurchaseManager.instance.addProductId("special_char_pack");
			IOSInAppPurchaseManager.instance.addProductId("special_pack_1");

			////Chips
			IOSInAppPurchaseManager.instance.addProductId("chips_pack_1");
			IOSInAppPurchaseManager.instance.addProductId("chips_pack_1800");
			IOSInAppPurchaseManager.instance.addProductId("chips_pack_3000");
			
			IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
			IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
			IOSInAppPurchaseManager.OnVerificationComplete+=OnVerificationComplete;
			
			IOSInAppPurchaseManager.instance.loadStore();
		}
	}
	
	private static void OnStoreKitInitComplete(ISN_Result result) {
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
		if(result.IsSucceeded) {
			Debug.Log("StoreKit Init Succeeded"+"Available products count: " + IOSInAppPurchaseManager.instance.products.Count);
			IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded += OnPurchasesStateSettingsLoaded;
		} else {
			Debug.Log("StoreKit Init Failed" + "Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Description);
		}
	}
	
	private static void OnPurchasesStateSettingsLoaded(bool IsInAppPurchasesEnabled) {
		IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded -= OnPurchasesStateSettingsLoaded;
		if(!IOSInAppPurchaseManager.instance.IsInAppPurchasesEnabled) {
			IOSNativePopUpManager.showMessage("Payments Settings State", "Payments is Disabled");
		} else {
			IsInitialized = true;
		}
	}
	private bool isPurchasing = false;
	public void InAppPurchaseRequest(string productString, GameObject buttonPost) {
		startPost = buttonPost;
		if(isPurchasing) return;
		isPurchasing = true;
		IOSInAppPurchaseManager.instance.buyProduct(productString);
	}
	
	private GameObject startPost;
	
	private static void OnTransactionComplete(IOSStoreKitResult response) {
		Debug.Log("OnTransactionComplete: " + response.ProductIdentifier);
		Debug.Log("OnTransactionComplete: state: " + response.State);
		Debug.Log("OnTransactionComplete: Receipt: " + response.Receipt);
		Debug.Log("OnTransactionComplete: TransactionIdentifier: " + response.TransactionIdentifier);
		
		switch(response.State) {
		case InAppPurchaseState.Purchased:
			IOSInAppPurchaseManager.instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
			IOSInAppPurchaseManager.instance.VerifyLastPurchase("https://sandbox.itunes.apple.com/verifyReceipt");
			break;
		case InAppPurchaseState.Restored:
			IOSInAppPurchaseManager.instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
			IOSInAppPurchaseManager.instance.VerifyLastPurchase("https://sandbox.itunes.apple.com/verifyReceipt");
			Debug.Log("Transaction Restored ");
			break;
		case InAppPurchaseState.Deferred:
			Debug.Log("Transaction Deferred ");
			break;
		case InAppPurchaseState.Failed:
			Debug.Log("Transaction failed with error, code: " + response.Error.Code);
			Debug.Log("Transaction failed with error, description: " + response.Error.Description);
			break;
		}
		if(response.State == InAppPurchaseState.Failed) {
			Debug.Log("Transaction Failed" + "Error code: " + response.Error.Code + "\n" + "Error description:" + response.Error.Description);
		} else {
			Debug.Log("Store Kit Responseproduct " + response.ProductIdentifier + " state: " + response.State.ToString());
		}
		
	}
	
	public void RecoverLastItem() {
		IOSInAppPurchaseManager.instance.RestorePurchases();
	}
	
	private void OnVerificationComplete(IOSStoreKitVerificationResponse resp) {
		if (resp.status == 0) {
			if (resp.receipt != null && resp.receipt != string.Empty && listOfPurchase.Contains(resp.receipt)) {
				return;
			} else {
				listOfPurchase.Add(resp.receipt);
			}

			string sandboxString = resp.originalJSON;
			sandboxString = sandboxString.Replace("{\"receipt\":{", string.Empty).Replace("}",string.Empty);
			string[] resultTransactions = sandboxString.Split(',');
			bool flag = true;
			string key = PlayerPrefs.GetString("USER_UNIQUE_ID").Replace("-",string.Empty);
			string plainStr = resp.receipt;
			string tran_ID = "IOS_LastPurchase_Receipt?encrypt=true&password="+key;
			if (ES2.Exists(tran_ID)) {
				string loadStr = ES2.Load<string>(tran_ID);
				if (plainStr.Equals(loadStr)) flag = false;
			}

			foreach (string s in resultTransactions) {
				if (s.Contains("status") && !s.Contains("\"status\":0")) {
					flag = false;
					Debug.Log("status : " + flag);
				}
			}
			if (flag) {
				ES2.Save<string>(plainStr,tran_ID);
				FinishPurchase_DiamondToUser(resp);
			}
		}
		else {
			#if UNITY_EDITOR
			Debug.Log("OnVerificationComplete failed: err " + resp.status);
			#endif
		}
	}
	
	private void FinishPurchase_DiamondToUser(IOSStoreKitVerificationResponse resp) {
		InAppPurchaseManager.GetInstance().PurchaseFinish(resp.productIdentifier);
		isPurchasing = false;
	}
}
