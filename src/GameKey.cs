/*
 * Collects game-wide constant keys and values under one outer class, split into nested classes by
 * purpose: building states, types, type IDs and unlock levels; integer keys for user setting map
 * items; string setting keys; door positions and floor metrics for 3D scenes; employee work
 * states; tween IDs; and per-box card amounts. No nested class has methods or instance state, so
 * everything is read through the class name. The only mutable shared values are the static fields
 * in KeyOf3D and BoxCardAmount, and reassigning one changes it for every reader.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Has no members of its own. It only scopes the nested classes, so callers write
/// GameKey.BuildingKey.gameBuildingType_Shop and similar.
/// </summary>
public class GameKey
{
	/// <summary>
	/// Integer codes for buildings. They are const, so they are fixed at compile time and can be
	/// used as switch case labels.
	/// </summary>
	public class BuildingKey{
		public const  int gameBuildingState_Construction = 0;
		public const  int gameBuildingState_Normal = 1;
		public const  int gameBuildingState_CanCollect = 1;

		
		/// <summary>
		/// Type codes run from 0 to 4 with no gaps.
		/// </summary>
		public const int gameBuildingType_Construction = 0;
		public const int gameBuildingType_Produce = 1;
		public const int gameBuildingType_Effect = 2;
		public const int gameBuildingType_Shop = 3;
		public const int gameBuildingType_Factory = 4;
		

		
		/// <summary>
		/// The hundreds digit of each type ID here equals one of the gameBuildingType values above:
		/// 101 and 102 give 1, 201 and 202 give 2, and 301 gives 3.
		/// </summary>
		public const int gameBuildingTypeID_Coin = 101;
		public const int gameBuildingTypeID_Gem = 102;
		public const int gameBuildingTypeID_PoliceStation = 201;
		public const int gameBuildingTypeID_FireStation = 202;
		public const int gameBuildingTypeID_Supermarket = 301;

		


		/// <summary>
		/// One level value per feature. PoliceStation, SpinBoard and WhiteHouse all share 99999,
		/// while the rest lie between 2 and 25.
		/// </summary>
		public const  int UnlockLv_HeadHunt = 2;
		public const  int UnlockLv_PoliceStation = 99999;
		public const  int UnlockLv_MoiveCenter = 4;
		public const  int UnlockLv_Logistics = 25;
		public const  int UnlockLv_GiftBox = 5;
		public const  int UnlockLv_SpinBoard = 99999;
		public const  int UnlockLv_WhiteHouse = 99999;
		public const  int UnlockLv_Casino = 15;
		public const  int UnlockLv_ReviewRequest = 8;
		public const  int UnlockLv_OfferPack = 7;
		public const  int UnlockLv_HeroPack = 10;
		public const  int UnlockLv_BusinessTrip = 20;

	}


	/// <summary>
	/// Integer keys grouped into numeric bands by area: the 800s hold general items, 1000s building
	/// tools, 1100s tools, 1200s slots and social links, 1400s the PM entries, and 1500s trophies.
	/// The 1600s to 1800s cover building and town, 4500s to 4800s boxes and tutorials, and 5000s
	/// and 6000s elections and the White House. The 7000s hold storage and map areas, followed by
	/// the 9000s and 10001. A new key placed in the matching band keeps that grouping.
	/// </summary>
	public class UserSettingMapItem{
		public const int SpinBoardReady = 800;
		public const int GameAchiOrStatis_AdsViewd = 801;	
		public const int GameAchiOrStatis_DiamondPurchased = 802;
		public const int InAppPurchase_WelcomePack = 803;
		public const int InAppPurchase_SpecialOffer = 804;

		public const int GameAchiOrStatis_CoinPurchased = 802;	//已弃用

		public const int SpinBoard_RewardSeed = 805;		//幸运转盘上转出来的的种子
		
		/// <summary>
		/// These tool keys run without gaps from 1000 to 1011. GameText.GetConstructionToolName
		/// turns each one into a text key by subtracting 999, so BTool_Screw (1000) reads entry
		/// 210001 and BTool_planner (1011) reads entry 210012. Keeping this block contiguous
		/// therefore keeps the text keys contiguous too.
		/// </summary>
		public const int BTool_Screw = 1000;   // 螺钉（老师傅）
		public const int BTool_Wood = 1001;	// 木条（木工师傅）
		public const int BTool_PaintRoller = 1002;	// 滚轮（油漆师傅）	
		public const int BTool_Brick = 1003;	// 砖块（瓦工师傅）
		public const int BTool_Plasterer = 1004;	// 砂浆（泥瓦匠师傅）
		public const int BTool_Ruler = 1005;	// 卷尺（装修师傅）		
		public const int BTool_Hammer = 1006;	// 锤子（木工师傅）	
		public const int BTool_Oil = 1007;	// 油（油漆师傅）	
		public const int BTool_Scissors = 1008;	// 剪刀（装修师傅）			
		public const int BTool_Cloth = 1009;	// 布（装修师傅）	
		public const int BTool_barrier = 1010;	 // 柵欄 （geophysicsTool）
		public const int BTool_planner = 1011;	// 刨子 （GeographyTool）

		/// <summary>
		/// Tool keys continue from 1100 to 1107, a band separate from the building tools above.
		/// </summary>
		public const int Tool_Coffee = 1100;
		public const int Tool_Pizza = 1101;
		public const int Tool_GiftCard = 1102;
		public const int Tool_Blackberry = 1103;
		public const int Tool_BlessCard = 1104;             //祝福卡
		public const int Tool_Award = 1105;                 //奖状/证书
		public const int Tool_FreeTrip = 1106;              // 免费的旅游
		public const int Tool_Housing = 1107;               // 商业住宅综合体
		

		
		
		public const  int FriendSalesSlotNum = 1200;//好友最大可销售的槽数
		public const  int TruckUnlockedSlot = 1201; //可用叉车数量

		public const  int IsConnectedFBOnce = 1250;//曾连接FB
		public const  int IsConnectedTWOnce = 1251;//曾连接tw
		public const  int FB_SentInvite_Gem = 1252;
		public const  int FB_SentInvite_FdPoint = 1253;
		public const  int TW_SentInvite = 1254;
		public const  int FB_RaiseCampaign = 1255;			// raise campaign
		public const  int FB_FollowPress = 1256;			// follow press
		public const  int FB_NextShareUs = 1257;			// 分享not enough coin
		public const  int FB_NextTweet = 1258;				// 推特
		public const  int FB_IsGoInstag = 1259;			// ins关注
		public const int FB_NextGiftRequest = 1260;		// 请求交stock
		public const int FB_DailyGiftLeft = 1261;			// 能领下个stock
		public const int NextSpinTime = 1280;				//lucky spin购买
		public const int DialyGemSpinTime = 1281;			//lucky spin上转盘
		public const int FreeBoxCollectedTime = 1282;			//free box

		/// <summary>
		/// Keys run from 1401 to 1408; this block has no 1400 entry.
		/// </summary>
		public const int PM_UpgradeEmployee = 1401;        // 培养产品经理1 -- 升级某个员工
		public const int PM_CashEarn = 1402;               // 培养产品经理2 -- 提供现金收益
		public const int PM_FillProduct = 1403;            // 培养产品经理3 -- 收银台补加货品
		public const int PM_CollectMoneyPool = 1404;       // 培养产品经理4 -- 收取某建筑的钞票池
		public const int PM_EarnLikeFace = 1405;           // 培养产品经理5 -- 产生微笑值
		public const int PM_UpgradeRoom = 1406;			// 培养产品经理6 -- 升级(room)
		public const int PM_WatchAds = 1407;				//watch ads
		public const int PM_BuyResources = 1408;			//buy resource
	

		/// <summary>
		/// Trophy keys are consecutive from 1501 to 1521, and Trophy_BlackJackChips sits apart at
		/// 1550.
		/// </summary>
		public const int Trophy_PlayerLevel = 1501;          // Player Level
		public const int Trophy_UnlockTalent = 1502;         // Talent
		public const int Trophy_TowerFloor = 1503;           // Tower Floor
		public const int Trophy_TotalFinishProject = 1504;   // Project Wins
		public const int Trophy_WatchedAds = 1505;           // Watch Adv.
		public const int Trophy_EarnMoney = 1506;            // Rich
		public const int Trophy_Project_B = 1507;            // Project B
		public const int Trophy_Project_A = 1508;            // Project A
		public const int Trophy_Project_S = 1509;            // Project S
		public const int Trophy_ResolveIssue = 1510;         // Resolved Issue
		public const int Trophy_SucceedInvest = 1511;        // Invest
		public const int Trophy_UsedDiamond = 1512;          // Buy Diamond
		public const int Trophy_EarnFriendPoint = 1513;      // Earn Friend Point
		public const int Trophy_UsedFriendPoint = 1514;      // Used Friend Point
		public const int Trophy_UpgradeRoom = 1515;          // Upgrade Room
		public const int Trophy_AverageFPS = 1516;			  // Average FPS
		public const int Trophy_CollectMoneyPool = 1517;     // Collect All
		public const int Trophy_DragProduct = 1518;          // Drag Stock
		public const int Trophy_LoadSceneTime = 1519;		  // Load Scene Times
		public const int Trophy_AccessoryEQ = 1520;		  // Accessory EQ
		public const int Trophy_VehicleEQ = 1521;			  // Vehicle EQ

		
		public const int Trophy_BlackJackChips = 1550;


		/// <summary>
		/// Floor build entries use 1601 and 1602, and the hiring check follows at 1603.
		/// </summary>
		public const  int BuildNewFloorFinishTime = 1601;
		public const  int BuildNewFloorStatus = 1602;

		public const  int CheckIfHasNewHR = 1603;

		public const  int BuildCEORoom =  1701;
		public const  int BuildHelicopter =  1702;
		public const  int BuildSatellite =  1703;
		public const  int BuildWallerfall =  1704;

		/// <summary>
		/// Town_Perfix holds 1800, and the four town keys follow at 1801 to 1804, each equal to the
		/// prefix plus 1 to 4.
		/// </summary>
		public const  int Town_Perfix =  1800;
		public const  int Town_AirPort =  1801;
		public const  int Town_Office =  1802;
		public const  int Town_Houses =  1803;
		public const  int Town_Industry =  1804;


		public const  int HaveOnce_RefreshPool =  4500;
		public const  int PickedCEO_ID = 4501;
		public const  int PickedFlag_ID = 4502;


		/// <summary>
		/// Box and movie timer keys run in sequence from 4601 to 4607.
		/// </summary>
		public const  int TreasureBoxAmount = 4601;
		public const  int GiftBox_NextMoiveTime = 4602;
		public const  int TreasureBoxSmall_Amount = 4603;		//mini card 箱子数量
		public const  int FriendChipsMoiveTime = 4604;
		public const  int Theater_NextMoiveTime = 4605;
		public const  int SpecialCharPackGem_CloseTime = 4606;
		public const  int SpecialCharPackGem_CharId = 4607;
	
		/// <summary>
		/// Tutorial and resource keys form one unbroken run from 4801 to 4820, with the resource
		/// keys at 4804 to 4808 sitting between the tutorial flags.
		/// </summary>
		public const  int PassBuyStockTutor = 4801;
		public const  int IsReadyToHaveUpgrade = 4802;
		public const  int CurrentTutorStage = 4803;
		public const  int Resource_SuperMarket = 4804;
		public const  int Resource_Station = 4805;
		public const  int Resource_Cloth = 4806;
		public const  int Resource_Elec = 4807;
		public const  int Resource_Science = 4808;
		public const  int IsHeandHuntTutorPassed = 4809;
		public const  int IsNewFactoryTutorPassed = 4810;
		public const  int Tutor_SecondFloorClicked = 4811;
		public const  int Tutor_IsPolicePressed = 4812;
		public const  int Tutor_IsBuildSitePassed = 4813;
		public const  int Tutor_IsManagerUpgraded = 4814;
		public const  int Tutor_IsCasinoOpened = 4815;
		public const  int Tutor_IsWhiteHouseOpened = 4816;
		public const  int Tutor_IsBusinessTripOpened = 4817;
		public const  int Tutor_IsLogisticsOpened = 4818;

		public const  int Tutor_BigTutorStep = 4819; 
		public const  int Tutor_HireFirstGuy = 4820;

		

		/// <summary>
		/// Election state uses 5001 to 5008. Each ElectionN_Present_Prefix equals 5000 plus 100
		/// times N, from 5100 for N = 1 up to 5600 for N = 6.
		/// </summary>
		public const  int HoldingElectionID = 5001;
		public const  int ElectionFinishTime = 5002;
		public const  int LateElectionDate = 5003;
		public const  int Election_char1Id = 5004;
		public const  int Election_char2Id = 5005;
		public const  int Election_char3Id = 5006;
		public const  int Election_SucceedChance = 5007;
		public const  int Election_RefreshedRewardToday = 5008;
		public const  int Election1_Present_Prefix = 5100;
		public const  int Election2_Present_Prefix = 5200;
		public const  int Election3_Present_Prefix = 5300;
		public const  int Election4_Present_Prefix = 5400;
		public const  int Election5_Present_Prefix = 5500;
		public const  int Election6_Present_Prefix = 5600;

		/// <summary>
		/// White House keys run from 6000 to 6005, with the three product amounts consecutive at
		/// 6002 to 6004.
		/// </summary>
		public const  int WhiteHouse_GoingVote = 6000;
		public const  int WhiteHouse_FinishTime = 6001;
		public const  int WhiteHouse_Product1Amount = 6002;
		public const  int WhiteHouse_Product2Amount = 6003;
		public const  int WhiteHouse_Product3Amount = 6004;		
		public const  int WhiteHouse_NextTime = 6005;
		


		public const  int Storage_Item_Tools = 7000;
		public const  int Storage_Item_Tools_Level = 7001;
		public const  int AccessoryAdd_Id = 7100;

		/// <summary>
		/// The unlock key for area N equals 7200 plus N, for N from 1 to 11; area 5, for example,
		/// is 7205.
		/// </summary>
		public const int MapArea1Unlock = 7201;
		public const int MapArea2Unlock = 7202;
		public const int MapArea3Unlock = 7203;
		public const int MapArea4Unlock = 7204;
		public const int MapArea5Unlock = 7205;
		public const int MapArea6Unlock = 7206;
		public const int MapArea7Unlock = 7207;
		public const int MapArea8Unlock = 7208;
		public const int MapArea9Unlock = 7209;
		public const int MapArea10Unlock = 7210;
		public const int MapArea11Unlock = 7211;

		public const int P_Purchased_SpecialPack = 9001;	//special pack I
		public const int P_Already_GivenComment = 9002;	//app comment 
		public const int P_EveryDayOnceCharPack = 9003;	//每日限购丰厚礼包
		public const int P_EveryDayOnceCharPack_Gem = 9004;	//每日限购丰厚礼包gem数量


		public const int BonusGame_BillionHunter = 10001;

	}

	
	/// <summary>
	/// String keys, unlike the integer ones above. A lookup compares the string value, so renaming
	/// a field leaves the key unchanged while editing the string does not.
	/// </summary>
	public class GameSettingKey{
		
		public const string gameMusicKey = "GameMusicSetting";
		public const string gameSfxKey = "GameSfxSetting";
		public const string gameVoiceKey = "GameVoiceSetting";
		public const string gameVersionKey = "GameVerionKey";
		public const string gameImagePackKey = "GameImagePackKey";

		public const string playerGetInvite = "KEY_GOT_INVITE";
		public const string playerFbPageLike = "KEY_FBPAGE_LIKE";


		/// <summary>
		/// Each StaticHelper field's string equals the field's own name, whereas several settings
		/// keys above differ from their names.
		/// </summary>
		public const string StaticHelper_UserProfile =  "StaticHelper_UserProfile";
		public const string StaticHelper_AllMission =  "StaticHelper_AllMission";
		public const string StaticHelper_StartMission =  "StaticHelper_StartMission";
		public const string StaticHelper_StartMissionTeam=  "StaticHelper_StartMissionTeam";
		public const string StaticHelper_FriendProfile =  "StaticHelper_FriendProfile";
		public const string StaticHelper_USER_LIBRARY = "StaticHelper_USER_LIBRARY";
		public const string StaticHelper_ALL_MISSION = "StaticHelper_ALL_MISSION";

		public const string StaticHelper_TournamentNotificationTime = "StaticHelper_TournamentNotificationTime"; 
	}


	/// <summary>
	/// Holds Vector3 points for the open and closed door states, plus floor metrics. The vectors
	/// are static but not readonly, so assigning one changes it everywhere, while the three floats
	/// are const.
	/// </summary>
	public class KeyOf3D
	{		
		/// <summary>
		/// Each door has an open point and a close point, and every z is 0. The left elevator door
		/// goes from (-0.095, 0.002) when closed to (-0.341, 0.123) when open, a shift of (-0.246,
		/// 0.121).
		/// </summary>
		public static UnityEngine.Vector3 Elevator_Door_Left_Open = new UnityEngine.Vector3(-0.341f,0.123f,0f);
		public static UnityEngine.Vector3 Elevator_Door_Left_Close = new UnityEngine.Vector3(-0.095f,0.002f,0f);
		public static UnityEngine.Vector3 Elevator_Door_Right_Open = new UnityEngine.Vector3(0.47f,-0.29f,0f);
		public static UnityEngine.Vector3 Elevator_Door_Right_Close = new UnityEngine.Vector3(0.164f,-0.138f,0f);

		/// <summary>
		/// Entrance doors use the same open and close pairing. For example, the right one goes from
		/// (0.635, -0.634) when closed to (0.968, -0.475) when open.
		/// </summary>
		public static UnityEngine.Vector3 Entance_Door_Left_Open = new UnityEngine.Vector3(-0.11f,-1.005f,0f);
		public static UnityEngine.Vector3 Entance_Door_Left_Close = new UnityEngine.Vector3(0.195f,-0.854f,0f);
		public static UnityEngine.Vector3 Entance_Door_Right_Open = new UnityEngine.Vector3(0.968f,-0.475f,0f);
		public static UnityEngine.Vector3 Entance_Door_Right_Close = new UnityEngine.Vector3(0.635f,-0.634f,0f);

		public const float FloorHeight = 5.6f;
		public const float FloorYAdjust = 1.3f;
		public const float Elevator_Box_Stop_Y = 0.108f;
	}

	
	/// <summary>
	/// Three work states, coded 0 to 2.
	/// </summary>
	public class EmployeeWorkingStatus{
		public const  int Resting = 0;
		public const  int Stocking = 1;	//购买
		public const  int Selling = 2;		//出售
	}

	
	/// <summary>
	/// Tween ID constants, numbered 8001 to 8003.
	/// </summary>
	public class LeanTweenKey
	{
		public const int Building_MovingArrow_Loading = 8001;
		public const int Building_Moving_Flashing_up = 8002;
		public const int Building_Moving_Flashing_down = 8003;
	}

	/// <summary>
	/// Card box settings for four tiers (FreeBox, Brozen, Golden, Myth), each with the same six
	/// fields. The Anti-Cheat Toolkit's ObscuredInt and ObscuredFloat keep their values encrypted
	/// in memory and convert implicitly from int and float, which is why plain literals can
	/// initialize them.
	/// </summary>
	public class BoxCardAmount{

		/// <summary>
		/// Total card counts double from tier to tier: 5, 10, 20, 40.
		/// </summary>
		public static ObscuredInt FreeBox_TotalCard = 5;
		public static ObscuredInt FreeBox_MinRare = 0;
		public static ObscuredInt FreeBox_MinEpic = 0;
		/// <summary>
		/// ChanceRare is 40 in every tier, while ChanceEpic rises through 10, 20 and 30 and stays
		/// at 30 for Myth.
		/// </summary>
		public static ObscuredFloat FreeBox_ChanceRare = 40;
		public static ObscuredFloat FreeBox_ChanceEpic = 10;
		public static ObscuredInt FreeBox_MinItem = 1;


		public static ObscuredInt Brozen_TotalCard = 10;
		public static ObscuredInt Brozen_MinRare = 2;
		public static ObscuredInt Brozen_MinEpic = 0;
		public static ObscuredFloat Brozen_ChanceRare = 40;
		public static ObscuredFloat Brozen_ChanceEpic = 20;
		public static ObscuredInt Brozen_MinItem = 3;


		/// <summary>
		/// Golden's minimums add up to 11 (5 rare, 1 epic, 5 items) against a total of 20; Myth's
		/// add up to 20 against 40.
		/// </summary>
		public static ObscuredInt Golden_TotalCard = 20;
		public static ObscuredInt Golden_MinRare = 5;
		public static ObscuredInt Golden_MinEpic = 1;
		public static ObscuredFloat Golden_ChanceRare = 40;
		public static ObscuredFloat Golden_ChanceEpic = 30;
		public static ObscuredInt Golden_MinItem = 5;


		public static ObscuredInt Myth_TotalCard = 40;
		public static ObscuredInt Myth_MinRare = 8;
		public static ObscuredInt Myth_MinEpic = 2;
		public static ObscuredFloat Myth_ChanceRare = 40;
		public static ObscuredFloat Myth_ChanceEpic = 30;
		public static ObscuredInt Myth_MinItem = 10;


	
	}


}
