/*
 * Drives the small overlay UI of the main tower screen: sliding menus, tutorial button locks, the
 * enemy-tower back button, the theater box reward and the timed gem character pack. It also
 * schedules periodic local saves and tracks trip item sales. Awake registers the static instance,
 * records home positions and builds the test trip table. Start subscribes to game start-up, and
 * OnReady then launches self-rescheduling Invoke timers for saving, the theater icon and the pack
 * countdown. Timers, cooldowns and counters live in the user profile's setting map as OLE
 * Automation dates or numbers, shared with the popup and entrance scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class SmallUIScript : MonoBehaviour, IReadyListener {

    #region Properties
    /// <summary>
    /// Counts collections since the last special movie event; AddOneCollect raises it and resets it
    /// to zero when it reaches 5 plus the office level.
    /// </summary>
    private ObscuredInt countCollectedTime = 0;
    #endregion

    #region Inspector Properties
    public RectTransform menuButton;
    public RectTransform lowerPart;

    // for tutorial
    public LinkRect2D[] LockButton_list;

    /// <summary>
    /// Indexed directly by ReleaseCharCard (0), ReleaseDeco (1) and ReleaseGiftReply (2), so it
    /// needs at least three entries.
    /// </summary>
    public RectTransform[] LockButton_list2;

    // the back enemy tower button which appears at enemy tower scene;
    public RectTransform BackEnemyBtn;
    public RectTransform SeeMoiveBtn;

    private GameObject blackCover;
    public SpriteChooser TheMoiveBox;
    public RectTransform MoiveBoxLight;
    public ParticleSystem MoiveBoxStar;

    public RectTransform Left_Down_Canvas;
    public SelfCountingLabel visitorRatio;
    public SelfCountingLabel floorNumber;
    public RectTransform SideButtonGroup;

    public GameObject randomEventIconImage;
    #endregion

    // to get the position
    Vector3 menuButton_v3;
    Vector3 MissionButton_v3;
    Vector3 GameExp_v3;
    Vector3 SideButtonGroup_v3;

    /// <summary>
    /// Set in Awake with no duplicate check, so the most recently awakened copy wins.
    /// </summary>
    public static SmallUIScript instance;

    // for fake profile tester
    public RectTransform RedAlert;
    public static SmallUIScript GetInstance() {
        return instance;
    }

    void Awake() {
        instance = this;
        // save vector 3
        menuButton_v3 = menuButton.anchoredPosition3D + Vector3.zero;
        SideButtonGroup_v3 = SideButtonGroup.anchoredPosition3D + Vector3.zero;

        MakeFakeData();
    }

    // Use this for initialization
    void Start() {
        // The black cover is fetched from AutoMapMover here, and InBlack and OutBlack fetch it
        // again if it is still null when they run.
        blackCover = AutoMapMover.GetInstance().BlackCover;
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
    }

    /// <summary>
    /// Runs once start-up reports ready; each timer is cancelled before being invoked so a repeated
    /// OnReady leaves no duplicate pending call.
    /// </summary>
    public void OnReady() {
        SetUserExpUI();

        SA_Singleton<SPFacebook>.instance.Init();
        SA_Singleton<AndroidTwitterManager>.instance.Init();

        // check fake player ;
        CheckFakeProfile();

        // activate timer
        if (IsInvoking("AutoSaving"))
            CancelInvoke("AutoSaving");
        Invoke("AutoSaving", 60f);

        if (IsInvoking("AutoSaving_backup"))
            CancelInvoke("AutoSaving_backup");
        // The first backup runs after 300 seconds, and AutoSaving_backup then repeats it every 180
        // seconds.
        Invoke("AutoSaving_backup", 300f);

        SeeMoiveBtn.gameObject.SetActive(false);
        if (IsInvoking("OpenTheaterIcon"))
            CancelInvoke("OpenTheaterIcon");
        // The movie button is hidden first, and OpenTheaterIcon decides after one second whether
        // to show it.
        Invoke("OpenTheaterIcon", 1f);

        // open timer 1
        timer1s();
    }

    #region display function
    public void RefreshFloorNumber() {
        // Shows the number of entries in the user's shop room map as the floor count.
        floorNumber.AssignValue((double)StaticHelper.GetUserProfile().getUserShopRoomMap().Count);
    }

    public void AutoSaving() {
        // A save done elsewhere sets hasBeenSaveByCodeBefore, which makes this tick skip its save
        // once and clear the flag, so two saves never follow back to back.
        if (!StaticHelper.hasBeenSaveByCodeBefore) {
            StaticHelper.SaveUserProfile_Locally();
        } else {
            StaticHelper.hasBeenSaveByCodeBefore = false;
        }

        if (IsInvoking("AutoSaving"))
            CancelInvoke("AutoSaving");
        // Reschedules itself, giving a save attempt roughly every 60 seconds for as long as the
        // object is active.
        Invoke("AutoSaving", 60f);
    }

    public void AutoSaving_backup() {
        UnityEngine.Debug.Log("Saving_backup");
        StaticHelper.SaveUserProfile_Locally_BackUp();

        if (IsInvoking("AutoSaving_backup"))
            CancelInvoke("AutoSaving_backup");
        Invoke("AutoSaving_backup", 180f);
    }

    public void OutButton() {
        // Slides the side group 2000 units right of its saved home x, far enough to leave the
        // screen.
        LeanTween.moveX(SideButtonGroup, SideButtonGroup_v3.x + 2000f, 0.4f);
    }

    public void InButton() {
        LeanTween.moveX(SideButtonGroup, SideButtonGroup_v3.x, 0.4f);
    }

    public void InBlack() {
        if (blackCover == null)
            blackCover = AutoMapMover.GetInstance().BlackCover;

        TowerFloorScript.GetInstance().SetTopBlack();
        // The alpha is forced back to fully opaque before the cover slides in over the tower.
        blackCover.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        LeanTween.moveLocalX(blackCover, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    public void OutBlack() {
        if (blackCover == null)
            blackCover = AutoMapMover.GetInstance().BlackCover;

        // The cover slides out to x = -80 only when the tower floor script reports that its top
        // black was removed.
        if (TowerFloorScript.GetInstance().OutTopBlack())
            LeanTween.moveLocalX(blackCover, -80f, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    public void InLowerMenu() {
        // When isLowerHide is true this calls HideLowerMenu and shows the peek position (y = -195)
        // instead of the fully open one (y = 0).
        if (!isLowerHide) {
            LeanTween.moveY(lowerPart, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
            Left_Down_Canvas.gameObject.SetActive(true);
        } else
            HideLowerMenu();
    }

    public void OpenLowerMenu() {
        LeanTween.moveY(lowerPart, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    /// <summary>
    /// y = -1000 moves the lower panel fully off screen, while HideLowerMenu stops at -195 so part
    /// of it stays visible.
    /// </summary>
    public void OutLowerMenu() {
        Left_Down_Canvas.gameObject.SetActive(false);
        LeanTween.moveY(lowerPart, -1000f, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    public void HideLowerMenu() {
        Left_Down_Canvas.gameObject.SetActive(true);
        LeanTween.moveY(lowerPart, -195, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    public void PreExchangeUI() {
    }

    public void InExchangeUI(int _floorNum) {
    }

    public void OutExchangeUI() {
    }

    /// <summary>
    /// Deactivates the three scene singletons together; In3DObject reactivates the same three.
    /// </summary>
    public void Out3DObject() {
        TowerFloorScript.GetInstance().gameObject.SetActive(false);
        BackViewScript.GetInstance().gameObject.SetActive(false);
        EntranceScript.GetInstance().gameObject.SetActive(false);
    }
    public void In3DObject() {
        TowerFloorScript.GetInstance().gameObject.SetActive(true);
        BackViewScript.GetInstance().gameObject.SetActive(true);
        EntranceScript.GetInstance().gameObject.SetActive(true);
    }

    // ------ function for highlight tutorial
    public void LockTutorButton1st() {
        lowerPart.gameObject.SetActive(false);
    }

    public void ReleaseTutorButton1st() {
        lowerPart.gameObject.SetActive(true);
    }

    public void LockTutorButton2nd() {
        foreach (RectTransform _tooltip in LockButton_list2) {
            _tooltip.gameObject.SetActive(false);
        }
    }

    public void ReleaseCharCard() {
        LockButton_list2[0].gameObject.SetActive(true);
    }

    public void ReleaseDeco() {
        LockButton_list2[1].gameObject.SetActive(true);
    }

    public void ReleaseGiftReply() {
        LockButton_list2[2].gameObject.SetActive(true);
    }

    public void LockStorageManager() {
        lowerPart.gameObject.SetActive(true);
        // A non-empty list is assumed to have at least three entries, since indices 0 to 2 are
        // used without further checks.
        if (LockButton_list.Length > 0) {
            LockButton_list[0].DisableButton_WithColor();
            LockButton_list[1].DisableButton_WithColor();
            LockButton_list[2].DisableButton_WithColor();
        }
    }

    public void ReleaseStorageManager() {
        if (LockButton_list.Length > 0) {
            LockButton_list[0].EnableButton_WithColor();
            LockButton_list[1].EnableButton_WithColor();
            LockButton_list[2].EnableButton_WithColor();
        }
    }

    // for enemy zone button
    public void InBackEnemyBtn() {
        // Shown at x = 500 and parked at x = 1000, which is off screen.
        LeanTween.moveX(BackEnemyBtn, 500, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    public void OutBackEnemyBtn() {
        LeanTween.moveX(BackEnemyBtn, 1000, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    public void GoBackToMyTower() {
        PopUpBoxScript.KillEnemyTower();
    }
    #endregion

    public void SetFloorMovement() {
        // Flips between the two layouts: in exchange mode the floors stop moving and the menus
        // return; otherwise the floors can move and both menus slide away.
        if (TowerFloorScript.GetInstance().GetExchangeMode()) {
            TowerFloorScript.GetInstance().SetFloorMovement(false);
            InLowerMenu();
            InButton();
        } else {
            TowerFloorScript.GetInstance().SetFloorMovement(true);
            OutButton();
            OutLowerMenu();
        }
    }

    public void PressEngine() {
        // During tutorial steps 1 and 2 the press is also forwarded to the late tutor script so
        // the tutorial can advance.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2) {
            LateTutorScript.GetInstance().OnClick();
        }

        PopUpBoxScript.KickGiftBox();
        BigUIScript.GetInstance().UiCenter("BuildBox");
    }

    public void SetLower() {
        PopUpBoxScript.CallGiftBoxPop();
    }

    bool isLowerHide = true;
    public void SetLowerII() {
        // When the current lower menu is board 1, the board is switched with -1 and the hide flag
        // is left unchanged; otherwise each press toggles between the open panel and its peek
        // position.
        if (TheMenuScript.GetInstance().GetCurrentLowerMenu() == 1) {
            TheMenuScript.GetInstance().ChangeLowerBoard(-1);
        } else if (isLowerHide) {
            isLowerHide = false;
            InLowerMenu();
        } else {
            isLowerHide = true;
            HideLowerMenu();
        }
    }

    public void OpenHR() {
        PopUpBoxScript.CallHirePage_temp();
    }

    public void OpenGiftReturn() {
        PopUpBoxScript.KickGiftBox();
        PopUpBoxScript.CallFriendGiftReply();
    }

    public void PressTheCar() {
        EntranceScript.GetInstance().ClickGuideMissionII();
    }

    public void PressTheRandomEvent() {
        MapRandomItemManager.GetInstance().SwitchToNextItem();

        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    public void PressSeeMoive() {
        SoundFXManager.GetInstance().PlayPopUpCute();
        PlayOpenBox();

        // reset the see movie timer after click see moive
        if (IsInvoking("OpenTheaterIcon"))
            CancelInvoke("OpenTheaterIcon");
        // After a click the icon check waits 180 seconds before it can show the button again.
        Invoke("OpenTheaterIcon", 180f);
    }

    public void SetUserExpUI() {
        UserProfile _UP = StaticHelper.GetUserProfile();

        RecalculateInventory();
    }

    /// <summary>
    /// Rebuilds the current inventory by summing every item value in the project inventory map and
    /// storing the total; it returns true only when the total exceeds the max inventory.
    /// </summary>
    private bool RecalculateInventory() {
        UserProfile _UP = StaticHelper.GetUserProfile();
        ObscuredDouble newInventory = 0;

        foreach (UserSetting _inventorySetting in _UP.getUserProjectInventoryMap().Values) {
            newInventory = newInventory + _inventorySetting.getItemValue();
        }

        _UP.setUserCurrentInventory(newInventory);

        if (_UP.getUserCurrentInventory() > _UP.getUserMaxInventory()) {
            return true;
        }
        return false;
    }

    public void TheaterIcon5min() {
        if (IsInvoking("OpenTheaterIcon"))
            CancelInvoke("OpenTheaterIcon");
        // Delays the next icon check by 305 seconds, just over five minutes, replacing any pending
        // check.
        Invoke("OpenTheaterIcon", 305f);
    }

    public void OpenTheaterIcon() {
        UserProfile _UP = StaticHelper.GetUserProfile();

        // Only office level 4 and up can see the button, and only once the unbiased clock passes
        // the time stored in setting 4605. This method never hides the button; RestoreMoiveBox
        // does that.
        if (_UP.getUserOfficeLv() >= 4) {
            DateTime _cTime = UnbiasedTime.Instance.Now();
            DateTime _destTime = DateTime.FromOADate(StaticHelper.getUserSettingMapItem(4605).getItemValue());

            if (_cTime > _destTime)
                SeeMoiveBtn.gameObject.SetActive(true);
        }

        if (IsInvoking("OpenTheaterIcon"))
            CancelInvoke("OpenTheaterIcon");
        // Reschedules itself every 180 seconds, so the button can appear within three minutes of
        // the stored time passing.
        Invoke("OpenTheaterIcon", 180f);
    }

    /// <summary>
    /// Scales and moves the box for 0.6 s, then plays the sprite loop, stars and a punch, and after
    /// one more second rolls the reward.
    /// </summary>
    public void PlayOpenBox() {
        MoiveBoxLight.gameObject.SetActive(false);

        LeanTween.scale(TheMoiveBox.GetComponent<RectTransform>(), new Vector2(1.5f, 1.5f), .6f).setEase(LeanTweenType.easeInOutCubic);
        LeanTween.move(TheMoiveBox.GetComponent<RectTransform>(), new Vector2(-1069f, 369f), .6f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(delegate ()
            {
                TheMoiveBox.LoopSprite(0.15f, true);
                MoiveBoxStar.Play();
                SoundFXManager.GetInstance().PlayPopStarEffect();
                LeanTween.scale(TheMoiveBox.GetComponent<RectTransform>(), new Vector2(1.5f, 1.5f), .6f).setEase(LeanTweenType.punch);

                LeanTween.delayedCall(1f, delegate ()
                    {
                        // Range(0, 100) gives 0 to 99, so values 69 to 99 (31 of 100) give a
                        // direct reward and the other 69 open the theater through the entrance
                        // script.
                        ObscuredInt randMoney = UnityEngine.Random.Range(0, 100);

                        if (randMoney > 68) {
                            int _rand = UnityEngine.Random.Range(0, 100);
                            // _rand over 50 (49 of 100) emits coins worth 5 times the office
                            // level, for example 20 at level 4; otherwise it emits friend points
                            // equal to the office level.
                            if (_rand > 50) {
                                IconEmitter.GetInstance().Edmit_Coin_2D(TheMoiveBox.GetComponent<RectTransform>(),
                                    (double)(5f * (int)StaticHelper.GetUserProfile().getUserOfficeLv()), 3, 0.4f, 1f, false);
                                SoundFXManager.GetInstance().PlayCashout();
                            } else {
                                IconEmitter.GetInstance().Edmit_FdPoint_2D(TheMoiveBox.GetComponent<RectTransform>(),
                                    (int)StaticHelper.GetUserProfile().getUserOfficeLv(), 3, 0.4f, 1f, false);
                                SoundFXManager.GetInstance().PlayChipSound();
                            }

                            // The box is restored 0.6 s after the emission starts, so the icons
                            // leave before it snaps back.
                            LeanTween.delayedCall(0.6f, delegate ()
                                {
                                    RestoreMoiveBox();
                                });

                        } else {
                            // The theater branch restores the box at once instead of waiting.
                            EntranceScript.GetInstance().SetNotMoved();
                            EntranceScript.GetInstance().ClickTheater();
                            RestoreMoiveBox();
                        }
                    });
            });
    }

    /// <summary>
    /// Returns the box to its idle state (light on, sprite 0, origin, scale 1) and hides the movie
    /// button until OpenTheaterIcon shows it again.
    /// </summary>
    public void RestoreMoiveBox() {
        MoiveBoxLight.gameObject.SetActive(true);
        TheMoiveBox.ChangeSpriteWithSize_2D(0);
        SeeMoiveBtn.gameObject.SetActive(false);

        TheMoiveBox.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        TheMoiveBox.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    }

    public void CheckFakeProfile() {
        if (RedAlert == null)
            return;

        // The red alert is shown when any start-up test or cheat flag is set and hidden when none
        // are; with no RedAlert assigned nothing happens.
        if (GameStartUpManager.GetInstance().isTesting || GameStartUpManager.GetInstance().isSkipTutor
            || GameStartUpManager.GetInstance().isSecondIntro || GameStartUpManager.GetInstance().isHasUpgrade
            || GameStartUpManager.GetInstance().isMuchMoney || GameStartUpManager.GetInstance().isTrendReady
            || GameStartUpManager.GetInstance().isOpenAllShop || GameStartUpManager.GetInstance().isIOSCharMode)
            RedAlert.gameObject.SetActive(true);
        else
            RedAlert.gameObject.SetActive(false);
    }


    public void JumpToReadyFloor() {
    }

    public void JumpToSleepingFloor() {
    }

    public void ActivateSleepingFloorIcon(int floorNum) {
    }
    public void ActivateReadyFloorIcon(int floorNum) {
    }
    public void DeactivateSleepingFloorIcon(int floorNum) {
    }
    public void DeactivateReadyFloorIcon(int floorNum) {
    }


    public void SetUnLock() {
        UserProfile _UP = StaticHelper.GetUserProfile();

        // Setting 4803 selects the tutorial block state: 0 or 1 shows every special block, 2 or
        // more hides them all, and a negative value leaves them as they are.
        int newItemEffect = (int)_UP.getUserSettingMap()[4803].getItemValue();

        if (newItemEffect == 0) {
            GameObject[] _block = EntranceScript.GetInstance().GetTutorSpecialBlock();

            foreach (GameObject _obj in _block) {
                _obj.SetActive(true);
            }
        } else if (newItemEffect == 1) {
            GameObject[] _block = EntranceScript.GetInstance().GetTutorSpecialBlock();

            foreach (GameObject _obj in _block) {
                _obj.SetActive(true);
            }
        } else if (newItemEffect >= 2) {
            GameObject[] _block = EntranceScript.GetInstance().GetTutorSpecialBlock();

            foreach (GameObject _obj in _block) {
                _obj.SetActive(false);
            }
        }
    }

    public void AddWhiteSales(int _shopId, int _itemId) {
        UserProfile _UP = StaticHelper.GetUserProfile();
        // Setting 6000 holds the active trip id, where -999 means no trip, and setting 6001 holds
        // the trip deadline as an OLE Automation date.
        int tripId = (int)_UP.getUserSettingMap()[6000].getItemValue();
        DateTime cTime = UnbiasedTime.Instance.Now();
        DateTime destTime = DateTime.FromOADate(_UP.getUserSettingMap()[6001].getItemValue());

        if (tripId == -999)
            return;

        // Any id other than -999 must be a key in testTrip, since the dictionary indexer is used
        // without a check.
        UserTripping _trip = testTrip[tripId];

        if (cTime > destTime)
            return;

        // Only trips with destination 1 count sales; each of item slots 1 to 3 is matched by shop
        // map id and tab id and adds one to counter 6002, 6003 or 6004 in turn. For test trip 2, a
        // sale of shop 30 tab 1 adds one to 6002.
        if (_trip.getUserTripDestination() == 1) {
            if (_trip.getUserTripItemMap()[1].getItemMapId() == _shopId && _trip.getUserTripItemMap()[1].getItemTabId() == _itemId) {
                StaticHelper.addUserSettingMapValue(6002, 1);
            } else if (_trip.getUserTripItemMap()[2].getItemMapId() == _shopId && _trip.getUserTripItemMap()[2].getItemTabId() == _itemId) {
                StaticHelper.addUserSettingMapValue(6003, 1);
            } else if (_trip.getUserTripItemMap()[3].getItemMapId() == _shopId && _trip.getUserTripItemMap()[3].getItemTabId() == _itemId) {
                StaticHelper.addUserSettingMapValue(6004, 1);
            }
        }
    }

    /// <summary>
    /// Returns the live dictionary, so a caller's changes also affect AddWhiteSales.
    /// </summary>
    public Dictionary<int, UserTripping> GetTestList() {
        return testTrip;
    }

    // below is for test event data
    Dictionary<int, UserTripping> testTrip = new Dictionary<int, UserTripping>();
    /// <summary>
    /// Builds three test trips keyed 1 to 3; only trip 2 has destination 1 and the three item slots
    /// that AddWhiteSales reads.
    /// </summary>
    private void MakeFakeData() {
        UserTripping _trip = new UserTripping();
        _trip.setUserTripPageIndex(1);
        _trip.setUserTripDestination(0);
        _trip.setUserTripEmployeeIndex(1);
        _trip.setUserTripEmployeeIndex2(2);
        _trip.setUserTripCoinReward(20);
        _trip.setUserTripFriendPtReward(20);
        _trip.setUserTripDuration(60);
        testTrip.Add(1, _trip);

        _trip = new UserTripping();
        _trip.setUserTripPageIndex(2);
        _trip.setUserTripDestination(1);
        _trip.setUserTripOpenedSlot(2);
        _trip.setUserTripFriendPtReward(20);
        _trip.setUserTripDuration(60);
        GameItem _item = new GameItem();
        _item.setItemMapId(30);
        _item.setItemTabId(1);
        _item.setItemMaxPurchase(5);
        _trip.getUserTripItemMap().Add(1, _item);
        _item = new GameItem();
        _item.setItemMapId(42);
        _item.setItemTabId(2);
        _item.setItemMaxPurchase(6);
        _trip.getUserTripItemMap().Add(2, _item);
        _item = new GameItem();
        _item.setItemMapId(18);
        _item.setItemTabId(3);
        _item.setItemMaxPurchase(7);
        _trip.getUserTripItemMap().Add(3, _item);
        testTrip.Add(2, _trip);

        _trip = new UserTripping();
        _trip.setUserTripPageIndex(3);
        _trip.setUserTripDestination(0);
        _trip.setUserTripEmployeeIndex(4);
        _trip.setUserTripEmployeeIndex2(5);
        _trip.setUserTripCoinReward(20);
        _trip.setUserTripOpenedSlot(1);
        _trip.setUserTripDuration(60);
        testTrip.Add(3, _trip);
    }


    public void AddOneCollect(ObscuredInt floorNum) {
        UserProfile _UP = StaticHelper.GetUserProfile();

        // Below office level 2 collections are not counted. At level 3 the eighth collect (5 + 3)
        // triggers the special movie event and resets the count, and earlier collects try to start
        // the gem pack.
        if (_UP.getUserOfficeLv() >= 2) {
            countCollectedTime++;

            if (countCollectedTime >= (5 + _UP.getUserOfficeLv())) {
                countCollectedTime = 0;
                PopUpBoxScript.CallSpecialMoiveEvent(floorNum);
            } else if (_UP.getUserOfficeLv() >= 3) {
                StartGemCharPack();
            }
        }
    }

    public ImageTextLinker2D GemCharPack;
    public void PressGemCharPack() {
        PopUpBoxScript.CallSpecialCharPackage_Gem();
    }
    public void CloseGemCharPack() {
    }
    /// <summary>
    /// Offers a gem pack for a random uncollected rare employee once the cooldown in setting 9004
    /// has passed; without a candidate nothing is written.
    /// </summary>
    public void StartGemCharPack() {
        DateTime _cTime = UnbiasedTime.Instance.Now();

        //source data
        UserProfile _UP = StaticHelper.GetUserProfile();
        DateTime _cTimeSlot = DateTime.FromOADate(_UP.getUserSettingMap()[9004].getItemValue());

        if (_cTime < _cTimeSlot)
            return;

        int outputID = RandOne();

        if (outputID == -999)
            return;

        // Starts a 16-hour cooldown before the next offer, stores the chosen employee id, and
        // gives the offer itself 8 hours before timer1s hides it.
        _UP.getUserSettingMap()[9004].setItemValue((_cTime + new TimeSpan(16, 0, 0)).ToOADate());  //setting tr timer
        _UP.getUserSettingMap()[4607].setItemValue(outputID); //setting card number
        _UP.getUserSettingMap()[4606].setItemValue((_cTime + new TimeSpan(8, 0, 0)).ToOADate());  //setting card timer

        GemCharPack.gameObject.SetActive(true);
        PopUpBoxScript.CallSpecialCharPackage_Gem();
        // Restarts the countdown, which reads the card timer written just above.
        timer1s();
    }

    private int RandOne() {
        List<int> testList = new List<int>();

        // Candidates are employees not yet found, at level 0 and rarity 3; the map key is
        // collected, but the value returned is the employee's own id.
        foreach (KeyValuePair<ObscuredInt, UserEmployee> _employee in StaticHelper.GetUserProfile().getUserEmployeeMap()) {
            if (_employee.Value.getEmployeeIsFound() == false && _employee.Value.getEmployeeLevel() == 0
                && _employee.Value.getEmployeeRarity() == 3) {
                testList.Add(_employee.Key);
            }
        }

        // -999 means no candidate, and StartGemCharPack then stops without writing any setting.
        if (testList.Count <= 0)
            return -999;

        int _rand = UnityEngine.Random.Range(0, testList.Count);

        int tempkey = testList[_rand];
        UserEmployee _sett = StaticHelper.GetUserProfile().getUserEmployeeMap()[testList[_rand]];
        return _sett.getEmployeeID();
    }

    /// <summary>
    /// Ticks once per second while the offer in setting 4606 is still running, showing the time
    /// left and keeping the pack icon visible.
    /// </summary>
    private void timer1s() {
        UserProfile _UP = StaticHelper.GetUserProfile();
        DateTime _cTime = UnbiasedTime.Instance.Now();
        DateTime _destTime = DateTime.FromOADate(_UP.getUserSettingMap()[4606].getItemValue());
        // The next tick is queued before the check so that the cancel in the expired branch
        // removes it; once expired the icon is hidden and the loop stops.
        Invoke("timer1s", 1f);

        if (_cTime > _destTime) {
            if (GemCharPack.gameObject.activeSelf)
                GemCharPack.gameObject.SetActive(false);

            if (IsInvoking("timer1s"))
                CancelInvoke("timer1s");
        } else {
            TimeSpan _span = _destTime - _cTime;
            GemCharPack.PutText(0, _span, 0);

            if (!GemCharPack.gameObject.activeSelf)
                GemCharPack.gameObject.SetActive(true);
        }
    }

    public void ActivateSecretIcon() {
    }

    public void CallOutSecretBox() {
        // The cover icons are hidden only when the box script reports that the click was accepted.
        if (EventOpenBoxScript.GetInstance().OnClickBox() == true) {
            HideAllCoverIcon();
        }
    }

    float originalLowerPartY;
    public void HideAllCoverIcon() {
        menuButton.gameObject.SetActive(false);

        // Saves the current y so that ResumeAllCoverIcon can return the lower panel to it; Resume
        // should follow Hide, or it uses a stale or default value.
        originalLowerPartY = lowerPart.anchoredPosition.y;
        LeanTween.moveY(lowerPart, -1900, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }
    /// <summary>
    /// Shows the menu button again and slides the lower panel back to the y saved by
    /// HideAllCoverIcon.
    /// </summary>
    public void ResumeAllCoverIcon() {
        menuButton.gameObject.SetActive(true);

        LeanTween.moveY(lowerPart, originalLowerPartY, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }
}
