/*
 * Maps store-button ids to product strings, sends purchase requests to the Android or iOS handler,
 * and applies the in-game reward once a purchase is reported finished. InAppPurchaseRequest picks
 * the product and the platform. The platform handler later calls PurchaseFinish with the product
 * string, which adds currency, notifies the related screen, schedules a local save and plays a
 * sound. In the Unity editor PurchaseFinish is called directly. Instance is set in Start, so
 * GetInstance returns null until then.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;


public class InAppPurchaseManager : MonoBehaviour
{
	// My DIAMOND PRODUCTS.
	public const string gems_500 = "small_gem_set";
	public const string gems_800 = "medium_gems_set";
	public const string gems_1200 = "suitcae_gems_set";
	public const string gems_2500 = "wooden_box_set";
	public const string gems_6500 = "bulk_package_set";
	public const string gems_15000 = "giant_gems_set";
	// My GOLD PRODUCTS.
	public const string coins_1000 = "small_money_set";
	public const string coins_5000 = "medium_money_set";
	public const string coins_10000 = "suitcase_money_set";
	public const string coins_50000 = "box_of_money";
	public const string coins_100000 = "bulk_money_set";
	public const string coins_1000000 = "giant_money_set";
	public const string welcomepack_1 = "welcomepack_1";
	public const string specialpack_1 = "special_pack_1";
	public const string chipspack_300 = "chips_pack_1";
	public const string chipspack_1800 = "chips_pack_1800";
	public const string chipspack_3000 = "chips_pack_3000";

	// My FRIENDS.
	public const string specialCharPack = "special_char_pack";

	public InAppPurchase_An iap_An;
	public InAppPurchase_IOS iap_IOS;

	static InAppPurchaseManager Instance;

	public static InAppPurchaseManager GetInstance()
	{
		return Instance;
	}

	GameObject GemsFromObject;

	void Start ()
	{
		Instance = this;
	}

	/// <summary>
	/// Ids without a case, such as 6, 7, negatives or values above 20, leave gemamt as "none" and
	/// the request is dropped. For example, id 3 selects wooden_box_set; on Android it is bought,
	/// consumed and later granted as 600 gems.
	/// </summary>
	public void InAppPurchaseRequest(ObscuredInt productId, GameObject buttonPost)
	{
		GemsFromObject = buttonPost;

		string gemamt = "none";
		switch( productId )
		{
			case 0:
				gemamt = gems_500;
				break;
			case 1:
				gemamt = gems_800;
				break;
			case 2:
				gemamt = gems_1200;
				break;
			case 3:
				gemamt = gems_2500;
				break;
			case 4:
				gemamt = gems_6500;
				break;
			case 5:
				gemamt = gems_15000;
				break;
			case 8:
				gemamt = welcomepack_1;
				break;
			case 9:
				gemamt = specialpack_1;
				break;
			// Coins
			case 10:
				gemamt = coins_1000;
				break;
			case 11:
				gemamt = coins_5000;
				break;
			case 12:
				gemamt = coins_10000;
				break;
			case 13:
				gemamt = coins_50000;
				break;
			case 14:
				gemamt = coins_100000;
				break;
			case 15:
				gemamt = coins_1000000;
				break;

			case 16:
				gemamt = specialCharPack;
				break;
			case 17:
				gemamt = specialpack_1;
				break;
			case 18:
				gemamt = chipspack_300;
				break;
			case 19:
				gemamt = chipspack_1800;
				break;
			case 20:
				gemamt = chipspack_3000;
				break;
		}

		if( gemamt == "none" )
			return;
	

		// A build for any other platform falls through all three branches and buys nothing.
		if( Application.platform == RuntimePlatform.Android )
		{
			iap_An.InAppPurchaseRequest( gemamt, buttonPost );
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			iap_IOS.InAppPurchaseRequest( gemamt, buttonPost );
		}
		else if( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor )
		{
			// 購入状態に設定する
			this.PurchaseFinish(gemamt);

			// 解析送信
			AnalyticsManager.Analytic_Purchased("Test_IAP", 0.99m, "USD", string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Asks the platform handler to look for products still owned. On Android these are consumed
	/// and granted through the same path as new purchases. Platforms other than Android and iPhone
	/// do nothing.
	/// </summary>
	public void RecoverLastItem()
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			iap_An.RecoverLastItem();
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			iap_IOS.RecoverLastItem();
		}
	}

	/// <summary>
	/// 購入アイテムで効果を付加します
	/// </summary>
	/// <param name="purchaseedItem">購入があったアイテムの名前</param>
	public void PurchaseFinish(string purchaseedItem)
	{
		// 特定の文字列が来た時に処理を分岐
		switch (purchaseedItem)
		{
		// Every gem and coin set adds its granted amount to PurchesCount as well; for example,
		// small_gem_set adds 50 to both. The amounts come only from these literals, not from the
		// constant names.
		case gems_500:		// ー小さい袋
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 50.0 );
			StaticHelper.addUserProfileValue_Gem(50.0);
			break;
			
		case gems_800:		// ー大きい袋
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 130.0 );
			StaticHelper.addUserProfileValue_Gem(130.0);
			break;
			
		case gems_1200:		// 大荷物
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 280.0 );
			StaticHelper.addUserProfileValue_Gem(280.0);
			break;
			
		case gems_2500:		// キャリーー
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 600.0 );
			StaticHelper.addUserProfileValue_Gem(600.0);
			break;
			
		case gems_6500:		// ー旅行カーゴ
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 1400.0 );
			StaticHelper.addUserProfileValue_Gem(1400.0);
			break;
			
		case gems_15000:		// ー2ヶ月分
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 4000.0 );
			StaticHelper.addUserProfileValue_Gem(4000.0);
			break;
			// Coins
		case coins_1000:
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 1200.0 );
			StaticHelper.addUserProfileValue_Coin(1200.0);
			break;
		case coins_5000:
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 3200.0 );
			StaticHelper.addUserProfileValue_Coin(3200.0);
			break;
		case coins_10000:
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 6800.0 );
			StaticHelper.addUserProfileValue_Coin(6800.0);
			break;
		case coins_50000:
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 18000.0 );
			StaticHelper.addUserProfileValue_Coin(18000.0);
			break;
		case coins_100000:
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 38000.0 );
			StaticHelper.addUserProfileValue_Coin(38000.0);
			break;
		case coins_1000000:
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 100000.0 );
			StaticHelper.addUserProfileValue_Coin(100000.0);
			break;
			
		case welcomepack_1:		// ウエルカムパック
			break;
			
		// Grants gems, friend points and coins together. PurchesCount receives the gem and coin
		// amounts, 230 plus 2800.
		case specialpack_1:		// スペシャルパック
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 230.0 );
			StaticHelper.addUserSettingMapValue( SettingID.PurchesCount, 2800.0 );
			StaticHelper.addUserProfileValue_Gem(230.0);
			StaticHelper.addUserProfileValue_FriendPt(300.0);
			StaticHelper.addUserProfileValue_Coin(2800.0);
			SpecialPackScript.GetInstance().OnCompletePurchase();
			break;

		// Granting is left to SpecialCharPackSCript; no currency or PurchesCount change happens
		// here.
		case specialCharPack:	// スペシャルキャラクタパック
			// キャラ作りスタンバイ
			SpecialCharPackSCript.GetInstance().BuyAndMakeChar();
			break;

		// Chip packs add only friend points and leave PurchesCount unchanged.
		case chipspack_300:
			StaticHelper.addUserProfileValue_FriendPt(500.0);
			// 側面アイコン更新
			BuyFriendChipScript.GetInstance().OnCompletePurchase();
			break;
			
		case chipspack_1800:
			StaticHelper.addUserProfileValue_FriendPt(3000.0);
			// 側面アイコン更新
			BuyFriendChipScript.GetInstance().OnCompletePurchase();
			break;

		case chipspack_3000:
			StaticHelper.addUserProfileValue_FriendPt(5000.0);
			// 側面アイコン更新
			BuyFriendChipScript.GetInstance().OnCompletePurchase();
			break;
			
		// Unknown strings grant nothing, but they still schedule the save, refresh the store and
		// play the sound below.
		default:
			break;
		}
		
		// 購入成功したタイミングでいったんセーブのセーフティロックを解除する
		LeanTween.delayedCall( 5f, ()=>{
			StaticHelper.hasBeenSaveByCodeBefore = true;
			StaticHelper.SaveUserProfile_Locally();
		});
		
		
		// storepageで買った場合を想定して必要なら倉庫の更新
		if(StorePageManager.GetInstance() != null)
			StorePageManager.GetInstance().RefreshLabels();
		
		// コイン獲得音
		SoundFXManager.GetInstance().PlayCollectDiamond();
	}
}
