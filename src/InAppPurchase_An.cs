/*
 * Drives Google Play billing on Android. Start registers the product ids, hooks up the billing
 * events and connects. A purchase request calls Purchase; a successful purchase is consumed if the
 * inventory lists it as purchased, and the consume event calls InAppPurchaseManager.PurchaseFinish
 * with the SKU. RecoverLastItem and the product fetch after setup consume any product still listed
 * as purchased, so those reach the same grant path. isPurchasing blocks a second request until the
 * grant or a failure clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;


public class InAppPurchase_An : MonoBehaviour
{
	GooglePurchaseTemplate tempPurchase;
	bool isPurchaseConsume;
	bool isPurchasing;
	GameObject startPost;

	/// <summary>
	/// Tokens already granted. The list is static, so it persists across instances for the life of
	/// the process, and a repeated consume event with a listed token grants nothing.
	/// </summary>
	static List<string> lastConsumeList = new List<string>();
	
	/// <summary>
	/// Static, and set only after a successful billing setup, so later Start calls register the
	/// product ids again if setup failed.
	/// </summary>
	static bool IsInitialized = false;
	void Start () 
	{
		
		if(Application.platform == RuntimePlatform.Android) {
			if(!InAppPurchase_An.IsInitialized)
			{
				//add all possible product IDs
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.gems_500);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.gems_800);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.gems_1200);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.gems_2500);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.gems_6500);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.gems_15000);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.welcomepack_1);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.specialpack_1);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.coins_1000);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.coins_5000);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.coins_10000);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.coins_50000);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.coins_100000);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.coins_1000000);
				
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.specialCharPack);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.specialpack_1);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.chipspack_300);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.chipspack_1800);
				AndroidInAppPurchaseManager.Client.AddProduct (InAppPurchaseManager.chipspack_3000);
			}
			
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

			AndroidInAppPurchaseManager.Client.Connect(An_Key_keeper.A1()+An_Key_keeper.A2()+An_Key_keeper.B3()+An_Key_keeper.A4()+An_Key_keeper.B5());
		}
		
	}
	
	private void OnBillingConnected(BillingResult result) 
	{
		// Unsubscribes first so that setup is handled once per connection.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if(result.isSuccess) {
			IsInitialized = true;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails ();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		} 
	
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}

	public void RecoverLastItem()
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		AndroidInAppPurchaseManager.Client.RetrieveProducDetails ();
	}

	private  void OnRetrieveProductsFinised(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		Debug.Log (" === OnRetrieveProductsFinised ===  ");
		if(result.isSuccess) 
		{
			Debug.Log (" === OnRetrieveProductsFinised ===   isSuccess ");

			foreach(GoogleProductTemplate Item in AndroidInAppPurchaseManager.Client.Inventory.products) 
			{
				// Products
				try
				{
					// Set before consuming so that OnProcessingConsumeProduct accepts the
					// resulting consume events and grants them.
					isPurchaseConsume = true;
					
					if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(Item.SKU))
					{
						AndroidInAppPurchaseManager.Client.Consume(Item.SKU);
					}
				}
				catch(System.Exception e)
				{
					Debug.LogError(e);
				}
			}
		}
	}

	public void InAppPurchaseRequest(string productString, GameObject buttonPost)
	{
		startPost = buttonPost;

		// Only one purchase runs at a time: a second tap before the grant or a failure returns
		// here without calling the store.
		if(isPurchasing)
			return;

		isPurchasing = true;
		AndroidInAppPurchaseManager.Client.Purchase(productString);
	}
	
	private void OnProductPurchased(BillingResult result) 
	{
		Debug.Log (" === OnProductPurchased ===  ");
		
		if(result.isSuccess) {
			OnProcessingPurchasedProduct (result.purchase);
		}
		else
		{
			isPurchasing = false;
			// A failure also shows a native dialog with the response code and message.
			AndroidMessage.Create ("Product Purchase Failed", result.response.ToString() + " " + result.message);
		}
	}

	private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		isPurchaseConsume = true;
		
		// Products
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(purchase.SKU))
		{
			AndroidInAppPurchaseManager.Client.Consume(purchase.SKU);
		}
	}
	
	private void OnProductConsumed(BillingResult result) 
	{
		if(result.isSuccess) {
			OnProcessingConsumeProduct (result.purchase);
		}
	}
	
	private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		// Consume events are ignored until a purchase or a product check has set
		// isPurchaseConsume.
		if(!isPurchaseConsume) return;

		// Null and empty tokens skip the duplicate check, so they are granted every time. An empty
		// token is still added to the list; a null one is not.
		if(purchase.token != null && purchase.token != string.Empty && lastConsumeList.Contains(purchase.token))
		{
			return;
		}

		if(purchase.token != null) {
			lastConsumeList.Add(purchase.token);
		}
		
		tempPurchase = null;
		tempPurchase = purchase;

		// Grants by SKU; the SKU must match one of InAppPurchaseManager's product strings, or
		// nothing is added.
		InAppPurchaseManager.GetInstance().PurchaseFinish( purchase.SKU );
		

		isPurchasing = false;
	}
}
