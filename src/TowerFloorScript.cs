/*
 * Builds and keeps up the tower's stack of floor objects, each 5.6 units tall, from the user
 * profile's office level and shop-room map, and switches the view between the whole building and
 * one zoomed floor. After the start-up manager calls OnReady, the floors are set up and repeating
 * timers start: a 5-second selling loop that drains employee stock and fills room money pools, a
 * 1-second buff countdown, a 1-second hire-timer refresh and a self-repeating elevator tween. The
 * shop cache and the profile's room map are keyed by 1-based floor number, while floor objects and
 * buffs are 0-based, so most lookups shift by one. Swapping two floors changes the profile first,
 * then moves buffs and invest cooldowns to match, then redraws.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class TowerFloorScript : MonoBehaviour, IReadyListener {

    /// <summary>
    /// Floors within this many floors of the camera's floor get set up and shown; floors farther
    /// away are hidden by setSomeFloor.
    /// </summary>
    private const int maxRange = 99;
    public GameObject Ground_pf, Floor_pf, BlackCover, Elevator;
    public GameObject ScrollCanvasControl, All_floor;
    private GameObject currentOffice;
    private bool isTutor;

    /// <summary>
    /// Floor index where the elevator last stopped; -1 is the ground stop. MoveToEle reads it to
    /// pick a different next stop.
    /// </summary>
    private int lastFloor_ele = 0;

    /// <summary>
    /// Assigned in Awake, so GetInstance returns null until this component has awakened.
    /// </summary>
    private static TowerFloorScript Instance;

    /// <summary>
    /// Index i is the floor object placed at local y = 5.6 * i. The list only grows; makeFloor
    /// reuses existing entries.
    /// </summary>
    private List<SingleFloorScript> floor = new List<SingleFloorScript>();
    /// <summary>
    /// Copy of the profile's room map, keyed by 1-based floor number, rebuilt by makeFloor and
    /// RefreshList. Floor object i reads entry i + 1.
    /// </summary>
    Dictionary<int, UserShopRoom> shop = new Dictionary<int, UserShopRoom>();
    /// <summary>
    /// Per-floor time at which investing is allowed again. floorExchange_invest moves entries using
    /// the picked floor minus one, so keys are treated as 0-based.
    /// </summary>
    Dictionary<int, DateTime> invest_cd = new Dictionary<int, DateTime>();

    private bool onlySingleFloorMode = false;
    private bool floorExchangeMode = false;
    /// <summary>
    /// Value per floor index (0-based): x is the buff id, y is the seconds left, z is the strength.
    /// </summary>
    Dictionary<int, Vector3> floor_buff = new Dictionary<int, Vector3>();

    /// <summary>
    /// Only x is used, as a countdown. It starts at 0 and is set when a like buff is added. While it
    /// is negative, every tick resets all floors' like value to 0.
    /// </summary>
    private Vector2 LikeBuff = new Vector2(0f, 0f);

    /// <summary>
    /// -999 means no floor is picked yet. Otherwise it holds a 1-based floor number, because
    /// PickFloor adds one before storing it.
    /// </summary>
    private int pickedFloor = -999;
    /// <summary>
    /// showingFloor is the 0-based floor shown in single-floor mode. It is set on entry and keeps
    /// its last value after leaving.
    /// </summary>
    private int TutorNum = -999, showingFloor = -1;

    /// <summary>
    /// Time the app lost focus, used to count down buffs for the time spent away.
    /// </summary>
    private DateTime outTime;

    public static TowerFloorScript GetInstance() {
        return Instance;
    }

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Setup has to run first, because the loops and MoveToEle index into the floor list that it
    /// fills. The elevator starts two seconds later and does not start in the tutorial.
    /// </summary>
    public void OnReady() {
        Setup();
        StartSellingLoop();
        loopBuffTime();
        InvokeRepeating("loopIn1Second", 0f, 1f);

        if (!isTutor) {
            Invoke("MoveToEle", 2f);
        }
    }

    // Use this for initialization
    void Start() {
        // Registers with the start-up manager, which later calls OnReady.
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
    }

    // Update is called once per frame
    void Update() {
        // In whole-building mode, floor visibility follows the camera every frame. In single-floor
        // mode the zoom code manages it instead.
        if (!onlySingleFloorMode) {
            FloorHidden();
        }
    }

    public void Setup() {
        makeFloor();
        BackViewScript.GetInstance().Run();
    }

    /// <summary>
    /// Creates floor objects for indices 0 to office level + 1 and gives each in-range one its
    /// role. Example with office level 3 and no construction: index 3 is the roof, index 4 the
    /// construction slot, and indices 0 to 2 are shops or empty floors. While constructing, the
    /// roof and construction roles swap (roof 4, construction 3).
    /// </summary>
    void makeFloor() {
        // With no profile nothing is built, and the floor list stays as it was.
        if (StaticHelper.GetUserProfile() == null) return;

        UserProfile tmpProfile = StaticHelper.GetUserProfile();

        shop.Clear();
        foreach (var entry in tmpProfile.getUserShopRoomMap()) {
            shop.Add((int)entry.Key, entry.Value);
        }

        for (int i = 0; i <= (int)tmpProfile.getUserOfficeLv() + 1; i++) {

            if (i >= floor.Count) {
                GameObject floor_clone = (GameObject)MonoBehaviour.Instantiate(Floor_pf);
                floor_clone.transform.parent = All_floor.transform;
                // Floor i sits at local y = 5.6 * i, so index 2 is at 11.2.
                floor_clone.transform.localPosition = new Vector3(0, 5.6f * (i + 1) - 5.6f, 0);
                floor.Add(floor_clone.GetComponent<SingleFloorScript>());
            }

            if (!onlySingleFloorMode) {
                // Camera world y divided by 5.6, truncated. For example y = 20 gives floor 3. Only
                // floors within maxRange of it are set up here.
                int mainFloor = (int)(AutoMapMover.GetInstance().gameObject.transform.position.y / 5.6f);
                if ((i >= (mainFloor - maxRange)) && (i <= (mainFloor + maxRange))) {
                    if (!MelsatixUtils.CheckIsConstructing()) {
                        if (i == (int)tmpProfile.getUserOfficeLv()) {
                            floor[i].Setup_Roof(i);
                        } else if (i != (int)tmpProfile.getUserOfficeLv() + 1) {
                            // The room map is 1-based, so floor object i looks up key i + 1.
                            if (shop.ContainsKey(i + 1)) {
                                // Build status 0 sets the floor up as a shop with its room id. Any
                                // other status shows it as an empty floor that is being built.
                                if ((int)shop[i + 1].getUserBuildStatus() == 0) {
                                    floor[i].Setup(i, (int)shop[i + 1].getUserShopRoomID());
                                } else {
                                    floor[i].Setup_Empty_Build(i, shop[i + 1]);
                                }
                            } else {
                                floor[i].Setup_Empty(i);
                            }
                        } else {
                            floor[i].Setup_Const(i);
                        }
                    } else {
                        // Construction branch: the roof moves up one to office level + 1, and the
                        // floor at office level becomes the construction slot.
                        if (i == (int)tmpProfile.getUserOfficeLv() + 1) {
                            floor[i].Setup_Roof(i);
                        } else if (i != (int)tmpProfile.getUserOfficeLv()) {
                            if (shop.ContainsKey(i + 1)) {
                                if ((int)shop[i + 1].getUserBuildStatus() == 0) {
                                    floor[i].Setup(i, (int)shop[i + 1].getUserShopRoomID());
                                } else {
                                    floor[i].Setup_Empty_Build(i, shop[i + 1]);
                                }
                            } else {
                                floor[i].Setup_Empty(i);
                            }
                        } else {
                            floor[i].Setup_Const(i);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the office level, which is two less than GetVisualFloorNumber once makeFloor has
    /// run.
    /// </summary>
    public int GetFloorNumber() {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();
        return (int)tmpProfile.getUserOfficeLv();
    }

    public int GetVisualFloorNumber() {
        return floor.Count;
    }

    /// <summary>
    /// Only rebuilds the shop cache and does not touch the visuals. Callers follow it with
    /// ResetOutlook to redraw.
    /// </summary>
    public void RefreshList() {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();

        shop.Clear();
        foreach (var entry in tmpProfile.getUserShopRoomMap()) {
            shop.Add((int)entry.Key, entry.Value);
        }
    }

    /// <summary>
    /// Takes a 0-based index into the floor list.
    /// </summary>
    public SingleFloorScript GetFloorObject(int id) {
        return floor[id];
    }

    public void SetFloorAppear(bool _b) {
        All_floor.SetActive(_b);
    }

    public void SetFloorMovement(bool _b) {
        // Turning the mode on or off also clears any half-made pick.
        floorExchangeMode = _b;
        pickedFloor = -999;
    }

    /// <summary>
    /// Converts the 0-based floor to the 1-based room key. The first call stores the pick and opens
    /// the exchange UI, and the second call performs the swap. For example, PickFloor(0) then
    /// PickFloor(2) swaps the rooms at floor numbers 1 and 3.
    /// </summary>
    public void PickFloor(int _floornum) {
        _floornum++;
        Debug.Log(_floornum);
        if (pickedFloor == -999) {
            SmallUIScript.GetInstance().InExchangeUI(_floornum);
            pickedFloor = _floornum;
        } else {
            ChangeFloor(_floornum);
            SmallUIScript.GetInstance().PreExchangeUI();
        }
    }

    /// <summary>
    /// Handles three cases: both floors have rooms (swap), only the picked one has a room (move up
    /// or down), or only the target has one. If neither has a room the map is unchanged, but the
    /// profile is still saved and the floors redrawn.
    /// </summary>
    void ChangeFloor(int _target) {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();
        if (tmpProfile.getUserShopRoomMap().ContainsKey((ObscuredInt)pickedFloor) && tmpProfile.getUserShopRoomMap().ContainsKey((ObscuredInt)_target)) {
            UserShopRoom room1 = tmpProfile.getUserShopRoomMap()[(ObscuredInt)pickedFloor];
            UserShopRoom room2 = tmpProfile.getUserShopRoomMap()[(ObscuredInt)_target];

            // Each room also stores its own index, so that value is updated together with its map
            // key.
            room2.setUserShopRoomIndex((ObscuredInt)pickedFloor);
            room1.setUserShopRoomIndex((ObscuredInt)_target);


            // Both keys are removed before adding, because Dictionary.Add throws when the key
            // already exists.
            tmpProfile.getUserShopRoomMap().Remove((ObscuredInt)pickedFloor);
            tmpProfile.getUserShopRoomMap().Remove((ObscuredInt)_target);
            tmpProfile.getUserShopRoomMap().Add((ObscuredInt)_target, room1);
            tmpProfile.getUserShopRoomMap().Add((ObscuredInt)pickedFloor, room2);
        }
        else if (tmpProfile.getUserShopRoomMap().ContainsKey((ObscuredInt)pickedFloor)) {
            UserShopRoom room = tmpProfile.getUserShopRoomMap()[(ObscuredInt)pickedFloor];
            room.setUserShopRoomIndex((ObscuredInt)_target);

            tmpProfile.getUserShopRoomMap().Remove((ObscuredInt)pickedFloor);
            tmpProfile.getUserShopRoomMap().Add((ObscuredInt)_target, room);
        }
        else if (tmpProfile.getUserShopRoomMap().ContainsKey((ObscuredInt)_target)) {
            UserShopRoom room = tmpProfile.getUserShopRoomMap()[(ObscuredInt)_target];
            room.setUserShopRoomIndex((ObscuredInt)pickedFloor);

            tmpProfile.getUserShopRoomMap().Remove((ObscuredInt)_target);
            tmpProfile.getUserShopRoomMap().Add((ObscuredInt)pickedFloor, room);
        }
        StaticHelper.UpdateUserProfile(tmpProfile);
        // These helpers read pickedFloor, so it is reset to -999 only after they run.
        floorExchange_buff(_target);
        floorExchange_invest(_target);
        GetInstance().RefreshList();
        GetInstance().ResetOutlook();

        pickedFloor = -999;
    }

    public void StartBuilding() {
    }

    /// <summary>
    /// Raises the office level by one. If a single floor is zoomed, the zoom is left first, then
    /// the floors are redrawn; makeFloor then adds one more floor object for the new level.
    /// </summary>
    public void StartBuilding_immi() {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();
        DateTime now = UnbiasedTime.Instance.Now();
        DateTime newsettime = now + new TimeSpan(0, 0, 1);
        tmpProfile.setUserOfficeLv((ObscuredInt)((int)tmpProfile.getUserOfficeLv() + 1));

        AnalyticsManager.Analytic_NewBuilding();

        if (GetInstance().GetIsSingleFloor()) {
            ZoomUIScript.GetInstance().GoOut();
        }

        GetInstance().RefreshList();
        GetInstance().ResetOutlook();

        StaticHelper.UpdateUserProfile(tmpProfile);
        RefreshList();
        ResetOutlook();
    }

    /// <summary>
    /// Writes two entries of the profile's setting map: 1601 gets an OLE Automation date five
    /// seconds from now, and 1602 gets 0. It then saves and redraws.
    /// </summary>
    public void StartBuilding_Tutor() {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();
        DateTime now = UnbiasedTime.Instance.Now();
        DateTime newsettime = now + new TimeSpan(0, 0, 5);
        tmpProfile.getUserSettingMap()[1601].setItemValue(newsettime.ToOADate());
        tmpProfile.getUserSettingMap()[1602].setItemValue(0d);
        StaticHelper.UpdateUserProfile(tmpProfile);
        RefreshList();
        ResetOutlook();
    }

    public void GotoConstruct() {
        // Count - 3 is the top shop floor outside construction, since Count is office level + 2.
        // The same 5.6 * n - 1.3 offset that single-floor mode uses is applied. The back view is
        // updated on each tween frame, and the drag position is reset at the end so dragging
        // continues from the new spot.
        LeanTween.moveLocalY(AutoMapMover.GetInstance().gameObject, (floor.Count - 3) * 5.6f - 1.3f, 0.6f).setEase(LeanTweenType.easeOutCubic)
            .setOnUpdate(BackViewScript.GetInstance().Run).setOnComplete(() => {
                UIDragDetector.GetInstance().ResetDragPos();
            });
    }

    public bool GetIsSingleFloor() {
        return onlySingleFloorMode;
    }

    public bool GetExchangeMode() {
        return floorExchangeMode;
    }

    /// <summary>
    /// Dispatches to the overload that enters single-floor mode or to OutSingleFloorMode, and tells
    /// the entrance to match.
    /// </summary>
    public void SetSingleFloorMode(bool _b, int floorNum, FloorController _floorController) {
        onlySingleFloorMode = _b;
        if (onlySingleFloorMode) {
            SetSingleFloorMode(floorNum, _floorController);
            EntranceScript.GetInstance().SetSingleFloorMode();
        } else {
            OutSingleFloorMode(floorNum, _floorController);
            EntranceScript.GetInstance().OutSingleFloorMode();
        }
    }

    public void SetTopBlack() {
        // 32767 is the highest sorting order Unity allows, so the cover is drawn above everything.
        BlackCover.GetComponent<Renderer>().sortingOrder = 32767;
    }

    /// <summary>
    /// In single-floor mode, puts the cover back just below the shown floor's band: floor 2 gives 2
    /// * 100 + 298 = 498. Returns false in that case, and returns true with nothing changed
    /// otherwise.
    /// </summary>
    public bool OutTopBlack() {
        if (onlySingleFloorMode) {
            BlackCover.GetComponent<Renderer>().sortingOrder = (showingFloor * 100) + 300 - 2;
            return false;
        } else {
            return true;
        }
    }

    public void SetFloorBubble() {

    }

    public void ResetOutlook() {
        makeFloor();
    }

    public int GetShowingFloor() {
        return showingFloor;
    }

    /// <summary>
    /// Stage 0 hides the first two floors. Stage 1 shows floor 0, sets the office level to 1 and
    /// redraws. Stage 2 passes 1 to floor 0's start mode. Other values do nothing. Stages 0 and 2
    /// need at least two floor objects.
    /// </summary>
    public void SetStarterMode(int stageNo) {
        if (stageNo == 0) {
            floor[1].gameObject.SetActive(false);
            floor[0].gameObject.SetActive(false);
        } else if (stageNo == 1) {
            floor[0].gameObject.SetActive(true);

            UserProfile tmpProfile = StaticHelper.GetUserProfile();
            tmpProfile.setUserOfficeLv((ObscuredInt)1);
            StaticHelper.UpdateUserProfile(tmpProfile);
            RefreshList();
            ResetOutlook();
        } else if (stageNo == 2) {
            floor[0].SetStartMode(1);
        }
    }

    public void OutStarterMode() {
        floor[1].gameObject.SetActive(true);

        floor[0].OutStartMode();
    }

    public void SetIsTutor(bool _b) {
        isTutor = _b;
    }

    public bool GetIsTutor() {
        return isTutor;
    }

    public void SetTutorNum(int num) {
        TutorNum = num;
    }

    public int GetTutorNum() {
        return TutorNum;
    }

    public SingleFloorScript GetRoof() {
        // Count - 2 is the roof index that makeFloor uses outside construction. While
        // constructing, that index holds the construction floor and the roof is at Count - 1.
        return floor[floor.Count-2];
    }

    public void SetScrollController(bool _b) {
        ScrollCanvasControl.SetActive(_b);
    }

    /// <summary>
    /// Returns a 1-based floor: the camera's floor plus one, capped at the office level. For
    /// example, camera y 20 gives 3 + 1 = 4; with office level 3 the result is 3.
    /// </summary>
    public int GetMiddleFloor() {
        int mid = (int)(AutoMapMover.GetInstance().gameObject.transform.position.y / 5.6f);
        if (mid + 1 > (int)StaticHelper.GetUserProfile().getUserOfficeLv()) {
            return (int)StaticHelper.GetUserProfile().getUserOfficeLv();
        }
        return mid + 1;
    }

    /// <summary>
    /// Takes a 1-based floor number.
    /// </summary>
    public void KickManagerAway(int _floorNum) {
        floor[_floorNum - 1].KickManagerAway();
    }

    public void SetFloorHieght() {
        // Lets the camera range over all floor objects, the roof and construction slot included.
        AutoMapMover.GetInstance().SetWholeBuildingEdge(floor.Count);
    }

    /// <summary>
    /// Puts the cover just below floor n's sorting band (n * 100 + 298) and starts fading it in
    /// over 0.4 s. It moves the camera to y = 5.6 * n - 1.3, covers the other floors through
    /// setSomeFloor, hides the main buttons and menu, and turns scrolling off.
    /// </summary>
    public void SetSingleFloorMode(int _floorNum, FloorController _floorController) {
        BlackCover.GetComponent<Renderer>().sortingOrder = (_floorNum * 100) + 300 - 2;
        BlackCover.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        BlackCover.transform.localPosition = new Vector3(0, 0, 1f);
        LeanTween.color(BlackCover, new Color(1, 1, 1, 1), 0.4f);
        float distance = 0f;
        // The flag is set before setSomeFloor so that it covers every floor except this one.
        onlySingleFloorMode = true;
        showingFloor = _floorNum;
        setSomeFloor(_floorNum);
        AutoMapMover.GetInstance().SetSingleFloorEdge(_floorNum);
        AutoMapMover.GetInstance().gameObject.transform.localPosition = new Vector3(0, (_floorNum * 5.6f) - 1.3f + distance, -10);
        floor[_floorNum].Opening();
        SmallUIScript tmpControl = SmallUIScript.GetInstance();
        tmpControl.OutButton();
        tmpControl.OutLowerMenu();
        foreach (var obj in floor) {
            obj.SetSingleFloor(true);
        }
        // The roof controller may be absent, so it is checked for null before use.
        if (RoofController.GetInstance() != null) {
            RoofController.GetInstance().ceoRoomShadow.SetActive(false);
            RoofController.GetInstance().PrepareForSingleFloor();
        }
        // showingFloor was just set to _floorNum, so the cover is made transparent only when -1 is
        // passed.
        if (showingFloor == -1) {
            BlackCover.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        } else {
            BlackCover.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        ZoomUIScript.GetInstance().Setup(_floorNum, _floorController);
        UIDragDetector.GetInstance().ResetDragPos();
        UIDragDetector.GetInstance().SetCanScroll(false);
    }

    /// <summary>
    /// Raises the cover to the top and fades it out, then moves it aside to x = -25 once the fade
    /// ends. The flag is cleared before FloorHidden so that setSomeFloor uncovers all floors, and
    /// the camera edge is widened back to the whole building.
    /// </summary>
    public void OutSingleFloorMode(int _floorNum, FloorController _floorController) {
        BlackCover.GetComponent<Renderer>().sortingOrder = 32767;
        LeanTween.color(BlackCover, new Color(1, 1, 1, 0), 0.4f).setOnComplete(() => {
            BlackCover.transform.localPosition = new Vector3(-25, 0, 1f);
        });
        onlySingleFloorMode = false;
        FloorHidden();
        AutoMapMover.GetInstance().SetWholeBuildingEdge(floor.Count);
        ZoomUIScript.GetInstance().Closing();
        // The controller is optional here.
        if (_floorController != null)
            _floorController.ZoomInViewAdjustment(false);
        SmallUIScript tmpControl = SmallUIScript.GetInstance();
        tmpControl.InButton();
        tmpControl.InLowerMenu();
        foreach (var obj in floor) {
            obj.SetSingleFloor(false);
        }
        if (RoofController.GetInstance() != null) {
            RoofController.GetInstance().ceoRoomShadow.SetActive(true);
            RoofController.GetInstance().ExitSingleFloorMode();
        }
        UIDragDetector.GetInstance().SetCanScroll(true);
        UIDragDetector.GetInstance().ResetDragPos();
    }

    /// <summary>
    /// Switches the shown floor while already zoomed, with no fade and no floor or UI flag changes.
    /// The highest allowed index is Count - 3, plus one while constructing. With office level 3
    /// (Count 5) that is 2, or 3 during construction. Any index outside 0 to top returns with
    /// nothing changed.
    /// </summary>
    public void SetSingleFloorMode_lite(int _floorNum) {
        int top = floor.Count - 3; if (MelsatixUtils.CheckIsConstructing()) top += 1;
        if (_floorNum < 0 || _floorNum > top) return;
        BlackCover.GetComponent<Renderer>().sortingOrder = (_floorNum * 100) + 300 - 2;
        float distance = 0f;
        showingFloor = _floorNum;
        setSomeFloor(_floorNum);
        AutoMapMover.GetInstance().SetSingleFloorEdge(_floorNum);
        AutoMapMover.GetInstance().gameObject.transform.localPosition = new Vector3(-0, (_floorNum * 5.6f) - 1.3f + distance, -10);
        ZoomUIScript.GetInstance().Setup_lite(_floorNum, floor[_floorNum].GetFloorController());
        foreach (var obj in floor) {
            obj.CheckHaveMoney();
        }
        if (showingFloor == -1) {
            BlackCover.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        } else {
            BlackCover.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        UIDragDetector.GetInstance().ResetDragPos();
        UIDragDetector.GetInstance().SetCanScroll(false);
    }

    public void MoveCameraToTargetFloor(int _floorNum) {
        // Cancels a running camera tween so two tweens do not fight over the position.
        if (LeanTween.isTweening(AutoMapMover.GetInstance().gameObject)) {
            LeanTween.cancel(AutoMapMover.GetInstance().gameObject);
        }
        LeanTween.moveLocal(AutoMapMover.GetInstance().gameObject, new Vector3(-0.5f, (_floorNum * 5.6f) - 1.3f, -10), 0.6f).setOnComplete(() => {
            UIDragDetector.GetInstance().ResetDragPos();
        });

    }

    /// <summary>
    /// Works out the camera's floor as makeFloor does and refreshes visibility around it. It does
    /// nothing before the map mover exists.
    /// </summary>
    public void FloorHidden() {
        if (AutoMapMover.GetInstance() != null) {
            int mainFloor = (int)(AutoMapMover.GetInstance().gameObject.transform.position.y / 5.6f);
            setSomeFloor(mainFloor);
        }
    }

    /// <summary>
    /// Sets up only floors in range that are not already displaying, and hides displaying floors
    /// that are out of range. Roles come from Count instead of the office level, which gives the
    /// same result as makeFloor when Count is office level + 2. Each in-range floor is then covered
    /// or uncovered.
    /// </summary>
    void setSomeFloor(int _fn) {
        for (int i = 0; i < floor.Count; i++) {
            if ((i >= (_fn - maxRange)) && (i <= (_fn + maxRange))) {
                if (floor[i].getIsDisplaying() == false) {
                    if (!MelsatixUtils.CheckIsConstructing()) {
                        if (i == floor.Count - 2) {
                            floor[i].Setup_Roof(i);
                        } else if (i != floor.Count - 1) {
                            if (shop.ContainsKey(i + 1)) {
                                if ((int)shop[i + 1].getUserBuildStatus() == 0) {
                                    floor[i].Setup(i, (int)shop[i + 1].getUserShopRoomID());
                                } else {
                                    floor[i].Setup_Empty_Build(i, shop[i + 1]);
                                }
                            } else {
                                floor[i].Setup_Empty(i);
                            }
                        } else {
                            floor[i].Setup_Const(i);
                        }
                    } else {
                        if (i == floor.Count - 1) {
                            floor[i].Setup_Roof(i);
                        } else if (i != floor.Count - 2) {
                            if (shop.ContainsKey(i + 1)) {
                                if ((int)shop[i + 1].getUserBuildStatus() == 0) {
                                    floor[i].Setup(i, (int)shop[i + 1].getUserShopRoomID());
                                } else {
                                    floor[i].Setup_Empty_Build(i, shop[i + 1]);
                                }
                            } else {
                                floor[i].Setup_Empty(i);
                            }
                        } else {
                            floor[i].Setup_Const(i);
                        }
                    }
                }

                // In single-floor mode, every floor except _fn gets the cover, so only the zoomed
                // floor stays clear.
                if (onlySingleFloorMode) {
                    if (i != _fn) {
                        floor[i].SetUnderCover();
                    } else {
                        floor[i].SetOutCover();
                    }
                } else {
                    floor[i].SetOutCover();
                }

            } else {
                if (floor[i].getIsDisplaying() == true) {
                    floor[i].CannotSee();
                }
            }
        }
    }

    public void MoveToEle() {
        // Random.Range with ints excludes the maximum, so stops run from -1 (ground) to Count - 3.
        // The loop draws again until the stop differs from the last one, so it ends only when the
        // range has another value.
        int next = UnityEngine.Random.Range(-1, floor.Count - 2);
        while (next == lastFloor_ele) {
            next = UnityEngine.Random.Range(-1, floor.Count - 2);
        }
        int tmpdt = next - lastFloor_ele;
        if (tmpdt < 0) {
            // Equals -tmpdt, so tmpdt becomes the distance in floors.
            tmpdt = tmpdt - tmpdt - tmpdt;
        }
        // After a 5 s wait, the ride takes 0.5 s per floor plus 2 s; going from 0 to 3 takes 3.5
        // s. When it ends, the door opens if the floor has a path object, the stop is recorded,
        // and the method calls itself, so the elevator keeps moving.
        LeanTween.moveY(Elevator, next * 5.6f, ((tmpdt) * 0.5f) + 2f).setEase(LeanTweenType.easeInOutCubic).setDelay(5f).setOnComplete(() => {
            if ((next != -1) && (floor[next].GetPathMan() != null)) {
                floor[next].GetPathMan().OpenElevatorDoor();
            }
            lastFloor_ele = next;
            MoveToEle();
        });
    }

    public void StartStaminaLoop() {
    }

    void loopIn1Second() {
        HirePageScript.RefreshTimer(null);
    }

    /// <summary>
    /// For each room's employee at key 1: while its status is 0 or above, stock drops by one per
    /// call, and at 0 the status becomes -1 and the shop closes. While the status is negative,
    /// stock refills by a quarter of the maximum, rounded up, until it reaches the maximum and the
    /// shop reopens.
    /// </summary>
    void staminaLoop5s() {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();
        if (tmpProfile == null) return;

        foreach (var obj in tmpProfile.getUserShopRoomMap()) {
            if (obj.Value.getUserShopRoomEmployeeMap().ContainsKey(1)) {
                UserEmployee emp = obj.Value.getUserShopRoomEmployeeMap()[1];
                double curStock = emp.getEmployeeStock();
                if ((int)emp.getEmployeeStatus() >= 0) {
                    curStock = curStock - 1;
                    if (curStock <= 0) {
                        emp.setEmployeeStatus(-1);
                        emp.setEmployeeStock(0);
                        floor[(int)obj.Key - 1].CloseShop();
                    }
                }
                else if ((int)emp.getEmployeeStatus() < 0) {
                    curStock = curStock + ((float)emp.getEmployeeMaxStock() / 4);
                    // Rounds a fractional refill up. For example, max 10 from stock 0 goes 3, 6,
                    // 9, then 12, which is capped to 10 and reopens the shop.
                    if (curStock % 1 > 0f) {
                        curStock = (int)curStock + 1;
                    }
                    if (curStock >= emp.getEmployeeMaxStock()) {
                        curStock = emp.getEmployeeMaxStock();
                        emp.setEmployeeStatus(0);
                        floor[(int)obj.Key - 1].OpenShop();
                    }
                }
                emp.setEmployeeStock(curStock);
            }
        }
        StaticHelper.UpdateUserProfile(tmpProfile);
        if (GetIsSingleFloor()) {
            ZoomUIScript.GetInstance().SetStamina();
        }
    }

    public void StartSellingLoop() {
        // Cancels an existing repeat first, so calling this again does not start a second 5 s
        // loop.
        if (IsInvoking("loopSelling5s")) {
            CancelInvoke("loopSelling5s");
        }
        // Seeds Unity's random generator with the current second of the minute (0 to 59).
        UnityEngine.Random.seed = DateTime.Now.Second;
        InvokeRepeating("loopSelling5s", 0f, 5f);
    }

    /// <summary>
    /// Runs every 5 s. For each employee it counts down stock growth, removes sold units, and, when
    /// stock runs out, pays the room's money pool and loads the next queued item. It then tells the
    /// zoom UI whether the conveyor's current floor ran out.
    /// </summary>
    private void loopSelling5s() {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();
        if (tmpProfile == null) return;

        DateTime now = UnbiasedTime.Instance.Now();
        UserProfile profile = StaticHelper.GetUserProfile();
        ObscuredDouble sp_pool = 0;
        int cur_flfloor = (int)ConveyorManager.GetInstance().GetCurrentFloor();
        int pop_number = -1;
        bool pop_extra = false;

        foreach (var emps in tmpProfile.getUserEmployeeMap()) {
            UserEmployee emp = tmpProfile.getUserEmployeeMap()[emps.Key];

            // Skips the employee only when its working state is not 2 and it has no stock item.
            if ((int)emp.getEmployeeWorkingState() != 2 && (int)emp.getEmployeeStockItemId() == 0)
                continue;

            // Adds up the effects of skills with combo type 7. The sum is the percent chance of
            // selling two units at once.
            double sps_bonus = 0;
            foreach (var skill in emp.getEmployeeSkillMap().Values) {
                if ((int)skill.getGameComboType() == 7) {
                    sps_bonus += (double)skill.getGameComboEffect();
                }
            }

            int amount = 1;
            // The growth counter drops by one each tick. When it reaches 0 or less, units are sold
            // and WrapToDoubleStockGrowth sets the counter again.
            emp.setEmployeeStockGrowth((double)emp.getEmployeeStockGrowth() - 1);
            if ((double)emp.getEmployeeStockGrowth() <= 0) {
                // Random.Range(1, 101) returns 1 to 100, so a bonus of 25 gives two units on 25 of
                // the 100 values.
                if (UnityEngine.Random.Range(1, 101) <= sps_bonus) {
                    amount = 2;
                }
                // Stock is kept at 0 or above.
                emp.setEmployeeStock(Math.Max(0, (double)emp.getEmployeeStock() - amount));
                StaticHelper.WrapToDoubleStockGrowth(emp, (int)emp.getEmployeeStockItemId());
            }

            if ((double)emp.getEmployeeStock() <= 0) {

                bool floor_pop = false;
                // Records that the conveyor's current floor ran out this tick. The zoom UI reads
                // this after the loop.
                if (cur_flfloor == (int)emp.getEmployeeWorkingFloor()) {
                    pop_number = cur_flfloor;
                    floor_pop = true;
                }

                if ((int)emp.getEmployeeWorkingFloor() > 0 && profile.getUserShopRoomMap().ContainsKey(emp.getEmployeeWorkingFloor())) {
                    UserShopItem pro = profile.getUserShopRoomMap()[emp.getEmployeeWorkingFloor()].getUserShopRoomItemMap()[emp.getEmployeeStockItemId()];
                    UserShopRoom rm = profile.getUserShopRoomMap()[emp.getEmployeeWorkingFloor()];
                    // At office level 1 the payout is at least 18, and at level 2 at least 16.
                    // Higher levels pay the formula result as it is.
                    if ((int)profile.getUserOfficeLv() == 1) {
                        ObscuredDouble sub_sps = Math.Max(18d, (double)FormulaUtils.CalculateAllProfitAllSellItem(rm, pro, emp));
                        rm.setUserShopRoomMoneyPool(rm.getUserShopRoomMoneyPool() + (double)sub_sps);
                    } else if ((int)profile.getUserOfficeLv() == 2) {
                        ObscuredDouble sub_sps = Math.Max(16d, (double)FormulaUtils.CalculateAllProfitAllSellItem(rm, pro, emp));
                        rm.setUserShopRoomMoneyPool(rm.getUserShopRoomMoneyPool() + (double)sub_sps);
                    } else { 
                        rm.setUserShopRoomMoneyPool(rm.getUserShopRoomMoneyPool() + (double)FormulaUtils.CalculateAllProfitAllSellItem(rm, pro, emp));
                    }
                    // Working floors are 1-based, while floor objects are 0-based.
                    GetInstance().GetFloorObject((int)emp.getEmployeeWorkingFloor() - 1).CheckHaveMoney();

                    PopUpBoxScript.TryCallDeathPic();
                }

                if (emp.getEmployeeWorkingQueue().Count > 0) {
                    if (!emp.getEmployeeWorkingQueue().ContainsKey(1)) {
                        Debug.LogError("Detect error queue");
                        ConveyorManager.GetInstance().CleanDataInternal(emp);
                    }
                    // Queue keys run from 1 to n, and key 1 is the next item. It becomes the stock
                    // item, with stock and max stock taken from CalculateStock, and the employee
                    // goes back to selling (state 2).
                    emp.setEmployeeStockItemId(emp.getEmployeeWorkingQueue()[1].getShopItemID());
                    ObscuredDouble sk = FormulaUtils.CalculateStock(emp.getEmployeeWorkingQueue()[1], emp);
                    emp.setEmployeeStock(sk);
                    emp.setEmployeeMaxStock(sk);
                    emp.setEmployeeSalesPrice(emp.getEmployeeWorkingQueue()[1].getShopItemSalesPrice());
                    emp.setEmployeeWorkingState(2);

                    // Shifts entries down by one key. For example, keys 1, 2, 3 become 1, 2
                    // holding the old 2 and 3, and key 3 is removed. A queue of one entry is
                    // simply cleared.
                    int workings = emp.getEmployeeWorkingQueue().Count;
                    if (workings > 1) {
                        for (int i = 2; i <= workings; i++) {
                            emp.getEmployeeWorkingQueue()[i - 1] = emp.getEmployeeWorkingQueue()[i];
                        }
                        if (emp.getEmployeeWorkingQueue().ContainsKey(workings)) {
                            emp.getEmployeeWorkingQueue().Remove(workings);
                        }
                    }
                    else {
                        emp.getEmployeeWorkingQueue().Clear();
                    }

                    StaticHelper.UpdateUserProfile(tmpProfile);

                    // amount is 2 only when this tick sold a double unit, so pop_extra marks a
                    // double sale on the conveyor floor.
                    if (floor_pop && amount > 1) {
                        pop_extra = true;
                    }
                }
                else {
                    // With nothing queued, the employee goes idle: no item, price 0, state 0.
                    emp.setEmployeeStockItemId(0);
                    emp.setEmployeeSalesPrice(0.0);
                    emp.setEmployeeWorkingState(0);
                }
            }

            // Runs for every selling employee on a floor. Floor numbers are 1-based, so a working
            // floor of 0 has no floor object and is skipped.
            if ((int)emp.getEmployeeWorkingFloor() > 0)
                floor[(int)emp.getEmployeeWorkingFloor() - 1].CheckProduct();
        }

        if (GetIsSingleFloor()) {
            // pop_number stays -1 unless an employee on the conveyor's current floor ran out this
            // tick, and it must also be above 0.
            if (pop_number > 0) {
                ZoomUIScript.GetInstance().ChangeStock(true, pop_extra);
            } else {
                ZoomUIScript.GetInstance().ChangeStock(false, pop_extra);
            }
        }

        StaticHelper.UpdateUserProfile(tmpProfile);
    }

    public bool CheckInvestCD(int floornum) {
        // Reports only whether an entry exists, not whether its time has passed.
        return invest_cd.ContainsKey(floornum);
    }

    public DateTime GetInvestCDTime(int floornum) {
        if (invest_cd.ContainsKey(floornum)) {
            return (DateTime)invest_cd[floornum];
        }
        // A floor with no entry returns a time five seconds ago, which is already in the past.
        return UnbiasedTime.Instance.Now() - new TimeSpan(0, 0, 5);
    }

    public void UsedInvest(int floornum) {
        DateTime now = UnbiasedTime.Instance.Now();
        // Each use sets the next allowed time two minutes ahead and replaces any earlier entry.
        DateTime next = now + new TimeSpan(0, 0, 120); //120
        if (invest_cd.ContainsKey(floornum))
            invest_cd[floornum] = next;
        else
            invest_cd.Add(floornum, next);
    }

    /// <summary>
    /// Moves cooldowns the same way ChangeFloor moved rooms, converting the 1-based floors to
    /// 0-based keys. If neither floor has an entry, nothing changes.
    /// </summary>
    void floorExchange_invest(int _target) {
        int pFloor = pickedFloor - 1;
        int tarGet = _target - 1;
        if (invest_cd.ContainsKey(pFloor) && !invest_cd.ContainsKey(tarGet)) {
            invest_cd.Add(tarGet, (DateTime)invest_cd[(pFloor)]);
            invest_cd.Remove(pFloor);
        }
        else if (!invest_cd.ContainsKey(pFloor) && invest_cd.ContainsKey(tarGet)) {
            invest_cd.Add(pFloor, (DateTime)invest_cd[(tarGet)]);
            invest_cd.Remove(tarGet);
        }
        else if (invest_cd.ContainsKey(pFloor) && invest_cd.ContainsKey(tarGet)) {
            DateTime data1 = (DateTime)invest_cd[(pFloor)];
            DateTime data2 = (DateTime)invest_cd[(tarGet)];
            invest_cd.Remove(pFloor); invest_cd.Remove(tarGet);
            invest_cd.Add(tarGet, data1);
            invest_cd.Add(pFloor, data2);
        }
    }

    /// <summary>
    /// A floor with no buff gets a zero vector (the Vector2 becomes a Vector3 with z = 0), so its
    /// buff id reads as 0.
    /// </summary>
    public Vector3 GetFloorBuff(int floornum) {
        if (floor_buff.ContainsKey(floornum)) {
            return floor_buff[floornum];
        }
        return new Vector2(0, 0);
    }

    /// <summary>
    /// Stores one buff per floor and replaces any earlier one. Ids 2 to 7 apply the value to the
    /// floor object; any other id is only stored. The floor is marked on fire either way.
    /// </summary>
    public void AddFloorBuff(int floornum, int buffID, int time, float _value) {
        Vector3 newBuff = new Vector3(buffID, time, _value);
        if (floor_buff.ContainsKey(floornum)) {
            floor_buff[floornum] = newBuff;
        } else {
            floor_buff.Add(floornum, newBuff);
        }
        
        // If the zoom UI is showing this floor, its buff display is refreshed.
        if (ZoomUIScript.GetInstance().GetCurrentFloorNum() == floornum) {
            ZoomUIScript.GetInstance().OpenFloorBuff();
        }
        if (buffID == 2) {
            // Speed
            Debug.Log("OOO:" + _value);
            floor[floornum].SetCustSpeed(_value);
        } else if (buffID == 3) {
            floor[floornum].SetCustMax(_value);
        } else if (buffID == 4) {
            floor[floornum].SetCustTips(_value);
        } else if (buffID == 5) {
            floor[floornum].SetCustEnter(_value);
        } else if (buffID == 6) {
            floor[floornum].SetCustLike(_value);
            // The like countdown keeps the longer of its current value and this buff's time.
            LikeBuff.x = Mathf.Max(LikeBuff.x, time);
        } else if (buffID == 7) {
            floor[floornum].SetCustFdPt(_value);
        }
        floor[floornum].SetOnFire(true);
    }

    /// <summary>
    /// Reschedules itself once a second with Invoke, after cancelling any pending call so there is
    /// only one chain. The key list is copied first because assigning to floor_buff inside its own
    /// foreach would break the enumerator.
    /// </summary>
    private void loopBuffTime() {
        if (IsInvoking("loopBuffTime")) {
            CancelInvoke("loopBuffTime");
        }
        List<int> killList = new List<int>();
        foreach (var obj in floor_buff) {
            killList.Add(obj.Key);
        }
        foreach (int key in killList) {
            // A buff added with time 3 goes 2, 1, 0, -1 and is reset on the fourth tick. Expired
            // entries stay in the map and get the same reset on each later tick.
            floor_buff[key] = new Vector3(floor_buff[key].x, floor_buff[key].y - 1, floor_buff[key].z);
            if (floor_buff[key].y < 0) {
                int tag = (int)floor_buff[key].x;
                // Resetting uses neutral values: 1 for the multipliers and 0 for like.
                if (tag == 2) {
                    floor[key].SetCustSpeed(1f);
                } else if (tag == 3) {
                    floor[key].SetCustMax(1f);
                } else if (tag == 4) {
                    floor[key].SetCustTips(1f);
                } else if (tag == 5) {
                    floor[key].SetCustEnter(1f);
                } else if (tag == 6) {
                    floor[key].SetCustLike(0f);
                } else if (tag == 7) {
                    floor[key].SetCustFdPt(1f);
                }
                floor[key].SetOnFire(false);
            }
        }

        // Once the countdown is below zero, like is cleared on all floors, including floors whose
        // own buff has not expired.
        LikeBuff.x--;
        if (LikeBuff.x < 0) {
            foreach (var obj in floor) {
                obj.SetCustLike(0f);
            }
        }
        Invoke("loopBuffTime", 1f);
    }

    /// <summary>
    /// Same as one tick of loopBuffTime, but subtracts all the seconds spent away in one step and
    /// does not reschedule.
    /// </summary>
    private void killBuffTime(int second) {
        List<int> killList = new List<int>();
        foreach (var obj in floor_buff) {
            killList.Add(obj.Key);
        }
        foreach (int key in killList) {
            floor_buff[key] = new Vector3(floor_buff[key].x, floor_buff[key].y - second, floor_buff[key].z);
            if (floor_buff[key].y < 0) {
                int tag = (int)floor_buff[key].x;
                if (tag == 2) {
                    floor[key].SetCustSpeed(1f);
                } else if (tag == 3) {
                    floor[key].SetCustMax(1f);
                } else if (tag == 4) {
                    floor[key].SetCustTips(1f);
                } else if (tag == 5) {
                    floor[key].SetCustEnter(1f);
                } else if (tag == 6) {
                    floor[key].SetCustLike(0f);
                } else if (tag == 7) {
                    floor[key].SetCustFdPt(1f);
                }
                floor[key].SetOnFire(false);
            }
        }
        LikeBuff.x -= second;
        if (LikeBuff.x < 0) {
            foreach (var obj in floor) {
                obj.SetCustLike(0f);
            }
        }
    }

    /// <summary>
    /// Moves buffs between the picked floor and the target, using the same 0-based shift and three
    /// cases as floorExchange_invest.
    /// </summary>
    void floorExchange_buff(int _target) {
        int pFloor = pickedFloor - 1;
        int tarGet = _target - 1;
        if (floor_buff.ContainsKey(pFloor) && !floor_buff.ContainsKey(tarGet)) {
            floor_buff.Add(tarGet, floor_buff[(pFloor)]);
            floor_buff.Remove(pFloor);
        } else if (!floor_buff.ContainsKey(pFloor) && floor_buff.ContainsKey(tarGet)) {
            floor_buff.Add(pFloor, floor_buff[(tarGet)]);
            floor_buff.Remove(tarGet);
        } else if (floor_buff.ContainsKey(pFloor) && floor_buff.ContainsKey(tarGet)) {
            Vector3 data1 = floor_buff[(pFloor)];
            Vector3 data2 = floor_buff[(tarGet)];
            floor_buff.Remove(pFloor); floor_buff.Remove(tarGet);
            floor_buff.Add(tarGet, data1);
            floor_buff.Add(pFloor, data2);
        }
    }

    /// <summary>
    /// Losing focus records the time. Regaining focus counts buffs down by the whole seconds spent
    /// away.
    /// </summary>
    private void OnApplicationFocus(bool focusStatus) {
        if (focusStatus) {
            DateTime now = UnbiasedTime.Instance.Now();
            killBuffTime((int)(now - outTime).TotalSeconds);
        } else {
            outTime = UnbiasedTime.Instance.Now();
        }
    }

    /// <summary>
    /// Takes a 0-based floor and uses the employee at key 1 of room _floornum + 1; the indexer
    /// throws if either key is missing. Stock is truncated to an int first.
    /// </summary>
    public void UseStamina(int _floornum, bool isSuccess) {
        UserProfile tmpProfile = StaticHelper.GetUserProfile();
        UserEmployee emp = tmpProfile.getUserShopRoomMap()[(_floornum + 1)].getUserShopRoomEmployeeMap()[1];
        float curStock = (int)(double)emp.getEmployeeStock();

        if (isSuccess) {
            // Takes 20% of max stock on success and 40% on failure, floored at 0. For example, max
            // 50 and stock 30 gives 20 on success and 10 on failure.
            curStock -= (int)(double)emp.getEmployeeMaxStock() * 0.2f;
        } else {
            curStock -= (int)(double)emp.getEmployeeMaxStock() * 0.4f;
        }
        if (curStock < 0) {
            curStock = 0;
        }
        emp.setEmployeeStock((double)curStock);
        StaticHelper.UpdateUserProfile(tmpProfile);
    }

    public void OnPointerEnter () {
        // The item panel may not exist, so it is checked for null before use.
        if (ShopRoom_ItemPart.GetInstance() != null) {
            ShopRoom_ItemPart.GetInstance().OnsuperCancelUnSelectItem();
        }
    }

    /// <summary>
    /// Takes a 1-based floor number and returns the object at num - 1.
    /// </summary>
    public SingleFloorScript GetTargetFloor(int num) {
        Debug.Log("num = " + num);
        return floor[num-1];
    }
}
