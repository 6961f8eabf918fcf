/*
 * Keeps one static slot per pop-up window and opens and closes those windows for the rest of the
 * game through static Call and Kill methods. A Call method usually loads a prefab from Resources
 * and instantiates it only when its slot is empty. It then parents the new object to BigUIScript's
 * main canvas, resets its scale and RectTransform layout, and passes the caller's data to the
 * window's own component through Setup, usually followed by Opening. Most Kill methods either ask
 * that component to close or destroy the object, then clear the slot so the next Call builds a
 * fresh instance. Several windows share one slot, so while one is open the others using that slot
 * are not created. A few helper methods forward new data or actions to a window that is already
 * open and do nothing when it is not.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SmoothMoves;
using AssemblyCSharp;

public class PopUpBoxScript : MonoBehaviour 
{
	#region static variable

	/// <summary>
	/// Each field holds the one live instance of a pop-up, or null when none is open. Call methods
	/// test it before creating, and Kill methods clear it. Unity's overloaded == treats a destroyed
	/// object as null. So a window that destroys itself without going through Kill also reads as
	/// empty here and is rebuilt on the next Call. This field is shared by every ConfirmBox
	/// overload, so a second request made while a box is open is dropped.
	/// </summary>
	static GameObject confirmBox;
	static GameObject PopDiaShop;
	static GameObject PopCoinShop;//PopCoinShop
	static GameObject PopFinishBox;
	static GameObject PopVoteRequestBox;
	/// <summary>
	/// Shared by CallGiftBoxPop and CallGiftBoxOpener, so only one of the two gift-box windows can
	/// exist; KickGiftBox and CallAnyToDiamond close whatever occupies it.
	/// </summary>
	static GameObject GiftBoxOpener;
	static GameObject PopUpgradeBox;
	/// <summary>
	/// Shared by the three CallMissingItemBox overloads, whichever owner type they receive.
	/// </summary>
	static GameObject MissingItemBox;
	static GameObject NewFloorBox;
	static GameObject LevelUpUnlockBox;
	static GameObject PopBusinessEvent;
	static GameObject PopSecretEvent;
	static GameObject PopEventResult;
	/// <summary>
	/// Shared by CallUnlockTalentBox and CallUnlockTalentBox_II; while either variant is open, the
	/// other creates nothing.
	/// </summary>
	static GameObject UnlockTalentBox;
	static GameObject EngineMenu;
	static GameObject PopSellResultBox;
	static GameObject PickStaffPage;
	/// <summary>
	/// Holds either the missing-stock window or the monthly report, because CallPopMissStock and
	/// CallPopMonthlyReport both store into it. While one is open, the other is not created, and
	/// either Kill method destroys whichever is present.
	/// </summary>
	static GameObject PopMonthlyReport;
	static GameObject HirePage;
	static GameObject PopMissStockScript;
	static GameObject SmallTutor;
	static GameObject NewStorage;
	static GameObject NewStorageII;
	static GameObject PopFingerDes;
	static GameObject GiftBoxPopUp;
	static GameObject PopBuyGiftBox;
	static GameObject AnyToDiamond;
	static GameObject AnyToCoin;
	static GameObject AnyToFriendChips;
	static GameObject UnlockManagerTeam;
	static GameObject VoteCampaign;
	static GameObject LevelUpUnlockBoxII;
	static GameObject Logistics;
	static GameObject SocialMedia;
	static GameObject FriendGiftReply;
	static GameObject SpecialFirmCenter;
	static GameObject VoteCampaignWhite;
	static GameObject BuildMapHouse;
	static GameObject MapHouseInfo;
	static GameObject UnlockMapArea;
	static GameObject SpecialPackage;
	static GameObject SpecialCharPackage;
	static GameObject SpecialCharPackage_Gem;
	static GameObject PopRankChange;
	static GameObject MoiveGetTools;
	static GameObject BuyChipsShop;
	static GameObject ParentCare;
	//감성팝업
	static GameObject SpecialMoiveEvent;
	static GameObject unlockShopItem;
	static GameObject EnemyTower;
	static GameObject OfficeDecision;
	static GameObject ProjectDecision;

	static GameObject WorldStarter;
	static GameObject LateTutor;
	/// <summary>
	/// Loads the same prefab as PopRankChange but through a separate slot, so both copies can exist
	/// at once. IsShowingRankChanger reports only on this one.
	/// </summary>
	static GameObject RankChanger;
	static GameObject AbilityHint;
	static GameObject SpecialMission;
	static GameObject changeNameBox;
	static GameObject changePlayerNameBox;
	static GameObject popReviewRequest;
	static GameObject popSkillDescBox;


	#endregion
	#region WorldStarter
	
	/// <summary>
	/// Creates the starter object without parenting it to a canvas or running any setup; its
	/// TheStart step is triggered separately through CallWorldStarter_theStart.
	/// </summary>
	public static void CallWorldStarter(){
		if (WorldStarter == null)
		{
			WorldStarter = (GameObject)Instantiate(Resources.Load("Melsatix/WorldStarter"));
		}
	}
	
	/// <summary>
	/// Must come after CallWorldStarter. It reads the slot without a null check, so on an empty
	/// slot the GetComponent call throws instead of doing nothing.
	/// </summary>
	public static void CallWorldStarter_theStart(){
		WorldStarter.GetComponent<WorldStarterScript>().TheStart();
	}
	
	#endregion
	
	#region LateTutor
	
	/// <summary>
	/// Setup runs only on the call that creates the object. While a LateTutor is alive, a later
	/// call with a different tutorId is ignored and does not switch tutorials.
	/// </summary>
	public static void CallLateTutor(int tutorId){
		if (LateTutor == null)
		{
			LateTutor = (GameObject)Instantiate(Resources.Load("Melsatix/LateTutor"));
			LateTutor.GetComponent<LateTutorScript>().Setup(tutorId);
		}
	}
	
	#endregion




	#region 감성 팝업
	
	/// <summary>
	/// The callback is passed to ParentCareScript.Setup before Opening, so the window can hand
	/// control back when it finishes. The click sound plays even when the shared slot is already
	/// taken and nothing new is built.
	/// </summary>
	public static void CallParentCare (Action _cb){
		if (SpecialMoiveEvent == null)
		{
			SpecialMoiveEvent = (GameObject)Instantiate(Resources.Load("Melsatix/ParentCare"));
			SpecialMoiveEvent.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SpecialMoiveEvent.transform.localScale = Vector3.one;
			// Assigning transform.parent keeps the object's world transform, so scale and local
			// position are reset here. Zero offsets make the rect coincide exactly with the
			// anchors stored in the prefab, for example filling the canvas when those anchors are
			// stretched.
			SpecialMoiveEvent.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			SpecialMoiveEvent.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			SpecialMoiveEvent.transform.localPosition = Vector3.zero;
			SpecialMoiveEvent.GetComponent<ParentCareScript>().Setup(_cb);
			SpecialMoiveEvent.GetComponent<ParentCareScript>().Opening();
		}
		SoundFXManager.GetInstance().PlayMenuClick();
	}
	
	
	/// <summary>
	/// Leaves the closing work to ParentCareScript.Closing and clears the shared slot right away,
	/// so the next CallParentCare or CallSpecialMoiveEvent can create a new window.
	/// </summary>
	public static void KillParentCare()
	{
		if (SpecialMoiveEvent != null)
		{
			SpecialMoiveEvent.GetComponent<ParentCareScript>().Closing();
			SpecialMoiveEvent = null;
		}
	}
	
	
	/// <summary>
	/// Uses the same full-canvas layout as CallParentCare. The floor number arrives as the
	/// anti-cheat ObscuredInt type and is passed unchanged to SpecialMoiveEventScript.Setup.
	/// </summary>
	public static void CallSpecialMoiveEvent(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt floorNum)
	{
		if (SpecialMoiveEvent == null)
		{
			SpecialMoiveEvent = (GameObject)Instantiate(Resources.Load("Melsatix/SpecialMoiveEvent"));
			SpecialMoiveEvent.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SpecialMoiveEvent.transform.localScale = Vector3.one;
			SpecialMoiveEvent.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			SpecialMoiveEvent.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			SpecialMoiveEvent.transform.localPosition = Vector3.zero;
			SpecialMoiveEvent.GetComponent<SpecialMoiveEventScript>().Setup(floorNum);
			SpecialMoiveEvent.GetComponent<SpecialMoiveEventScript>().Opening();
		}
		SoundFXManager.GetInstance().PlayMenuClick();
	}
	
	
	/// <summary>
	/// Runs SpecialMoiveEventScript.Closing on the shared slot and then frees it.
	/// </summary>
	public static void KillSpecialMoiveEvent()
	{
		if (SpecialMoiveEvent != null)
		{
			SpecialMoiveEvent.GetComponent<SpecialMoiveEventScript>().Closing();
			SpecialMoiveEvent = null;
		}
	}
	#endregion
	


	/// <summary>
	/// Builds the friend-chip shop once, positions it off-centre and opens it. Repeat calls while
	/// it exists only replay the click sound.
	/// </summary>
	public static void CallBuyChipsShop() {
		if (BuyChipsShop == null)
		{
			BuyChipsShop=(GameObject)Instantiate(Resources.Load("Melsatix/BuyFriendChipShop" ));
			BuyChipsShop.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			BuyChipsShop.transform.localScale = Vector3.one;
			

			// With both anchors at the canvas centre, anchoredPosition is measured from that
			// centre, so the pivot lands 667 units above it. On a canvas 1334 units tall, that is
			// exactly the top edge.
			RectTransform rt=BuyChipsShop.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );
			
			BuyChipsShop.GetComponent<BuyFriendChipScript>().Setup();
			BuyChipsShop.GetComponent<BuyFriendChipScript>().Opening();
		}
		// The click sound plays on every call, including when the shop already exists and nothing
		// is created.
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Lets BuyFriendChipScript.Closing handle removal, then clears the slot so a later call builds
	/// a new shop.
	/// </summary>
	public static void KillBuyChipsShop()
	{
		if(BuyChipsShop != null)
		{
			BuyChipsShop.GetComponent<BuyFriendChipScript>().Closing();
			BuyChipsShop = null;
		}
	}
	
	/// <summary>
	/// Passes the id and sprite to MoiveGetToolScript.Setup before Opening. The layout is the same
	/// centre-anchored, 667-units-up placement used by the chip shop.
	/// </summary>
	public static void CallMoiveGetTools(int id, Sprite _s) {
		if (MoiveGetTools == null)
		{
			MoiveGetTools=(GameObject)Instantiate(Resources.Load("Melsatix/MoiveGetTools" ));
			MoiveGetTools.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			MoiveGetTools.transform.localScale = Vector3.one;

			RectTransform rt=MoiveGetTools.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );
			
			MoiveGetTools.GetComponent<MoiveGetToolScript>().Setup(id, _s);
			MoiveGetTools.GetComponent<MoiveGetToolScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls MoiveGetToolScript.Closing and frees the slot.
	/// </summary>
	public static void KillMoiveGetTools()
	{
		if(MoiveGetTools != null)
		{
			MoiveGetTools.GetComponent<MoiveGetToolScript>().Closing();
			MoiveGetTools = null;
		}
	}

	/// <summary>
	/// Unlike the other centre-anchored boxes, this one is drawn at half scale, and it starts
	/// through TopChartManager.PreOpen instead of an Opening method.
	/// </summary>
	public static void CallPopRankChange () {
		if (PopRankChange == null)
		{
			PopRankChange=(GameObject)Instantiate(Resources.Load("Melsatix/PopRankChange" ));
			PopRankChange.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			// A scale of 0.5 on x and y halves the drawn size, so a 600 by 400 prefab appears as
			// 300 by 200; z stays 1.
			PopRankChange.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

			RectTransform rt=PopRankChange.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );

			PopRankChange.GetComponent<AssemblyCSharp.TopChartManager>().Setup();
			PopRankChange.GetComponent<AssemblyCSharp.TopChartManager>().PreOpen();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	/// <summary>
	/// Closes through TopChartManager.Closing and clears this slot only; the separate RankChanger
	/// copy is handled by KillChangeRank.
	/// </summary>
	public static void KillPopRankChange(){
		if (PopRankChange != null)
		{
			PopRankChange.GetComponent<AssemblyCSharp.TopChartManager>().Closing();
			PopRankChange = null;
		}
	}

	/// <summary>
	/// Uses the same SpecialCharPackSCript component as CallSpecialCharPackage but a different
	/// prefab, the Setup_Gem entry point and its own slot, so both packs can be open together.
	/// </summary>
	public static void CallSpecialCharPackage_Gem() {
		if (SpecialCharPackage_Gem == null)
		{
			SpecialCharPackage_Gem=(GameObject)Instantiate(Resources.Load("Melsatix/SpecialCharPack_Gem" ));
			SpecialCharPackage_Gem.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SpecialCharPackage_Gem.transform.localScale = Vector3.one;

			RectTransform rt=SpecialCharPackage_Gem.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );
			
			SpecialCharPackage_Gem.GetComponent<SpecialCharPackSCript>().Setup_Gem();
			SpecialCharPackage_Gem.GetComponent<SpecialCharPackSCript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	/// <summary>
	/// Closes the gem variant and frees its slot without touching the plain character pack.
	/// </summary>
	public static void KillSpecialCharPackage_Gem()
	{
		if(SpecialCharPackage_Gem != null)
		{
			SpecialCharPackage_Gem.GetComponent<SpecialCharPackSCript>().Closing();
			SpecialCharPackage_Gem = null;
		}
	}


	/// <summary>
	/// Plain variant of the character pack. It runs Setup instead of Setup_Gem and is stored in its
	/// own slot.
	/// </summary>
	public static void CallSpecialCharPackage() {
		if (SpecialCharPackage == null)
		{
			SpecialCharPackage=(GameObject)Instantiate(Resources.Load("Melsatix/SpecialCharPack" ));
			SpecialCharPackage.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SpecialCharPackage.transform.localScale = Vector3.one;

			RectTransform rt=SpecialCharPackage.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );
			
			SpecialCharPackage.GetComponent<SpecialCharPackSCript>().Setup();
			SpecialCharPackage.GetComponent<SpecialCharPackSCript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls SpecialCharPackSCript.Closing on the plain pack and clears its slot.
	/// </summary>
	public static void KillSpecialCharPackage()
	{
		if(SpecialCharPackage != null)
		{
			SpecialCharPackage.GetComponent<SpecialCharPackSCript>().Closing();
			SpecialCharPackage = null;
		}
	}

	/// <summary>
	/// The Id goes straight to SpecialPackScript.Setup. A second call with another Id while the
	/// pack is open is ignored.
	/// </summary>
	public static void CallSpecialPackage(int Id) {
		if (SpecialPackage == null)
		{
			SpecialPackage=(GameObject)Instantiate(Resources.Load("Melsatix/SpecialPack" ));
			SpecialPackage.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SpecialPackage.transform.localScale = Vector3.one;

			RectTransform rt=SpecialPackage.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );

			SpecialPackage.GetComponent<SpecialPackScript>().Setup(Id);
			SpecialPackage.GetComponent<SpecialPackScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	/// <summary>
	/// Calls SpecialPackScript.Closing and clears the slot so a new Id can be shown next time.
	/// </summary>
	public static void KillSpecialPackage()
	{
		if(SpecialPackage != null)
		{
			SpecialPackage.GetComponent<SpecialPackScript>().Closing();
			SpecialPackage = null;
		}
	}

	/// <summary>
	/// Passes the area Id to UnlockMapAreaScript.Setup before Opening. An UnlockMapAreaScript can
	/// also be handed to one CallMissingItemBox overload.
	/// </summary>
	public static void CallUnlockMapArea(int Id) {
		if (UnlockMapArea == null)
		{
			UnlockMapArea=(GameObject)Instantiate(Resources.Load("Melsatix/UnlockMapAreaBox" ));
			UnlockMapArea.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			UnlockMapArea.transform.localScale = Vector3.one;

			RectTransform rt=UnlockMapArea.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );

			UnlockMapArea.GetComponent<UnlockMapAreaScript>().Setup(Id);
			UnlockMapArea.GetComponent<UnlockMapAreaScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	/// <summary>
	/// Calls UnlockMapAreaScript.Closing and frees the slot.
	/// </summary>
	public static void KillUnlockMapArea()
	{
		if(UnlockMapArea != null)
		{
			UnlockMapArea.GetComponent<UnlockMapAreaScript>().Closing();
			UnlockMapArea = null;
		}
	}

	/// <summary>
	/// The guard tests BuildMapHouse as well as MapHouseInfo. While BuildMapHouse is open nothing is
	/// created. Otherwise a new MapHouseInfo is made only when none exists.
	/// </summary>
	public static void CallMapHouseInfo (int _dataIndex, DataObject.UserShopRoom _usr){
		if (BuildMapHouse == null && MapHouseInfo == null)
		{
			MapHouseInfo=(GameObject)Instantiate(Resources.Load("Melsatix/MapHouseInfo" ));
			MapHouseInfo.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			MapHouseInfo.transform.localScale = Vector3.one;

			RectTransform rt=MapHouseInfo.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0.5f, 0.5f);
			rt.anchorMax = new Vector2 (0.5f, 0.5f);
			// Zero anchored position with centre anchors puts this panel dead centre, unlike the
			// neighbouring boxes that sit 667 units higher.
			rt.anchoredPosition3D = new Vector3( 0 , 0 , 0 );
			
			MapHouseInfo.GetComponent<MapHouseInfoScript>().Setup(_dataIndex, _usr);
			MapHouseInfo.GetComponent<MapHouseInfoScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	/// <summary>
	/// Forwards the chosen employee to MapHouseInfoScript.PutChar on the open info panel. With no
	/// panel open, the employee is dropped.
	/// </summary>
	public static void AssignMapHouseInfo (DataObject.UserEmployee _ue){
		if (MapHouseInfo != null)
		{
			MapHouseInfo.GetComponent<MapHouseInfoScript>().PutChar(_ue);
		}
	}
	
	/// <summary>
	/// Calls MapHouseInfoScript.Closing and clears the slot, which lets CallMapHouseInfo create
	/// again unless BuildMapHouse is open.
	/// </summary>
	public static void KillMapHouseInfo()
	{
		if(MapHouseInfo != null)
		{
			MapHouseInfo.GetComponent<MapHouseInfoScript>().Closing();
			MapHouseInfo = null;
		}
	}

	/// <summary>
	/// While this window exists, CallMapHouseInfo refuses to create its panel. The BuildMarkScript
	/// is passed to Setup before Opening.
	/// </summary>
	public static void CallBuildMapHouse (BuildMarkScript _bms){
		if (BuildMapHouse == null)
		{
			BuildMapHouse=(GameObject)Instantiate(Resources.Load("Melsatix/BuildMapHouse" ));
			BuildMapHouse.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			BuildMapHouse.transform.localScale = Vector3.one;

			RectTransform rt = BuildMapHouse.GetComponent<RectTransform>();
			// The anchors span the bottom edge horizontally, so the x parts of offsetMin and
			// offsetMax act as left and right insets while the y parts are kept. The width becomes
			// the parent width minus 1626, for example 2400 gives 774. anchoredPosition then lifts
			// the pivot 667 units above the bottom edge.
			rt.anchorMin = new Vector2 (0f, 0f);
			rt.anchorMax = new Vector2 (1f, 0f);
			rt.offsetMin = new Vector2 (813, rt.offsetMin.y);
			rt.offsetMax = new Vector2 (-813, rt.offsetMax.y);
			rt.anchoredPosition3D = new Vector3( 0 , 667 , 0 );

			BuildMapHouse.GetComponent<BuildMapHouseScript>().Setup(_bms);
			BuildMapHouse.GetComponent<BuildMapHouseScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls BuildMapHouseScript.Closing and clears the slot, which also lifts the block on
	/// CallMapHouseInfo.
	/// </summary>
	public static void KillBuildMapHouse()
	{
		if(BuildMapHouse != null)
		{
			BuildMapHouse.GetComponent<BuildMapHouseScript>().Closing();
			BuildMapHouse = null;
		}
	}

	/// <summary>
	/// The component type shares the field's name. The box is centred on the canvas and gets Setup
	/// and then Opening.
	/// </summary>
	public static void CallVoteCampaignWhite() {
		if (VoteCampaignWhite == null)
		{
			VoteCampaignWhite=(GameObject)Instantiate(Resources.Load("Melsatix/VoteCampaignWhiteHouse" ));
			VoteCampaignWhite.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			VoteCampaignWhite.transform.localScale = Vector3.one;

			VoteCampaignWhite.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			VoteCampaignWhite.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			VoteCampaignWhite.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			VoteCampaignWhite.GetComponent<VoteCampaignWhite>().Setup();
			VoteCampaignWhite.GetComponent<VoteCampaignWhite>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Closes the vote campaign window through its component and frees the slot.
	/// </summary>
	public static void KillVoteCampaignWhite()
	{
		if(VoteCampaignWhite != null)
		{
			VoteCampaignWhite.GetComponent<VoteCampaignWhite>().Closing();
			VoteCampaignWhite = null;
		}
	}
	
	
	/// <summary>
	/// Uses the full-canvas layout of CallParentCare: zero offsets against the prefab's anchors,
	/// then local position and scale reset after parenting.
	/// </summary>
	public static void CallSpecialFirmCenter()
	{
		if (SpecialFirmCenter == null)
		{
			SpecialFirmCenter = (GameObject)Instantiate(Resources.Load("Melsatix/SpecialFirmCenter"));
			SpecialFirmCenter.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SpecialFirmCenter.transform.localScale = Vector3.one;
			SpecialFirmCenter.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			SpecialFirmCenter.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			SpecialFirmCenter.transform.localPosition = Vector3.zero;
			SpecialFirmCenter.GetComponent<SpecialFirmCenterScript>().Setup();
			SpecialFirmCenter.GetComponent<SpecialFirmCenterScript>().Opening();
		}
		SoundFXManager.GetInstance().PlayMenuClick();
	}
	
	/// <summary>
	/// Calls SpecialFirmCenterScript.Closing and clears the slot.
	/// </summary>
	public static void KillSpecialFirmCenter()
	{
		if (SpecialFirmCenter != null)
		{
			SpecialFirmCenter.GetComponent<SpecialFirmCenterScript>().Closing();
			SpecialFirmCenter = null;
		}
	}


	/// <summary>
	/// Centred reply window. It takes no arguments, so any data it shows comes from
	/// FriendGiftReplyScript.Setup itself.
	/// </summary>
	public static void CallFriendGiftReply()
	{
		if(FriendGiftReply == null)
		{
			FriendGiftReply=(GameObject)Instantiate(Resources.Load("Melsatix/FriendGiftReply" ));
			FriendGiftReply.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			FriendGiftReply.transform.localScale = Vector3.one;

			FriendGiftReply.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			FriendGiftReply.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			FriendGiftReply.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

			FriendGiftReply.GetComponent<FriendGiftReplyScript>().Setup();
			FriendGiftReply.GetComponent<FriendGiftReplyScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	/// <summary>
	/// Calls FriendGiftReplyScript.Closing and clears the slot.
	/// </summary>
	public static void KillFriendGiftReply()
	{
		if(FriendGiftReply != null)
		{
			FriendGiftReply.GetComponent<FriendGiftReplyScript>().Closing();
			FriendGiftReply = null;
		}
	}
	
	/// <summary>
	/// Preloads the social media box only after the intro step, compared as an int, has reached
	/// WorldStarterScript.Step0006_AfterCompleteVisitTower. It calls PreHere instead of Setup and
	/// Opening and plays no sound. A later CallSocialMedia then reuses this instance.
	/// </summary>
	public static void BuildSocialMedia()
	{
		if((int)StaticHelper.GetUserProfile().getUserIntroStep()>=WorldStarterScript.Step0006_AfterCompleteVisitTower){
			if(SocialMedia == null)
			{
				SocialMedia = (GameObject)Instantiate(Resources.Load("Melsatix/SocialMediaBox"));
				SocialMedia.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
				SocialMedia.transform.localScale = Vector3.one;
				
				SocialMedia.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
				SocialMedia.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
				SocialMedia.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
				SocialMedia.GetComponent<FBbookManagerII>().PreHere();
			}
		}
	}
	
	/// <summary>
	/// Creates the box if needed and otherwise reuses the stored instance. Both branches end in
	/// Setup followed by Opening, so every call repopulates and reopens it.
	/// </summary>
	public static void CallSocialMedia()
	{
		if(SocialMedia == null)
		{
			SocialMedia = (GameObject)Instantiate(Resources.Load("Melsatix/SocialMediaBox"));
			SocialMedia.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SocialMedia.transform.localScale = Vector3.one;
			
			SocialMedia.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			SocialMedia.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			SocialMedia.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			SocialMedia.GetComponent<FBbookManagerII>().Setup();
			SocialMedia.GetComponent<FBbookManagerII>().Opening();
		}else{
			SocialMedia.GetComponent<FBbookManagerII>().Setup();
			SocialMedia.GetComponent<FBbookManagerII>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	/// <summary>
	/// Closes the box but keeps the reference, so CallSocialMedia reopens the same object. If
	/// Closing destroys it, Unity's null comparison makes the next call rebuild it.
	/// </summary>
	public static void KillSocialMedia()
	{
		if(SocialMedia != null)
		{
			SocialMedia.GetComponent<FBbookManagerII>().Closing();
		}
	}

	
	/// <summary>
	/// Loads its own prefab but drives it through AnyToDiamondScript, the component also used by
	/// the coin and diamond exchange windows.
	/// </summary>
	public static void CallAnyToFriendChips()
	{
		if(AnyToFriendChips == null)
		{
			AnyToFriendChips=(GameObject)Instantiate(Resources.Load("Melsatix/AnyToFriendChips" ));
			AnyToFriendChips.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			AnyToFriendChips.transform.localScale = Vector3.one;

			AnyToFriendChips.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			AnyToFriendChips.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			AnyToFriendChips.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			AnyToFriendChips.GetComponent<AnyToDiamondScript>().Setup();
			AnyToFriendChips.GetComponent<AnyToDiamondScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Closes through AnyToDiamondScript.Closing and clears only this slot.
	/// </summary>
	public static void KillAnyToFriendChips()
	{
		if(AnyToFriendChips != null)
		{
			AnyToFriendChips.GetComponent<AnyToDiamondScript>().Closing();
			AnyToFriendChips = null;
		}
	}

	
	/// <summary>
	/// Forwards with a null callback, which makes the two-argument overload pick the Opening
	/// variant that takes only the required coin amount.
	/// </summary>
	public static void CallAnyToCoind(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble requiredCoin)	{
		CallAnyToCoind (requiredCoin, null);
	}
	
	/// <summary>
	/// requiredCoin and callback are used only when the window is created. If it is already open,
	/// the new amount and callback are dropped and only the click sound plays.
	/// </summary>
	public static void CallAnyToCoind(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble requiredCoin, AnyToDiamondScript.ActionDispatchCallback callback)
	{
		if(AnyToCoin == null)
		{
			AnyToCoin=(GameObject)Instantiate(Resources.Load("Melsatix/AnyToCoin" ));
			AnyToCoin.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			AnyToCoin.transform.localScale = Vector3.one;
			
			AnyToCoin.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			AnyToCoin.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			AnyToCoin.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			AnyToCoin.GetComponent<AnyToDiamondScript>().Setup();


			// Chooses between the two Opening overloads. A non-null callback is passed along with
			// the amount, and otherwise the amount alone is passed.
			if (callback != null)
			{
				AnyToCoin.GetComponent<AnyToDiamondScript>().Opening(requiredCoin, callback);
			}else
			{
				AnyToCoin.GetComponent<AnyToDiamondScript>().Opening(requiredCoin);
			}
			
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Closes the coin exchange window and frees its slot.
	/// </summary>
	public static void KillAnyToCoin()
	{
		if(AnyToCoin != null)
		{
			AnyToCoin.GetComponent<AnyToDiamondScript>().Closing();
			AnyToCoin = null;
		}
	}
	
	/// <summary>
	/// The enemy tower is not parented or laid out here; it only receives the user profile through
	/// PreSetup.
	/// </summary>
	public static void CallEnemyTower(DataObject.UserProfile _up)
	{
		if(EnemyTower == null)
		{
			EnemyTower=(GameObject)Instantiate(Resources.Load("Melsatix/EnemyTower" ));
			EnemyTower.GetComponent<EnemyTowerScript>().PreSetup(_up);
		}
	}
	
	/// <summary>
	/// Calls EnemyTowerScript.Closing and clears the slot.
	/// </summary>
	public static void KillEnemyTower()
	{
		if(EnemyTower != null)
		{
			EnemyTower.GetComponent<EnemyTowerScript>().Closing();
			EnemyTower = null;
		}
	}

	/// <summary>
	/// Centred logistics window, set up and opened without arguments.
	/// </summary>
	public static void CallLogistics()
	{
		if(Logistics == null)
		{
			Logistics=(GameObject)Instantiate(Resources.Load("Melsatix/Logistics" ));
			Logistics.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			Logistics.transform.localScale = Vector3.one;

			Logistics.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			Logistics.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			Logistics.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			Logistics.GetComponent<LogisticsScript>().Setup();
			Logistics.GetComponent<LogisticsScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls LogisticsScript.Closing and frees the slot.
	/// </summary>
	public static void KillLogistics()
	{
		if(Logistics != null)
		{
			Logistics.GetComponent<LogisticsScript>().Closing();
			Logistics = null;
		}
	}

	/// <summary>
	/// The plain int floor number is cast to ObscuredInt because that is the type
	/// LevelUpUnlockBoxScriptII.Setup receives along with the room.
	/// </summary>
	public static void CallLevelUpUnlockBoxII(int _floorNum, DataObject.UserShopRoom _usr){
		if(LevelUpUnlockBoxII == null)
		{
			LevelUpUnlockBoxII=(GameObject)Instantiate(Resources.Load("Melsatix/LevelUpUnlockBox3" ));
			LevelUpUnlockBoxII.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			LevelUpUnlockBoxII.transform.localScale = Vector3.one;

			LevelUpUnlockBoxII.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			LevelUpUnlockBoxII.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			LevelUpUnlockBoxII.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			LevelUpUnlockBoxII.GetComponent<LevelUpUnlockBoxScriptII>().Setup( (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)_floorNum, _usr );
			LevelUpUnlockBoxII.GetComponent<LevelUpUnlockBoxScriptII>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls LevelUpUnlockBoxScriptII.Closing and clears the slot.
	/// </summary>
	public static void KillLevelUpUnlockBoxII()
	{
		if(LevelUpUnlockBoxII != null)
		{
			LevelUpUnlockBoxII.GetComponent<LevelUpUnlockBoxScriptII>().Closing();
			LevelUpUnlockBoxII = null;
		}
	}
	

	/// <summary>
	/// ShowUnlock receives the icon, item name and sale price, and no separate Opening is called.
	/// The room-level-up sound plays instead of the menu click, even when a box already exists.
	/// </summary>
	public static void CallUnlockShopItem(Sprite unlockIcon, string itemName, double salesPrice){
		if(unlockShopItem == null)
		{
			unlockShopItem = (GameObject)GameObject.Instantiate(Resources.Load("Melsatix/RoomItemUnlock_pf"));
			unlockShopItem.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			unlockShopItem.transform.localScale = Vector3.one;

			unlockShopItem.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			unlockShopItem.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			unlockShopItem.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

			unlockShopItem.GetComponent<ZoomUIUnlock>().ShowUnlock(unlockIcon, itemName,salesPrice);
		}
		SoundFXManager.GetInstance ().PlayRoomLevelUp ();
	}
	
	/// <summary>
	/// Only clears the reference. It neither closes nor destroys the object, so the next
	/// CallUnlockShopItem builds a new box.
	/// </summary>
	public static void KillShopItemUnlock(){
		if(unlockShopItem != null)
		{
			unlockShopItem = null;
		}
	}
	
	/// <summary>
	/// Only Setup is called on the new campaign window; no Opening call is made here.
	/// </summary>
	public static void CallVoteCampaign()
	{
		if(VoteCampaign == null)
		{
			VoteCampaign=(GameObject)Instantiate(Resources.Load("Melsatix/VoteCampaign" ));
			VoteCampaign.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			VoteCampaign.transform.localScale = Vector3.one;

			VoteCampaign.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			VoteCampaign.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			VoteCampaign.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			VoteCampaign.GetComponent<VoteCampaignScript>().Setup();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls VoteCampaignScript.Closing and clears the slot.
	/// </summary>
	public static void KillVoteCampaign()
	{
		if(VoteCampaign != null)
		{
			VoteCampaign.GetComponent<VoteCampaignScript>().Closing();
			VoteCampaign = null;
		}
	}

	/// <summary>
	/// The anchors stretch across the vertical middle, and 812-unit insets on each side trim the
	/// width to the parent width minus 1624. For example, 2400 gives 776.
	/// </summary>
	public static void CallUnlockManagerTeam()
	{
		if(UnlockManagerTeam == null)
		{
			UnlockManagerTeam=(GameObject)Instantiate(Resources.Load("Melsatix/UnlockManageTeam" ));
			UnlockManagerTeam.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			UnlockManagerTeam.transform.localScale = Vector3.one;

			RectTransform rt=UnlockManagerTeam.GetComponent<RectTransform>();
			rt.anchorMax = new Vector2(1f, 0.5f);
			rt.anchorMin = new Vector2(0f, 0.5f);
			rt.offsetMin = new Vector2(812f,rt.offsetMin.y);
			rt.offsetMax = new Vector2(-812f,rt.offsetMax.y);
			rt.anchoredPosition3D = Vector3.zero;


			UnlockManagerTeam.GetComponent<UnlockManageTeamScript>().Setup();
			UnlockManagerTeam.GetComponent<UnlockManageTeamScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls UnlockManageTeamScript.Closing and frees the slot.
	/// </summary>
	public static void KillUnlockManagerTeam()
	{
		if(UnlockManagerTeam != null)
		{
			UnlockManagerTeam.GetComponent<UnlockManageTeamScript>().Closing();
			UnlockManagerTeam = null;
		}
	}

	/// <summary>
	/// Forwards a ClickTouch to the open window, as if it had been tapped. It does nothing when no
	/// window is open.
	/// </summary>
	public static void GoUnlockManagerTeam(){
		if(UnlockManagerTeam != null){
			UnlockManagerTeam.GetComponent<UnlockManageTeamScript>().ClickTouch();
		}
	}

	/// <summary>
	/// Closes any gift-box window first through KickGiftBox, so the two never show together. That
	/// close happens even when the diamond window is already open.
	/// </summary>
	public static void CallAnyToDiamond()
	{
		KickGiftBox ();
		if(AnyToDiamond == null)
		{
			AnyToDiamond=(GameObject)Instantiate(Resources.Load("Melsatix/AnyToDiamond" ));
			AnyToDiamond.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			AnyToDiamond.transform.localScale = Vector3.one;

			AnyToDiamond.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			AnyToDiamond.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			AnyToDiamond.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			AnyToDiamond.GetComponent<AnyToDiamondScript>().Setup();


			AnyToDiamond.GetComponent<AnyToDiamondScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls AnyToDiamondScript.Closing on the diamond window and clears its slot.
	/// </summary>
	public static void KillAnyToDiamond()
	{
		if(AnyToDiamond != null)
		{
			AnyToDiamond.GetComponent<AnyToDiamondScript>().Closing();
			AnyToDiamond = null;
		}
	}
	
	
	/// <summary>
	/// Hands the calling gift box's script to PopBuyGiftBoxScript.Setup. No Opening call is made
	/// here.
	/// </summary>
	public static void CallPopBuyGiftBox(GiftBoxOpenScript _GiftBoxOpenScript)
	{
		if(PopBuyGiftBox == null)
		{
			PopBuyGiftBox=(GameObject)Instantiate(Resources.Load("Melsatix/PopBuyGiftBox" ));
			PopBuyGiftBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopBuyGiftBox.transform.localScale = Vector3.one;

			PopBuyGiftBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopBuyGiftBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopBuyGiftBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PopBuyGiftBox.GetComponent<PopBuyGiftBoxScript>().Setup(_GiftBoxOpenScript);

		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls PopBuyGiftBoxScript.Closing and frees the slot.
	/// </summary>
	public static void KillPopBuyGiftBox()
	{
		if(PopBuyGiftBox != null)
		{
			PopBuyGiftBox.GetComponent<PopBuyGiftBoxScript>().Closing();
			PopBuyGiftBox = null;
		}
	}
	
	
	
	/// <summary>
	/// Shares GiftBoxOpener with CallGiftBoxOpener, so it does nothing while that opener is up. It
	/// runs the argument-free Setup and no Opening.
	/// </summary>
	public static void CallGiftBoxPop()
	{
		if(GiftBoxOpener == null)
		{
			GiftBoxOpener=(GameObject)Instantiate(Resources.Load("Melsatix/GiftBoxPop" ));
			GiftBoxOpener.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			GiftBoxOpener.transform.localScale = Vector3.one;

			GiftBoxOpener.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			GiftBoxOpener.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			GiftBoxOpener.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			GiftBoxOpener.GetComponent<GiftBoxOpenScript>().Setup();
			
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls GiftBoxOpenScript.Closing on whichever gift-box window holds the slot and clears it.
	/// </summary>
	public static void KillGiftBoxPop()
	{
		if(GiftBoxOpener != null)
		{
			GiftBoxOpener.GetComponent<GiftBoxOpenScript>().Closing();
			GiftBoxOpener = null;
		}
	}
	
	/// <summary>
	/// Guarded wrapper around KillGiftBoxPop, which already performs the same null test.
	/// </summary>
	public static void KickGiftBox(){
		if(GiftBoxOpener != null)
		{
			KillGiftBoxPop();
		}
	}

	public static void Switch3DBox(bool OnOff){
		if(GiftBoxOpener != null)
		{
		}
	}
	
	
	/// <summary>
	/// Centred finger hint window, set up and opened. Unlike most windows here, it plays no click
	/// sound.
	/// </summary>
	public static void CallPopFingerDes()
	{
		if(PopFingerDes == null)
		{
			PopFingerDes=(GameObject)Instantiate(Resources.Load("Melsatix/PopFingerDes" ));
			PopFingerDes.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopFingerDes.transform.localScale = Vector3.one;

			PopFingerDes.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopFingerDes.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopFingerDes.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PopFingerDes.GetComponent<PopFingerDesScript>().Setup();
			PopFingerDes.GetComponent<PopFingerDesScript>().Opening();
		}
	}
	
	/// <summary>
	/// Calls PopFingerDesScript.Closing and clears the slot.
	/// </summary>
	public static void KillPopFingerDes()
	{
		if(PopFingerDes != null)
		{
			PopFingerDes.GetComponent<PopFingerDesScript>().Closing();
			PopFingerDes = null;
		}
	}
	

	/// <summary>
	/// Creates and opens the storage window once; it plays no sound.
	/// </summary>
	public static void CallNewStorage()
	{
		if(NewStorage == null)
		{
			NewStorage = ( GameObject )Instantiate( Resources.Load("Melsatix/NewStorage" ) );
			NewStorage.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			NewStorage.transform.localScale = Vector3.one;
			
			NewStorage.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			NewStorage.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			NewStorage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			NewStorage.GetComponent<NewStorageScript>().Setup();
			NewStorage.GetComponent<NewStorageScript>().Opening();
		}
	}
	/// <summary>
	/// Runs the lighter Setup_lite on an open storage window to refresh it. It never creates one.
	/// </summary>
	public static void RefreshStoreage(){
		if(NewStorage != null){
			NewStorage.GetComponent<NewStorageScript>().Setup_lite();
		}
	}
	
	/// <summary>
	/// Destroys the object outright without calling any closing method on NewStorageScript, then
	/// clears the slot.
	/// </summary>
	public static void KillNewStorage()
	{
		if(NewStorage != null)
		{
			Destroy( NewStorage );
			NewStorage = null;
		}
	}
	
	
	
	/// <summary>
	/// Second storage window with its own slot and NewStorageScriptII component, so it can coexist
	/// with the first.
	/// </summary>
	public static void CallNewStorageII()
	{
		if(NewStorageII == null)
		{
			NewStorageII = ( GameObject )Instantiate( Resources.Load("Melsatix/NewStorageII" ) );
			NewStorageII.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			NewStorageII.transform.localScale = Vector3.one;
			
			NewStorageII.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			NewStorageII.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			NewStorageII.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			NewStorageII.GetComponent<NewStorageScriptII>().Setup();
			NewStorageII.GetComponent<NewStorageScriptII>().Opening();
		}
	}
	/// <summary>
	/// Refreshes the second storage window through Setup_lite when it is open.
	/// </summary>
	public static void RefreshStoreageII(){
		if(NewStorageII != null){
			NewStorageII.GetComponent<NewStorageScriptII>().Setup_lite();
		}
	}
	
	/// <summary>
	/// Destroys the second storage window directly and clears its slot.
	/// </summary>
	public static void KillNewStorageII()
	{
		if(NewStorageII != null)
		{
			Destroy( NewStorageII );
			NewStorageII = null;
		}
	}



	/// <summary>
	/// Creation and page choice are separate steps, so an existing tutor is reused and only
	/// switched to the requested page. Ids 1 to 4 pick OpenLikePic, OpenUnLikePic,
	/// OpenLastCollectPic or OpenSellAgainTips. Any other id creates or keeps the tutor without
	/// opening a page. For example, CallSmallTutor(3) with a tutor already open just calls
	/// OpenLastCollectPic.
	/// </summary>
	public static void CallSmallTutor(int id)
	{
		if(SmallTutor == null)
		{
			SmallTutor = ( GameObject )Instantiate( Resources.Load("Melsatix/SmallTutor" ) );
			SmallTutor.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SmallTutor.transform.localScale = Vector3.one;
			
			SmallTutor.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			SmallTutor.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			SmallTutor.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		}
		if(id == 1){
			SmallTutor.GetComponent<SmallTutorScript>().OpenLikePic();
		}else if(id == 2){
			SmallTutor.GetComponent<SmallTutorScript>().OpenUnLikePic();
		}else if(id == 3){
			SmallTutor.GetComponent<SmallTutorScript>().OpenLastCollectPic();
		}else if(id == 4){
			SmallTutor.GetComponent<SmallTutorScript>().OpenSellAgainTips();
		}
	}

	/// <summary>
	/// Same page as id 3 of CallSmallTutor, but it runs only when a tutor already exists and never
	/// creates one.
	/// </summary>
	public static void TryCallDeathPic(){
		if(SmallTutor != null){
			SmallTutor.GetComponent<SmallTutorScript>().OpenLastCollectPic();
		}
	}
	/// <summary>
	/// Same page as id 4 of CallSmallTutor, limited to an existing tutor.
	/// </summary>
	public static void TryCallSellAgain(){
		if(SmallTutor != null){
			SmallTutor.GetComponent<SmallTutorScript>().OpenSellAgainTips();
		}
	}
	
	/// <summary>
	/// Destroys the tutor object directly and clears the slot.
	/// </summary>
	public static void KillSmallTutor()
	{
		if(SmallTutor != null)
		{
			Destroy( SmallTutor );
			SmallTutor = null;
		}
	}


	/// <summary>
	/// Stored in the PopMonthlyReport slot. If a monthly report is open, the stock list is dropped
	/// and nothing is shown. The int list is passed to PopMissStockScript.Setup.
	/// </summary>
	public static void CallPopMissStock(int[] list)
	{
		if(PopMonthlyReport == null)
		{
			PopMonthlyReport = ( GameObject )Instantiate( Resources.Load("Melsatix/PopMissStock" ) );
			PopMonthlyReport.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopMonthlyReport.transform.localScale = Vector3.one;
			
			PopMonthlyReport.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopMonthlyReport.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopMonthlyReport.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PopMonthlyReport.GetComponent<PopMissStockScript>().Setup(list);
			PopMonthlyReport.GetComponent<PopMissStockScript>().Opening();
		}
	}
	
	/// <summary>
	/// Destroys whatever the shared slot holds, a missing-stock window or a monthly report, and
	/// clears it.
	/// </summary>
	public static void KillPopMissStock()
	{
		if(PopMonthlyReport != null)
		{
			Destroy( PopMonthlyReport );
			PopMonthlyReport = null;
		}
	}

	/// <summary>
	/// Reports true while the slot holds a live hire page. Unity's null comparison makes a
	/// destroyed page count as absent.
	/// </summary>
	public static bool GetIfHirePageExist(){
		if(HirePage == null){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Shares the HirePage slot with CallHirePage. The anchors stretch across the vertical middle
	/// with 811-unit side insets, giving a width of the parent width minus 1622. SetupTemp prepares
	/// the page before Opening.
	/// </summary>
	public static void CallHirePage_temp()
	{
		if(HirePage == null)
		{
			HirePage=(GameObject)Instantiate(Resources.Load("Melsatix/HirePage" ));
			HirePage.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			HirePage.transform.localScale = Vector3.one;
			
			RectTransform rt=HirePage.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2 (0f, 0.5f);
			rt.anchorMax = new Vector2 (1f, 0.5f);
			rt.offsetMin = new Vector2 (811, rt.offsetMin.y);
			rt.offsetMax = new Vector2 (-811, rt.offsetMax.y);
			
			HirePage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			HirePage.GetComponent<HirePageScript>().SetupTemp();
			HirePage.GetComponent<HirePageScript>().Opening();
		}
	}

	/// <summary>
	/// On creation, Setup runs, then Opening, then the second block runs Setup again with the same
	/// employee and id. When a page already exists, only Setup reruns, so the open page switches to
	/// the new employee without reopening.
	/// </summary>
	public static void CallHirePage(DataObject.UserEmployee _ue, int _id)
	{
		if(HirePage == null)
		{
			HirePage=(GameObject)Instantiate(Resources.Load("Melsatix/HirePage" ));
			HirePage.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			HirePage.transform.localScale = Vector3.one;
			
			HirePage.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			HirePage.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			HirePage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			HirePage.GetComponent<HirePageScript>().Setup(_ue, _id);
			HirePage.GetComponent<HirePageScript>().Opening();
		}
		if(HirePage != null)
		{
			HirePage.GetComponent<HirePageScript>().Setup(_ue, _id);
		}
	}
	
	/// <summary>
	/// Repopulates an open hire page with another employee and id. It never creates a page.
	/// </summary>
	public static void ChangeHirePage( DataObject.UserEmployee _ue, int _id )
	{
		if(HirePage != null)
		{
			HirePage.GetComponent<HirePageScript>().Setup(_ue, _id);
		}
	}
	/// <summary>
	/// Calls HirePageScript.Exit but keeps the reference, so GetIfHirePageExist stays true unless
	/// Exit destroys the object.
	/// </summary>
	public static void ChangeHirePageExit(){
		if(HirePage != null)
		{
			HirePage.GetComponent<HirePageScript>().Exit();
		}
	}
	/// <summary>
	/// Destroys the hire page directly and clears the slot.
	/// </summary>
	public static void KillHirePage()
	{
		if(HirePage != null)
		{
			Destroy( HirePage );
			HirePage = null;
		}
	}
	
	/// <summary>
	/// Uses the slot shared with CallPopMissStock, so an open missing-stock window blocks the
	/// report.
	/// </summary>
	public static void CallPopMonthlyReport()
	{
		if(PopMonthlyReport == null)
		{
			PopMonthlyReport = ( GameObject )Instantiate( Resources.Load("Melsatix/PopMonthlyReport" ) );
			PopMonthlyReport.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopMonthlyReport.transform.localScale = Vector3.one;
			
			PopMonthlyReport.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopMonthlyReport.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopMonthlyReport.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PopMonthlyReport.GetComponent<PopMonthlyReportScript>().Setup();
			PopMonthlyReport.GetComponent<PopMonthlyReportScript>().Opening();
		}
	}
	
	/// <summary>
	/// Destroys whatever occupies the shared report slot and clears it.
	/// </summary>
	public static void KillPopMonthlyReport()
	{
		if(PopMonthlyReport != null)
		{
			Destroy( PopMonthlyReport );
			PopMonthlyReport = null;
		}
	}

	/// <summary>
	/// Separate, full-scale, centred copy of the rank prefab. It runs TopChartManager.Setup only,
	/// without PreOpen or Opening.
	/// </summary>
	public static void CallRankChange()
	{
		if(RankChanger == null)
		{
			RankChanger = ( GameObject )Instantiate( Resources.Load("Melsatix/PopRankChange" ) );
			RankChanger.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			RankChanger.transform.localScale = Vector3.one;
			
			RankChanger.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			RankChanger.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			RankChanger.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			RankChanger.GetComponent<AssemblyCSharp.TopChartManager>().Setup();
		}
	}
	
	/// <summary>
	/// Destroys the RankChanger copy directly and clears its slot.
	/// </summary>
	public static void KillChangeRank()
	{
		if(RankChanger != null)
		{
			Destroy( RankChanger );
			RankChanger = null;
		}
	}
	
	public static bool IsShowingRankChanger(){
		return RankChanger != null;
	}

	/// <summary>
	/// The dispatch callback is passed to PickStaffScript.Setup, so the staff choice can be
	/// returned to the caller.
	/// </summary>
	public static void CallPickStaffPage(PickStaffScript.DispatchCallback _dc)
	{
		if(PickStaffPage == null)
		{
			PickStaffPage = ( GameObject )Instantiate( Resources.Load("Melsatix/PickStaffPage" ) );
			PickStaffPage.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PickStaffPage.transform.localScale = Vector3.one;
			
			PickStaffPage.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PickStaffPage.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PickStaffPage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PickStaffPage.GetComponent<PickStaffScript>().Setup(_dc);
			PickStaffPage.GetComponent<PickStaffScript>().Opening();
		}
	}
	/// <summary>
	/// Forwards the problem id and message to PickStaffScript.SetCantChoose on the open page. It
	/// does nothing when no page is open.
	/// </summary>
	public static void SetPickStaffPage_ProblemId(int problemId, string _mess){
		if(PickStaffPage != null)
		{
			PickStaffPage.GetComponent<PickStaffScript>().SetCantChoose(problemId, _mess);
		}
	}
	
	/// <summary>
	/// Closes through PickStaffScript.Closings and frees the slot.
	/// </summary>
	public static void KillPickStaffPage()
	{
		if(PickStaffPage != null)
		{
			PickStaffPage.GetComponent<PickStaffScript>().Closings();
			PickStaffPage = null;
		}
	}
	
	
	/// <summary>
	/// The room passed in feeds PopSellResultBoxScript.Setup before Opening. Later calls while the
	/// box is open are ignored.
	/// </summary>
	public static void CallPopSellResultBox(DataObject.UserShopRoom _usr)
	{
		if(PopSellResultBox == null)
		{
			PopSellResultBox = ( GameObject )Instantiate( Resources.Load("Melsatix/PopSellResultBox" ) );
			PopSellResultBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopSellResultBox.transform.localScale = Vector3.one;
			
			PopSellResultBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopSellResultBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopSellResultBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PopSellResultBox.GetComponent<PopSellResultBoxScript>().Setup(_usr);
			PopSellResultBox.GetComponent<PopSellResultBoxScript>().Opening();
		}
	}
	
	/// <summary>
	/// Calls PopSellResultBoxScript.Closings and clears the slot.
	/// </summary>
	public static void KillPopSellResultBox()
	{
		if(PopSellResultBox != null)
		{
			PopSellResultBox.GetComponent<PopSellResultBoxScript>().Closings();
			PopSellResultBox = null;
		}
	}
	
	/// <summary>
	/// No anchors are set here. Zero offsets make the rect match the prefab's own anchors, and the
	/// offsets are applied before scale and position are reset.
	/// </summary>
	public static void CallEngineMenu()
	{
		if(EngineMenu == null)
		{
			EngineMenu = ( GameObject )Instantiate( Resources.Load("Melsatix/EngineMenu" ) );
			EngineMenu.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			EngineMenu.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			EngineMenu.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			EngineMenu.transform.localScale = Vector3.one;
			
			EngineMenu.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			EngineMenu.GetComponent<EngineMenuScript>().Opening();
		}
	}
	
	/// <summary>
	/// Calls EngineMenuScript.Closings and clears the slot.
	/// </summary>
	public static void KillEngineMenu()
	{
		if(EngineMenu != null)
		{
			EngineMenu.GetComponent<EngineMenuScript>().Closings();
			EngineMenu = null;
		}
	}
	
	/// <summary>
	/// The character id goes to UnlockTalentScript.Setup, and the box is parented to the main
	/// canvas.
	/// </summary>
	public static void CallUnlockTalentBox(int _charId)
	{
		if(UnlockTalentBox == null)
		{
			UnlockTalentBox = ( GameObject )Instantiate( Resources.Load("Melsatix/UnlockTalentBox" ) );
			UnlockTalentBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			UnlockTalentBox.transform.localScale = Vector3.one;
			UnlockTalentBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			UnlockTalentBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			UnlockTalentBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			UnlockTalentBox.GetComponent<UnlockTalentScript>().Setup(_charId);
			UnlockTalentBox.GetComponent<UnlockTalentScript>().Opening();
		}
	}
	/// <summary>
	/// Parents to the BigUIScript object itself instead of the main canvas and uses the
	/// Setup_OpenBox and Opening_OpenBox entry points. It fills the same slot as
	/// CallUnlockTalentBox.
	/// </summary>
	public static void CallUnlockTalentBox_II(int _charId)
	{
		if(UnlockTalentBox == null)
		{
			UnlockTalentBox = ( GameObject )Instantiate( Resources.Load("Melsatix/UnlockTalentBox" ) );
			UnlockTalentBox.transform.parent = BigUIScript.GetInstance().transform;
			UnlockTalentBox.transform.localScale = Vector3.one;
			UnlockTalentBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			UnlockTalentBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			UnlockTalentBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			UnlockTalentBox.GetComponent<UnlockTalentScript>().Setup_OpenBox(_charId);
			UnlockTalentBox.GetComponent<UnlockTalentScript>().Opening_OpenBox();
		}
	}
	
	/// <summary>
	/// Calls UnlockTalentScript.Closing on whichever talent box variant is open and clears the
	/// slot.
	/// </summary>
	public static void KillUnlockTalentBox()
	{
		if(UnlockTalentBox != null)
		{
			UnlockTalentBox.GetComponent<UnlockTalentScript>().Closing();
			UnlockTalentBox = null;
		}
	}

	/// <summary>
	/// All seven values pass unchanged to PopEventResultScript.Setup. If a result window is already
	/// open, this result is dropped.
	/// </summary>
	public static void CallPopEventResult(bool isSucceed, int _charId, float _coinPlus, float _fdPointPlus, int luckId, bool skipLoading, int floorNum)
	{
		if(PopEventResult == null)
		{
			PopEventResult = ( GameObject )Instantiate( Resources.Load("Melsatix/PopEventResult" ) );
			PopEventResult.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopEventResult.transform.localScale = Vector3.one;
			PopEventResult.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopEventResult.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopEventResult.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PopEventResult.GetComponent<PopEventResultScript>().Setup(isSucceed, _charId, _coinPlus, _fdPointPlus, luckId, skipLoading, floorNum);
			PopEventResult.GetComponent<PopEventResultScript>().Opening();
		}
	}
	
	/// <summary>
	/// Forwards a floor number to SetGiveBuff on the open result window. It does nothing when no
	/// result window is open.
	/// </summary>
	public static void SetPopEventResultFloorBuff(int FloorNum)
	{
		if(PopEventResult != null)
		{
			PopEventResult.GetComponent<PopEventResultScript>().SetGiveBuff(FloorNum);
		}
	}

	/// <summary>
	/// Calls PopEventResultScript.Closings and frees the slot.
	/// </summary>
	public static void KillPopEventResult()
	{
		if(PopEventResult != null)
		{
			PopEventResult.GetComponent<PopEventResultScript>().Closings();
			PopEventResult = null;
		}
	}

	
	/// <summary>
	/// Only when creating, it first calls UiCenter("None") on BigUIScript. The prefab is loaded
	/// through ResourceManager instead of Resources.Load, and the generic Instantiate returns a
	/// GameObject without a cast.
	/// </summary>
	public static void CallPopSecretEvent (int floorNum, int _eventId)
	{
		if (PopSecretEvent == null) {
			BigUIScript.GetInstance().UiCenter("None");
			PopSecretEvent = GameObject.Instantiate( ResourceManager.GetInstance().LoadGameObjectResource("Melsatix/PopSecretEvent") );
			PopSecretEvent.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopSecretEvent.transform.localScale = Vector3.one;
			
			PopSecretEvent.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopSecretEvent.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopSecretEvent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			
			PopSecretEvent.GetComponent<PopSecretEventScript>().Setup (floorNum, _eventId);
			PopSecretEvent.GetComponent<PopSecretEventScript>().Opening ();
		}
	}
	
	/// <summary>
	/// Calls PopSecretEventScript.Closings and clears the slot.
	/// </summary>
	public static void KillPopSecretEvent ()
	{
		if (PopSecretEvent != null)
		{
			PopSecretEvent.GetComponent<PopSecretEventScript>().Closings();
			PopSecretEvent = null;
		}
	}
	
	/// <summary>
	/// The floor number and event id go to the PopBusinessEvent component, whose type shares the
	/// field's name, before Opening.
	/// </summary>
	public static void CallPopBusinessEvent (int floorNum, int _eventId)
	{
		if (PopBusinessEvent == null) {
			PopBusinessEvent = (GameObject)Instantiate (Resources.Load ("Melsatix/PopBusinessEvent"));
			PopBusinessEvent.transform.parent = BigUIScript.GetInstance ().GetCanvas_Main ();
			PopBusinessEvent.transform.localScale = Vector3.one;

			PopBusinessEvent.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
			PopBusinessEvent.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
			PopBusinessEvent.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;

			PopBusinessEvent.GetComponent<PopBusinessEvent> ().Setup (floorNum, _eventId);
			PopBusinessEvent.GetComponent<PopBusinessEvent> ().Opening ();
		}
	}
	
	/// <summary>
	/// Calls the component's Closings and frees the slot.
	/// </summary>
	public static void KillPopBusinessEvent ()
	{
		if (PopBusinessEvent != null) {
			PopBusinessEvent.GetComponent<PopBusinessEvent> ().Closings ();
			PopBusinessEvent = null;
		}
	}

	public static void CallLevelUpUnlockBox(int level){

	}
	
	public static void KillLevelUpUnlockBox()
	{
	}

	public static void CallNewFloorBox(){

	}
	
	public static void KillNewFloorBox()
	{
	}
	
	/// <summary>
	/// The three overloads have identical bodies and differ only in the owner type handed to
	/// MissiongItemBoxScript.Setup: a PopUpgradeBoxScript, a NewFloorBoxScript or an
	/// UnlockMapAreaScript. No Opening call or sound follows.
	/// </summary>
	public static void CallMissingItemBox (string _Name, List<DataObject.UserShopItem> _missList, PopUpgradeBoxScript _pubs){
		if(MissingItemBox == null)
		{
			MissingItemBox = ( GameObject )Instantiate( Resources.Load("Melsatix/MissingItemBox" ) );
			MissingItemBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			MissingItemBox.transform.localScale = Vector3.one;
			MissingItemBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			MissingItemBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			MissingItemBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			MissingItemBox.GetComponent<MissiongItemBoxScript>().Setup( _Name, _missList, _pubs );
		}
	}
	
	/// <summary>
	/// Same as the upgrade-box overload, with a NewFloorBoxScript owner.
	/// </summary>
	public static void CallMissingItemBox (string _Name, List<DataObject.UserShopItem> _missList, NewFloorBoxScript _pubs){
		if(MissingItemBox == null)
		{
			MissingItemBox = ( GameObject )Instantiate( Resources.Load("Melsatix/MissingItemBox" ) );
			MissingItemBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			MissingItemBox.transform.localScale = Vector3.one;
			MissingItemBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			MissingItemBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			MissingItemBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			MissingItemBox.GetComponent<MissiongItemBoxScript>().Setup( _Name, _missList, _pubs );
		}
	}
	
	/// <summary>
	/// Same again, with an UnlockMapAreaScript owner.
	/// </summary>
	public static void CallMissingItemBox (string _Name, List<DataObject.UserShopItem> _missList, UnlockMapAreaScript _pubs){
		if(MissingItemBox == null)
		{
			MissingItemBox = ( GameObject )Instantiate( Resources.Load("Melsatix/MissingItemBox" ) );
			MissingItemBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			MissingItemBox.transform.localScale = Vector3.one;
			MissingItemBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			MissingItemBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			MissingItemBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			MissingItemBox.GetComponent<MissiongItemBoxScript>().Setup( _Name, _missList, _pubs );
		}
	}
	
	/// <summary>
	/// Calls MissiongItemBoxScript.Closing and clears the shared slot.
	/// </summary>
	public static void KillMissingItemBox()
	{
		if(MissingItemBox != null)
		{
			MissingItemBox.GetComponent<MissiongItemBoxScript>().Closing();
			MissingItemBox = null;
		}
	}

	public static void CallUpgradeBox(int dataIndex, DataObject.UserShopRoom _usr)
	{

	}

	/// <summary>
	/// Passes num to Setup_storage before Opening. PlayPopBright sounds on every call, even when a
	/// box already exists.
	/// </summary>
	public static void CallUpgradeBox_storage(int num)
	{
		if(PopUpgradeBox == null)
		{
			PopUpgradeBox = ( GameObject )Instantiate( Resources.Load("Melsatix/PopUpgradeBox" ) );
			PopUpgradeBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			PopUpgradeBox.transform.localScale = Vector3.one;
			
			PopUpgradeBox.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			PopUpgradeBox.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			PopUpgradeBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			PopUpgradeBox.GetComponent<PopUpgradeBoxScript>().Setup_storage(num);
			PopUpgradeBox.GetComponent<PopUpgradeBoxScript>().Opening();
		}
		SoundFXManager.GetInstance ().PlayPopBright ();
	}

	/// <summary>
	/// Calls PopUpgradeBoxScript.Closing and frees the slot.
	/// </summary>
	public static void KillUpgradeBox()
	{
		if(PopUpgradeBox != null)
		{
			PopUpgradeBox.GetComponent<PopUpgradeBoxScript>().Closing();
			PopUpgradeBox = null;
		}
	}

	/// <summary>
	/// Drawn at 1.2 scale, so a 500-wide prefab shows 600 wide. The index and reward box go to
	/// GiftBoxOpenScript.Setup, and no Opening is called here.
	/// </summary>
	public static void CallGiftBoxOpener(int dataIndex, RewardBoxObject _rbo)
	{
		if(GiftBoxOpener == null)
		{
			GiftBoxOpener = ( GameObject )Instantiate( Resources.Load("Melsatix/GiftBoxOpener" ) );
			GiftBoxOpener.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			GiftBoxOpener.transform.localScale = new Vector3(1.2f, 1.2f, 1f);

			GiftBoxOpener.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			GiftBoxOpener.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			GiftBoxOpener.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			GiftBoxOpener.GetComponent<GiftBoxOpenScript>().Setup(dataIndex, _rbo);
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
	
	/// <summary>
	/// Calls GiftBoxOpenScript.Closing on the shared gift-box slot and clears it.
	/// </summary>
	public static void KillGiftBoxOpener()
	{
		if(GiftBoxOpener != null)
		{
			GiftBoxOpener.GetComponent<GiftBoxOpenScript>().Closing();
			GiftBoxOpener = null;
		}
	}

	/// <summary>
	/// The only initialisation is a call to ProjectDecisionScript.test.
	/// </summary>
	public static void CallProjectDecision(){
		if(ProjectDecision == null)
		{
			ProjectDecision=(GameObject)Instantiate(Resources.Load("Melsatix/ProjectDecision" ));
			ProjectDecision.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			ProjectDecision.transform.localScale = Vector3.one;
			
			ProjectDecision.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			ProjectDecision.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			ProjectDecision.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			
			ProjectDecision.GetComponent<ProjectDecisionScript>().test();
		}
	}
	
	/// <summary>
	/// Destroys the project decision window directly and clears the slot.
	/// </summary>
	public static void KillProjectDecision(){
		if(ProjectDecision != null)
		{
			Destroy( ProjectDecision );
			ProjectDecision = null;
		}
	}
	
	/// <summary>
	/// The employee and the moving character's script are both handed to DecisionTimeScript.Setup.
	/// No Opening call is made here.
	/// </summary>
	public static void CallOfficeDecision(DataObject.UserEmployee _userEmployee, MovingCharScript _mcs ){
		if(OfficeDecision == null)
		{
			OfficeDecision = ( GameObject )Instantiate( Resources.Load("Melsatix/OfficeDecision" ) );
			OfficeDecision.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			OfficeDecision.transform.localScale = Vector3.one;
			
			OfficeDecision.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			OfficeDecision.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			OfficeDecision.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			OfficeDecision.GetComponent<DecisionTimeScript>().Setup( _userEmployee, _mcs );
		}
	}
	
	/// <summary>
	/// Calls DecisionTimeScript.Closing and clears the slot.
	/// </summary>
	public static void KillOfficeDecision()
	{
		if(OfficeDecision != null)
		{
			OfficeDecision.GetComponent<DecisionTimeScript>().Closing();
			OfficeDecision = null;
		}
	}
	
	

	/// <summary>
	/// Parents to the BigUIScript object without resetting scale or layout, so the prefab keeps the
	/// world placement it had when instantiated. The request list goes to Setup.
	/// </summary>
	public static void CallPopVoteRequestBox(List<FB_AppRequest> theList)
	{
		if(PopVoteRequestBox == null)
		{
			PopVoteRequestBox = ( GameObject )Instantiate( Resources.Load("Melsatix/PopVoteRequestBox" ) );
			PopVoteRequestBox.transform.parent = BigUIScript.GetInstance().transform;
			PopVoteRequestBox.GetComponent<PopVoteRequestBoxScript>().Setup(theList);
		}
	}
	
	/// <summary>
	/// Destroys the vote request box directly and clears the slot.
	/// </summary>
	public static void KillPopVoteRequestBox()
	{
		if(PopVoteRequestBox != null)
		{
			Destroy( PopVoteRequestBox );
			PopVoteRequestBox = null;
		}
	}

	
	/// <summary>
	/// Unlike most Call methods, an open box is not skipped. Each call passes its project to the
	/// same box through AddProject, creating the box only for the first one.
	/// </summary>
	public static void CallPopFinishBox (DataObject.UserProject _up){
		if(PopFinishBox == null)
		{
			PopFinishBox = ( GameObject )Instantiate( Resources.Load("Melsatix/PopFinishBox" ) );
			PopFinishBox.transform.parent = BigUIScript.GetInstance().transform;
			PopFinishBox.GetComponent<PopFinishBoxScript>().AddProject(_up);
		}else{
			PopFinishBox.GetComponent<PopFinishBoxScript>().AddProject(_up);
		}
	}
	
	/// <summary>
	/// Destroys the finish box directly, discarding every project added to it, and clears the slot.
	/// </summary>
	public static void KillPopFinishBox()
	{
		if(PopFinishBox != null)
		{
			Destroy( PopFinishBox );
			PopFinishBox = null;
		}
	}
	
	
	/// <summary>
	/// Parented to the BigUIScript object and started with Opening only; no Setup is called.
	/// </summary>
	public static void CallPopDiaShop()
	{
		if(PopDiaShop == null)
		{
			PopDiaShop = ( GameObject )Instantiate( Resources.Load("Melsatix/PopDiaShop" ) );
			PopDiaShop.transform.parent = BigUIScript.GetInstance().transform;
			PopDiaShop.GetComponent<PopDiaShopScript>().Opening();
		}
	}
	
	public static void KillPopDiaShop()
	{
		if(PopDiaShop != null)
		{
			Destroy( PopDiaShop );
			PopDiaShop = null;
		}
	}
	
	/// <summary>
	/// The shop type, coin amount and callback go to Setup. While a shop is open, new values and
	/// the callback are dropped.
	/// </summary>
	public static void CallPopCoinShop(int type, double coinNum, PopCoinShop.DispatchCallback action){
		if(PopCoinShop == null)
		{
			PopCoinShop = ( GameObject )Instantiate( Resources.Load("Melsatix/PopCoinShop" ) );
			PopCoinShop.transform.parent = BigUIScript.GetInstance().transform;
			PopCoinShop.GetComponent<PopCoinShop>().Setup(type, coinNum, action);
		}
	}
	
	/// <summary>
	/// Destroys the coin shop directly and clears the slot.
	/// </summary>
	public static void KillPopCoinShop()
	{
		if(PopCoinShop != null)
		{
			Destroy( PopCoinShop );
			PopCoinShop = null;
		}
	}

	
	/// <summary>
	/// Every ConfirmBox overload shares one slot. When a box is already open, this request is
	/// dropped and its callbacks are never handed to any box. Here the confirm and cancel captions
	/// are passed along with both callbacks.
	/// </summary>
	public static void CallConfirmBox_YesNo( string _content,
	                                        ConfirmBoxScript.DispatchCallback _YesDc,
	                                        ConfirmBoxScript.DispatchCallback _NoDc,
	                                        string _confirm, string _cancel )
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate(Resources.Load ("Melsatix/ConfirmBox"));
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			
			// No anchors are set, so zero anchored position places the box relative to whatever
			// anchors the prefab defines.
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup_YesNo( _content, _YesDc, _NoDc, _confirm, _cancel);
		}
	}

	/// <summary>
	/// Yes/no variant without custom captions, so ConfirmBoxScript's three-argument Setup_YesNo
	/// chooses the button text.
	/// </summary>
	public static void CallConfirmBox_YesNo( string _content,
	                                        ConfirmBoxScript.DispatchCallback _YesDc,
	                                        ConfirmBoxScript.DispatchCallback _NoDc
	                                         )
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate( Resources.Load ("Melsatix/ConfirmBox" ) );
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup_YesNo( _content, _YesDc, _NoDc);
		}
	}

	/// <summary>
	/// Single-button box with caller-supplied button text.
	/// </summary>
	public static void CallConfirmBox( string _content,
	                                  ConfirmBoxScript.DispatchCallback _dc, string _btnTxt)
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate( Resources.Load ("Melsatix/ConfirmBox" ) );
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup( _content, _dc, _btnTxt);
		}
	}

	/// <summary>
	/// Single-button box that leaves the button text to ConfirmBoxScript.Setup.
	/// </summary>
	public static void CallConfirmBox( string _content,
	                                  ConfirmBoxScript.DispatchCallback _dc)
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate( Resources.Load("Melsatix/ConfirmBox"));
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup( _content, _dc);
		}
	}
	
	
	/// <summary>
	/// Yes/no box that also shows a coin amount, passed in already formatted as a string.
	/// </summary>
	public static void CallConfirmBox_Coin( string _content,
	                                       ConfirmBoxScript.DispatchCallback _YesDc,
	                                       ConfirmBoxScript.DispatchCallback _NoDc,
	                                       string _coinNum)
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate( Resources.Load ("Melsatix/ConfirmBox" ) );
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup_Coin(_content, _YesDc, _NoDc, _coinNum);
		}
	}
	
	/// <summary>
	/// Yes/no box that shows a diamond amount given as a string.
	/// </summary>
	public static void CallConfirmBox_Dia( string _content,
	                                      ConfirmBoxScript.DispatchCallback _YesDc,
	                                      ConfirmBoxScript.DispatchCallback _NoDc,
	                                      string _diaNum)
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate( Resources.Load ("Melsatix/ConfirmBox" ) );
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup_Dia(_content, _YesDc, _NoDc, _diaNum);
		}
	}
	
	/// <summary>
	/// Yes/no box that shows a friend-point amount given as a string.
	/// </summary>
	public static void CallConfirmBox_Frd(string _content,
	                                      ConfirmBoxScript.DispatchCallback _YesDc,
	                                      ConfirmBoxScript.DispatchCallback _NoDc,
	                                      string _frdNum)
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate(Resources.Load ("Melsatix/ConfirmBox"));
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup_Frd( _content, _YesDc, _NoDc, _frdNum);
		}
	}
	/// <summary>
	/// Yes/no box that shows both a diamond amount and a friend-point amount.
	/// </summary>
	public static void CallConfirmBox_Dia_Frd(string _content,
	                                          ConfirmBoxScript.DispatchCallback _YesDc,
	                                          ConfirmBoxScript.DispatchCallback _NoDc,
	                                          string _diaNum,
	                                          string _frdNum)
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate(Resources.Load ("Melsatix/ConfirmBox"));
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup_Dia_Frd( _content, _YesDc, _NoDc, _diaNum, _frdNum);
		}
	}	
	/// <summary>
	/// Diamond-cost box with a caller-supplied cancel caption.
	/// </summary>
	public static void CallConfirmBox_Dia_Cancel( string _content,
	                                             ConfirmBoxScript.DispatchCallback _YesDc,
	                                             ConfirmBoxScript.DispatchCallback _NoDc,
	                                             string _diaNum,
	                                             string _cancel)
	{
		if(confirmBox == null)
		{
			confirmBox = (GameObject)Instantiate( Resources.Load ("Melsatix/ConfirmBox" ) );
			confirmBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			confirmBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			confirmBox.transform.localScale = Vector3.one;
			confirmBox.GetComponent<ConfirmBoxScript>().Setup_Dia_Cancel( _content, _YesDc, _NoDc, _diaNum, _cancel);
		}
	}
	
	/// <summary>
	/// Destroys the confirm box directly and clears the slot, allowing the next confirm request
	/// through.
	/// </summary>
	public static void KillconfirmBox()
	{
		if(confirmBox != null)
		{
			Destroy( confirmBox );
			confirmBox = null;
		}
	}

	/// <summary>
	/// Loads the ManagerCPPage prefab into the AbilityHint slot and shows it through
	/// ZoomManagerAbilityHint.ShowDetail.
	/// </summary>
	public static void CallAbilityHint(){
		if(AbilityHint == null){
			AbilityHint = ( GameObject )Instantiate( Resources.Load("Melsatix/ManagerCPPage" ) );
			AbilityHint.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			AbilityHint.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			AbilityHint.transform.localScale = Vector3.one;
			AbilityHint.GetComponent<ZoomManagerAbilityHint>().ShowDetail();
		}
	}
	/// <summary>
	/// Only clears the reference without closing or destroying the object, so the next
	/// CallAbilityHint creates a new one.
	/// </summary>
	public static void KillAbilityHint(){
		AbilityHint = null;
	}

	/// <summary>
	/// Loads from the ExtraUI folder. If a mission box already exists, it is reused: Setup and Open
	/// rerun with the new mission id.
	/// </summary>
	public static void CallSpecialMission(int missionId){
		if(SpecialMission == null){
			SpecialMission = ( GameObject )Instantiate( Resources.Load("ExtraUI/DPSMissionBox" ) );
			SpecialMission.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			SpecialMission.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			SpecialMission.transform.localScale = Vector3.one;
			SpecialMission.GetComponent<SpecialMissionBox>().Setup(missionId);
			SpecialMission.GetComponent<SpecialMissionBox>().Open();
		}else{
			SpecialMission.GetComponent<SpecialMissionBox>().Setup(missionId);
			SpecialMission.GetComponent<SpecialMissionBox>().Open();
		}
	}
	/// <summary>
	/// Clears the reference only; the box object is not touched here.
	/// </summary>
	public static void KillSpecialMission(){
		SpecialMission = null;
	}

	/// <summary>
	/// Creates the rename box from ExtraUI and opens it. A call while one exists does nothing.
	/// </summary>
	public static void CallOutChangeName(){
		if(changeNameBox == null){
			changeNameBox = ( GameObject )Instantiate( Resources.Load("ExtraUI/ChangeNameBox" ) );
			changeNameBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			changeNameBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			changeNameBox.transform.localScale = Vector3.one;
			changeNameBox.GetComponent<ChangeNameBoxScript>().Open();
		}
	}
	/// <summary>
	/// Clears the reference only, letting CallOutChangeName build a new box next time.
	/// </summary>
	public static void KillChangeNameBox(){
		changeNameBox = null;
	}


	/// <summary>
	/// The callback is passed to ChangePlayerNameBoxScript.Open and is used only on the call that
	/// creates the box.
	/// </summary>
	public static void CallOutChangePlayerName(ConfirmBoxScript.DispatchCallback callback){
		if(changePlayerNameBox == null){
			changePlayerNameBox = ( GameObject )Instantiate( Resources.Load("ExtraUI/changePlayerNameBox" ) );
			changePlayerNameBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			changePlayerNameBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			changePlayerNameBox.transform.localScale = Vector3.one;
			changePlayerNameBox.GetComponent<ChangePlayerNameBoxScript>().Open(callback);
		}
	}
	/// <summary>
	/// Clears the reference only; the name box object itself is untouched.
	/// </summary>
	public static void KillChangePlayerName(){
		changePlayerNameBox = null;
	}





	/// <summary>
	/// Creates and opens the review request from ExtraUI once; repeat calls while it exists do
	/// nothing.
	/// </summary>
	public static void CallOutReviewRequest(){
		if(popReviewRequest == null){
			popReviewRequest = ( GameObject )Instantiate( Resources.Load("ExtraUI/ReviewRequest_pf" ) );
			popReviewRequest.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			popReviewRequest.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			popReviewRequest.transform.localScale = Vector3.one;
			popReviewRequest.GetComponent<PopReviewRequest>().Open();
		}
	}
	/// <summary>
	/// Clears the reference only, so the next CallOutReviewRequest builds a new box.
	/// </summary>
	public static void KillReviewRequest(){
		popReviewRequest = null;
	}

	/// <summary>
	/// The employee id and skill id go to PopAbilityBox.ShowAbility. While a box exists, a request
	/// for another skill is ignored.
	/// </summary>
	public static void CallPopSkillAbilityBox(int eid, int skillID){
		if(popSkillDescBox == null){
			popSkillDescBox = ( GameObject )Instantiate( Resources.Load("ExtraUI/AbilityBox_Pf" ) );
			popSkillDescBox.transform.parent = BigUIScript.GetInstance().GetCanvas_Main();
			popSkillDescBox.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			popSkillDescBox.transform.localScale = Vector3.one;
			popSkillDescBox.GetComponent<PopAbilityBox>().ShowAbility(eid, skillID);
		}
	}
	/// <summary>
	/// Clears the reference only; the ability box object is not closed or destroyed here.
	/// </summary>
	public static void KillSkillAbilityBox(){
		popSkillDescBox = null;
	}



}
