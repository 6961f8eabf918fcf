/*
 * Holds one player's saved game state and turns it into bytes and back. The state is a set of
 * scalar counters, timestamps and currencies, most of them in anti-cheat obscured int and double
 * wrappers, plus many maps keyed by integer ids whose values are other content objects. serialize
 * writes every field in declaration order after the base class payload, and deserialize reads the
 * same layout back in the same order. copyFrom builds a deep copy from another profile, and
 * NewInstance supplies the empty profile that the loading and copying paths fill. Any new field
 * must go in at the same relative spot in serialize, deserialize and copyFrom, or every later read
 * shifts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
  /// <summary>
  /// The Serializable attribute only opts the type into .NET runtime serialization. The byte layout
  /// this class uses for saving is the hand-written one in serialize and deserialize, and it does
  /// not depend on the attribute.
  /// </summary>
  [Serializable]
  public class UserProfile: AbstractContent
  {
    /// <summary>
    /// A plain long, not obscured. It is the first value written after the base payload, as an
    /// 8-byte Int64.
    /// </summary>
    private long userGameID;
    /// <summary>
    /// The 0L initializer widens to double and then converts implicitly into ObscuredDouble. The
    /// wrapper keeps the number masked in memory, and code reads it back through the implicit
    /// conversion to double, as the casts in serialize do.
    /// </summary>
    private ObscuredDouble userCreateAccountTime = 0L;
    private ObscuredDouble userLastUpdateCloudTime = 0L;//cloud login time
    private ObscuredDouble userLastLogoutTime = 0L;
    private ObscuredDouble userLoginDays = 0L;//cloud login day count
    private ObscuredDouble userRetentionDays = 0L;//(logout-login)/deltaday= not login days. if larger than limit, plus 1
    /// <summary>
    /// A plain long like userGameID. In the stream it follows the five time and day doubles, so a
    /// new profile's header after the base payload is 8 + 5×8 + 8 = 56 bytes.
    /// </summary>
    private long FaceBookID;
    /// <summary>
    /// Both name strings start as empty rather than null. A fresh profile therefore writes them as
    /// zero-length strings, and copyFrom and toString never meet a null here unless a setter puts
    /// one in.
    /// </summary>
    private string userDisplayName = string.Empty;
    private string userTowerName = string.Empty;
    /// <summary>
    /// Each ObscuredInt field is written as a 4-byte Int32 through an explicit int cast and read
    /// back with ReadInt32.
    /// </summary>
    private ObscuredInt userIntroStep = 0;
    private ObscuredInt userOfficeLv = 0;
    private ObscuredInt userLeaderboardRank = 0;
    private ObscuredInt userLeaderboardHighestRank = 0;
    private ObscuredDouble userEmployValue = 0;
    private ObscuredDouble userShopValue = 0;
    private ObscuredInt userMallLv = 0;
    private ObscuredInt userMallExp = 0;
    
    /// <summary>
    /// These three fields share one declaration. They are written and read in the order month, day,
    /// year, each as a 4-byte Int32.
    /// </summary>
    private ObscuredInt userMonth = 0, userDay = 0, userYear = 0;
   private ObscuredDouble userMonthlyProfit = 0;
    private ObscuredDouble userMonthlyCost = 0;
    private ObscuredInt userLv = 0;
    /// <summary>
    /// userExp is a plain long while userLv is obscured. userExp takes 8 bytes in the stream, so
    /// changing its type would move every later field.
    /// </summary>
    private long userExp = 0;
    private ObscuredDouble userCoins = 0;
    private ObscuredDouble userDiamond = 0;
    private ObscuredDouble userPurchasedCrystal = 0;

    private ObscuredDouble userProjectCap = 0;//projcet capacity percentage, golbal attribute
    private ObscuredDouble userFriendPts = 0;
    private ObscuredDouble userHRFinishTime = 0;
    private ObscuredInt userHRStatus = 0;
    /// <summary>
    /// Keys are ObscuredInt and go into the stream as Int32. This map holds the same value type as
    /// userEmployeeMap but is a separate section, written right after userHRStatus.
    /// </summary>
    private Dictionary<ObscuredInt,UserEmployee> userHRMap = new Dictionary<ObscuredInt, UserEmployee>(); 
    private ObscuredDouble userCurrentInventory = 0;
    private ObscuredDouble userMaxInventory = 0;
    private ObscuredDouble userTripCap = 0;
    /// <summary>
    /// Every map starts as an allocated empty dictionary. An untouched map serializes as a count of
    /// 0, and deserialize and copyFrom can add to it without a null check.
    /// </summary>
    private Dictionary<ObscuredInt,UserShopRoom> userBuildingMap= new Dictionary<ObscuredInt, UserShopRoom>();
    private Dictionary<ObscuredInt,UserShopRoom> userTruckMap= new Dictionary<ObscuredInt, UserShopRoom>();
    /// <summary>
    /// userTripMap and userMissionMap share the UserTripping value type but occupy separate,
    /// adjacent sections of the stream, trips first.
    /// </summary>
    private Dictionary<ObscuredInt,UserTripping> userTripMap = new Dictionary<ObscuredInt, UserTripping>();
    private Dictionary<ObscuredInt,UserTripping> userMissionMap = new Dictionary<ObscuredInt, UserTripping>();
    private Dictionary<ObscuredInt,UserShopRoom> userSuperMarketMap= new Dictionary<ObscuredInt, UserShopRoom>();
    private Dictionary<ObscuredInt,UserShopRoom> userStationeryShopMap= new Dictionary<ObscuredInt, UserShopRoom>();
    private Dictionary<ObscuredInt,UserShopRoom> userClothShopMap= new Dictionary<ObscuredInt, UserShopRoom>();
    private Dictionary<ObscuredInt,UserShopRoom> userElectronicMallMap= new Dictionary<ObscuredInt, UserShopRoom>();
    private Dictionary<ObscuredInt,UserShopRoom> userScienceMallMap= new Dictionary<ObscuredInt, UserShopRoom>();
    private Dictionary<ObscuredInt,UserGuideMission> userGuideMissionMap= new Dictionary<ObscuredInt, UserGuideMission>();
    private Dictionary<ObscuredInt,UserAchievement> userAchievementMap= new Dictionary<ObscuredInt, UserAchievement>();
    private Dictionary<ObscuredInt,UserEmployee> userEmployeeMap= new Dictionary<ObscuredInt, UserEmployee>();
    
    private ObscuredInt userProjectInventoryLevel = 0;
    /// <summary>
    /// In the stream this map's section is preceded by userProjectInventoryLevel as a single Int32.
    /// </summary>
    private Dictionary<ObscuredInt,UserSetting> userProjectInventoryMap= new Dictionary<ObscuredInt, UserSetting>();
    
    private ObscuredInt userEmployeeCap = 0;
    private ObscuredInt userRoomTrendReady = 0;
    private ObscuredInt userVisitor = 0;
    private ObscuredInt userMaxVisitor = 0;
    

    private Dictionary<ObscuredInt,UserUpgradeItem> userOfficeItemMap= new Dictionary<ObscuredInt, UserUpgradeItem>();
    private Dictionary<ObscuredInt,UserUpgradeItem> userAvatarItemMap= new Dictionary<ObscuredInt, UserUpgradeItem>();
    
    private Dictionary<ObscuredInt,UserShopRoom> userShopRoomMap= new Dictionary<ObscuredInt, UserShopRoom>();
    /// <summary>
    /// userTotalBuffMap and userSettingMap both hold UserSetting values. They are written back to
    /// back, total buff first, so their order in the stream must not be swapped.
    /// </summary>
    private Dictionary<ObscuredInt,UserSetting> userTotalBuffMap= new Dictionary<ObscuredInt, UserSetting>();
    
    private Dictionary<ObscuredInt,UserSetting> userSettingMap= new Dictionary<ObscuredInt, UserSetting>();
    private Dictionary<ObscuredInt, UserPresent> userPresentMap = new Dictionary<ObscuredInt, UserPresent>(); 

    /// <summary>
    /// Written as a lone Int32 between the present map and the customer map.
    /// </summary>
    private ObscuredInt userCurrentMissionId = 0;
    private Dictionary<ObscuredInt,UserCustomer> userCustomerMap = new Dictionary<ObscuredInt, UserCustomer>();

    /// <summary>
    /// Both GameItem maps sit at the end of the stream, with userEmployeeItemMaxInventory as a
    /// double between them.
    /// </summary>
    private Dictionary<ObscuredInt, GameItem> userDecorationMap = new Dictionary<ObscuredInt, GameItem>();
    private ObscuredDouble userEmployeeItemMaxInventory = 0;
    private Dictionary<ObscuredInt, GameItem> userEmployeeItemMap = new Dictionary<ObscuredInt, GameItem>();
   
    /// <summary>
    /// The constructor body is empty, so all starting state comes from the field initializers: zero
    /// numbers, empty strings and empty allocated maps.
    /// </summary>
    public UserProfile ()
    { }

    //getter
    //=============================
    public long getUserGameID ()
    {
        return userGameID;
    }

    //setter
    public void setUserGameID (long value)
    {
        // No setter in this class checks ranges or signs. Any value passed in is stored and later
        // written as is.
        userGameID = value;
    }

    /// <summary>
    /// Obscured getters hand back the wrapper itself. A caller that needs a double converts it
    /// implicitly, the same way serialize casts it.
    /// </summary>
    public ObscuredDouble getUserCreateAccountTime ()
    {
        return userCreateAccountTime;
    }

    //setter
    public void setUserCreateAccountTime (ObscuredDouble value)
    {
        userCreateAccountTime = value;
    }

    public ObscuredDouble getUserLastUpdateCloudTime ()
    {
        return userLastUpdateCloudTime;
    }

    //setter
    public void setUserLastUpdateCloudTime (ObscuredDouble value)
    {
        userLastUpdateCloudTime = value;
    }

    public ObscuredDouble getUserLastLogoutTime ()
    {
        return userLastLogoutTime;
    }

    //setter
    public void setUserLastLogoutTime (ObscuredDouble value)
    {
        userLastLogoutTime = value;
    }

    public ObscuredDouble getUserLoginDays ()
    {
        return userLoginDays;
    }

    //setter
    public void setUserLoginDays (ObscuredDouble value)
    {
        userLoginDays = value;
    }

    public ObscuredDouble getUserRetentionDays ()
    {
        return userRetentionDays;
    }

    //setter
    public void setUserRetentionDays (ObscuredDouble value)
    {
        userRetentionDays = value;
    }

    public long getFaceBookID ()
    {
        return FaceBookID;
    }

    //setter
    public void setFaceBookID (long value)
    {
        FaceBookID = value;
    }

    public string getUserDisplayName ()
    {
        return userDisplayName;
    }

    //setter
    public void setUserDisplayName (string value)
    {
        userDisplayName = value;
    }

    public string getUserTowerName ()
    {
        return userTowerName;
    }

    //setter
    public void setUserTowerName (string value)
    {
        userTowerName = value;
    }

    public ObscuredInt getUserIntroStep ()
    {
        return userIntroStep;
    }

    //setter
    public void setUserIntroStep (ObscuredInt value)
    {
        userIntroStep = value;
    }

    public ObscuredInt getUserOfficeLv ()
    {
        return userOfficeLv;
    }

    //setter
    public void setUserOfficeLv (ObscuredInt value)
    {
        userOfficeLv = value;
    }

    public ObscuredInt getUserLeaderboardRank ()
    {
        return userLeaderboardRank;
    }

    //setter
    public void setUserLeaderboardRank (ObscuredInt value)
    {
        userLeaderboardRank = value;
    }

    public ObscuredInt getUserLeaderboardHighestRank ()
    {
        return userLeaderboardHighestRank;
    }

    //setter
    public void setUserLeaderboardHighestRank (ObscuredInt value)
    {
        userLeaderboardHighestRank = value;
    }

    public ObscuredDouble getUserEmployValue ()
    {
        return userEmployValue;
    }

    //setter
    public void setUserEmployValue (ObscuredDouble value)
    {
        userEmployValue = value;
    }

    public ObscuredDouble getUserShopValue ()
    {
        return userShopValue;
    }

    //setter
    public void setUserShopValue (ObscuredDouble value)
    {
        userShopValue = value;
    }

    public ObscuredInt getUserMallLv ()
    {
        return userMallLv;
    }

    //setter
    public void setUserMallLv (ObscuredInt value)
    {
        userMallLv = value;
    }

    public ObscuredInt getUserMallExp ()
    {
        return userMallExp;
    }

    //setter
    public void setUserMallExp (ObscuredInt value)
    {
        userMallExp = value;
    }

    public ObscuredInt getUserMonth ()
    {
        return userMonth;
    }

    //setter
    public void setUserMonth (ObscuredInt value)
    {
        userMonth = value;
    }

    public ObscuredInt getUserDay ()
    {
        return userDay;
    }

    //setter
    public void setUserDay (ObscuredInt value)
    {
        userDay = value;
    }

    public ObscuredInt getUserYear ()
    {
        return userYear;
    }

    //setter
    public void setUserYear (ObscuredInt value)
    {
        userYear = value;
    }

    public ObscuredDouble getUserMonthlyProfit ()
    {
        return userMonthlyProfit;
    }

    //setter
    public void setUserMonthlyProfit (ObscuredDouble value)
    {
        userMonthlyProfit = value;
    }

    public ObscuredDouble getUserMonthlyCost ()
    {
        return userMonthlyCost;
    }

    //setter
    public void setUserMonthlyCost (ObscuredDouble value)
    {
        userMonthlyCost = value;
    }

    public ObscuredInt getUserLv ()
    {
        return userLv;
    }

    //setter
    public void setUserLv (ObscuredInt value)
    {
        userLv = value;
    }

    public long getUserExp ()
    {
        return userExp;
    }

    //setter
    public void setUserExp (long value)
    {
        userExp = value;
    }

    public ObscuredDouble getUserCoins ()
    {
        return userCoins;
    }

    //setter
    public void setUserCoins (ObscuredDouble value)
    {
        userCoins = value;
    }

    public ObscuredDouble getUserDiamond ()
    {
        return userDiamond;
    }

    //setter
    public void setUserDiamond (ObscuredDouble value)
    {
        userDiamond = value;
    }

    public ObscuredDouble getUserPurchasedCrystal ()
    {
        return userPurchasedCrystal;
    }

    //setter
    public void setUserPurchasedCrystal (ObscuredDouble value)
    {
        userPurchasedCrystal = value;
    }

    public ObscuredDouble getUserProjectCap ()
    {
        return userProjectCap;
    }

    //setter
    public void setUserProjectCap (ObscuredDouble value)
    {
        userProjectCap = value;
    }

    public ObscuredDouble getUserFriendPts ()
    {
        return userFriendPts;
    }

    //setter
    public void setUserFriendPts (ObscuredDouble value)
    {
        userFriendPts = value;
    }

    public ObscuredDouble getUserHRFinishTime ()
    {
        return userHRFinishTime;
    }

    //setter
    public void setUserHRFinishTime (ObscuredDouble value)
    {
        userHRFinishTime = value;
    }

    public ObscuredInt getUserHRStatus ()
    {
        return userHRStatus;
    }

    //setter
    public void setUserHRStatus (ObscuredInt value)
    {
        userHRStatus = value;
    }

    /// <summary>
    /// Map getters return the profile's own dictionary, not a copy. Entries a caller adds or
    /// removes through the result change what serialize writes and what copyFrom copies from this
    /// profile.
    /// </summary>
    public Dictionary<ObscuredInt,UserEmployee> getUserHRMap ()
    {
        return userHRMap;
    }

    //setter
    public void setUserHRMap (Dictionary<ObscuredInt,UserEmployee> value)
    {
        // Map setters replace the reference. A null value makes serialize, deserialize and
        // copyFrom throw NullReferenceException when they reach this map. A dictionary shared with
        // other code is emptied by the Clear in deserialize.
        userHRMap = value;
    }

    public ObscuredDouble getUserCurrentInventory ()
    {
        return userCurrentInventory;
    }

    //setter
    public void setUserCurrentInventory (ObscuredDouble value)
    {
        userCurrentInventory = value;
    }

    public ObscuredDouble getUserMaxInventory ()
    {
        return userMaxInventory;
    }

    //setter
    public void setUserMaxInventory (ObscuredDouble value)
    {
        userMaxInventory = value;
    }

    public ObscuredDouble getUserTripCap ()
    {
        return userTripCap;
    }

    //setter
    public void setUserTripCap (ObscuredDouble value)
    {
        userTripCap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserBuildingMap ()
    {
        return userBuildingMap;
    }

    //setter
    public void setUserBuildingMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userBuildingMap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserTruckMap ()
    {
        return userTruckMap;
    }

    //setter
    public void setUserTruckMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userTruckMap = value;
    }

    public Dictionary<ObscuredInt,UserTripping> getUserTripMap ()
    {
        return userTripMap;
    }

    //setter
    public void setUserTripMap (Dictionary<ObscuredInt,UserTripping> value)
    {
        userTripMap = value;
    }

    public Dictionary<ObscuredInt,UserTripping> getUserMissionMap ()
    {
        return userMissionMap;
    }

    //setter
    public void setUserMissionMap (Dictionary<ObscuredInt,UserTripping> value)
    {
        userMissionMap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserSuperMarketMap ()
    {
        return userSuperMarketMap;
    }

    //setter
    public void setUserSuperMarketMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userSuperMarketMap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserStationeryShopMap ()
    {
        return userStationeryShopMap;
    }

    //setter
    public void setUserStationeryShopMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userStationeryShopMap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserClothShopMap ()
    {
        return userClothShopMap;
    }

    //setter
    public void setUserClothShopMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userClothShopMap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserElectronicMallMap ()
    {
        return userElectronicMallMap;
    }

    //setter
    public void setUserElectronicMallMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userElectronicMallMap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserScienceMallMap ()
    {
        return userScienceMallMap;
    }

    //setter
    public void setUserScienceMallMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userScienceMallMap = value;
    }

    public Dictionary<ObscuredInt,UserGuideMission> getUserGuideMissionMap ()
    {
        return userGuideMissionMap;
    }

    //setter
    public void setUserGuideMissionMap (Dictionary<ObscuredInt,UserGuideMission> value)
    {
        userGuideMissionMap = value;
    }

    public Dictionary<ObscuredInt,UserAchievement> getUserAchievementMap ()
    {
        return userAchievementMap;
    }

    //setter
    public void setUserAchievementMap (Dictionary<ObscuredInt,UserAchievement> value)
    {
        userAchievementMap = value;
    }

    public Dictionary<ObscuredInt,UserEmployee> getUserEmployeeMap ()
    {
        return userEmployeeMap;
    }

    //setter
    public void setUserEmployeeMap (Dictionary<ObscuredInt,UserEmployee> value)
    {
        userEmployeeMap = value;
    }

    public ObscuredInt getUserProjectInventoryLevel ()
    {
        return userProjectInventoryLevel;
    }

    //setter
    public void setUserProjectInventoryLevel (ObscuredInt value)
    {
        userProjectInventoryLevel = value;
    }

    public Dictionary<ObscuredInt,UserSetting> getUserProjectInventoryMap ()
    {
        return userProjectInventoryMap;
    }

    //setter
    public void setUserProjectInventoryMap (Dictionary<ObscuredInt,UserSetting> value)
    {
        userProjectInventoryMap = value;
    }

    public ObscuredInt getUserEmployeeCap ()
    {
        return userEmployeeCap;
    }

    //setter
    public void setUserEmployeeCap (ObscuredInt value)
    {
        userEmployeeCap = value;
    }

    public ObscuredInt getUserRoomTrendReady ()
    {
        return userRoomTrendReady;
    }

    //setter
    public void setUserRoomTrendReady (ObscuredInt value)
    {
        userRoomTrendReady = value;
    }

    public ObscuredInt getUserVisitor ()
    {
        return userVisitor;
    }

    //setter
    public void setUserVisitor (ObscuredInt value)
    {
        userVisitor = value;
    }

    public ObscuredInt getUserMaxVisitor ()
    {
        return userMaxVisitor;
    }

    //setter
    public void setUserMaxVisitor (ObscuredInt value)
    {
        userMaxVisitor = value;
    }

    public Dictionary<ObscuredInt,UserUpgradeItem> getUserOfficeItemMap ()
    {
        return userOfficeItemMap;
    }

    //setter
    public void setUserOfficeItemMap (Dictionary<ObscuredInt,UserUpgradeItem> value)
    {
        userOfficeItemMap = value;
    }

    public Dictionary<ObscuredInt,UserUpgradeItem> getUserAvatarItemMap ()
    {
        return userAvatarItemMap;
    }

    //setter
    public void setUserAvatarItemMap (Dictionary<ObscuredInt,UserUpgradeItem> value)
    {
        userAvatarItemMap = value;
    }

    public Dictionary<ObscuredInt,UserShopRoom> getUserShopRoomMap ()
    {
        return userShopRoomMap;
    }

    //setter
    public void setUserShopRoomMap (Dictionary<ObscuredInt,UserShopRoom> value)
    {
        userShopRoomMap = value;
    }

    public Dictionary<ObscuredInt,UserSetting> getUserTotalBuffMap ()
    {
        return userTotalBuffMap;
    }

    //setter
    public void setUserTotalBuffMap (Dictionary<ObscuredInt,UserSetting> value)
    {
        userTotalBuffMap = value;
    }

    public Dictionary<ObscuredInt,UserSetting> getUserSettingMap ()
    {
        return userSettingMap;
    }

    //setter
    public void setUserSettingMap (Dictionary<ObscuredInt,UserSetting> value)
    {
        userSettingMap = value;
    }

    public Dictionary<ObscuredInt, UserPresent> getUserPresentMap ()
    {
        return userPresentMap;
    }

    //setter
    public void setUserPresentMap (Dictionary<ObscuredInt, UserPresent> value)
    {
        userPresentMap = value;
    }

    public ObscuredInt getUserCurrentMissionId ()
    {
        return userCurrentMissionId;
    }

    //setter
    public void setUserCurrentMissionId (ObscuredInt value)
    {
        userCurrentMissionId = value;
    }

    public Dictionary<ObscuredInt,UserCustomer> getUserCustomerMap ()
    {
        return userCustomerMap;
    }

    //setter
    public void setUserCustomerMap (Dictionary<ObscuredInt,UserCustomer> value)
    {
        userCustomerMap = value;
    }

    public Dictionary<ObscuredInt, GameItem> getUserDecorationMap ()
    {
        return userDecorationMap;
    }

    //setter
    public void setUserDecorationMap (Dictionary<ObscuredInt, GameItem> value)
    {
        userDecorationMap = value;
    }

    public ObscuredDouble getUserEmployeeItemMaxInventory ()
    {
        return userEmployeeItemMaxInventory;
    }

    //setter
    public void setUserEmployeeItemMaxInventory (ObscuredDouble value)
    {
        userEmployeeItemMaxInventory = value;
    }

    public Dictionary<ObscuredInt, GameItem> getUserEmployeeItemMap ()
    {
        return userEmployeeItemMap;
    }

    //setter
    public void setUserEmployeeItemMap (Dictionary<ObscuredInt, GameItem> value)
    {
        userEmployeeItemMap = value;
    }

    //===============================

    public override void serialize(BinaryWriter writer)
    {
	    // The base class payload comes first. deserialize reads it first too, so the base layout
	    // and this class's fields never interleave.
	    base.serialize(writer);
        // Each BinaryWriter.Write overload writes a fixed number of bytes: 8 for long and double,
        // 4 for int. Every reader offset below therefore follows from the field order alone.
        writer.Write(userGameID);
		// The Double cast unwraps the obscured value so that BinaryWriter.Write(double) is chosen
		// and 8 plain bytes are written, not the masked form.
		writer.Write((Double)userCreateAccountTime);
		writer.Write((Double)userLastUpdateCloudTime);
		writer.Write((Double)userLastLogoutTime);
        writer.Write((Double)userLoginDays);
        writer.Write((Double)userRetentionDays);
        writer.Write(FaceBookID);
        //1
        putString(userDisplayName, writer);
        //2
        putString(userTowerName, writer);
        //3
        writer.Write((int)userIntroStep);
		//4
		writer.Write((int) userOfficeLv);
		// Both leaderboard ranks take 4 bytes each, written in the order current rank, then
		// highest rank.
		writer.Write((int) userLeaderboardRank);
		writer.Write((int) userLeaderboardHighestRank);
		
        // Doubles and ints alternate from here on. Each cast picks the overload and therefore the
        // byte width that the matching Read call in deserialize expects.
        writer.Write((Double)userEmployValue);
        writer.Write((Double)userShopValue);
		writer.Write((int)userMallLv);
        writer.Write((int)userMallExp);
        writer.Write((int)userMonth);
        writer.Write((int)userDay);
        writer.Write((int)userYear);
        writer.Write((Double)userMonthlyProfit);
        writer.Write((Double)userMonthlyCost);
        writer.Write((int)userLv);
		// Written as Int64 to match ReadInt64 in deserialize. Writing it as int would misalign
		// every later field.
		writer.Write(userExp);

        writer.Write((Double)userCoins);
        writer.Write((Double)userDiamond);
        writer.Write((Double)userPurchasedCrystal);

        writer.Write((Double)userProjectCap);
        writer.Write((Double)userFriendPts);

        writer.Write((Double)userHRFinishTime);
        writer.Write((int)userHRStatus);
        // Each map is a 4-byte count followed, per entry, by the key as Int32 and the value's own
        // serialize payload. For example, entries keyed 3 and 7 give count 2, key 3, value bytes,
        // key 7, value bytes, while an empty map writes only the 4-byte count 0.
        writer.Write(userHRMap.Count);
        // Entries go out in the dictionary's enumeration order, not sorted by key. Two profiles
        // with equal content can produce different bytes, but deserialize rebuilds them by key, so
        // content round-trips.
        foreach (KeyValuePair<ObscuredInt,UserEmployee> entry2 in userHRMap) {
            writer.Write((int)entry2.Key);
            // Each value writes its own bytes into the same writer. The matching deserialize on
            // the reading side must consume exactly that many bytes, or the next key is read from
            // the wrong offset.
            entry2.Value.serialize(writer);
        }
        // Three doubles, 8 bytes each, separate the HR map section from the building map section.
        writer.Write((Double)userCurrentInventory);
        writer.Write((Double)userMaxInventory);
        writer.Write((Double)userTripCap);

        //15
        writer.Write(userBuildingMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userBuildingMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userTruckMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userTruckMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userTripMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserTripping> entry2 in userTripMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userMissionMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserTripping> entry2 in userMissionMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userSuperMarketMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userSuperMarketMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }

        //20
        writer.Write(userStationeryShopMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userStationeryShopMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userClothShopMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userClothShopMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userElectronicMallMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userElectronicMallMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userScienceMallMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userScienceMallMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userGuideMissionMap.Count);
        foreach (KeyValuePair<ObscuredInt, UserGuideMission> entry2 in userGuideMissionMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }

        //25
        writer.Write(userAchievementMap.Count);
        foreach (KeyValuePair<ObscuredInt, UserAchievement> entry2 in userAchievementMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userEmployeeMap.Count);
        foreach (KeyValuePair<ObscuredInt, UserEmployee> entry2 in userEmployeeMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        // The level comes before its map, and deserialize reads it before that map's count in the
        // same order.
        writer.Write((int)userProjectInventoryLevel);
        writer.Write(userProjectInventoryMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserSetting> entry2 in userProjectInventoryMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        // userEmployeeCap is written before the //30 group of room, visitor and maximum-visitor
        // ints.
        writer.Write((int)userEmployeeCap);

        //30
        writer.Write((int)userRoomTrendReady);
        // Visitor and maximum visitor are stored as independent Int32 values. Nothing here
        // requires visitor to stay at or below the maximum.
        writer.Write((int)userVisitor);
        writer.Write((int)userMaxVisitor);
        // Office and avatar upgrade maps share the UserUpgradeItem value type and are written
        // office first.
        writer.Write(userOfficeItemMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserUpgradeItem> entry2 in userOfficeItemMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userAvatarItemMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserUpgradeItem> entry2 in userAvatarItemMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userShopRoomMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in userShopRoomMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }

        //35
        writer.Write(userTotalBuffMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserSetting> entry2 in userTotalBuffMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userSettingMap.Count);
        foreach (KeyValuePair<ObscuredInt,UserSetting> entry2 in userSettingMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        writer.Write(userPresentMap.Count);
        foreach (KeyValuePair<ObscuredInt, UserPresent> entry2 in userPresentMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        // A lone Int32 between the present and customer maps. deserialize reads it at the same
        // spot.
        writer.Write((int)userCurrentMissionId);
        writer.Write(userCustomerMap.Count);
        foreach (KeyValuePair<ObscuredInt, UserCustomer> entry2 in userCustomerMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        // Decoration values are GameItem objects and use the same count, key and value layout as
        // the other maps.
        writer.Write(userDecorationMap.Count);
        foreach (KeyValuePair<ObscuredInt, GameItem> entry2 in userDecorationMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
        // The lowercase double cast selects the same 8-byte overload as the Double casts above.
        writer.Write((double)userEmployeeItemMaxInventory);
        writer.Write(userEmployeeItemMap.Count);
        // The stream ends with this section, so any new field has to be appended after it in both
        // serialize and deserialize.
        foreach (KeyValuePair<ObscuredInt, GameItem> entry2 in userEmployeeItemMap) {
            writer.Write((int)entry2.Key);
            entry2.Value.serialize(writer);
        }
    }

    /// <summary>
    /// Rebuilds this profile in place from bytes laid out as serialize writes them. It keeps the
    /// same map instances and overwrites every scalar.
    /// </summary>
    public override void deserialize(BinaryReader reader)
    {
        // The base payload must be consumed first so the reader sits at userGameID when the field
        // reads begin.
        base.deserialize(reader);
		// Each read mirrors one write in serialize and consumes its fixed width. One reordered or
		// resized read shifts every value after it.
		userGameID = reader.ReadInt64();
        // ReadDouble returns a plain double, which converts implicitly into the obscured field on
        // assignment.
        userCreateAccountTime = reader.ReadDouble();
        userLastUpdateCloudTime = reader.ReadDouble();
        userLastLogoutTime = reader.ReadDouble();
        userLoginDays = reader.ReadDouble();
        userRetentionDays = reader.ReadDouble();
        FaceBookID = reader.ReadInt64();

        // One ObscuredInt counter is reused for both string byte lengths and map entry counts. It
        // converts implicitly to int where ReadBytes needs one.
        ObscuredInt dataCount;
        //userDisplayName
        dataCount = reader.ReadInt32();
        // A string is a 4-byte length followed by that many bytes decoded as UTF-8. For example, a
        // length of 3 followed by three bytes gives a three-byte text, and a length of 0 gives an
        // empty string. A negative length makes ReadBytes throw ArgumentOutOfRangeException, and a
        // length past the end of the stream returns fewer bytes rather than throwing.
        userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(dataCount));
        //userTowerName
        dataCount = reader.ReadInt32();
        // The tower name uses the same length-then-bytes layout. The name strings must therefore
        // be written by serialize in that same shape for the reads to stay aligned.
        userTowerName = Encoding.UTF8.GetString(reader.ReadBytes(dataCount));

        // The fixed-width reads from here to the HR map match the write sequence in serialize one
        // for one.
        userIntroStep = reader.ReadInt32();

		userOfficeLv = reader.ReadInt32();
		userLeaderboardRank = reader.ReadInt32();
		userLeaderboardHighestRank = reader.ReadInt32();
		
        userEmployValue = reader.ReadDouble();
        userShopValue = reader.ReadDouble();
        userMallLv = reader.ReadInt32();
        userMallExp = reader.ReadInt32();
        userMonth = reader.ReadInt32();
        userDay = reader.ReadInt32();
        userYear = reader.ReadInt32();
        userMonthlyProfit = reader.ReadDouble();
        userMonthlyCost = reader.ReadDouble();
		userLv = reader.ReadInt32();
		// Read as Int64 to match the 8-byte write of userExp.
		userExp = reader.ReadInt64();

        userCoins = reader.ReadDouble();
        userDiamond = reader.ReadDouble();
        userPurchasedCrystal = reader.ReadDouble();

        userProjectCap = reader.ReadDouble();
        userFriendPts = reader.ReadDouble();

        userHRFinishTime = reader.ReadDouble();
        userHRStatus = reader.ReadInt32();
        // This count covers the HR map entries that follow. A count of 0 or less skips the loop
        // and leaves the map empty.
        dataCount = reader.ReadInt32();
        // Clearing first makes loading replace the map contents rather than merge with them.
        // Because the same instance is kept, a reference obtained earlier from getUserHRMap sees
        // the loaded entries.
        userHRMap.Clear();
        // The key and value variables are declared once and reused. Each pass still assigns a new
        // UserEmployee, so no two entries share one object.
        ObscuredInt keyStore2;
        UserEmployee item;
        // If the stream ends partway through, ReadInt32 throws EndOfStreamException. The maps read
        // so far keep their new contents, while later fields keep their old values.
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            item = new UserEmployee();
            item.deserialize(reader);
            // Dictionary.Add throws ArgumentException if the stream holds the same key twice in
            // one map.
            userHRMap.Add(keyStore2, item);
        }
        userCurrentInventory = reader.ReadDouble();
        userMaxInventory = reader.ReadDouble();
        userTripCap = reader.ReadDouble();

        // userBuildingMap
        dataCount = reader.ReadInt32();
        // Every remaining map follows the HR pattern: read the count, clear the map, then per
        // entry read the key, create a fresh value, let it deserialize itself and add it.
        userBuildingMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            // A new value object per entry keeps entries independent. Its deserialize must read
            // exactly the bytes its serialize wrote, or the following key is misread.
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userBuildingMap.Add(keyStore2, bItem);
        }
        // userTruckMap
        dataCount = reader.ReadInt32();
        userTruckMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userTruckMap.Add(keyStore2, bItem);
        }
        // userTripMap
        dataCount = reader.ReadInt32();
        userTripMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            // Trip and mission entries both rebuild UserTripping objects, and they are read in the
            // same trip-then-mission order they were written.
            UserTripping bItem = new UserTripping();
            bItem.deserialize(reader); 
            userTripMap.Add(keyStore2, bItem);
        }
        // userMissionMap
        dataCount = reader.ReadInt32();
        userMissionMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserTripping bItem = new UserTripping();
            bItem.deserialize(reader); 
            userMissionMap.Add(keyStore2, bItem);
        }
        // userSuperMarketMap
        dataCount = reader.ReadInt32();
        userSuperMarketMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userSuperMarketMap.Add(keyStore2, bItem);
        }
        // userStationeryShopMap
        dataCount = reader.ReadInt32();
        userStationeryShopMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userStationeryShopMap.Add(keyStore2, bItem);
        }
        // userClothShopMap
        dataCount = reader.ReadInt32();
        userClothShopMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userClothShopMap.Add(keyStore2, bItem);
        }
        // userElectronicMallMap
        dataCount = reader.ReadInt32();
        userElectronicMallMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userElectronicMallMap.Add(keyStore2, bItem);
        }
        // userScienceMallMap
        dataCount = reader.ReadInt32();
        userScienceMallMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userScienceMallMap.Add(keyStore2, bItem);
        }
        // userGuideMissionMap
        dataCount = reader.ReadInt32();
        userGuideMissionMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            // Guide missions and achievements are read as their own value types in the order
            // serialize wrote them.
            UserGuideMission bItem = new UserGuideMission();
            bItem.deserialize(reader); 
            userGuideMissionMap.Add(keyStore2, bItem);
        }
        // userAchievementMap
        dataCount = reader.ReadInt32();
        userAchievementMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserAchievement bItem = new UserAchievement();
            bItem.deserialize(reader); 
            userAchievementMap.Add(keyStore2, bItem);
        }
        // userEmployeeMap
        dataCount = reader.ReadInt32();
        userEmployeeMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserEmployee bItem = new UserEmployee();
            bItem.deserialize(reader); 
            userEmployeeMap.Add(keyStore2, bItem);
        }
        // The level is read before the count of the project inventory map, matching the write
        // order.
        userProjectInventoryLevel = reader.ReadInt32();
        dataCount = reader.ReadInt32();
        userProjectInventoryMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserSetting bItem = new UserSetting();
            bItem.deserialize(reader); 
            userProjectInventoryMap.Add(keyStore2, bItem);
        }
        // Four Int32 values in a row: employee cap, room trend flag, visitor and maximum visitor.
        // Reading them in any other order would swap their values.
        userEmployeeCap = reader.ReadInt32();
        userRoomTrendReady = reader.ReadInt32();
        userVisitor = reader.ReadInt32();
        userMaxVisitor = reader.ReadInt32();
        // userOfficeItemMap
        dataCount = reader.ReadInt32();
        userOfficeItemMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            // Office and then avatar upgrade items are rebuilt as UserUpgradeItem instances.
            UserUpgradeItem bItem = new UserUpgradeItem();
            bItem.deserialize(reader); 
            userOfficeItemMap.Add(keyStore2, bItem);
        }
        // userAvatarItemMap
        dataCount = reader.ReadInt32();
        userAvatarItemMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserUpgradeItem bItem = new UserUpgradeItem();
            bItem.deserialize(reader); 
            userAvatarItemMap.Add(keyStore2, bItem);
        }
        // userShopRoomMap
        dataCount = reader.ReadInt32();
        userShopRoomMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserShopRoom bItem = new UserShopRoom();
            bItem.deserialize(reader); 
            userShopRoomMap.Add(keyStore2, bItem);
        }
        //totalbuff
        dataCount = reader.ReadInt32();
        // Total buffs load before the settings map. Both hold UserSetting values, so only their
        // position in the stream tells them apart.
        userTotalBuffMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserSetting bItem = new UserSetting();
            bItem.deserialize(reader); 
            userTotalBuffMap.Add(keyStore2, bItem);
        }
        // userSettingMap
        dataCount = reader.ReadInt32();
        userSettingMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserSetting bItem = new UserSetting();
            bItem.deserialize(reader); 
            userSettingMap.Add(keyStore2, bItem);
        }

        // The present map follows the settings map directly, with no scalar between them.
        dataCount = reader.ReadInt32();
        userPresentMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserPresent bItem = new UserPresent();
            bItem.deserialize(reader);
            userPresentMap.Add(keyStore2, bItem);
        }

        // The current mission id sits between the present and customer maps, as in serialize.
        userCurrentMissionId = reader.ReadInt32();
        dataCount = reader.ReadInt32();
        userCustomerMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            UserCustomer bItem = new UserCustomer();
            bItem.deserialize(reader);
            userCustomerMap.Add(keyStore2, bItem);
        }

        // Decorations rebuild as GameItem objects using the same per-entry pattern.
        dataCount = reader.ReadInt32();
        userDecorationMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            GameItem bItem = new GameItem();
            bItem.deserialize(reader);
            userDecorationMap.Add(keyStore2, bItem);
        }

        // The one double between the two GameItem maps. It must be read here for the employee item
        // count to line up.
        userEmployeeItemMaxInventory = reader.ReadDouble();

        // This is the last section read. Anything left in the stream after it is not consumed by
        // this method.
        dataCount = reader.ReadInt32();
        userEmployeeItemMap.Clear();
        for (ObscuredInt k = 0; k < dataCount; k++) {
            keyStore2 = reader.ReadInt32();
            GameItem bItem = new GameItem();
            bItem.deserialize(reader);
            userEmployeeItemMap.Add(keyStore2, bItem);
        }
    }

    /// <summary>
    /// Gives code that holds only an IContent a fresh, empty UserProfile with all maps allocated,
    /// the starting state that deserialize and copyFrom are built to fill.
    /// </summary>
    public override IContent NewInstance(){
        return new UserProfile();
    }

    /// <summary>
    /// Lowercase toString does not override Object.ToString. It appends only the scalar fields, in
    /// declaration order, with no separators, and leaves out every map. For example, userGameID 12
    /// followed by its neighbours yields one unbroken string beginning with 12.
    /// </summary>
    public string toString(){
        string myString = string.Empty;
        myString += userGameID;
        myString += userCreateAccountTime;
        myString += userLastUpdateCloudTime;
        myString += userLastLogoutTime;
        myString += userLoginDays;
        myString += userRetentionDays;
        myString += FaceBookID;
        myString += userDisplayName;
        myString += userTowerName;
        myString += userIntroStep;
        myString += userOfficeLv;
        myString += userLeaderboardRank;
        myString += userLeaderboardHighestRank;
        myString += userEmployValue;
        myString += userShopValue;
        myString += userMallLv;
        myString += userMallExp;
        myString += userMonth;
        myString += userDay;
        myString += userYear;
        myString += userMonthlyProfit;
        myString += userMonthlyCost;
        myString += userLv;
        myString += userExp;
        myString += userCoins;
        myString += userDiamond;
        myString += userPurchasedCrystal;
        myString += userProjectCap;
        myString += userFriendPts;
        myString += userHRFinishTime;
        myString += userHRStatus;
        myString += userCurrentInventory;
        myString += userMaxInventory;
        myString += userTripCap;
        myString += userProjectInventoryLevel;
        myString += userEmployeeCap;
        myString += userRoomTrendReady;
        myString += userVisitor;
        myString += userMaxVisitor;
        myString += userCurrentMissionId;
        myString += userEmployeeItemMaxInventory;
        return myString;
    }

    /// <summary>
    /// Copies another profile into this one. Scalars are assigned directly, and each map entry's
    /// value is cloned into a new object through that type's copyFrom. If the argument is not a
    /// UserProfile, the method does nothing.
    /// </summary>
    public override void copyFrom(IContent copyTarget) {
        if(copyTarget is UserProfile)
        {
            // The cast cannot fail here because the type test above has already passed.
            UserProfile target = (UserProfile)copyTarget;
            userGameID = target.getUserGameID();
            userCreateAccountTime = target.getUserCreateAccountTime();
            userLastUpdateCloudTime = target.getUserLastUpdateCloudTime();
            userLastLogoutTime = target.getUserLastLogoutTime();
            userLoginDays = target.getUserLoginDays();
            userRetentionDays = target.getUserRetentionDays();
            FaceBookID = target.getFaceBookID();
            // Strings are assigned by reference. They are immutable, so the two profiles cannot
            // affect each other through these fields.
            userDisplayName = target.getUserDisplayName();
            userTowerName = target.getUserTowerName();
            userIntroStep = target.getUserIntroStep();
            userOfficeLv = target.getUserOfficeLv();
            userLeaderboardRank = target.getUserLeaderboardRank();
            userLeaderboardHighestRank = target.getUserLeaderboardHighestRank();
            userEmployValue = target.getUserEmployValue();
            userShopValue = target.getUserShopValue();
            userMallLv = target.getUserMallLv();
            userMallExp = target.getUserMallExp();
            userMonth = target.getUserMonth();
            userDay = target.getUserDay();
            userYear = target.getUserYear();
            userMonthlyProfit = target.getUserMonthlyProfit();
            userMonthlyCost = target.getUserMonthlyCost();
            userLv = target.getUserLv();
            userExp = target.getUserExp();
            userCoins = target.getUserCoins();
            userDiamond = target.getUserDiamond();
            userPurchasedCrystal = target.getUserPurchasedCrystal();
            userProjectCap = target.getUserProjectCap();
            userFriendPts = target.getUserFriendPts();
            userHRFinishTime = target.getUserHRFinishTime();
            userHRStatus = target.getUserHRStatus();
            //hrMap
            foreach (KeyValuePair<ObscuredInt,UserEmployee> entry2 in target.getUserHRMap()) {
                // Each value is cloned into a new UserEmployee. Later changes to one profile's
                // employee objects therefore do not reach the other profile, though the keys are
                // reused as is.
                UserEmployee cp = new UserEmployee();
                cp.copyFrom(entry2.Value);
                userHRMap.Add(entry2.Key, cp);
            }
            userCurrentInventory = target.getUserCurrentInventory();
            userMaxInventory = target.getUserMaxInventory();
            userTripCap = target.getUserTripCap();
            // The remaining maps use the same clone-per-entry loop, each with its own value type.
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserBuildingMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userBuildingMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserTruckMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userTruckMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserTripping> entry2 in target.getUserTripMap()) {
                UserTripping cp = new UserTripping();
                cp.copyFrom(entry2.Value);

                userTripMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserTripping> entry2 in target.getUserMissionMap()) {
                UserTripping cp = new UserTripping();
                cp.copyFrom(entry2.Value);

                userMissionMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserSuperMarketMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userSuperMarketMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserStationeryShopMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userStationeryShopMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserClothShopMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userClothShopMap.Add(entry2.Key, cp);
            }
            
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserElectronicMallMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userElectronicMallMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserScienceMallMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userScienceMallMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserGuideMission> entry2 in target.getUserGuideMissionMap()) {
                UserGuideMission cp = new UserGuideMission();
                cp.copyFrom(entry2.Value);

                userGuideMissionMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserAchievement> entry2 in target.getUserAchievementMap()) {
                UserAchievement cp = new UserAchievement();
                cp.copyFrom(entry2.Value);

                userAchievementMap.Add(entry2.Key, cp);
            }

            foreach (KeyValuePair<ObscuredInt, UserEmployee> entry2 in target.getUserEmployeeMap ()) {
                UserEmployee cp = new UserEmployee ();
                cp.copyFrom (entry2.Value);

                userEmployeeMap.Add (entry2.Key, cp);
            }

            // The inventory level is copied before its map, following the field order used
            // everywhere else in this class.
            userProjectInventoryLevel = target.getUserProjectInventoryLevel();
            foreach (KeyValuePair<ObscuredInt, UserSetting> entry2 in target.getUserProjectInventoryMap ()) {
                UserSetting cp = new UserSetting ();
                cp.copyFrom (entry2.Value);

                userProjectInventoryMap.Add (entry2.Key, cp);
            }
            // These four scalars are copied by plain assignment between the project inventory map
            // and the upgrade item maps.
            userEmployeeCap = target.getUserEmployeeCap();
            userRoomTrendReady = target.getUserRoomTrendReady();
            userVisitor = target.getUserVisitor();
            userMaxVisitor = target.getUserMaxVisitor();

            foreach (KeyValuePair<ObscuredInt,UserUpgradeItem> entry2 in target.getUserOfficeItemMap()) {
                UserUpgradeItem cp = new UserUpgradeItem();
                cp.copyFrom(entry2.Value);

                userOfficeItemMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserUpgradeItem> entry2 in target.getUserAvatarItemMap()) {
                UserUpgradeItem cp = new UserUpgradeItem();
                cp.copyFrom(entry2.Value);

                userAvatarItemMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserShopRoom> entry2 in target.getUserShopRoomMap()) {
                UserShopRoom cp = new UserShopRoom();
                cp.copyFrom(entry2.Value);

                userShopRoomMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserSetting> entry2 in target.getUserTotalBuffMap()) {
                UserSetting cp = new UserSetting();
                cp.copyFrom(entry2.Value);

                userTotalBuffMap.Add(entry2.Key, cp);
            }
            foreach (KeyValuePair<ObscuredInt,UserSetting> entry2 in target.getUserSettingMap()) {
                UserSetting cp = new UserSetting();
                cp.copyFrom(entry2.Value);

                userSettingMap.Add(entry2.Key, cp);
            }

            foreach (KeyValuePair<ObscuredInt, UserPresent> entry2 in target.getUserPresentMap()) {
                UserPresent cp = new UserPresent();
                cp.copyFrom(entry2.Value);

                userPresentMap.Add(entry2.Key, cp);
            }

            // The target's private field is read directly, which works because both objects are
            // the same class. It yields the same value getUserCurrentMissionId would return.
            userCurrentMissionId = target.userCurrentMissionId;
            foreach (KeyValuePair<ObscuredInt, UserCustomer> entry2 in target.userCustomerMap) 
            {
                UserCustomer cp = new UserCustomer();
                cp.copyFrom(entry2.Value);

                userCustomerMap.Add(entry2.Key, cp);
            }

            // Decorations are cloned into new GameItem instances through GameItem.copyFrom.
            foreach (KeyValuePair<ObscuredInt, GameItem> entry2 in target.userDecorationMap) 
            {
                GameItem cp = new GameItem();
                cp.copyFrom(entry2.Value);

                userDecorationMap.Add(entry2.Key, cp);
            }

            // The employee item maximum is copied before its map, mirroring the stream order.
            userEmployeeItemMaxInventory = target.getUserEmployeeItemMaxInventory();
            // This is the final map copied. As with the others, each source key is added to
            // whatever this profile's map already holds.
            foreach (KeyValuePair<ObscuredInt, GameItem> entry2 in target.getUserEmployeeItemMap()) 
            {
                GameItem cp = new GameItem();
                cp.copyFrom(entry2.Value);

                userEmployeeItemMap.Add(entry2.Key, cp);
            }
        }
    }
    
  }
}
