using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using DataObject;


public class AnalyticsManager : MonoBehaviour {

	public static void Analytic_GeneralEvent(){

		/*** Event ID ***/
		string eventName_ = "General_Event";
		/*** Event Data ***/
		Dictionary<string, object> EventData_ = new Dictionary<string, object>();
		
		// This instance is new, not the current user profile; the values below come from the user
		// setting map.
		UserProfile userProfile = new UserProfile();
		
		/*** User data ***/
		EventData_.Add("Upgrade_Room",StaticHelper.getUserSettingMapItem(1515).getItemValue());
		EventData_.Add("Hire_Talent",StaticHelper.getUserSettingMapItem(1502).getItemValue());
		EventData_.Add("Average_FPS",StaticHelper.getUserSettingMapItem(1516).getItemValue());
		EventData_.Add("Collect_Money_Pool",StaticHelper.getUserSettingMapItem(1517).getItemValue());
		EventData_.Add("Drag_Product",StaticHelper.getUserSettingMapItem(1518).getItemValue());
		EventData_.Add("Load_Scene_Time",StaticHelper.getUserSettingMapItem(1519).getItemValue());
		
		// Reporting the custom event using tha Unity Analytics API
		Analytics.CustomEvent(eventName_, EventData_);
	}

	public static void Analytic_NewBuilding(){

		/*** Event ID ***/
		string eventName_ = "New_Floor";

		/*** Event Data ***/
		Dictionary<string, object> EventData_ = new Dictionary<string, object>();

		UserProfile userProfile = StaticHelper.GetUserProfile();

		/*** User data ***/
		EventData_.Add("Floor_Lv.",(int)userProfile.getUserOfficeLv());

		// Reporting the custom event using tha Unity Analytics API
		Analytics.CustomEvent(eventName_, EventData_);
	}

	public static void Analytic_HireTalents(){

		/*** Event ID ***/
		string eventName_ = "Hire_Talent";

		/*** Event Data ***/
		Dictionary<string, object> EventData_ = new Dictionary<string, object>();

		/*** User data ***/
		EventData_.Add("Hire_Talent",(int)(double)StaticHelper.getUserSettingMapItem(1502).getItemValue());
	
		// Reporting the custom event using tha Unity Analytics API
		Analytics.CustomEvent(eventName_, EventData_);
	}

	/// <summary>
	/// Forwards the store's receipt and signature unchanged to Unity Analytics.
	/// </summary>
	public static void Analytic_Purchased(string productId, decimal price, string currency,string receipt,string signature){

		Analytics.Transaction(productId, price, currency, receipt, signature);
	
	}

	public static void Analytic_UserInfo(){

		UnityEngine.Analytics.Gender sex = UnityEngine.Analytics.Gender.Female;
		Analytics.SetUserGender(sex);
		
		int birthYear = 2014;
		Analytics.SetUserBirthYear(birthYear);
	}
}
