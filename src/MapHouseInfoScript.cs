/*
 * Popup for one map house. It shows the name with level, the tiered sprite, capacity with a 20%
 * bonus, the upgrade cost, and the manager held under key 1 of the room's employee map with profit
 * figures. Setup caches the room and draws it; Opening slides the panel in, and Closing slides it
 * out and destroys it. Upgrade, PutChar and AssignChar change the room or employee records, then
 * redraw through dataInput or setChar.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DataObject;
using AssemblyCSharp;


public class MapHouseInfoScript : MonoBehaviour
{
    #region public
    /// <summary>
    /// Tween target that is parked 2000 units above the view while closed.
    /// </summary>
    public RectTransform Movable;
    public ImageTextLinker2D ITL;
    public ImageTextLinker2D ITL_char;

    public ParticleSystem splash;
    public Text charProfitPlus;

    /// <summary>
    /// Created on the first AssignChar call with no manager present, then reused.
    /// </summary>
    private SwapStaffPageManager swapStaffPageManager;
    #endregion

    #region private
    ObscuredInt dataIndex;
    DataObject.UserShopRoom casheRoom;
    #endregion


    void OnDestroy() {
        swapStaffPageManager = null;
        casheRoom = null;
    }

    public void Setup(int _dataIndex, DataObject.UserShopRoom _usr)
    {
        dataIndex = _dataIndex;
        casheRoom = _usr;

        dataInput(_usr);
    }

    public void Opening() {
        this.Movable.anchoredPosition = new Vector2(0, 2000);
        this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        this.GetComponent<Canvas>().overrideSorting = true;
        LeanTween.moveY(Movable, 0, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
        });
    }

    public void Closing()
    {
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            Destroy(this.gameObject);
        });


        SoundFXManager.GetInstance().PlayPopExit();
    }

    public void Exit()
    {
        PopUpBoxScript.KillMapHouseInfo();
    }

    void dataInput(DataObject.UserShopRoom _usr)
    {
        // Level 15 is the cap that Upgrade enforces.
        if (_usr.getUserShopRoomLevel() >= 15 )
        {
            ITL.PutText(0, "Lv.Max " + GameText.getInstance().GetMapHouseName((int)(_usr.getUserShopRoomID())));
        }
        else
        {
            ITL.PutText(0, "Lv." + _usr.getUserShopRoomLevel().ToString() + " " + GameText.getInstance().GetMapHouseName((int)(_usr.getUserShopRoomID())));
        }

        SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon);

        // These are the same level tiers used for the map marker sprite.
        if ((int)_usr.getUserShopRoomLevel() < 5)
        {
            sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon);
        }
        else if ((int)_usr.getUserShopRoomLevel() >= 5 && (int)_usr.getUserShopRoomLevel() < 10)
        {
            sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon2);
        }
        else if ((int)_usr.getUserShopRoomLevel() >= 10)
        {
            sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon3);
        }

        ITL.ChangeSpriteWithSize(0, sc.GetSprite((int)_usr.getUserShopRoomID() - 1));

        ObscuredInt cap = _usr.getUserShopRoomMaxCap();
        // The bonus is 20% truncated: a cap of 57 shows as 57 (+11).
        ObscuredInt capBonus = (int)(cap * 0.20);

        ITL.PutText(6, cap + MelsatixUtils.colorWord(" (+" + capBonus + ")",Color.green));

		ITL.PutText(7, FormulaUtils.GetMapHouseUpgradeCost(_usr));
	
        setChar(_usr);
    }

    void setChar(DataObject.UserShopRoom _usr)
    {
        if (_usr.getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            
            DataObject.UserEmployee _ue = _usr.getUserShopRoomEmployeeMap()[1];

            // Rarity above 1 uses a character sprite by employee ID; otherwise a minion sprite is
            // chosen by common face ID.
            if ((int)_ue.getEmployeeRarity() > 1)
            {

                SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
                ITL.ChangeSpriteWithSize(1, sc.GetSprite((int)_ue.getEmployeeID() - 1));
            }
            else {

                SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand);
                ITL.ChangeSpriteWithSize(1, sc.GetSprite((int)_ue.getEmployeeCommonFaceId() - 1));
            }
			
            // On iPhone, or when the iOS character mode flag is set, employee ID 1 is drawn with
            // minion sprite 13 instead.
            if (Application.platform == RuntimePlatform.IPhonePlayer || (GameStartUpManager.GetInstance().isIOSCharMode)) {

                if ((int)_ue.getEmployeeID() == 1) {

                    SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand);
                    ITL.ChangeSpriteWithSize(1, sc.GetSprite(13));
                }
            }

            ITL.ImageActive( 1, true);

            ITL.PutText(3, GameText.getInstance().GetEmployeeName((int)_ue.getEmployeeID()));

            ITL.PutText(4, "Lv." + _ue.getEmployeeLevel().ToString());

            ITL.PutText(5, Math.Round(FormulaUtils.GetMapHouseCP(casheRoom,_ue),0).ToString());

            ITL.PutText(8, GameText.getInstance().langMap[100016]);

			ObscuredDouble unitProfit = FormulaUtils.GetMapHouseUnitProfit(_usr);

			// The added figure is 10% of unit profit: 12.34 shows as $12.3 (+ 1.2).
			ITL.PutText(1, "$"+Math.Round(unitProfit,1).ToString()+MelsatixUtils.colorWord(" (+ "+Math.Round(unitProfit*0.1,1)+")",Color.green));
			// Manager profit is stored as a multiplier: 1.25 shows as 25%.
			charProfitPlus.text = Math.Round((((double)_usr.getUserShopRoomManagerProfit()-1)*100))+"%";


        }
        else
        {
            ITL.ImageActive(1, false);
            ITL.PutText(3, GameText.getInstance().langMap[100253]);

            ITL.PutText(4, "Lv.");

            ITL.PutText(5, "-");

            ITL.PutText(8, GameText.getInstance().langMap[81002]);

			ObscuredDouble unitProfit = FormulaUtils.GetMapHouseUnitProfit(_usr);
			ITL.PutText(1, "$"+Math.Round(unitProfit,1).ToString()+MelsatixUtils.colorWord(" (+ "+Math.Round(unitProfit*0.1,1)+")",Color.green));
			charProfitPlus.text = "--";
		
		}
    }

    /// <summary>
    /// The working floor encodes the post: a positive value is a shop room key, a negative value is
    /// a truck key once negated, and this method stores -1000 minus dataIndex with state 8 (index 3
    /// gives -1003). Any displaced manager is reset to state 0 and floor 0, and the room profit is
    /// recomputed for the new one.
    /// </summary>
    public void PutChar(DataObject.UserEmployee _ue)
    {
        // A manager or driver leaves his room or truck first, as a trip takes him off his old post.
        int oOldWorkPlace = _ue.getEmployeeWorkingFloor();
        if (oOldWorkPlace > 0)
        {
            StaticHelper.GetUserProfile().getUserShopRoomMap()[oOldWorkPlace].getUserShopRoomEmployeeMap().Remove(1);
            TowerFloorScript.GetInstance().KickManagerAway(oOldWorkPlace);
        }
        else if (oOldWorkPlace < 0)
        {
            StaticHelper.GetUserProfile().getUserTruckMap()[-oOldWorkPlace].getUserShopRoomEmployeeMap().Remove(1);
        }

        if (casheRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            DataObject.UserEmployee _oldUE = casheRoom.getUserShopRoomEmployeeMap()[1];

            _oldUE.setEmployeeWorkingState(0);
            _oldUE.setEmployeeWorkingFloor(0);

            casheRoom.getUserShopRoomEmployeeMap().Remove(1);
        }

        casheRoom.getUserShopRoomEmployeeMap().Add(1, _ue);
        casheRoom.setUserShopRoomManagerProfit(FormulaUtils.GetMapHouseManagerProfit(casheRoom,_ue));

        _ue.setEmployeeWorkingState(8);
        _ue.setEmployeeWorkingFloor(-1000 -dataIndex);

        dataInput(casheRoom);
    }

    
    /// <summary>
    /// Costs friend points, capped at level 15. Each level multiplies capacity by 1.1 and truncates
    /// (500 becomes 550, 57 becomes 62), then refreshes the marker's sprite tier. The panel is
    /// redrawn even when payment fails.
    /// </summary>
    public void Upgrade()
    {

        ObscuredDouble upgradeCost = FormulaUtils.GetMapHouseUpgradeCost(casheRoom);

        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        if ((int)casheRoom.getUserShopRoomLevel() < 15)
        {

            if (userProfile.getUserFriendPts() >= upgradeCost)
            {
                StaticHelper.addUserProfileValue_FriendPt(0-upgradeCost);


                casheRoom.setUserShopRoomLevel((int)casheRoom.getUserShopRoomLevel() + 1);
                casheRoom.setUserShopRoomMaxCap(((int)((int)casheRoom.getUserShopRoomMaxCap() * 1.1)));

                splash.Play();
                EmptyLandManager.GetInstance().GeBuildMark(dataIndex).CheckBuildingImage();

                SoundFXManager.GetInstance().PlayCashout();

            }
            else
            {
                SoundFXManager.GetInstance().PlayCancelButton();
                PopUpBoxScript.CallAnyToFriendChips();

               
            }

            dataInput(casheRoom);
        }
        else
        {
            SoundFXManager.GetInstance().PlayCancelButton();
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100257]);
        }

    }

    /// <summary>
    /// Works as a toggle: with a manager present it removes them, resets their state and floor to
    /// 0, and sets room profit back to 1 (shown as 0%). Otherwise it opens the staff swap page for
    /// slot 1 in map house mode.
    /// </summary>
    public void AssignChar()
    {
        

        SoundFXManager.GetInstance().PlayPopUpCute();

        if (casheRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            casheRoom.getUserShopRoomEmployeeMap()[1].setEmployeeWorkingFloor(0);
            casheRoom.getUserShopRoomEmployeeMap()[1].setEmployeeWorkingState(0);
            casheRoom.getUserShopRoomEmployeeMap().Remove(1);
			casheRoom.setUserShopRoomManagerProfit(1);
            setChar(casheRoom);
        }
        else
        {
            
            if (swapStaffPageManager == null)
            {
               // The page is loaded from Resources, placed beside this panel and stretched to fill
               // its parent.
               GameObject swapStaffPage = Instantiate(Resources.Load("StaffPages/SwapStaffPage_Pf")) as GameObject;
               
                swapStaffPage.transform.parent = this.transform.parent;
                swapStaffPage.transform.localScale = Vector3.one;
                swapStaffPage.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                swapStaffPage.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                swapStaffPage.transform.localPosition = new Vector3(0, 0, 0);

                swapStaffPageManager = swapStaffPage.GetComponent<SwapStaffPageManager>();

            }
            
            DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
            swapStaffPageManager.SetUp(casheRoom, null, EmployeeAssignMode.MapHouse, 1);
        }
    }

    /// <summary>
    /// Asks first; yes reopens the build popup for this plot's marker, and no does nothing.
    /// </summary>
    public void ReBuild() {

        PopUpBoxScript.CallConfirmBox_YesNo(GameText.getInstance().langMap[100277],
            () => {
                PopUpBoxScript.CallBuildMapHouse(EmptyLandManager.GetInstance().GeBuildMark(dataIndex));
            },
            () => { }
            );
    }

}
