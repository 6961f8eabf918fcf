/*
 * Holds the game's shared static state and helpers. The current user profile sits in a keyed
 * static dictionary, and most methods fetch it through GetUserProfile, change it, then notify UI
 * managers through their singletons. Currency helpers refuse any change that would take a balance
 * below zero. Coin gains also feed the user-setting counters, which in turn advance guide
 * sub-missions and show the inventory bar. Loading reads an encrypted byte array, deserializes it
 * through a binder that limits the allowed types, and falls back to a backup file. The rest caches
 * prefabs, drives pop-ups and notifications with LeanTween, and converts times to OLE Automation
 * dates.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using AssemblyCSharp;

/// <summary>
/// Derives from MonoBehaviour so its static methods can call Instantiate without a qualifier. All
/// of its fields and methods are static, so no per-instance state is kept.
/// </summary>
public class StaticHelper: MonoBehaviour
{
    // Resturant(綠), Business(青), Shopping(橘), Entertainment(黃), Science(紫)
    public static Color Resturant_Color = new Color(48f/255f, 255f/255f,     0f/255f);
    public static Color Business_Color = new Color(     0f/255f, 228f/225f,   255f/255f);
    public static Color Shopping_Color = new Color(255f/255f, 144f/255f,     0f/255f);
    public static Color Entertainment_Color = new Color(246f/255f, 255f/255, 0f/255f);
    public static Color Science_Color = new Color(241/255f, 88/255f, 225/255f);

    /// <summary>
    /// Sent as the password query parameter in the ES2 paths for both the main save and the backup
    /// save.
    /// </summary>
    private const string saveGameKey = "SAVE_GAME_PASSWORD_PLACEHOLDER";

    /// <summary>
    /// Key-value store behind PutValue and GetValue. The profile is kept under
    /// "StaticHelper_UserProfile", so that exact string must match in CreateNewProfile,
    /// GetUserProfile and UpdateUserProfile.
    /// </summary>
    static private Dictionary<string,DataObject.IContent> staticDataDictionary = new Dictionary<string, DataObject.IContent>();

    public static bool hasBeenSaveByCodeBefore = false;


    /// <summary>
    /// Runs work once after time seconds through LeanTween.delayedCall.
    /// </summary>
    public static void DispatchAfter(MonoBehaviour parent, Action work,float time)
    {
        LeanTween.delayedCall(time, work);
    }

    //////////////////////////////////////////////////

    public static DataObject.UserProfile CreateNewProfile(){
        DataObject.UserProfile profile= new DataObject.UserProfile ();
        profile.setUserDisplayName ("TestAcc");
        fakeProfile.SetupFakeProfile(profile, false, false,false);
        // Coins are set after the setup call, so the starting balance is 1000 whatever that call
        // wrote.
        profile.setUserCoins (1000);

        PutValue(profile, "StaticHelper_UserProfile");
        SaveUserProfile_Locally ();

        return profile;
    }
    /////////////////////////////
    // Get Set UserSetting Map //
    /// ////////////////////////
    public static DataObject.UserSetting getUserSettingMapItem(int key){
        DataObject.UserProfile userProfile = GetUserProfile ();
        DataObject.UserSetting returnItem = new DataObject.UserSetting();
        if (userProfile.getUserSettingMap ().ContainsKey (key)) {
            returnItem.copyFrom (userProfile.getUserSettingMap () [key]);
        }
        return returnItem;
    }
    /// <summary>
    /// Creates the entry when it is absent, so the key exists afterwards either way. Unlike
    /// addUserSettingMapValue, this sends no mission or listener updates.
    /// </summary>
    public static void setUserSettingMapItem_FinishTime(ObscuredInt key,ObscuredDouble value){
        DataObject.UserProfile userProfile = GetUserProfile ();
        if (userProfile.getUserSettingMap ().ContainsKey (key)) {
            userProfile.getUserSettingMap () [key].setItemFinishTime( value );
        } else {
            DataObject.UserSetting tempUserSetting = new DataObject.UserSetting();
            tempUserSetting.setItemFinishTime(value);
            userProfile.getUserSettingMap().Add (key,tempUserSetting);
        }
    }
    /// <summary>
    /// Overwrites the stored value instead of adding to it. Like the finish-time setter, it sends
    /// no notifications.
    /// </summary>
    public static void setUserSettingMapItem(ObscuredInt key,ObscuredDouble value){
        DataObject.UserProfile userProfile = GetUserProfile ();
        if (userProfile.getUserSettingMap ().ContainsKey (key)) {
            userProfile.getUserSettingMap () [key].setItemValue (value);
        } else {
            DataObject.UserSetting tempUserSetting = new DataObject.UserSetting();
            tempUserSetting.setItemValue(value);
            userProfile.getUserSettingMap().Add (key,tempUserSetting);
        }
    }
    /// <summary>
    /// Adds value to the counter, or creates the counter with value when it is absent. It then
    /// passes the raw increment, not the new total, to mission tracking. Example: stored 3, value 2
    /// → stored 5, and DetectIfTask receives 2.
    /// </summary>
    public static void addUserSettingMapValue(ObscuredInt key,ObscuredDouble value){
        DataObject.UserProfile userProfile = GetUserProfile ();
        if (userProfile.getUserSettingMap ().ContainsKey (key)) {
            userProfile.getUserSettingMap () [key].setItemValue ((double)value + (double)userProfile.getUserSettingMap () [key].getItemValue ());
        } else {
            DataObject.UserSetting tempUserSetting = new DataObject.UserSetting ();
            tempUserSetting.setItemValue (value);
            userProfile.getUserSettingMap ().Add (key, tempUserSetting);
        }

		ProgressMissionDatabase.getInstance ().DetectIfTask ((int)key, value);

        GameStartUpManager.GetInstance().UpdateUserSettingListener();

		// Only keys 1401 to 1408 also drive guide sub-missions and the left-side inventory bar.
		// Every other key stops after the listener refresh.
		switch ((int)key) {
		case 1401:
		case 1402:
		case 1403:
		case 1404:
		case 1405:
		case 1406:
		case 1407:
		case 1408:

			// -1 marks that no matching sub-mission has been seen yet. The bar is shown at the end
			// only if finalTempUp ends up positive.
			float finalTempUp = -1f;
			float finalTempMax = -1f;
			float finalTempApply = -1f;

			// Negative increments skip the guide-mission update, so finished counts are not
			// lowered here.
			if (value >= 0) {
				//update guide mission 
				for (int i = 1; i <= userProfile.getUserGuideMissionMap().Count; i++) {
					// Guide missions and their sub-missions are read by keys 1 to Count, so both
					// maps must hold contiguous keys starting at 1.
					DataObject.UserGuideMission tempGuideMission = userProfile.getUserGuideMissionMap () [i];
					// Stays true only if every sub-mission of this mission is at or past its goal
					// after the update. This check covers every mission, not just the ones that
					// contain key.
					bool justAboutDone = true;
					for (int j = 1; j <= tempGuideMission.getUserGuideSubMissionMap().Count; j++) {
						if (tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionID () == key) {
							// The first match records the before value, the goal and the after
							// value for the bar. Example: finished 3, goal 10, value 2 → up 3, max
							// 10, apply 5.
							if(finalTempUp<=0){
								finalTempUp = (float)tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionFinished ();
								finalTempMax = (float)tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionGoal ();
								finalTempApply = (float)((double)tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionFinished ()+(double)value);
							}
							// When this increment reaches the goal, the bar values are capped at
							// the goal. A later match can also replace them this way. Example:
							// finished 8, goal 10, value 5 → up 8, max 10, apply 10.
							if((tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionFinished () + value) >= tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionGoal ()){

								finalTempUp = Mathf.Min((float)tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionFinished (),(float)tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionGoal ());
								finalTempMax = (float)tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionGoal ();
								finalTempApply = (float)tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionGoal ();
							}

							// The stored finished count is not capped, so it can pass the goal: 8
							// plus 5 stores 13 against a goal of 10.
							tempGuideMission.getUserGuideSubMissionMap () [j].setUserSubMissionFinished(tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionFinished ()+value);



						} 
						// Checked for every sub-mission after any increment, so one unfinished
						// sub-mission keeps the guide button from being shown for that mission.
						if(tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionFinished () < tempGuideMission.getUserGuideSubMissionMap () [j].getUserSubMissionGoal ()){
							justAboutDone = false;
						}
					} 
					if(justAboutDone){
						RightSideButtonManager.GetInstance ().GuideMissionButton_Show ();
					}
				}


			}

			if (finalTempUp > 0) {
				// The icon is picked by subtracting 1398 from the key. Key 1401 becomes enum value
				// 3, and 1408 becomes 10.
				LeftSideButtonManager.GetInstance ().ShowInventory (finalTempUp, finalTempMax,finalTempApply, 0, null, (LeftSideButtonManager.LeftSideBarIcon)((int)key - 1398), true);
			}
			break;
		}
    }
    /// ////////////////////////
    // Get Set Static Helper Save Data //
    /// ////////////////////////
    public static void PutValue(DataObject.IContent value,string key){
        if (!staticDataDictionary.ContainsKey(key)) {
            staticDataDictionary.Add (key, value);
        } else {
            staticDataDictionary.Remove (key);
            staticDataDictionary.Add (key, value);
        }

    }

    /// <summary>
    /// Returns null for an unknown key instead of throwing. GetUserProfile relies on this to report
    /// that no profile is loaded.
    /// </summary>
    public static DataObject.IContent GetValue(string key){
        if (!staticDataDictionary.ContainsKey(key)) {
            return null;
        } else {
            return staticDataDictionary[key];
        }
    }

    /// /////////////////////////////
    // Add Value to UserProfile(Exp,Gem,Coins,FriendPt) //
    /// /////////////////////////////
    public static void addUserProfileValue_Exp(ObscuredDouble value){
        addUserProfileValue_Exp (value,true);
    }
    /// <summary>
    /// Ignores negative amounts, and the amount is truncated to long. One call raises the level by
    /// at most one. Example: exp 90, threshold 100, value 30 → 120, then exp 20 at the next level.
    /// </summary>
    public static void addUserProfileValue_Exp(ObscuredDouble value,bool needUpdate){
        if (value < 0) {
            return;
        }
        GetUserProfile ().setUserExp (GetUserProfile ().getUserExp() + (long)value);
        if (GetUserProfile ().getUserExp () >= FormulaUtils.GetUserNextLevelExp ((int)GetUserProfile ().getUserLv())) {
            GetUserProfile ().setUserExp (GetUserProfile ().getUserExp () - FormulaUtils.GetUserNextLevelExp ((int)GetUserProfile ().getUserLv()));
            GetUserProfile ().setUserLv (GetUserProfile ().getUserLv() + 1);
        }
    }

    public static bool addUserProfileValue_Gem(ObscuredDouble value){
        return addUserProfileValue_Gem (value,true);
    }
    /// <summary>
    /// Returns false and changes nothing if the result would be below zero. The balance and the
    /// value are each truncated to int before adding, so 10.7 + 2.5 stores 12. Every accepted
    /// change, spends included, saves locally and plays the diamond sound.
    /// </summary>
    public static bool addUserProfileValue_Gem(ObscuredDouble value,bool needUpdate){
        if(GetUserProfile().getUserDiamond() + (double)value < 0){
            return false;
        }
        GetUserProfile ().setUserDiamond ((double)Mathf.Max((int)GetUserProfile().getUserDiamond() + (int)value,0));
        if (needUpdate) {
            GameStartUpManager.GetInstance ().UpdateResourceListeners (ResourceType.Gems, GetUserProfile ().getUserDiamond ());
        }
        SaveUserProfile_Locally ();
        SoundFXManager.GetInstance ().PlayCollectDiamond ();
        return true;
    }

    public static bool addUserProfileValue_Coin(ObscuredDouble value){
        return addUserProfileValue_Coin (value,true);
    }
    /// <summary>
    /// Coins stay double with no truncation, and this method does not save.
    /// </summary>
    public static bool addUserProfileValue_Coin(ObscuredDouble value,bool needUpdate){
        DataObject.UserProfile userProfile = GetUserProfile ();
        if(userProfile.getUserCoins() + (double)value < 0){
            return false;
        }
        userProfile.setUserCoins (Math.Max(GetUserProfile().getUserCoins() + (double)value,0));
        if (needUpdate) {
            GameStartUpManager.GetInstance ().UpdateResourceListeners (ResourceType.Coins, userProfile.getUserCoins());
        }
		// Gains count toward setting keys 1402 and 1506 and add to monthly profit. Spends and zero
		// go to monthly cost as a negative amount, so spending 30 lowers monthly cost by 30.
		if ((double)value > 0) {
			addUserSettingMapValue (1402, value);
			addUserSettingMapValue (1506, value);
			userProfile.setUserMonthlyProfit ((double)value + (double)userProfile.getUserMonthlyProfit ());
		} else {
			userProfile.setUserMonthlyCost (-System.Math.Abs ((double)value) + (double)userProfile.getUserMonthlyCost ());
		}
        // Intro steps advance only when TowerFloorScript has no tutor running and its tutor number
        // is -999. The first branch also needs a balance of at least 50 coins.
        if ((double)userProfile.getUserCoins() >= 50 && userProfile.getUserIntroStep() == WorldStarterScript.Step0002_AfterCompleteFirst100Quest &&
                !TowerFloorScript.GetInstance().GetIsTutor() && TowerFloorScript.GetInstance().GetTutorNum() == -999)
        {
            userProfile.setUserIntroStep(WorldStarterScript.Step00025_AfterWorldStarter);
            PopUpBoxScript.CallLateTutor(1);
        }
        else if ((double)userProfile.getUserCoins() >= 1000000 && userProfile.getUserIntroStep() == WorldStarterScript.Step0002_AfterCompleteFirst100Quest &&
            !TowerFloorScript.GetInstance().GetIsTutor() && TowerFloorScript.GetInstance().GetTutorNum() == -999)
        {
		}
        else if (userProfile.getUserIntroStep() == WorldStarterScript.Step0004_AfterDrawCharacter &&
            !TowerFloorScript.GetInstance().GetIsTutor() && TowerFloorScript.GetInstance().GetTutorNum() == -999)
        {
            userProfile.setUserIntroStep(WorldStarterScript.Step0006_AfterCompleteVisitTower);
        }

            

            // Runs on every accepted coin change, after any intro-step update.
            AssemblyCSharp.NextBuildingScript.GetInstance().OnUpdateCoins(userProfile);

        return true;
    }

    public static bool addUserProfileValue_FriendPt(ObscuredDouble value){
        return addUserProfileValue_FriendPt (value,true);
    }
    /// <summary>
    /// The balance and the value are truncated to int like gems, but friend points are not saved
    /// here.
    /// </summary>
    public static bool addUserProfileValue_FriendPt(ObscuredDouble value,bool needUpdate){
        DataObject.UserProfile userProfile = GetUserProfile ();
        if(userProfile.getUserFriendPts() + (double)value < 0){
            return false;
        }
        userProfile.setUserFriendPts ((double)Mathf.Max((int)GetUserProfile().getUserFriendPts() + (int)value,0));
        if (needUpdate) {
            GameStartUpManager.GetInstance ().UpdateResourceListeners (ResourceType.FriendPt, GetUserProfile ().getUserFriendPts ());
        }
        SoundFXManager.GetInstance ().PlayPickUpFriendPts ();
        return true;

    }

	public static bool addUserProfileValue_Inventory(ObscuredDouble value){
		return addUserProfileValue_Inventory (value,true);
	}
	/// <summary>
	/// The result is held within 0 and the max inventory, after int truncation. Example: current 8,
	/// max 10, value 5 → 10. The surplus is dropped and the method still returns true.
	/// </summary>
	public static bool addUserProfileValue_Inventory(ObscuredDouble value,bool needUpdate){
		if(GetUserProfile().getUserCurrentInventory() + (double)value < 0){
			return false;
		}
		ObscuredDouble tempMax = GetUserProfile ().getUserMaxInventory ();
        GetUserProfile().setUserCurrentInventory(Math.Min((double)tempMax,Mathf.Max((int)GetUserProfile().getUserCurrentInventory() + (int)value,0)));
		if (needUpdate) {
			GameStartUpManager.GetInstance ().UpdateResourceListeners (ResourceType.InventoryAmount, GetUserProfile ().getUserCurrentInventory ());
		}
		SoundFXManager.GetInstance ().PlayPickUpFriendPts ();
        // The null check lets this run in scenes without SmallUIScript.
        if (SmallUIScript.GetInstance() != null && needUpdate)
        {
            SmallUIScript.GetInstance().SetUserExpUI();
        }
		return true;

	}
    //======Get Userprofile Function========
    public static DataObject.UserProfile GetUserProfile(){
        DataObject.UserProfile myUserProfile =  (DataObject.UserProfile)GetValue ("StaticHelper_UserProfile");
        if(myUserProfile == null){
            return null;
        }
        return (DataObject.UserProfile)myUserProfile;
    }

    //Visitor Function
    public static ObscuredDouble CheckVisitor(){
        ObscuredDouble t= GetTotalVisitor() ;
        GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.VisitorAmount,t);
        return t;

    }


    public static ObscuredDouble GetTotalVisitor(){
        ObscuredDouble totalVisitor = 0d;
        foreach(DataObject.UserShopRoom ur in GetUserProfile().getUserShopRoomMap().Values){
            // Each room's visitor count is truncated to int before it is summed, so 2.9 and 3.5
            // add up to 5.
            ObscuredDouble tempVisitor = (double)(int)ur.getUserShopRoomVisitor();
            totalVisitor = (double)totalVisitor + (double)tempVisitor;
        }
        return totalVisitor;
    }
    //======Change from/to other format Function========
    //UserProfile <-> ByteArray
    public static byte[] UserProfileToByteArray(){
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        // Code to transform the profile into an array of bytes.
        using (var ms = new System.IO.MemoryStream())
        {
            DataObject.UserProfile gf = GetUserProfile();
            bf.Serialize(ms, gf);
            return ms.ToArray();
        }
    }


    /// <summary>
    /// Any failure, such as corrupt bytes or a type the binder rejects, returns null instead of
    /// throwing. The load methods treat null as a failed load.
    /// </summary>
    public static DataObject.UserProfile ByteArrayToUserProfile(byte[] arrBytes)
    {
        try{
            using (var memStream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Set before Deserialize so every type name in the stream passes through
                // UserProfileBinder.
                binForm.Binder = new UserProfileBinder();
                memStream.Write(arrBytes, 0, arrBytes.Length);
                // Write leaves the position at the end, so the stream must be rewound or
                // Deserialize would read nothing.
                memStream.Seek(0, System.IO.SeekOrigin.Begin);
                var obj = (DataObject.UserProfile)binForm.Deserialize(memStream);
                return obj;
            }
        }catch(Exception){
            return null;
        }
    }

    /// <summary>
    /// Lets a save name only the types a profile is made of: the DataObject records, the obscured
    /// values and the generic collections that hold them. Any other type fails the load.
    /// </summary>
    class UserProfileBinder : System.Runtime.Serialization.SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for an assembly-qualified name it cannot resolve, and that
            // case is rejected like a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsProfileType(type))
            {
                throw new System.Runtime.Serialization.SerializationException("Not a profile type: " + typeName);
            }
            return type;
        }

        static bool IsProfileType(Type type)
        {
            if (type.IsArray)
            {
                // Arrays are judged by their element type, recursively, so an int[][] passes.
                return IsProfileType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                // Generic types must come from System.Collections.Generic, and each type argument
                // must pass as well. Dictionary<int, string> passes; List<object> fails because
                // object is neither primitive nor in an allowed namespace.
                return type.Namespace == "System.Collections.Generic" && Array.TrueForAll(type.GetGenericArguments(), IsProfileType);
            }
            return type.IsPrimitive || type == typeof(string) || type.Namespace == "DataObject" || type.Namespace == "CodeStage.AntiCheat.ObscuredTypes";
        }
    }

    /// <summary>
    /// Replaces the current profile and refreshes the setting listeners without saving.
    /// AddShopVisitor and FullStock pass the same object they edited, so for them it only
    /// refreshes.
    /// </summary>
    public static void UpdateUserProfile(DataObject.UserProfile UserProfile){
        PutValue (UserProfile, "StaticHelper_UserProfile");
        GameStartUpManager.GetInstance().UpdateUserSettingListener();
    }
    //======Save and Load Function============
    public static string SaveFilePath(){
        if (Application.platform == RuntimePlatform.Android) {
            return Application.persistentDataPath + "/";
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            return Application.persistentDataPath + "/";
        }  
        return Application.streamingAssetsPath+"/";
    }
    /// <summary>
    /// Errors are logged instead of thrown, so callers such as the gem helper carry on after a
    /// failed save.
    /// </summary>
    public static void SaveUserProfile_Locally(){
        try{
            SaveDataManager.SaveGame_Now();
        }catch(Exception ex){
            Debug.LogError (ex.ToString ());
        }
    }

    public static void SaveUserProfile_Locally_BackUp(){
        try{
            SaveDataManager.SaveGame_Now(true);
        }catch(Exception ex){
            Debug.LogError (ex.ToString ());
        }
    }

	/// <summary>
	/// Tries the main save first and reads the backup only if that fails. True means a decoded
	/// profile is now current.
	/// </summary>
	public static bool LoadUserProfile_Locally(){
       
        if(!LoadUserProfile_Locally_Password (saveGameKey)){
            //at here if loaded  fail 
                return LoadUserProfile_Locally_Password_Backup(saveGameKey);
        }
        return true;
	}

    /// <summary>
    /// The encryption options travel in the path's query string after the file name. A missing
    /// file, a read error or a failed decode returns false. Only a decoded profile reaches
    /// UpdateUserProfile.
    /// </summary>
    static bool LoadUserProfile_Locally_Password_Backup(string password){
        try{
            if(ES2.Exists(SaveFilePath()+"savedGamesBackup"+"?encrypt=true&password="+password)) {        // true or false
                DataObject.UserProfile t = ByteArrayToUserProfile(ES2.LoadArray<byte>(SaveFilePath()+"savedGamesBackup"+"?encrypt=true&password="+password));
                if(t==null){return false;}
                UpdateUserProfile(t);

                try{
                    DateTime time = getTimeFromJavaLong(t.getUserCreateAccountTime());
                    DateTime time2 = getTimeNow();
                }
                catch(Exception ex){
                    Debug.Log(ex.ToString());
                }

                return true;
            } else {
                return false;
            }

        }catch(Exception){
            return false;
        }
    }

    /// <summary>
    /// Same steps as the backup loader but for the main save file. Exceptions from ES2 are caught
    /// and turned into false.
    /// </summary>
    static bool LoadUserProfile_Locally_Password(string password){
        try{
            if(ES2.Exists(SaveFilePath()+"savedGames"+"?encrypt=true&password="+password)) {        // true or false
                DataObject.UserProfile t = ByteArrayToUserProfile(ES2.LoadArray<byte>(SaveFilePath()+"savedGames"+"?encrypt=true&password="+password));
                if(t==null){return false;}
                UpdateUserProfile(t);

                try{
                    DateTime time = getTimeFromJavaLong(t.getUserCreateAccountTime());
                    DateTime time2 = getTimeNow();
                }
                catch(Exception ex){
                    Debug.Log(ex.ToString());
                }

                return true;
            } else {
                return false;
            }

        }catch(Exception){
            return false;
        }
    }

    /// /////////
    // Time of Server Side format //
    /// ////////
    public static ObscuredDouble getTimeNowInJavaLong(){
        return UnbiasedTime.Instance.Now().ToOADate();
    }

    /// <summary>
    /// Reverses the OADate conversion. DateTime.FromOADate throws ArgumentException for values
    /// outside its range.
    /// </summary>
    public static DateTime getTimeFromJavaLong(ObscuredDouble javaTime){
        return DateTime.FromOADate (javaTime);
    }

    /// <summary>
    /// Reads UnbiasedTime instead of DateTime.Now.
    /// </summary>
    public static DateTime getTimeNow(){
        DateTime time2 = UnbiasedTime.Instance.Now();
        return time2;
    }

    public static ObscuredDouble getTimeInJavaLong(DateTime _dt){
        return _dt.ToOADate();
    }
    /// //////////////////////////

    public static void AddShopVisitor(int FloorNum,int value){
        DataObject.UserProfile userProfile = GetUserProfile ();
        if (FloorNum == 0) {
            return;
        }
        if (!userProfile.getUserShopRoomMap ().ContainsKey (FloorNum)) {
            Debug.LogError("There is no this Floor "+FloorNum+" when adding visitors");
            return;
        } else {
            DataObject.UserShopRoom ushop = userProfile.getUserShopRoomMap () [FloorNum];

            // The room's stock is its first seller's, the stock AddStockValue sells from.
            if(ushop.getUserShopRoomEmployeeMap () [1].getEmployeeStock() > 0){
                ushop.setUserShopRoomVisitor (ushop.getUserShopRoomVisitor () + value);
            }
        }
        UpdateUserProfile (userProfile);
    }

    /// <summary>
    /// Keeps the first employee's stock within 0 and its max. Example: stock 7, max 10, value 5 →
    /// 10, and value -9 → 0. It does not call UpdateUserProfile.
    /// </summary>
    public static void AddStockValue(int FloorNum,int value){
        DataObject.UserProfile userProfile = GetUserProfile ();

        DataObject.UserShopRoom ushop = userProfile.getUserShopRoomMap () [FloorNum];
        DataObject.UserEmployee emp = ushop.getUserShopRoomEmployeeMap () [1];
        ObscuredDouble temp = (ObscuredDouble)Math.Min ((double)emp.getEmployeeMaxStock (),Math.Max (0, emp.getEmployeeStock () + value));
        emp.setEmployeeStock (temp);

    }

    /// <summary>
    /// Writes the room's own stock field, not the first employee's stock that AddStockValue and
    /// AddShopVisitor use.
    /// </summary>
    public static void FullStock(int FloorNum){
        DataObject.UserProfile userProfile = GetUserProfile ();
        DataObject.UserShopRoom ushop = userProfile.getUserShopRoomMap () [FloorNum];
        int maxV = ushop.getUserShopRoomStockMax();
        ushop.setUserShopRoomStock (maxV);
        UpdateUserProfile (userProfile);
    }



    /// <summary>
    /// Activates the object before Play because an inactive GameObject's particle system does not
    /// play. Only constantMax of the existing curve changes. Example: emissionBase 10, skillLv 3 →
    /// max rate 30.
    /// </summary>
    public static void ActiveEmployeeSkill(ParticleSystem skill_PE,float emissionBase,float skillLv){
        skill_PE.gameObject.SetActive (true);
        ParticleSystem.EmissionModule skill_Em = skill_PE.emission;
        ParticleSystem.MinMaxCurve myCur = skill_Em.rate ;

        myCur.constantMax = emissionBase * skillLv;
        // MinMaxCurve is a struct, so the edited copy must be assigned back to take effect.
        skill_Em.rate = myCur;
        skill_PE.Play ();
    }

    //Show CallTaskBox
    public static void CallTaskBox(string taskDescibe,Action _confirmAction){
        // This overload passes an empty cancel action, so TaskBox gets a non-null callback.
        CallTaskBox(null,taskDescibe,_confirmAction,new Action( ()=>{ }));
    }
    public static void CallTaskBox(string taskDescibe,Action _confirmAction,Action _cancelAction){
        CallTaskBox(null,taskDescibe,_confirmAction,_cancelAction);    
    }
    /// <summary>
    /// Builds a new box each call from Resources. It starts at scale zero, grows to 1.2 over 0.35
    /// s, then settles to 1 over 0.15 s.
    /// </summary>
    public static void CallTaskBox(GameObject[] LeftParts,string taskDescibe,Action _confirmAction,Action _cancelAction){

        GameObject taskBox = Instantiate ( Resources.Load("UIPrefab/TaskBox_Pf")) as GameObject;
        taskBox.transform.parent = BigUIScript.GetInstance ().MiddleCanvas_Transform;
        taskBox.transform.localPosition = new Vector3 (0, 0, 0);
        taskBox.transform.localScale = new Vector3 (0, 0, 0);
        taskBox.GetComponent<TaskBox> ().SetupTask (LeftParts,taskDescibe,_confirmAction,_cancelAction);
        LeanTween.scale (taskBox,new Vector3(1.2f,1.2f,1.2f),0.35f).setOnComplete(()=>{
            LeanTween.scale (taskBox,new Vector3(1,1,1),0.15f);
        });


    }

    //Resource Cache
    static private Dictionary<string,GameObject> staticResourcesGameObject = new Dictionary<string, GameObject>();

    /// <summary>
    /// Caches the loaded prefab per path, so Resources.Load runs once per path. Each call still
    /// returns a new instance.
    /// </summary>
    public static GameObject InstantiateGameObject(string path){
        if (!staticResourcesGameObject.ContainsKey (path)) {
            staticResourcesGameObject.Add (path,Resources.Load (path) as GameObject);       
        }
        GameObject returngo = Instantiate (staticResourcesGameObject [path]) as GameObject;
        return returngo ;
    }

    /// <summary>
    /// A single pop-up shared by both Show methods. It is built on first use, parented to the main
    /// canvas, and reused afterwards.
    /// </summary>
    static private GameObject mainUnlockPopUp = null;
    public static void ShowMainUnlockPopUp(int ID,int unlockLevel){
        if (mainUnlockPopUp == null) {
            mainUnlockPopUp = InstantiateGameObject ("Ellis/UnlockPopUp_Pf") as GameObject;
            mainUnlockPopUp.transform.parent = BigUIScript.GetInstance ().GetCanvas_Main ();
            mainUnlockPopUp.transform.localScale = Vector3.one;
            // Anchors both corners at the centre, so the zero anchoredPosition3D places it in the
            // middle of the canvas.
            mainUnlockPopUp.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
            mainUnlockPopUp.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
            mainUnlockPopUp.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
        }
        mainUnlockPopUp.SetActive (true);
        mainUnlockPopUp.GetComponent<UnlockPopUp> ().ShowUnlockPopUp (ID, unlockLevel);
    }
    public static void ShowMainUnlockPopUp_Purchase(string content,int ID,double UnlockValue,ResourceType _rt,ConfirmBoxScript.DispatchCallback _yes_Act ,ConfirmBoxScript.DispatchCallback _no_Act){
        if (mainUnlockPopUp == null) {
            mainUnlockPopUp = InstantiateGameObject ("Ellis/UnlockPopUp_Pf") as GameObject;
            mainUnlockPopUp.transform.parent = BigUIScript.GetInstance ().GetCanvas_Main ();
            mainUnlockPopUp.transform.localScale = Vector3.one;
            mainUnlockPopUp.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
            mainUnlockPopUp.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
            mainUnlockPopUp.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
        }
        mainUnlockPopUp.SetActive (true);
        mainUnlockPopUp.GetComponent<UnlockPopUp> ().ShowUnlockPopUp_Purchase (content,ID, UnlockValue,_rt,_yes_Act,_no_Act);
    }

    /// <summary>
    /// Does nothing if neither Show method has ever created the pop-up.
    /// </summary>
    public static void CloseShowMainUNlockPopUp(){
        if (mainUnlockPopUp != null) {
            mainUnlockPopUp.GetComponent<UnlockPopUp> ().CancelII ();
        }
    }

    /// <summary>
    /// Holds one notification object per distinct message text. Each object is kept and reused
    /// whenever the same text is shown again.
    /// </summary>
    static private Dictionary<string,GameObject> notificationMap = new Dictionary<string, GameObject>();
    public static void ShowPopUpMessage(string Message){
        if (!notificationMap.ContainsKey(Message)) {
            GameObject go = InstantiateGameObject ("Ellis/NotificationText");
            go.transform.parent = BigUIScript.GetInstance ().MiddleCanvas_Transform.parent;
            notificationMap.Add (Message,go);
            notificationMap [Message].gameObject.SetActive (false);
            go.GetComponent<TextInputter> ().TextItems [0].GetComponent<Text> ().text = Message;
        }

        // Cancels a running animation, so repeating a message restarts it from the beginning
        // instead of stacking tweens.
        if (LeanTween.isTweening (notificationMap [Message].gameObject)) {
            LeanTween.cancel (notificationMap [Message].gameObject);
        }
        // Text colour is reset to opaque white because the previous run faded its alpha to 0.
        notificationMap [Message].GetComponent<TextInputter> ().TextItems [0].GetComponent<Text> ().color = new Color (1f, 1f, 1f);
        notificationMap [Message].transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
        notificationMap [Message].transform.localPosition = new Vector3 (0, -100f, 0);
        notificationMap [Message].gameObject.SetActive (true);

        // The chain scales 0.6 to 1 in 0.3 s, rises from -100 to -50 over 2 s, fades the text over
        // 1 s, then hides the object.
        LeanTween.scale  (notificationMap [Message].gameObject,new Vector3(1f,1f,1f),0.3f).setEase(LeanTweenType.linear).
            setOnComplete( ()=>{
                LeanTween.moveLocalY(notificationMap [Message].gameObject,-50,2).setEase(LeanTweenType.linear).
                    setOnComplete( ()=>{
                        LeanTween.textAlpha(notificationMap [Message].GetComponent<TextInputter>().TextItems[0].GetComponent<RectTransform>(),0,1).
                            setOnComplete(()=>{
                                notificationMap [Message].gameObject.SetActive(false);
                            });
                });
            });
    }

    /// <summary>
    /// WrapToDoubleStockGrowth
    /// </summary>
    public static void WrapToDoubleStockGrowth(DataObject.UserEmployee ue,int stockId){
        if(stockId == 5)
            ue.setEmployeeStockGrowth(5.0);
        else if (stockId == 4)
            ue.setEmployeeStockGrowth(4.0);
        else if (stockId == 3)
            ue.setEmployeeStockGrowth(3.0);
        else if (stockId == 2)
            ue.setEmployeeStockGrowth(2.0);
        else
            ue.setEmployeeStockGrowth(1.0);
    }



    /// <summary>
    /// ReplaceHealthyName
    /// </summary>
    public static string ReplaceHealthyName(string nameToReplace){
        // Replacements are case-sensitive, so only the listed spellings change. A spelling such as
        // "sHIT" passes through unchanged.
        nameToReplace = nameToReplace.Replace("fuck","fxxk")
            .Replace("Fuck","Fxxk")
            .Replace("fUCk","fxxk")
            .Replace("FucK","FxxK")
            .Replace("FUCK","FXXK")
            .Replace("Shit","Shxt")
            .Replace("shit","shxt")
            .Replace("SHIT","SHXT")
            .Replace("SHiT","SHxT");
        return nameToReplace;
    }
}
