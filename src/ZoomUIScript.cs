/*
 * Drives the zoomed-in view of one tower floor: when a floor is entered, Setup or Setup_lite loads
 * that floor's shop room from the user profile and fills the labels, menus, conveyor and trend box
 * from it. The cached room, floorNum and shopTypeE are shared state, and most public handlers
 * reload the room from the profile with the key floorNum + 1. Whether employee slot 1 holds a
 * manager decides which menus slide in. Timer1s reschedules itself every second to refresh the
 * like percentage and the floor-buff countdown. A drag of an item (BeginDrag, per-frame
 * flyingItem, EndDrag) can start a selling project, which Collect later ends.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using AssemblyCSharp;
using TMPro;

/// <summary>
/// Keeps a static Instance, set in Awake, that GetInstance returns to other scripts; it subscribes
/// for the start-game callback, and its OnReady body is empty.
/// </summary>
public class ZoomUIScript : MonoBehaviour,IReadyListener
{
    public TextInputter TI;
    public TextInputter TI_Sales;
    public RectTransform Header, LowerButton,Sales;
    /// <summary>
    /// Set only by InitMelranorPrefab to the "Movable" child of the instantiated item-picker
    /// prefab, so it stays null until that runs and every use checks for null.
    /// </summary>
    private RectTransform PickItem;
    public RectTransform flyItem;
    public RectTransform Movable_Donald;
    public GameObject ShopRoom_SelectSellItem_pf;
    public SpeechTyper speechTyper;
    public GameObject UpgradeButton;
    public Image[] StaffFlash;
    public ImageTextLinker2D ITL;
    public RectTransform LowerMenu;
    public ImageTextLinker2D FloorText;
    public GameObject CharItemUI, CustItemUI,CharAssignUI;
    public RectTransform Movable;
    public ParticleSystem PickItemBurst;
    public RectTransform LowerInvestment;
    public ShopInvestController shopInvestController;
    public RectTransform RightMenu, LeftMenu;
    public GameObject RoomButtonSuperCancel,Lower_UpgradeButton,Lower_ManagerButton;
    public StaffPromoteScript staffPromoteScript;
    public SpriteChooser likeIconChooser;
    public TextMeshProUGUI likePercent;
    public Image likeIcon;
    public LinkRect2D GoUp_Btn, GoDown_Btn;
    public RoomUpgradeBoxScript roomUpgradeBoxScript;
    public RectTransform LowerTrendBox;
    public GameObject maxRankTitle;
    public RectTransform exitButton;

    /// <summary>
    /// Stays zero unless setLeftIconScreenSize finds a screen narrower than the threshold, in which
    /// case it becomes 141; every placement of LowerButton adds it to Default_Y_LowerButton.
    /// </summary>
    float Default_Y_LowerButton_plus;
    /// <summary>
    /// Resting anchored positions used when menus slide back in; the hidden positions used
    /// elsewhere are literals such as ±1000 and ±2000.
    /// </summary>
    private float Default_Y_Left = -5031f;
    private float Default_Y_Right = 5017f;
    private float Default_Y_LowerButton = 5808;
    private float Default_X_LowerButton = 478.2f;
    private float Default_Y_Conveyor = -105;
    private float Default_Trend_X = -1008.612f;
    /// <summary>
    /// Zero-based floor index; the profile's shop room map is keyed by floorNum + 1, and -1 is
    /// handled as a separate ground case by dataInput, entranceCheck and SetPPSInfo.
    /// </summary>
    private int floorNum;

    private ShopRoom_ItemPart shopRoom_ItemPart;
    private ShopItemObject shopItemObject;

    /// <summary>
    /// -999 until dataInput first runs; then 1 when the room exists, -1 when the floor is the one
    /// directly above the office level, and 0 otherwise. SetStamina, ChangeStock, ChangeVisitorsNum
    /// and SetLowerEmployeeInfo return early unless it is 1.
    /// </summary>
    private int shopTypeE = -999;
    /// <summary>
    /// Cached room for the current floor, replaced by dataInput, SetPPSInfo, ChangeStock,
    /// ChangeVisitorsNum and SetLowerEmployeeInfo; several methods instead declare a local of the
    /// same name that hides this field.
    /// </summary>
    private DataObject.UserShopRoom userShopRoom;
    private SwapStaffPageManager swapStaffPageManager;
    private GameObject charObject;
    private Dictionary<int, ZoomUI_LowerMenuObjectScript> managerObjectMap = new Dictionary<int, ZoomUI_LowerMenuObjectScript>();
    private CharItemUIScript charItemUIScript;
    private CustItemUIScript custItemUIScript;
    private FloorController currentFloorController;
    private CharAssignUIScript charAssignUIScript;

    private static ZoomUIScript Instance;
    /// <summary>
    /// isFlying is true only between BeginDrag and EndDrag, and Update moves flyItem only then;
    /// isCharPromoteMode makes CameraFollowChar track charObject every frame.
    /// </summary>
    private bool isFlying = false,isFollowCharMode,isCharPromoteMode;
    private bool isFollowCustMode ;
    private bool isShowingLowerButton;

    /// <summary>
    /// Colours for the four like-percentage bands chosen in SetPPSInfo: below 20, below 50, below
    /// 80, and 80 or more.
    /// </summary>
    private Color bestColor = new Color(0, 1, 1);
    private Color greenColor = new Color(0, 1, 0.298039222f);
    private Color worstColor = new Color(0.749019623f, 0.749019623f, 0.749019623f);
    private Color yellowColor = new Color(1, 0.803921580f, 0);
    /// <summary>
    /// Set by ShowOutProductDragPanel and cleared by HideProductDragPanel and GoOut; if it is still
    /// set when Setup or Setup_lite runs for a floor change, the assign panel reopens for the new
    /// room.
    /// </summary>
    private bool isOpeningAssignStock;

    public static ZoomUIScript GetInstance() { return Instance; }

    public Text skillTitle, skillDesc,skillLevel;
    public Image skillIcon;
    public CanvasGroup skillBox;

    /// <summary>
    /// Counts up from zero to the combat-power value that FormulaUtils.CalculateCPValue computes
    /// for the room and its slot-1 manager.
    /// </summary>
    public SelfCountingLabel cpLabel;
    public SelfCountingLabel visitorLabel;

	void Awake ()
    {
        ITL.ExtraActive(0, false);
        // Set in Awake so that other scripts' Start methods can already reach this object through
        // GetInstance.
        Instance = this;
        FloorText.gameObject.SetActive(false);
        charAssignUIScript = CharAssignUI.GetComponent<CharAssignUIScript>();
        // Runs once, so the aspect-ratio adjustment reflects the screen size at load time only.
        setLeftIconScreenSize();
    }

	// Use this for initialization
	void Start () {
        // The drag icon waits off screen at y 2000 and stays hidden until BeginDrag shows it.
        flyItem.anchoredPosition3D = new Vector3(0, 2000, 0);
        flyItem.gameObject.SetActive(false);
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
    }

    public void OnReady()
    {
    }


	// Update is called once per frame
	void Update () {
        // flyingItem runs only during a drag; CameraFollowChar returns at once unless promote mode
        // is on.
        if (isFlying) flyingItem();
        CameraFollowChar();
	}

    /// <summary>
    /// Full entry into a floor. floorNum must be set before Opening, which indexes the room map
    /// with floorNum + 1 and assumes that room exists. dataInput must then run before anything that
    /// reads the cached userShopRoom field.
    /// </summary>
    public void Setup(int _floorNum,FloorController _floorController)
    {
        isShowingLowerButton = false;
        this.currentFloorController = _floorController;
        this.floorNum = _floorNum;
        Opening();

        // Loads the cached room and fills the header; entranceCheck, shopInvestController.Setup
        // and every manager check below read the result.
        dataInput(_floorNum);
        entranceCheck();
        shopInvestController.Setup(this.userShopRoom);

        // The investment panel is reset to hidden below the screen at each full entry;
        // OpenInvestment slides it up to -283.
        LowerInvestment.anchoredPosition3D = new Vector3(0, -2000, 0);
        LowerInvestment.gameObject.SetActive(false);

        SoundFXManager.GetInstance().PlayCurrentBackground(this.floorNum);
        SoundFXManager.GetInstance().PlayPopBright();

        ConveyorManager.GetInstance().SetupPage(this.floorNum);
        ConveyorManager.GetInstance().GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Default_Y_Conveyor);

        staffPromoteScript.Closing();

        // Records, before the conveyor is cancelled, whether the stock-assign panel was open, so
        // that the block near the end can reopen it for this room.
        bool isSwitchingRoom = false;
        if (isOpeningAssignStock)
        {
            isSwitchingRoom = true;
        }
        // add force close op choose panel
        ConveyorManager.GetInstance().OnClickSuperCancel();

        // MOVE UP RIGHT BUTTONS AS THIS IS A UPGRADEABLE ROOM

        if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {  
            CallLowerButton(true);
            LeftMenu.anchoredPosition3D = new Vector3(374.9997f, Default_Y_Left, 0);

            UserEmployee _ue = userShopRoom.getUserShopRoomEmployeeMap()[1];

            UpdateVisitor();
            cpLabel.AssignValueFromZero(FormulaUtils.CalculateCPValue(userShopRoom, _ue));
        } else
        {
            likeIcon.gameObject.SetActive(false);
            LeanTween.cancel(RightMenu.gameObject);
            LeanTween.cancel(LeftMenu.gameObject);
            LeftMenu.anchoredPosition3D = new Vector3(-1000, Default_Y_Left, 0);
        }

        SetGoUpDown();

        BigUIScript.GetInstance().Canvas_RightSide_button.gameObject.SetActive(false);
        newsBarII.GetInstance().gameObject.SetActive(false);

        CheckCanUpgradeRoom();

        // Reopens the assign panel for the new room only when that room also has a manager;
        // otherwise the flag stays set and the panel is not set up.
        if (isSwitchingRoom) {
            if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
            {
                charAssignUIScript.gameObject.SetActive(true);
                charAssignUIScript.Setup(floorNum, userShopRoom.getUserShopRoomEmployeeMap()[1]);

                isOpeningAssignStock = true;
            }
        }

        // Passing true makes the trend icon pop in from zero scale.
        ShowTrendNow(true);
        NextBuildingScript.GetInstance().ShowUI(false);

        // The exit button sits at x 270 when CheckIfItisAPad reports a pad and at x 240 otherwise,
        // always at y -600.
        if (ConveyorManager.CheckIfItisAPad()) {
            exitButton.anchoredPosition3D = new Vector3(270f, -600f);
        }
        else {
            exitButton.anchoredPosition3D = new Vector3(240f, -600f);
        }
    }

    /// <summary>
    /// Lighter re-entry, used by Collect after a project ends. Unlike Setup it skips Opening, the
    /// staff-promote close and the investment-panel reset, and instead sets LowerMenu and the news
    /// bar itself.
    /// </summary>
    public void Setup_lite(int _floorNum, FloorController _floorController)
    {
        isShowingLowerButton = false;

        this.currentFloorController = _floorController;
        this.floorNum = _floorNum;

        dataInput(_floorNum);
        entranceCheck();
        shopInvestController.Setup(this.userShopRoom);

        SoundFXManager.GetInstance().PlayCurrentBackground(this.floorNum);
        SoundFXManager.GetInstance().PlayPopBright();

        ConveyorManager.GetInstance().SetupPage(this.floorNum);
        ConveyorManager.GetInstance().GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Default_Y_Conveyor);

        bool isSwitchingRoom = false;
        if (isOpeningAssignStock)
        {
            isSwitchingRoom = true;
        }
        // add force close op choose panel
        ConveyorManager.GetInstance().OnClickSuperCancel();

        // MOVE UP RIGHT BUTTONS AS THIS IS A UPGRADEABLE ROOM

        if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            Debug.Log("GG1");
            CallLowerButton(true);
            LeftMenu.anchoredPosition3D = new Vector3(374.9997f, Default_Y_Left, 0);
            // With a manager the lower menu is hidden; without one it shows only while the room's
            // build status is zero or more.
            LowerMenu.gameObject.SetActive(false);
            likeIcon.gameObject.SetActive(true);
            newsBarII.GetInstance().gameObject.SetActive(true);

            UserEmployee _ue = userShopRoom.getUserShopRoomEmployeeMap()[1];
            
            UpdateVisitor();
            cpLabel.AssignValueFromZero(FormulaUtils.CalculateCPValue(userShopRoom, _ue));
        }
        else
        {
            CallLowerButton(false);
            LeftMenu.anchoredPosition3D = new Vector3(-1000, Default_Y_Left, 0);
            if (userShopRoom.getUserBuildStatus() >= 0)
            {
                LowerMenu.gameObject.SetActive(true);
            } else
            {
                LowerMenu.gameObject.SetActive(false);
            }
            newsBarII.GetInstance().gameObject.SetActive(false);

            // Rooms without a manager leave the conveyor page closed.
            ConveyorManager.GetInstance().ExitPage();
        }
        
        SetGoUpDown();

        BigUIScript.GetInstance().Canvas_RightSide_button.gameObject.SetActive(false);
        // This runs after the branch above, so the news bar ends up hidden whichever branch ran.
        newsBarII.GetInstance().gameObject.SetActive(false);

        CheckCanUpgradeRoom();

        ShowTrendNow(true);

        if (isSwitchingRoom) {
            if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1)) {
                charAssignUIScript.gameObject.SetActive(true);
                charAssignUIScript.Setup(floorNum, userShopRoom.getUserShopRoomEmployeeMap()[1]);

                isOpeningAssignStock = true;
            }
        }

        NextBuildingScript.GetInstance().ShowUI(false);

        if (ConveyorManager.CheckIfItisAPad())
        {
            exitButton.anchoredPosition3D = new Vector3(270f, -600f);
        }
        else
        {
            exitButton.anchoredPosition3D = new Vector3(240f, -600f);
        }

        // On a pad the lower menu moves to x -50 and keeps its current y, matching what Opening
        // does.
        if (ConveyorManager.CheckIfItisAPad()) {
            LowerMenu.anchoredPosition = new Vector2(-50, LowerMenu.anchoredPosition.y);
        }

    }

    public RectTransform demandBox;
    public Image trendIcon;

    /// <summary>
    /// The demand box shows only when more than one item is unlocked and a trend item id above zero
    /// is set; for example, one unlocked item hides it even if a trend item exists. When isScale is
    /// true the icon grows from zero to full size over 1 second; otherwise it is set to full size
    /// at once.
    /// </summary>
    public void ShowTrendNow(bool isScale) {
        if (userShopRoom.getUserShopRoomUnlockItem() > 1 && userShopRoom.getUserShopRoomTrendItem() > 0) {
            demandBox.gameObject.SetActive(true);
            LeanTween.moveLocalX(demandBox.gameObject, Default_Trend_X, 0.4f);
            trendIcon.sprite = ShopItemUtils.LoadItemSprites(userShopRoom.getUserShopRoomID(), userShopRoom.getUserShopRoomTrendItem());

            if (isScale)
            {
                LeanTween.scale(trendIcon.gameObject, Vector3.one, 1f).setFrom(Vector3.zero);
            }
            else
            {
                trendIcon.transform.localScale = Vector3.one;
            }

        } else {
            demandBox.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Brings this panel back to the origin, since InitMelranorPrefab parks it at y 2000 and GoOut
    /// at y -2000, and sets the news bar, lower menu and conveyor from whether slot 1 has a
    /// manager.
    /// </summary>
    public void Opening()
    {
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[floorNum + 1];

        if (!userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {  
            LowerMenu.gameObject.SetActive(true);
            newsBarII.GetInstance().gameObject.SetActive(false);
            ConveyorManager.GetInstance().ExitPage();
        }
        else
        {
            newsBarII.GetInstance().gameObject.SetActive(true);
            LowerMenu.gameObject.SetActive(false);
        }

        // The button slides in from x -500 only when isShowingLowerButton is true and setting 4802
        // equals 1. Setup clears the flag just before calling here, and CallLowerButton leaves it
        // false, so on those paths the button is parked at x -2000 and deactivated.
        if (isShowingLowerButton && userProfile.getUserSettingMap()[4802].getItemValue() == 1)
        {
            LowerButton.anchoredPosition = new Vector2(-500, Default_Y_LowerButton + Default_Y_LowerButton_plus);
            LowerMenu.gameObject.SetActive(true);
            LeanTween.moveX(LowerButton, Default_X_LowerButton, 0.5f).setEase(LeanTweenType.easeOutQuad);
        } else
        {
            LowerButton.anchoredPosition = new Vector2(-2000, Default_Y_LowerButton + Default_Y_LowerButton_plus);
            LowerButton.gameObject.SetActive(false);
        }

        // PickItem exists only after InitMelranorPrefab has run, so it is checked for null here.
        if (PickItem != null) LeanTween.moveX(PickItem, 0, 0.4f).setEase(LeanTweenType.easeOutQuad);

        // The top hint bar stays hidden while zoomed in; GoOut turns it back on.
        TopHintBar.GetInstance().gameObject.SetActive(false);

        if (ConveyorManager.CheckIfItisAPad()) {
            LowerMenu.anchoredPosition = new Vector2(-50, LowerMenu.anchoredPosition.y);
        }
    }

    /// <summary>
    /// Undoes Opening's changes to shared UI: the news bar, the right-side canvas button and the
    /// next-building UI come back, and the picker slides out to x 1500.
    /// </summary>
    public void Closing()
    {
        newsBarII.GetInstance().gameObject.SetActive(true);
        BigUIScript.GetInstance().Canvas_RightSide_button.gameObject.SetActive(true);
        if (PickItem != null) LeanTween.moveX(PickItem, 1500, 0.4f).setEase(LeanTweenType.easeOutQuad);
        NextBuildingScript.GetInstance().ShowUI(true);
    }

    public void OnPressSuperButton_Floor()
    {
        // Forwards to the floor controller of the floor that TowerFloorScript reports as showing,
        // using the index plus one to look up the target floor.
        SingleFloorScript _sfs = TowerFloorScript.GetInstance().GetTargetFloor(TowerFloorScript.GetInstance().GetShowingFloor() + 1);
        _sfs.GetFloorController().OnPressSuperButton_Floor();
    }

    public void QuitPressSuperButton_Floor()
    {
        SingleFloorScript _sfs = TowerFloorScript.GetInstance().GetTargetFloor(TowerFloorScript.GetInstance().GetShowingFloor() + 1);
        _sfs.GetFloorController().QuitPressSuperButton_Floor();
    }

    /// <summary>
    /// Has three outcomes. Without a manager, the like icon hides and the button is parked at x
    /// -2000. With setting 4802 at or below zero, or showUpgradePanel false, only the button is
    /// parked. Otherwise the button slides from x -500 to Default_X_LowerButton over 0.6 seconds.
    /// </summary>
    public void CallLowerButton(bool showUpgradePanel)
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[(floorNum + 1)];

        if (!userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            likeIcon.gameObject.SetActive(false);
            LowerButton.gameObject.SetActive(false);
            LowerButton.anchoredPosition = new Vector2(-2000f, Default_Y_LowerButton + Default_Y_LowerButton_plus);
            return;
        }
        likeIcon.gameObject.SetActive(true);

        if (userProfile.getUserSettingMap()[4802].getItemValue() <= 0 || !showUpgradePanel)
        {
            LowerButton.gameObject.SetActive(false);
            LowerButton.anchoredPosition = new Vector2(-2000f, Default_Y_LowerButton + Default_Y_LowerButton_plus);
            Debug.Log("YYJ");
            return;
        }

        // The flag is set true and then inverted two lines below, so this path leaves it false and
        // deactivates RoomButtonSuperCancel.
        isShowingLowerButton = true;
        LowerButton.gameObject.SetActive(true);
        LowerButton.anchoredPosition = new Vector2(-500, Default_Y_LowerButton + Default_Y_LowerButton_plus);
        LeanTween.moveX(LowerButton, Default_X_LowerButton, 0.6f);

        isShowingLowerButton = !isShowingLowerButton;

        RoomButtonSuperCancel.SetActive(isShowingLowerButton);
    }

    /// <summary>
    /// Builds the item-picker prefab at most once, guarded by shopRoom_ItemPart being null, under
    /// the main canvas. It then parks this panel at y 2000 and hides the picker until Opening and
    /// StartProject move them.
    /// </summary>
    public void InitMelranorPrefab()
    {
        if (shopRoom_ItemPart == null)
        {
            
            GameObject tempObject = Instantiate(ShopRoom_SelectSellItem_pf);
            tempObject.transform.parent = BigUIScript.GetInstance().Canvas_Main;
            RectTransform tempRect = tempObject.gameObject.GetComponent<RectTransform>();
            tempRect.anchoredPosition3D = Vector3.zero;
            tempRect.offsetMin = new Vector2(0, tempRect.offsetMin.y);
            tempRect.offsetMax = new Vector2(0, tempRect.offsetMin.y);
            tempObject.transform.localScale = Vector3.one;
            // Only after this assignment do the null-guarded PickItem tweens in Opening, Closing
            // and StartProject do anything.
            PickItem = tempObject.transform.Find("Movable").GetComponent<RectTransform>();
            shopRoom_ItemPart = tempObject.GetComponent<ShopRoom_ItemPart>();
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2000, 0);

            PickItem.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts a selling project for this room. Before this runs, slot 1 must hold a manager,
    /// because its profit is read here, and no project may be running, because Dictionary.Add under
    /// key 1 throws if that key already exists.
    /// </summary>
    public void StartProject(DataObject.UserShopItem _usi_id)
    {
        TowerFloorScript.GetInstance().GetFloorObject(floorNum).FlashOutFlash();
 
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[(floorNum + 1)];
        DateTime now = UnbiasedTime.Instance.Now();

        Dictionary<int, DataObject.UserShopItem> userShopItemMap = ShopItemDatabase.getInstance().GetShopItemMap_ByShopID(userShopRoom.getUserShopRoomID());
        // Uses the room's own catalog entry, found by the dropped item's ID, rather than the
        // passed object, so the times and price below are written into the catalog entry.
        DataObject.UserShopItem userShopItem = userShopItemMap[_usi_id.getShopItemID()];
        userShopItem.setShopItemLastCollectTime(StaticHelper.getTimeInJavaLong(now));
        // The end time is now plus the item's total time, cast to whole seconds; for example, a
        // total of 600 ends 10 minutes from now.
        userShopItem.setShopItemEndTime(StaticHelper.getTimeInJavaLong(now + new TimeSpan(0, 0, (int)userShopItem.getShopItemTotalTime())));
        userShopItem.setShopItemSalesPrice(FormulaUtils.CalculateAllProfitAllSellItem(userShopRoom, userShopItem, userShopRoom.getUserShopRoomEmployeeMap()[1]));

        userShopRoom.getUserShopRoomSellingMap().Add(1, userShopItem);
        // The profile is saved before the header is refreshed, so dataInput reads the project just
        // added.
        StaticHelper.UpdateUserProfile(userProfile);
        dataInput(floorNum, true);
        // The picker slides to y -2000 and its parent is deactivated only when the tween
        // completes; meanwhile the sales panel rises to y 0.
        if (PickItem != null) LeanTween.moveY(PickItem, -2000, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
        {
            PickItem.transform.parent.gameObject.SetActive(false);
        });

        Sales.gameObject.SetActive(true);
        LeanTween.moveY(Sales, 0, 0.4f).setEase(LeanTweenType.easeOutQuad);

        if (TowerFloorScript.GetInstance().GetIsTutor()) WorldStarterScript.GetInstance().Step091();
    }

    /// <summary>
    /// Starts the floor's characters shopping, slides ITL extra item 3 to x -232, and refreshes
    /// unit profit before showing the rate.
    /// </summary>
    public void OpenShop()
    {
        TowerFloorScript.GetInstance().GetFloorObject(floorNum).GetCharacterMan().StartShopping();
        LeanTween.moveX(ITL.ExtraItem[3].GetComponent<RectTransform>(), -232, 0.4f).setEase(LeanTweenType.easeOutQuad);

        DataObject.UserShopRoom roomTemplate = StaticHelper.GetUserProfile().getUserShopRoomMap()[(floorNum + 1)];
        RefreshPnL();

        // The shown rate is six periods of profit, raised by half while a type-1 floor buff has
        // time left; for example, a period profit of 100 shows 600, or 900 while boosted. This
        // label uses FormatDPS and a localized unit, while dataInput and setCoinPool write "/min"
        // with FormatCostNoSign.
        double v1 = FormulaUtils.CalPeriodProfit(roomTemplate) * 6;

        Vector2 _v = TowerFloorScript.GetInstance().GetFloorBuff(floorNum);
        if (_v.x == 1 && _v.y > 0)
        {
            v1 *= 1.5f;
        }

        ITL.PutText(7, "$"+ FormatUtils.FormatDPS(v1) + "/" + GameText.getInstance().langMap[1005]);

        SoundFXManager.GetInstance().PlayCurrentBackground(floorNum);
        SoundFXManager.GetInstance().PlayBizStart();
    }

    /// <summary>
    /// Recomputes unit profit and writes it onto the room object held in the profile; the profile
    /// is not saved here.
    /// </summary>
    public void RefreshPnL()
    {
        DataObject.UserShopRoom roomTemplate = StaticHelper.GetUserProfile().getUserShopRoomMap()[(floorNum + 1)];
        roomTemplate.setUserShopRoomUnitProfit(FormulaUtils.AssignUnitProfitToRoom(roomTemplate));
    }

    public void SetFollowCharacterMode(bool _b, GameObject _char = null)
    {
    }

    /// <summary>
    /// Entering promote mode stops tower scrolling, sends both side menus 2000 units off screen and
    /// the conveyor to y 2000, and sets up the promote panel for the slot-1 manager. charObject is
    /// replaced only when a character is passed, and CameraFollowChar reads it every frame, so a
    /// character must have been supplied now or earlier.
    /// </summary>
    public void SetCharacterPromoteMode(bool _b, GameObject _char = null)
    {
        isCharPromoteMode = _b;
        if (_char != null) charObject = _char;
        if (isCharPromoteMode)
        {
            TowerFloorScript.GetInstance().SetScrollController(false);
            LeanTween.cancel(RightMenu.gameObject);
            LeanTween.cancel(LeftMenu.gameObject);
            LeanTween.move(RightMenu, new Vector3(2000, Default_Y_Right, 0), 0.3f);
            LeanTween.move(LeftMenu, new Vector3(-2000, Default_Y_Left, 0), 0.3f);
            staffPromoteScript.Setup(userShopRoom.getUserShopRoomEmployeeMap()[1]);
            ConveyorManager.GetInstance().GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 2000);
        } else
        {
            TowerFloorScript.GetInstance().SetScrollController(true);
            LeanTween.cancel(RightMenu.gameObject);
            LeanTween.cancel(LeftMenu.gameObject);
            LeanTween.move(RightMenu, new Vector3(-374.9997f, Default_Y_Right, 0), 0.3f);
            LeanTween.move(LeftMenu, new Vector3(374.9997f, Default_Y_Left, 0), 0.3f);
            staffPromoteScript.Closing();
            RightMenu.gameObject.SetActive(true);
            LeftMenu.gameObject.SetActive(true);

            ConveyorManager.GetInstance().GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Default_Y_Conveyor);
            Movable.anchoredPosition3D = new Vector3(0, 0, 0);
            if (shopRoom_ItemPart != null) shopRoom_ItemPart.gameObject.SetActive(true);
            // The camera returns to size 6 at y = floorNum × 5.6 + 1.3 − 1.6; for example, floor 2
            // gives 11.2 + 1.3 − 1.6 = 10.9, with z fixed at -10.
            AutoMapMover.GetInstance().mainCamera.orthographicSize = 6f;
            AutoMapMover.GetInstance().gameObject.transform.localPosition = new Vector3(0, (floorNum * 5.6f) + 1.3f - 1.6f, -10);
            if (charObject != null) charObject.GetComponent<MovingCharScript>().SetFlash(false);

            SoundFXManager.GetInstance().PlayPopExit();
        }
    }

    /// <summary>
    /// Opens the stock-assign panel for the slot-1 manager, so a manager must exist. It slides only
    /// the left menu away and parks the lower button through CallLowerButton(false).
    /// </summary>
    public void ShowOutProductDragPanel(GameObject _sellingBox)
    {
        isOpeningAssignStock = true;
        charAssignUIScript.gameObject.SetActive(true);
        LeanTween.cancel(RightMenu.gameObject);
        LeanTween.cancel(LeftMenu.gameObject);
        LeanTween.move(LeftMenu, new Vector3(-2000, Default_Y_Left, 0), 0.3f);
        charAssignUIScript.Setup(floorNum, userShopRoom.getUserShopRoomEmployeeMap()[1]);

        CallLowerButton(false);
    }

    public void ShowOutProductDragPanel_RePos(GameObject _sellingBox)
    {
    }

    /// <summary>
    /// Reverses ShowOutProductDragPanel: scrolling comes back, both menus return to their resting
    /// spots, and CallLowerButton(true) may slide the button in again.
    /// </summary>
    public void HideProductDragPanel()
    {
        isOpeningAssignStock = false;
        TowerFloorScript.GetInstance().SetScrollController(true);
        LeanTween.cancel(LeftMenu.gameObject);
        LeanTween.move(RightMenu, new Vector3(-374.9997f, Default_Y_Right, 0), 0.3f);
        LeanTween.move(LeftMenu, new Vector3(374.9997f, Default_Y_Left, 0), 0.3f);

        charAssignUIScript.gameObject.SetActive(false);
        RightMenu.gameObject.SetActive(true);
        LeftMenu.gameObject.SetActive(true);

        Movable.anchoredPosition3D = new Vector3(0, 0, 0);

        CallLowerButton(true);

    }

    public void SetFollowCustomerMode(bool _b, GameObject _char = null)
    {
    }

    public void CheckFollowing(GameObject _go)
    {
        if (isFollowCustMode && charObject == _go)
        {
            SetFollowCustomerMode(false);
        }
    }

    /// <summary>
    /// Copies the character's x and y to the map camera each frame, keeping the camera's own z.
    /// </summary>
    private void CameraFollowChar()
    {
        if (!isCharPromoteMode) return;
        if (isCharPromoteMode)
        { 
            GameObject mapCamera = AutoMapMover.GetInstance().gameObject;
            mapCamera.transform.position = new Vector3(charObject.transform.position.x, charObject.transform.position.y, mapCamera.transform.position.z);
        }
    }

    public int GetFloorNum()
    {
        return floorNum;
    }

    public bool GetIsFollowingMode() { return isFollowCharMode; }

    /// <summary>
    /// The stamina bar moves whenever a character item UI exists, but the employee info and floor
    /// stamina refresh only for an existing room.
    /// </summary>
    public void SetStamina()
    {
        if (charItemUIScript != null) charItemUIScript.MoveStamina();
        if (shopTypeE != 1) return;
        SetLowerEmployeeInfo(true);
        TowerFloorScript.GetInstance().GetFloorObject(this.floorNum).RefreshStamins();
    }

    public void CheckIcon()
    {
        if (TowerFloorScript.GetInstance().GetIsSingleFloor()) TowerFloorScript.GetInstance().GetFloorObject(GetFloorNum()).CheckProduct();
    }

    /// <summary>
    /// Both buttons are enabled first and then disabled at the ends: down at floor 0, up at office
    /// level minus one. With office level 5, valid floors are 0 to 4, and up is disabled on floor
    /// 4.
    /// </summary>
    public void SetGoUpDown()
    {
        GoUp_Btn.EnableButton_WithColor();
        GoDown_Btn.EnableButton_WithColor();

        if (floorNum <= 0) GoDown_Btn.DisableButton_WithColor();
        if (floorNum >= StaticHelper.GetUserProfile().getUserOfficeLv() - 1) GoUp_Btn.DisableButton_WithColor();
    }

    /// <summary>
    /// The parameter is incremented to the map key, so floor 2 reads key 3. When the key is
    /// missing, the cached room field keeps its earlier value and the header below is filled from
    /// that room.
    /// </summary>
    private void dataInput(int _floorNum, bool skipMove = false)
    {
        _floorNum++;
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        int _nullType = 1;
        if (userProfile.getUserShopRoomMap().ContainsKey(_floorNum))
        {
            userShopRoom = userProfile.getUserShopRoomMap()[_floorNum];
            _nullType = 1;
        }
        else
        {
            // A missing key exactly one above the office level gives type -1, and any other
            // missing key gives type 0; they choose different typed speech further down.
            if (_floorNum - 1 == userProfile.getUserOfficeLv())
            {
                _nullType = -1;
            }
            else
            {
                _nullType = 0;
            }
        }

        shopTypeE = _nullType;

        if (shopRoom_ItemPart != null) shopRoom_ItemPart.Setup(userShopRoom);
        TI.PutText(0, GameText.getInstance().GetRoomName(userShopRoom.getUserShopRoomID()));
        TI.PutText(1, (_floorNum) + "/F");

       

        // Levels below 8 show the number; level 8 or higher shows maxRankTitle and a blank number.
        if (userShopRoom.getUserShopRoomLevel() < 8) {
            TI.PutText(2, userShopRoom.getUserShopRoomLevel().ToString());
            maxRankTitle.SetActive(false);
        } else {
            maxRankTitle.SetActive(true);
            TI.PutText(2, "");
        }

        // A key of 0 means floorNum is -1. This ground case shows its own title and returns early,
        // so it also skips the title colour and the Timer1s restart at the end.
        if (_floorNum == 0)
        {
            Sales.gameObject.SetActive(false);
            if (shopRoom_ItemPart != null) shopRoom_ItemPart.gameObject.SetActive(false);
            TI.PutText(0, GameText.getInstance().langMap[100107]);
            TI.PutText(2, "-");
            showFloorName(-1);
            return;
        }

        if (_floorNum > userProfile.getUserOfficeLv())
        {
            TI.PutText(0, GameText.getInstance().langMap[160001]);
        }

        if (_nullType == 1)
        {
            Movable_Donald.gameObject.SetActive(false);
            if (!userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
            {
                // Without a manager the rate label shows six periods of profit, raised by half
                // during a type-1 buff, and all four skill slots (images 3 to 6, texts 8 to 11)
                // are cleared.
                double v1 = FormulaUtils.CalPeriodProfit(userShopRoom) * 6;

                Vector2 _v = TowerFloorScript.GetInstance().GetFloorBuff(_floorNum - 1);
                if (_v.x == 1 && _v.y > 0)
                {
                    v1 *= 1.5f;
                }

                ITL.PutText(7, "$" + FormatUtils.FormatCostNoSign(v1) + "/min");
                ITL.ImageActive(3, false);
                ITL.PutText(8, "");
                ITL.ImageActive(4, false);
                ITL.PutText(9, "");
                ITL.ImageActive(5, false);
                ITL.PutText(10, "");
                ITL.ImageActive(6, false);
                ITL.PutText(11, "");
            }
            else
            {
                SetLowerEmployeeInfo(false);
                setSkillIcon();
            }

            ChangeStock(false, false);
            ChangeVisitorsNum();

            // The buff panel is filled only while the buff's y value, the remaining seconds, is
            // above zero. The bar is y / 300, so 150 seconds fills half. Any running slide-out
            // tween is cancelled so that the panel stays at x 298.
            Vector3 v3 = TowerFloorScript.GetInstance().GetFloorBuff(floorNum);
            if (v3.y > 0)
            {
                if (LeanTween.isTweening(leanIdA)) LeanTween.cancel(leanIdA);
                RectTransform rec = ITL.ExtraItem[4].GetComponent<RectTransform>();
                rec.anchoredPosition3D = new Vector3(298, rec.anchoredPosition3D.y, 0);

                String t = "";
                // Buff types 1 and 6 show the integer value times 100, so 2 shows 200; other types
                // show the integer value as is.
                if ((int)v3.x == 1 || (int)v3.x == 6)
                {
                    t = GameText.getInstance().GetFloorBuffEffect((int)v3.x).Replace("<VALUE>", ((int)v3.z * 100) + "");
                }
                else
                {
                    t = GameText.getInstance().GetFloorBuffEffect((int)v3.x).Replace("<VALUE>", ((int)v3.z )+ "");
                }

                ITL.PutText(5, t);

                ITL.PutText(6, ((int)v3.y) + "s");

                // For type 6 the text-8 choice depends on the value being at least 0; for every
                // other type it must be at least 1.
                if ((int)v3.x == 6)
                {
                    if ((int)v3.z >= 0)
                    {
                        ITL.PutText(8, GameText.getInstance().langMap[100148]);
                    } else
                    {
                        ITL.PutText(8, GameText.getInstance().langMap[100182]);
                    }
                }
                else if ((int)v3.z >= 1)
                {
                    ITL.PutText(8, GameText.getInstance().langMap[100148]);
                }
                else
                {
                    ITL.PutText(8, GameText.getInstance().langMap[100182]);
                }

                ITL.ImageItem[2].GetComponent<Image>().fillAmount = (float)v3.y / 300;

            } else
            {
                RectTransform rec = ITL.ExtraItem[4].GetComponent<RectTransform>();
                rec.anchoredPosition3D = new Vector3(1000, rec.anchoredPosition3D.y, 0);
            }
        }
        else if (_nullType == 0 || _nullType == -1)
        {
            Movable_Donald.gameObject.SetActive(true);
            speechTyper.ClearText();
            TI.PutText(0, GameText.getInstance().langMap[100106]);
            TI.PutText(2, "-");
            Sales.gameObject.SetActive(false);
            if (shopRoom_ItemPart != null) shopRoom_ItemPart.gameObject.SetActive(false);

            if (_nullType == 0) speechTyper.TypeSpeech(100097, 0.6f);
            else if (_nullType == -1) speechTyper.TypeSpeech(100098, 0.6f);
        }

        // The title colour follows the room's Req1 category; values 1 to 5 each have a colour, and
        // any other value uses the same colour as 1.
        switch (userShopRoom.getUserShopRoomReq1())
        {
            case 1: TI.TextColor(0, StaticHelper.Resturant_Color); break;
            case 2: TI.TextColor(0, StaticHelper.Business_Color); break;
            case 4: TI.TextColor(0, StaticHelper.Entertainment_Color); break;
            case 3: TI.TextColor(0, StaticHelper.Shopping_Color); break;
            case 5: TI.TextColor(0, StaticHelper.Science_Color); break;
            default: TI.TextColor(0, StaticHelper.Resturant_Color); break;
        }

       
        ReflashLowerObject();
        if (this.floorNum != -1)
        {
            showFloorName(userShopRoom.getUserShopRoomID());
        } else
        {
            showFloorName(-1);
        }

        // Cancelling before calling keeps a single pending Timer1s chain, because Timer1s
        // schedules itself again.
        if (IsInvoking("Timer1s")) CancelInvoke("Timer1s");
        Timer1s();
    }

    private void saleInput(int _floorNum, DataObject.UserShopRoom _usr)
    {
        ImageTextLinker2D _itl = Sales.GetComponent<ImageTextLinker2D>();
        DataObject.UserShopItem us = _usr.getUserShopRoomSellingMap()[1];
        DateTime now = UnbiasedTime.Instance.Now();
        DateTime end = StaticHelper.getTimeFromJavaLong(us.getShopItemEndTime());
        TimeSpan t1 = end - now;

        _itl.PutText(0, (int)us.getShopItemSalesPrice());
        if (now < end)
        {
            _itl.PutText(1, t1, 0);
            _itl.PutText(2, (int)(t1.TotalSeconds / 60));
            _itl.PutText(3, GameText.getInstance().langMap[100055]);
            _itl.PutText(4, GameText.getInstance().GetProjectName(us.getShopItemID()));
            _itl.ExtraActive(0, true);
            _itl.ExtraActive(1, true);
            _itl.ImageItem[1].GetComponent<Image>().fillAmount = 1 - (float)t1.TotalSeconds / us.getShopItemTotalTime();
        }
        else
        {
            _itl.PutText(1, "--:--:-");
            _itl.PutText(2, "");
            _itl.PutText(3, GameText.getInstance().langMap[100020]);
            _itl.PutText(4, GameText.getInstance().GetProjectName(us.getShopItemID()));
            _itl.ExtraActive(0, false);
            _itl.ExtraActive(1, false);
            _itl.ImageItem[1].GetComponent<Image>().fillAmount = 1;
        }
    }

    /// <summary>
    /// Converts the mouse position in pixels to a 750 by 1334 reference canvas centred on zero; for
    /// example, on a 1080-pixel-wide screen, x 540 maps to 0, and the top edge maps to y 667. The
    /// icon follows the pointer only while the left button is held.
    /// </summary>
    private void flyingItem()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 temp = new Vector3(Input.mousePosition.x / Screen.width * 750.0f - 375.0f,
            Input.mousePosition.y / Screen.height * 1334.0f - 667.0f, 0);
            flyItem.anchoredPosition3D = temp;
        }

        // Once the icon rises to y -370 or above, the rank box is moved out of the way.
        if (flyItem.anchoredPosition3D.y >= -370)
        {
            if (shopRoom_ItemPart != null) ShopRoom_ItemPart.GetInstance().MoveOutRankBox();
        }
       
        // The floor flashes only inside y -200 to 250, the same band in which EndDrag accepts the
        // drop.
        if (flyItem.anchoredPosition3D.y >= -200 && flyItem.anchoredPosition3D.y <= 250)
        {
            TowerFloorScript.GetInstance().GetFloorObject(floorNum).OpenFlash();
        } else
        {
            TowerFloorScript.GetInstance().GetFloorObject(floorNum).CloseFlash(true);
        }

        
    }

    private void flashStaff()
    {
        if (IsInvoking("flashStaff")) CancelInvoke("flashStaff");
        LeanTween.value(gameObject, flashAlpha, 0, 1, 0.5f).setOnComplete(() =>
        {
            LeanTween.value(gameObject, flashAlpha, 1, 0, 0.5f).setOnComplete(() =>
            {

            });
        });
        Invoke("flashStaff", 1.05f);
    }

    private void flashAlpha(float alpha)
    {
        for (int i = 0; i < StaffFlash.Length; i++)
        {
            StaffFlash[i].color = new Color(1, 1, 1, alpha);
        }
    }

    public void ReflashLowerObject() { }

    /// <summary>
    /// Ground floor hides ITL extra item 3. Floors whose key is above the office level hide the
    /// item picker.
    /// </summary>
    private void entranceCheck()
    {
        if (floorNum == -1)
        {
            ITL.ExtraActive(3, false);
            return;
        }

        if (floorNum + 1 > StaticHelper.GetUserProfile().getUserOfficeLv() && shopRoom_ItemPart != null)
        {
            shopRoom_ItemPart.gameObject.SetActive(false);
        }
    }
  
    /// <summary>
    /// Refreshes the cached room each second through Timer1s and shows the like value truncated to
    /// an integer; for example, 65.7 shows "65%" with the green colour and the third icon. Ground
    /// floor or a missing room leaves everything unchanged.
    /// </summary>
    public void SetPPSInfo()
    {
        if (floorNum == -1)
        {
            return;
        }

        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        if (userProfile.getUserShopRoomMap().ContainsKey(floorNum + 1))
        {
            userShopRoom = userProfile.getUserShopRoomMap()[floorNum + 1];
        } else
        {
            return;
        }

        likePercent.text = ((int)userShopRoom.getUserShopRoomVisitorLike()) + "%";
        if (userShopRoom.getUserShopRoomVisitorLike() < 20)
        {
            likePercent.color = worstColor;
            likeIcon.sprite = likeIconChooser.item[0];
        } else if (userShopRoom.getUserShopRoomVisitorLike() < 50)
        {
            likePercent.color = yellowColor;
            likeIcon.sprite = likeIconChooser.item[1];

        }
        else if (userShopRoom.getUserShopRoomVisitorLike() < 80)
        {
            likePercent.color = greenColor;
            likeIcon.sprite = likeIconChooser.item[2];

        }
        else
        {
            likePercent.color = bestColor;
            likeIcon.sprite = likeIconChooser.item[3];

        }
    }

    /// <summary>
    /// Places the event panel at x 1000, shows it and slides it to x 258; closeEvent slides it back
    /// and deactivates it when the tween ends.
    /// </summary>
    public void PopEvent()
    {
        ITL.ExtraItem[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1000, ITL.ExtraItem[0].GetComponent<RectTransform>().anchoredPosition3D.y, 0);
        ITL.ExtraActive(0, true);
        LeanTween.moveX(ITL.ExtraItem[0].GetComponent<RectTransform>(), 258, 0.5f).setEase(LeanTweenType.easeOutQuad);
    }
    private void closeEvent()
    {
        LeanTween.moveX(ITL.ExtraItem[0].GetComponent<RectTransform>(), 1000, 0.5f).setEase(LeanTweenType.easeInQuad).setOnComplete(() => {
            ITL.ExtraActive(0, false);
        });
    }

    /// <summary>
    /// Shows a banner such as "3/F " plus a name for floorNum 2. Any tweens still running from an
    /// earlier call are cancelled by id first, so quick floor changes restart the banner. Total
    /// time is about 1.2 seconds: slide in 0.4 s, hold 0.4 s, slide out 0.4 s.
    /// </summary>
    private void showFloorName(int _roomId)
    {
        FloorText.gameObject.SetActive(true);
        string _roomName = (floorNum + 1) + "/F ";
        if (_roomId == -1)
        {
            _roomName += GameText.getInstance().langMap[100107];
        }
        else if (floorNum + 1 > StaticHelper.GetUserProfile().getUserOfficeLv())
        {
            _roomName += GameText.getInstance().langMap[160001];
        }
        else
        {
            _roomName += GameText.getInstance().GetRoomName(_roomId);
        }

        FloorText.PutText(0,_roomName);

        if (LeanTween.isTweening(tweenId1)) LeanTween.cancel(tweenId1);
        if (LeanTween.isTweening(tweenId2)) LeanTween.cancel(tweenId2);

        RectTransform _rect1 = FloorText.ExtraItem[0].GetComponent<RectTransform>();
        
        _rect1.anchoredPosition3D = new Vector3(-1000, 0, 0);

        tweenId1 = LeanTween.moveX(_rect1, 0, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            // The second leg's id replaces the first, so a later cancel stops whichever leg is
            // running.
            tweenId1 = LeanTween.moveX(_rect1, 1000, 0.4f).setEase(LeanTweenType.easeInQuad).setDelay(0.4f).id;
        }).id;

        RectTransform _rect2 = FloorText.ExtraItem[1].GetComponent<RectTransform>();
        _rect2.GetComponent<Image>().color = new Color(0, 0, 0, 1);

        // The image is set to opaque black, tweened to white, then faded out after a 0.4-second
        // delay, and the whole banner is deactivated when the fade ends.
        tweenId2 = LeanTween.color(_rect2, new Color(1, 1, 1, 1), 0.4f).setOnComplete(() =>
        {
            tweenId2 = LeanTween.color(_rect2, new Color(1, 1, 1, 0), 0.4f).setDelay(0.4f).setOnComplete(() =>
            {
                FloorText.gameObject.SetActive(false);
            }).id;
        }).id;
    }

    /// <summary>
    /// Skill slots 1 to 4 map to ITL images 3 to 6 and texts 8 to 11. A slot the manager lacks is
    /// left untouched. A skill that does not fit the room is cleared, and one that fits shows icon
    /// index combo type minus one and its subtype as a Roman numeral.
    /// </summary>
    private void setSkillIcon()
    {
        UserEmployee _manager = userShopRoom.getUserShopRoomEmployeeMap()[1];

        if (_manager.getEmployeeSkillMap().ContainsKey(1))
        {
            if (FormulaUtils.CheckIfSkillFitRoom(userShopRoom, _manager.getEmployeeSkillMap()[1]))
            {
                ITL.ImageActive(3, true);
                ITL.ChangeSpriteWithSize(3, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)_manager.getEmployeeSkillMap()[1].getGameComboType() - 1));


                ITL.PutText(8, MelsatixUtils.NumberToRoman_Skill((int)_manager.getEmployeeSkillMap()[1].getGameComboSubType()));
            }
            else
            {
                ITL.ImageActive(3, false);
                ITL.PutText(8, "");
            }
        } 

        if (_manager.getEmployeeSkillMap().ContainsKey(2))
        {
            if (FormulaUtils.CheckIfSkillFitRoom(userShopRoom, _manager.getEmployeeSkillMap()[2]))
            {
                ITL.ImageActive(4, true);
                ITL.ChangeSpriteWithSize(4, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)_manager.getEmployeeSkillMap()[2].getGameComboType() - 1));
                ITL.PutText(9, MelsatixUtils.NumberToRoman_Skill((int)_manager.getEmployeeSkillMap()[2].getGameComboSubType()));
            }
            else
            {
                ITL.ImageActive(4, false);
                ITL.PutText(9, "");
            }
        }
        if (_manager.getEmployeeSkillMap().ContainsKey(3))
        {
            if (FormulaUtils.CheckIfSkillFitRoom(userShopRoom, _manager.getEmployeeSkillMap()[3]))
            {
                ITL.ImageActive(5, true);
                ITL.ChangeSpriteWithSize(5, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)_manager.getEmployeeSkillMap()[3].getGameComboType() - 1));
                ITL.PutText(10, MelsatixUtils.NumberToRoman_Skill((int)_manager.getEmployeeSkillMap()[3].getGameComboSubType()));
            }
            else
            {
                ITL.ImageActive(5, false);
                ITL.PutText(10, "");
            }
        }
        if (_manager.getEmployeeSkillMap().ContainsKey(4))
        {
            if (FormulaUtils.CheckIfSkillFitRoom(userShopRoom, _manager.getEmployeeSkillMap()[4]))
            {
                ITL.ImageActive(6, true);
                ITL.ChangeSpriteWithSize(6, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)_manager.getEmployeeSkillMap()[4].getGameComboType() - 1));
                ITL.PutText(11, MelsatixUtils.NumberToRoman_Skill((int)_manager.getEmployeeSkillMap()[4].getGameComboSubType()));
            }
            else
            {
                ITL.ImageActive(6, false);
                ITL.PutText(11, "");
            }
        }
    }

    /// <summary>
    /// The upgrade marker shows when the upgrade cost is at most the user's friend points, so equal
    /// amounts count as affordable.
    /// </summary>
    public void CheckCanUpgradeRoom()
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[floorNum + 1];

        if (userShopRoom.getUserShopRoomUpgradeCost() <= userProfile.getUserFriendPts())
        {
            //redeem
            ITL.RectActive(0, true);
        }
        else
        {
            //close
            ITL.RectActive(0, false);
        }
    }

    public void RefreshItemPrices()
    {
        charAssignUIScript.RefreshPrice();
    }

    /// <summary>
    /// The reference ratio is 1280/720 ≈ 1.778, and the threshold is 90 % of it, ≈ 1.6. For
    /// example, 2048 × 1536 (1.333) raises the lower button by 141 and the trend box by 211, while
    /// 1920 × 1080 changes nothing.
    /// </summary>
    private void setLeftIconScreenSize()
    {
        float _sceneRatio = 1280f / 720f;
        if ((float)Screen.width / (float)Screen.height < (_sceneRatio * 0.9f))
        {
            Default_Y_LowerButton_plus = 141;
            LowerTrendBox.anchoredPosition3D = new Vector3(LowerTrendBox.anchoredPosition3D.x, LowerTrendBox.anchoredPosition3D.y + 141 + 70, LowerTrendBox.anchoredPosition3D.z);
        }
    }

    /// <summary>
    /// Blocked during the tutorial and while tutor number is 1, 2 or 5. There is no top-floor check
    /// here; SetGoUpDown disables this button on the top floor.
    /// </summary>
    public void GoUp()
    {
        if (TowerFloorScript.GetInstance().GetIsTutor()) return;
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2 || TowerFloorScript.GetInstance().GetTutorNum() == 5) return;

        TowerFloorScript.GetInstance().SetSingleFloorMode_lite(this.GetFloorNum() + 1);
        if (shopRoom_ItemPart != null) ShopRoom_ItemPart.GetInstance().MoveOutRankBox();
        ConveyorManager.GetInstance().CancelCloseDrag();
    }

    public void GoDown()
    {
        if (TowerFloorScript.GetInstance().GetIsTutor()) return;
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2 || TowerFloorScript.GetInstance().GetTutorNum() == 5) return;

        TowerFloorScript.GetInstance().SetSingleFloorMode_lite(this.GetFloorNum() - 1);
        if (shopRoom_ItemPart != null) ShopRoom_ItemPart.GetInstance().MoveOutRankBox();
        ConveyorManager.GetInstance().CancelCloseDrag();
    }

    /// <summary>
    /// Blocked during the tutorial, while tutor number is 5, or while it is 3 before step 60 of the
    /// late tutorial. Leaving also clears isOpeningAssignStock, so the next entry does not reopen
    /// the assign panel.
    /// </summary>
    public void GoOut()
    {
        if (TowerFloorScript.GetInstance().GetIsTutor()) return;

        if (TowerFloorScript.GetInstance().GetTutorNum() == 5
            || (TowerFloorScript.GetInstance().GetTutorNum() == 3 && LateTutorScript.GetInstance().GetStep() < 60)) return;

        SetCharacterPromoteMode(false);
        // Moves this panel to y -2000; Opening brings it back to the origin on the next full
        // entry.
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -2000, 0);

        TowerFloorScript.GetInstance().SetSingleFloorMode(false, 0, currentFloorController);
        if (currentFloorController != null) currentFloorController.ZoomInViewAdjustment(false);
        TopHintBar.GetInstance().gameObject.SetActive(true);

        ConveyorManager.GetInstance().ExitPage();
        SoundFXManager.GetInstance().PlayPopExit();

        isOpeningAssignStock = false;
    }

    //add item below
    public void BeginDrag(Sprite _s, ShopItemObject _sio)
    {
        shopItemObject = _sio;
        flyItem.GetComponent<Image>().sprite = _s;
        flyItem.gameObject.SetActive(true);
        isFlying = true;
    }

    public void EndDrag(DataObject.UserShopItem _usi)
    {
        TowerFloorScript.GetInstance().GetFloorObject(floorNum).CloseFlash(false);

        // A drop between y -200 and 250 inclusive starts the project; any other drop only resets
        // the drag state below.
        if (flyItem.anchoredPosition3D.y >= -200)
        {
            if (flyItem.anchoredPosition3D.y <= 250)
            {
                string s = "Effect +100%";
                StaticHelper.ShowPopUpMessage(s);
                StartProject(_usi);
            }
        }

        shopItemObject = null;
        isFlying = false;
        flyItem.gameObject.SetActive(false);
        flyItem.anchoredPosition3D = new Vector3(0, 2000, 0);
    }

    /// <summary>
    /// Requires a running project under key 1 of the room's selling map. A finished project pays
    /// out at once; an unfinished one can be ended early for gems after confirmation. Either way
    /// the entry is removed, the view is rebuilt with Setup_lite and the characters stop shopping.
    /// </summary>
    public void Collect()
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[floorNum + 1];
        DataObject.UserShopItem us = userShopRoom.getUserShopRoomSellingMap()[1];
        DateTime now = UnbiasedTime.Instance.Now();
        DateTime end = StaticHelper.getTimeFromJavaLong(us.getShopItemEndTime());
        if (now > end)
        {

            PopUpBoxScript.CallPopSellResultBox(userShopRoom);
            userShopRoom.getUserShopRoomSellingMap().Remove(1);

            Setup_lite(floorNum, currentFloorController);

            TowerFloorScript.GetInstance().GetFloorObject(floorNum).GetCharacterMan().FinishShopping();

            return;
        }

        TimeSpan t1 = end - now;
        // The gem cost is the remaining time in whole minutes, truncated and fixed when the button
        // is tapped; for example, 150 seconds left costs 2 gems, and 59 seconds costs 0.
        ObscuredInt _cost = (int)(t1.TotalSeconds / 60f);

        PopUpBoxScript.CallConfirmBox_Dia(GameText.getInstance().langMap[100008], () =>
        {
            // Subtracts the cost by adding its negative; the cancel callback below does nothing.
            StaticHelper.addUserProfileValue_Gem(0 - _cost);

            PopUpBoxScript.CallPopSellResultBox(userShopRoom);
            userShopRoom.getUserShopRoomSellingMap().Remove(1);

            Setup_lite(floorNum, currentFloorController);

            TowerFloorScript.GetInstance().GetFloorObject(floorNum).GetCharacterMan().FinishShopping();

        }, () =>
        {
        }, _cost.ToString());
    }

    /// <summary>
    /// Blocked during the tutorial or while tutor number is 5. Tutor number 3 advances the late
    /// tutorial and still opens the box, which receives the cached room.
    /// </summary>
    public void Upgrade()
    {
        if (TowerFloorScript.GetInstance().GetIsTutor() || TowerFloorScript.GetInstance().GetTutorNum() == 5) return;
        if (TowerFloorScript.GetInstance().GetTutorNum() == 3) LateTutorScript.GetInstance().OnClick();
        roomUpgradeBoxScript.Setup(floorNum, userShopRoom);
    }

    /// <summary>
    /// employeeID must already be in the room's employee map. The end time is now plus the restock
    /// time for the item, and working state 1 is set.
    /// </summary>
    public void SelectItemToRestock(int  itemID,int employeeID)
    {
        userShopRoom.getUserShopRoomEmployeeMap()[employeeID].setEmployeeStockItemId(itemID);
        userShopRoom.getUserShopRoomEmployeeMap()[employeeID].setEmployeeTotalWorkingTime(FormulaUtils.ConvertRestockItemTime(userShopRoom, itemID));
        userShopRoom.getUserShopRoomEmployeeMap()[employeeID].setEmployeeEndWorkingTime(StaticHelper.getTimeNowInJavaLong() + FormulaUtils.ConvertRestockItemTime(userShopRoom, itemID));
        userShopRoom.getUserShopRoomEmployeeMap()[employeeID].setEmployeeWorkingState(1);
        ReflashLowerObject();
    }

    /// <summary>
    /// When the room has a manager, an employee in the chosen slot who still has a working queue or
    /// a stock item blocks the swap with a message. The swap page prefab is loaded from Resources
    /// and built once, stretched over this panel's parent, and reused after that.
    /// </summary>
    public void SwapManager(int ID)
    {
        if (TowerFloorScript.GetInstance().GetTutorNum() == 3) return;

        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[floorNum + 1];

        if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            UserEmployee userEmployee = userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(ID) ? userShopRoom.getUserShopRoomEmployeeMap()[ID] : null;
            if (userEmployee != null)
            {
                if (userEmployee.getEmployeeWorkingQueue().Count > 0 ||
                    userEmployee.getEmployeeStockItemId() > 0
                    )
                {
                    StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[80016]);
                    SoundFXManager.GetInstance().PlaySmallClick();
                    return;
                }
            }

            LeftMenu.anchoredPosition3D = new Vector3(374.9997f, Default_Y_Left, 0);
        }

        if (swapStaffPageManager == null)
        {
            GameObject obj = MonoBehaviour.Instantiate(Resources.Load("Melranor/SwapStaffPage_Pf")) as GameObject;
            obj.transform.parent = base.transform.parent;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            obj.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            swapStaffPageManager = obj.GetComponent<SwapStaffPageManager>();

            SoundFXManager.GetInstance().PlayPopBright();
        }

        swapStaffPageManager.SetUp(userShopRoom, TowerFloorScript.GetInstance().GetFloorObject(floorNum), EmployeeAssignMode.Room, ID);

        if (TowerFloorScript.GetInstance().GetIsTutor()) WorldStarterScript.GetInstance().Step087();
  
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2) LateTutorScript.GetInstance().OnClick();
    }

    /// <summary>
    /// Runs after a swap and needs a manager in slot 1, since it reads that slot for CP. It stops
    /// the staff flash, restores the conveyor and menus, refreshes the skill icons, then
    /// recalculates visitors.
    /// </summary>
    public void FinishSwapManager()
    {
        if (IsInvoking("flashStaff")) CancelInvoke("flashStaff");
        SetLowerEmployeeInfo(false);

        LowerMenu.gameObject.SetActive(false);
        newsBarII.GetInstance().gameObject.SetActive(false);

        ReflashLowerObject();

        ConveyorManager.GetInstance().ShowUpAndClean();
        ConveyorManager.GetInstance().GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Default_Y_Conveyor);
        setSkillIcon();
        CallLowerButton(true);
        LeftMenu.anchoredPosition3D = new Vector3(374.9997f, Default_Y_Left, 0);

        TowerFloorScript.GetInstance().GetFloorObject(TowerFloorScript.GetInstance().GetShowingFloor()).SetSkill_Particle();

        DataObject.UserEmployee _ue = userShopRoom.getUserShopRoomEmployeeMap()[1];
        cpLabel.AssignValueFromZero(FormulaUtils.CalculateCPValue(userShopRoom, _ue));

        FormulaUtils.RecalculateVisitorForShop(userShopRoom);
        UpdateVisitor();
    }

    public void OpenUrgentEvent()
    {
        closeEvent();
    }

    /// <summary>
    /// Set while the coin tween counts the pool down and cleared when that tween completes.
    /// </summary>
    bool cannotCollect = false;
    public void CollectChashier()
    {
        // Blocks a second collection while the pool counts down.
        if (cannotCollect) return;
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[floorNum + 1];
        // The pool is zeroed in the data at once, while the label counts down from the old value
        // to 0 over 0.6 seconds through setCoinPool. The one-second timer is paused and restarted
        // one second later.
        if (userShopRoom.getUserShopRoomMoneyPool() > 0)
        {
            PickItemBurst.Play();
            cannotCollect = true;
            IconEmitter.GetInstance().Edmit_Coin_2D(ITL.ExtraItem[1].GetComponent<RectTransform>(), userShopRoom.getUserShopRoomMoneyPool(), 5, 0.6f, 1f, false);
            IconEmitter.GetInstance().Edmit_Star_2D(ITL.ExtraItem[1].GetComponent<RectTransform>(), 1, 1, 0.6f, 1f, false);
            LeanTween.value(gameObject, setCoinPool, (float)userShopRoom.getUserShopRoomMoneyPool(), 0f, 0.6f).setOnComplete(() => cannotCollect = false);
            userShopRoom.setUserShopRoomMoneyPool(0);
            SoundFXManager.GetInstance().PlayCashout();
            if (IsInvoking("Timer1s")) CancelInvoke("Timer1s");
            Invoke("Timer1s", 1);
        }
    }

    /// <summary>
    /// Called by the collect tween with each value. It also rewrites the rate label with the same
    /// six-period rule used elsewhere. The fill is the value / 999, so 499.5 fills half;
    /// Image.fillAmount clamps values above 1.
    /// </summary>
    private void setCoinPool(float _coin)
    {
        ITL.PutText(0, FormatUtils.FormatCostNoSign((double)_coin));

        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[floorNum + 1];

        double v1 = FormulaUtils.CalPeriodProfit(userShopRoom) * 6;

        Vector2 _v = TowerFloorScript.GetInstance().GetFloorBuff(floorNum);
        if (_v.x == 1 && _v.y > 0)
        {
            v1 *= 1.5f;
        }

        ITL.PutText(7, "$" + FormatUtils.FormatCostNoSign(v1) + "/min");

        ITL.Fillamount(0, _coin / 999f);
    }

    public void OpenFingerTips()
    {
        PopUpBoxScript.CallPopFingerDes();
    }

    public void SetInvestInfo()
    {
    }

    /// <summary>
    /// Shows the panel, slides it up to y -283, and refreshes the controller with the cached room.
    /// </summary>
    public void OpenInvestment()
    {
        LowerInvestment.gameObject.SetActive(true);
        LeanTween.moveY(LowerInvestment, -283, 0.4f).setEase(LeanTweenType.easeOutQuad);
        shopInvestController.Setup(userShopRoom);

        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    /// <summary>
    /// The panel is deactivated only after the slide to y -1000 finishes.
    /// </summary>
    public void CloseInvestment()
    {
        LeanTween.moveY(LowerInvestment, -1000, 0.4f).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            LowerInvestment.gameObject.SetActive(false);
        });

        SoundFXManager.GetInstance().PlayMenuExitLoad();
    }

    public void GoInvestment(int _floornum)
    {
        TowerFloorScript.GetInstance().UsedInvest(_floornum);
        SetInvestInfo();
    }

    /// <summary>
    /// Called every second by Timer1s; once the remaining time reaches zero it slides the buff
    /// panel out, and otherwise it updates the seconds label and the bar at remaining / 300.
    /// </summary>
    private void SetFloorBuffInfo()
    {
        Vector2 _v = TowerFloorScript.GetInstance().GetFloorBuff(floorNum);
        if (_v.y <= 0)
        {
            closeFloorBuff();

            return;
        }

        ITL.PutText(6, ((int)_v.y) + "s");

        ITL.ImageItem[2].GetComponent<Image>().fillAmount = (float)_v.y / 300f;
    }

    /// <summary>
    /// Id of the latest slide-out tween, which dataInput cancels when a buff is active so that the
    /// panel is not pulled away.
    /// </summary>
    int leanIdA;
    /// <summary>
    /// Fills the buff panel with the same rules dataInput uses for type, value and label 8, then
    /// slides it in to x 298 instead of snapping it there.
    /// </summary>
    public void OpenFloorBuff()
    {
        Vector3 v3 = TowerFloorScript.GetInstance().GetFloorBuff(floorNum);

        RectTransform rec = ITL.ExtraItem[4].GetComponent<RectTransform>();
        String t = "";
        if ((int)v3.x == 1 || (int)v3.x == 6)
        {
            t = GameText.getInstance().GetFloorBuffEffect((int)v3.x).Replace("<VALUE>", ((int)v3.z * 100) + "");
        }
        else
        {
            t = GameText.getInstance().GetFloorBuffEffect((int)v3.x).Replace("<VALUE>", ((int)v3.z) + "");
        }

        ITL.PutText(5, t);

        ITL.PutText(6, ((int)v3.y)+"s");

        if ((int)v3.x == 6)
        {
            if ((int)v3.z >= 0)
            {
                ITL.PutText(8, GameText.getInstance().langMap[100148]);
            }
            else
            {
                ITL.PutText(8, GameText.getInstance().langMap[100182]);
            }
        }
        else if ((int)v3.z >= 1)
        {
            ITL.PutText(8, GameText.getInstance().langMap[100148]);
        }
        else
        {
            ITL.PutText(8, GameText.getInstance().langMap[100182]);
        }

        ITL.ImageItem[2].GetComponent<Image>().fillAmount = (float)v3.y / 300f ;

        LeanTween.moveX(rec, 298f, 0.4f).setEase(LeanTweenType.easeOutQuad);
    }

    private void closeFloorBuff()
    {
        RectTransform rec = ITL.ExtraItem[4].GetComponent<RectTransform>();
       leanIdA =  LeanTween.moveX(rec, 1000, 0.4f).setEase(LeanTweenType.easeOutQuad).id;
    }

    /// <summary>
    /// Ids of the two floor-banner tweens, which showFloorName cancels and replaces.
    /// </summary>
    private int tweenId1;
    private int tweenId2;

    public int GetCurrentFloorNum()
    {
        return floorNum;
    }

    public void OnTapRoomIcon(){
        DataObject.UserShopRoom _userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1];
        ZoomTapRoomScript.GetInstance().OnTapShowInfo(_userShopRoom);
    }

    public void OnTapLikeInfo() {
        DataObject.UserShopRoom _userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1];
        ZoomTapLikeScript.GetInstance().OnTapShowLikeInfo(_userShopRoom);
    }

    /// <summary>
    /// Only for existing rooms; refreshes the cached room and passes the manager's stock and
    /// maximum stock, truncated to integers, to the conveyor.
    /// </summary>
    public void ChangeStock(bool swapNextQueue, bool isCritical)
    {
        if (shopTypeE != 1) return;
        DataObject.UserShopRoom _userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1];
        userShopRoom = _userShopRoom;
        if (_userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            UserEmployee _manager = _userShopRoom.getUserShopRoomEmployeeMap()[1];
            if (_manager != null)
            {
                ConveyorManager.GetInstance().UpdateSalesData((int)_manager.getEmployeeStock(), (int)_manager.getEmployeeMaxStock(), swapNextQueue, isCritical);
            }
        }
    }

    public void ChangeVisitorsNum()
    {
        if (shopTypeE != 1) return;
        DataObject.UserShopRoom _userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1];
        userShopRoom = _userShopRoom;
    }

    public void SetLowerEmployeeInfo(bool isLite)
    {
        if (shopTypeE != 1) return;
        DataObject.UserShopRoom _userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1];
        userShopRoom = _userShopRoom;
    }

    public void LowerHeader_lite(UserEmployee _ue)
    {
        _ue = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1].getUserShopRoomEmployeeMap()[1];
    }

    public void LowerHeader(UserEmployee _ue)
    {
        DataObject.UserShopRoom _userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[ZoomUIScript.GetInstance().GetFloorNum() + 1];
        floorNum = ZoomUIScript.GetInstance().GetFloorNum();

        int _mitem = (int)_userShopRoom.getUserShopRoomReq1();
        int _rank = (int)_userShopRoom.getUserShopRoomReq2();
        SpriteChooser[] _itemSprite = new SpriteChooser[2];
        SpriteChooser[] _rankSprite = new SpriteChooser[2];

        if (_mitem > 0)
        {
            inputGrade(FormulaUtils.ManagerAbilityToShopGrade(_mitem, 10, _ue), _itemSprite);
        }
        else
        {
            closeGrade(_itemSprite);
        }

        if (_rank > 0)
        {
            inputGrade(FormulaUtils.ManagerAbilityToShopGrade(_rank, 10, _ue), _rankSprite);
        }
        else
        {
            closeGrade(_rankSprite);
        }

        LowerHeader_lite(_ue);
    }

    public void FlyStock()
    {
    }

    /// <summary>
    /// Each call cancels any pending call and schedules the next one for one second later, so
    /// exactly one chain runs at a time.
    /// </summary>
    private void Timer1s()
    {
        if (IsInvoking("Timer1s")) CancelInvoke("Timer1s");
        Invoke("Timer1s", 1f);
        SetPPSInfo();

        SetFloorBuffInfo();
    }

    private void Timer3s()
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        DateTime now = UnbiasedTime.Instance.Now();
        foreach (DataObject.UserShopRoom usr in userProfile.getUserShopRoomMap().Values)
        {
            if (usr.getUserShopRoomSellingMap().Count > 0)
            {
                DataObject.UserShopItem us = usr.getUserShopRoomSellingMap()[1];
                DateTime lastCollectDateTime = StaticHelper.getTimeFromJavaLong(us.getShopItemLastCollectTime());
                TimeSpan tx = now - lastCollectDateTime;
                double _pricePerSecs = (double)us.getShopItemSalesPrice() / us.getShopItemTotalTime();
                double _toGo = _pricePerSecs * (int)tx.TotalSeconds;
                us.setShopItemSalesPrice(us.getShopItemSalesPrice() + _toGo);
                us.setShopItemLastCollectTime(StaticHelper.getTimeInJavaLong(now));
            }
        }
        StaticHelper.UpdateUserProfile(userProfile);
        Invoke("Timer3s", 3f);
    }

    private void closeGrade(SpriteChooser[] _image)
    {
        _image[0].gameObject.SetActive(false);
        _image[1].gameObject.SetActive(false);
    }

    /// <summary>
    /// The first image shows the letter, E through S as sprites 0 to 5. The second is hidden for a
    /// plain grade; for a minus grade it shows sprite 2 × letter, and for a plus grade sprite 2 ×
    /// letter + 1. For example, C_P shows 2 and 5. A grade outside these cases leaves both images
    /// active and unchanged.
    /// </summary>
    private void inputGrade(RankGradeEnum _grade, SpriteChooser[] _image)
    {
        _image[0].gameObject.SetActive(true);
        _image[1].gameObject.SetActive(true);

        switch (_grade)
        {
            case RankGradeEnum.E_M:
                _image[0].ChangeSpriteWithSize_2D(0);
                _image[1].ChangeSpriteWithSize_2D(0);
                break;

            case RankGradeEnum.E:
                _image[0].ChangeSpriteWithSize_2D(0);
                _image[1].gameObject.SetActive(false);
                break;

            case RankGradeEnum.E_P:
                _image[0].ChangeSpriteWithSize_2D(0);
                _image[1].ChangeSpriteWithSize_2D(1);
                break;

            case RankGradeEnum.D_M:
                _image[0].ChangeSpriteWithSize_2D(1);
                _image[1].ChangeSpriteWithSize_2D(2);
                break;

            case RankGradeEnum.D:
                _image[0].ChangeSpriteWithSize_2D(1);
                _image[1].gameObject.SetActive(false);
                break;

            case RankGradeEnum.D_P:
                _image[0].ChangeSpriteWithSize_2D(1);
                _image[1].ChangeSpriteWithSize_2D(3);
                break;

            case RankGradeEnum.C_M:
                _image[0].ChangeSpriteWithSize_2D(2);
                _image[1].ChangeSpriteWithSize_2D(4);
                break;

            case RankGradeEnum.C:
                _image[0].ChangeSpriteWithSize_2D(2);
                _image[1].gameObject.SetActive(false);
                break;

            case RankGradeEnum.C_P:
                _image[0].ChangeSpriteWithSize_2D(2);
                _image[1].ChangeSpriteWithSize_2D(5);
                break;

            case RankGradeEnum.B_M:
                _image[0].ChangeSpriteWithSize_2D(3);
                _image[1].ChangeSpriteWithSize_2D(6);
                break;

            case RankGradeEnum.B:
                _image[0].ChangeSpriteWithSize_2D(3);
                _image[1].gameObject.SetActive(false);
                break;

            case RankGradeEnum.B_P:
                _image[0].ChangeSpriteWithSize_2D(3);
                _image[1].ChangeSpriteWithSize_2D(7);
                break;

            case RankGradeEnum.A_M:
                _image[0].ChangeSpriteWithSize_2D(4);
                _image[1].ChangeSpriteWithSize_2D(8);
                break;

            case RankGradeEnum.A:
                _image[0].ChangeSpriteWithSize_2D(4);
                _image[1].gameObject.SetActive(false);
                break;

            case RankGradeEnum.A_P:
                _image[0].ChangeSpriteWithSize_2D(4);
                _image[1].ChangeSpriteWithSize_2D(9);
                break;

            case RankGradeEnum.S_M:
                _image[0].ChangeSpriteWithSize_2D(5);
                _image[1].ChangeSpriteWithSize_2D(10);
                break;

            case RankGradeEnum.S:
                _image[0].ChangeSpriteWithSize_2D(5);
                _image[1].gameObject.SetActive(false);
                break;

            case RankGradeEnum.S_P:
                _image[0].ChangeSpriteWithSize_2D(5);
                _image[1].ChangeSpriteWithSize_2D(11);
                break;
        }
    }

    /// <summary>
    /// Needs a manager in slot 1. The box opens only when that manager has the requested skill with
    /// a non-zero combo id, then fades in from 0 to 1 over 0.4 seconds.
    /// </summary>
    public void OnClickSkillIcon(int skillId){

        UserEmployee _manager = userShopRoom.getUserShopRoomEmployeeMap()[1];

        if (_manager!=null && _manager.getEmployeeSkillMap().ContainsKey(skillId))
        {
            GameCombo gameCombo = _manager.getEmployeeSkillMap()[skillId];
            if (gameCombo!=null && gameCombo.getGameComboId() != 0)
            {
                SoundFXManager.GetInstance().PlayPopUpCute();
                skillBox.gameObject.SetActive(true);
                skillTitle.text = gameCombo.getGameComboName();
                skillDesc.text = gameCombo.getGameComboDesc();

                LeanTween.alphaCanvas(skillBox, 1,0.4f).setFrom(0);

                skillLevel.text = MelsatixUtils.NumberToRoman_Skill((int)gameCombo.getGameComboSubType());
                skillIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)gameCombo.getGameComboType() - 1);
            }
        }
    }

    public void CloseCancelSkillBox(){
        SoundFXManager.GetInstance().PlayMenuExitLoad();
        // Stops a fade-in that is still running so that it cannot conflict with the 0.3-second
        // fade-out, after which the box is deactivated.
        LeanTween.cancel(skillBox.gameObject);
        LeanTween.alphaCanvas(skillBox,0f,0.3f).setOnComplete(()=>{
            skillBox.gameObject.SetActive(false);
        });

    }

    public void UpdateVisitor()
    {
    }
}
