/*
 * Shows a sliding panel of staff cards so the player can pick one employee for a room manager
 * slot, a truck or logistics driver, a map house, a trip, a sub-mission or a CEO callback. SetUp
 * or SetUpII destroys the old cards, creates one card per eligible employee from the user
 * profile's employee map, and fills ten lists of employee IDs: one per stat for the assigned group
 * and one per stat for the available group. SwitchStaffPage and SwitchSortedMethod_Button pick one
 * of those lists, and SetupEmployeeObject binds its IDs onto the pooled cards in order.
 * SelectedEmployee (through a detail pop-up) and DirectSelect store ToSwitchEmployee and lead to
 * ConfirmSwap, which acts on the assignMode that must be set before the setup call. The panel
 * slides in from y -2000 and destroys itself once it slides back out.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

public class SwapStaffPageManager : MonoBehaviour
{
    public SwapEmployeeObject employeeClone;

    public RectTransform ScrollContent;

    public RectTransform Movable;

    public GameObject Assigned_Select;

    public GameObject Assigned_NonSelect;

    public GameObject Available_Select;

    public GameObject Available_NonSelect;

    public Text OfficeName;

    public Text OfficeLevel;

    public Text AssignedText;

    public Text AvailableText;

    public Text CurrentSortText;

    public RectTransform Assign_box;

    public RectTransform Available_Box;

    private UserShopRoom cacheShopRoom;

    private EmployeeAssignMode assignMode;

    private UserEmployee ToSwitchEmployee;

    /// <summary>
    /// Key of the slot in the room's employee map that ConfirmSwap fills; it defaults to 1 and is
    /// replaced by the MangerID argument of the four-argument SetUp.
    /// </summary>
    private int cacheManagerID = 1;

    /// <summary>
    /// Pool of card objects keyed 1..Count in creation order; SetupEmployeeObject looks cards up by
    /// position, so the keys must stay contiguous from 1.
    /// </summary>
    private Dictionary<ObscuredInt, SwapEmployeeObject> employeeMap = new Dictionary<ObscuredInt, SwapEmployeeObject>();

    private bool isAssignedPage;

    private EmployeeCompare currentCompare;

    /// <summary>
    /// Each Ava list holds IDs of idle employees (working floor 0) in the order
    /// EmployeeDatabase.AddToSortList gives for one stat; each Assi list holds IDs of employees
    /// placed somewhere, in the same way.
    /// </summary>
    private List<int> employeeList_Ava_BySpeed = new List<int>();

    private List<int> employeeList_Ava_ByFame = new List<int>();

    private List<int> employeeList_Ava_ByProfit = new List<int>();

    private List<int> employeeList_Ava_ByChrisma = new List<int>();

    private List<int> employeeList_Ava_ByOverAll = new List<int>();

    private List<int> employeeList_Assi_BySpeed = new List<int>();

    private List<int> employeeList_Assi_ByFame = new List<int>();

    private List<int> employeeList_Assi_ByProfit = new List<int>();

    private List<int> employeeList_Assi_ByChrisma = new List<int>();

    private List<int> employeeList_Assi_ByOverAll = new List<int>();

    public StaffPagePopUpInfo popDetailRef;

    private StaffPagePopUpInfo popDetailInstance;

    private SingleFloorScript singleFloorScript;

    public GameObject NoSpareStaff_pf;

    private NoSpareStaffScript noSpareStaff;

    /// <summary>
    /// Used only in CEOHead mode, where ConfirmSwap passes it the chosen employee's ID.
    /// </summary>
    private TheAction callBack;

    /// <summary>
    /// Assigned in Awake, so it refers to the panel whose Awake ran last.
    /// </summary>
    private static SwapStaffPageManager Instance;

    public static SwapStaffPageManager GetInstance()
    {
        return Instance;
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Stores mode, slot key and floor script before the shared SetUp runs, because SetUp reads
    /// assignMode to choose the title.
    /// </summary>
    public void SetUp(UserShopRoom _usr, SingleFloorScript _sfs, EmployeeAssignMode _AssignMode, int MangerID = 1)
    {
        assignMode = _AssignMode;
        cacheManagerID = MangerID;
        singleFloorScript = _sfs;
        SetUp(_usr);
    }

    /// <summary>
    /// Stores the callback and mode first, because the SetUpII it calls reads assignMode;
    /// cacheShopRoom is not set on this path.
    /// </summary>
    public void SetUpII(EmployeeAssignMode _AssignMode, TheAction _action)
    {
        callBack = _action;
        assignMode = _AssignMode;
        SetUpII();
    }

    /// <summary>
    /// Rebuilds the card pool and sort lists for a room-style pick, titles the panel by mode, then
    /// shows the available page sorted by overall.
    /// </summary>
    public void SetUp(UserShopRoom _usr)
    {
        // Parks the panel off screen so the tween at the end of the method slides it up into view.
        Movable.transform.localPosition = new Vector3(0f, -2000f, 0f);
        foreach (SwapEmployeeObject value in employeeMap.Values)
        {
            UnityEngine.Object.Destroy(value.gameObject);
        }
        employeeMap.Clear();
        employeeMap = new Dictionary<ObscuredInt, SwapEmployeeObject>();
        employeeList_Ava_BySpeed.Clear();
        employeeList_Ava_BySpeed = new List<int>();
        employeeList_Ava_ByFame.Clear();
        employeeList_Ava_ByFame = new List<int>();
        employeeList_Ava_ByProfit.Clear();
        employeeList_Ava_ByProfit = new List<int>();
        employeeList_Ava_ByChrisma.Clear();
        employeeList_Ava_ByChrisma = new List<int>();
        employeeList_Ava_ByOverAll.Clear();
        employeeList_Ava_ByOverAll = new List<int>();
        employeeList_Assi_BySpeed.Clear();
        employeeList_Assi_BySpeed = new List<int>();
        employeeList_Assi_ByFame.Clear();
        employeeList_Assi_ByFame = new List<int>();
        employeeList_Assi_ByProfit.Clear();
        employeeList_Assi_ByProfit = new List<int>();
        employeeList_Assi_ByChrisma.Clear();
        employeeList_Assi_ByChrisma = new List<int>();
        employeeList_Assi_ByOverAll.Clear();
        employeeList_Assi_ByOverAll = new List<int>();
        cacheShopRoom = _usr;
        // The level stays visible only in Room mode; the MapHouse branch and the other modes blank
        // it.
        OfficeLevel.text = string.Empty + _usr.getUserShopRoomLevel();
        if (assignMode == EmployeeAssignMode.Room)
        {
            // Room names sit at text key 600000 plus the room ID; for example, room 12 reads key
            // 600012.
            OfficeName.text = GameText.getInstance().langMap[600000 + _usr.getUserShopRoomID()];
        }
        else if (assignMode == EmployeeAssignMode.MapHouse)
        {
            OfficeName.text = GameText.getInstance().GetHotelName(_usr.getUserShopRoomID());
            OfficeLevel.text = " ";
        }
        else
        {
            OfficeName.text = GameText.getInstance().langMap[80005];
            OfficeLevel.text = " ";
        }
        // flag records whether any found, levelled employee is idle; num counts available cards
        // and num2 counts assigned ones, for the tab labels.
        bool flag = false;
        int num = 0;
        int num2 = 0;
        employeeClone.gameObject.SetActive(false);
        foreach (KeyValuePair<ObscuredInt, UserEmployee> userEmployee in StaticHelper.GetUserProfile().getUserEmployeeMap())
        {
            UserEmployee userEmployee2 = StaticHelper.GetUserProfile().getUserEmployeeMap()[userEmployee.Key];
            // Staff away on a trip (-100), a mission (-200, -201) or in a map house (-1000 - house) are not offered.
            if (userEmployee2.getEmployeeLevel() > 0 && userEmployee2.getEmployeeWorkingFloor() > -100)
            {
                SwapEmployeeObject swapEmployeeObject = UnityEngine.Object.Instantiate(employeeClone);
                swapEmployeeObject.gameObject.SetActive(true);
                swapEmployeeObject.gameObject.transform.SetParent(employeeClone.transform.parent);
                // Four-column grid: columns 550 apart from x -855, rows 450 apart from y -260. The
                // sixth card (Count 5) lands in column 1, row 1, at (-305, -710).
                swapEmployeeObject.gameObject.transform.localPosition = new Vector3(-855f + 550f * (float)(employeeMap.Count % 4), -260f - 450f * (float)(employeeMap.Count / 4), 0f);
                swapEmployeeObject.gameObject.transform.localScale = employeeClone.transform.localScale;
                // Any nonzero floor above -100 counts as placed, so the employee goes to the
                // assigned lists; floor 0 means idle.
                if (userEmployee2.getEmployeeWorkingFloor() != 0)
                {
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Assi_BySpeed, EmployeeCompare.Speed);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Assi_ByFame, EmployeeCompare.Fame);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Assi_ByProfit, EmployeeCompare.Profit);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Assi_ByChrisma, EmployeeCompare.Charisma);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Assi_ByOverAll, EmployeeCompare.Overall);
                    num2++;
                }
                else
                {
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_BySpeed, EmployeeCompare.Speed);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByFame, EmployeeCompare.Fame);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByProfit, EmployeeCompare.Profit);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByChrisma, EmployeeCompare.Charisma);
                    EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByOverAll, EmployeeCompare.Overall);
                    num++;
                }
                // Keying with Count+1 keeps the pool numbered 1..n; the card's content is bound
                // later by SetupEmployeeObject, not here.
                employeeMap.Add(employeeMap.Count + 1, swapEmployeeObject);
            }
            // Runs for every employee, including those skipped above, but the floor==0 test limits
            // it to idle ones.
            if (userEmployee2.getEmployeeIsFound() && userEmployee2.getEmployeeLevel() > 0 && userEmployee2.getEmployeeWorkingFloor() == 0)
            {
                flag = true;
            }
        }
        AssignedText.text = GameText.getInstance().langMap[100318] + "(" + num2 + ")";
        AvailableText.text = GameText.getInstance().langMap[100319] + "(" + num + ")";
        currentCompare = EmployeeCompare.Overall;
        // The sort label's text key is 100313 plus the comparer's numeric value.
        CurrentSortText.text = GameText.getInstance().langMap[100313 + (int)currentCompare];
        // Opens on the available page; SwitchStaffPage also binds the cards through
        // SwitchSortedMethod.
        SwitchStaffPage(false);
        // The no-spare-staff prompt opens only when the room has nobody in its employee map and no
        // idle found employee exists.
        if (cacheShopRoom.getUserShopRoomEmployeeMap().Count == 0 && !flag)
        {
            openNoSpareStaff();
        }
        LeanTween.moveY(Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic);
    }

    /// <summary>
    /// Same rebuild as SetUp, but it offers every levelled employee wherever they work, puts all of
    /// them in the available lists, and hides the two tab boxes.
    /// </summary>
    public void SetUpII()
    {
        Movable.transform.localPosition = new Vector3(0f, -2000f, 0f);
        foreach (SwapEmployeeObject value in employeeMap.Values)
        {
            UnityEngine.Object.Destroy(value.gameObject);
        }
        employeeMap.Clear();
        employeeMap = new Dictionary<ObscuredInt, SwapEmployeeObject>();
        employeeList_Ava_BySpeed.Clear();
        employeeList_Ava_BySpeed = new List<int>();
        employeeList_Ava_ByFame.Clear();
        employeeList_Ava_ByFame = new List<int>();
        employeeList_Ava_ByProfit.Clear();
        employeeList_Ava_ByProfit = new List<int>();
        employeeList_Ava_ByChrisma.Clear();
        employeeList_Ava_ByChrisma = new List<int>();
        employeeList_Ava_ByOverAll.Clear();
        employeeList_Ava_ByOverAll = new List<int>();
        employeeList_Assi_BySpeed.Clear();
        employeeList_Assi_BySpeed = new List<int>();
        employeeList_Assi_ByFame.Clear();
        employeeList_Assi_ByFame = new List<int>();
        employeeList_Assi_ByProfit.Clear();
        employeeList_Assi_ByProfit = new List<int>();
        employeeList_Assi_ByChrisma.Clear();
        employeeList_Assi_ByChrisma = new List<int>();
        employeeList_Assi_ByOverAll.Clear();
        employeeList_Assi_ByOverAll = new List<int>();
        OfficeLevel.text = string.Empty;
        if (assignMode == EmployeeAssignMode.CEOHead)
        {
            OfficeName.text = GameText.getInstance().langMap[100289];
        }
        bool flag = false;
        int num = 0;
        int num2 = 0;
        employeeClone.gameObject.SetActive(false);
        foreach (KeyValuePair<ObscuredInt, UserEmployee> userEmployee in StaticHelper.GetUserProfile().getUserEmployeeMap())
        {
            UserEmployee userEmployee2 = StaticHelper.GetUserProfile().getUserEmployeeMap()[userEmployee.Key];
            if (userEmployee2.getEmployeeLevel() > 0)
            {
                SwapEmployeeObject swapEmployeeObject = UnityEngine.Object.Instantiate(employeeClone);
                // Each card gets SelectSkip before it is activated; the SetUp path does not make
                // this call.
                swapEmployeeObject.SelectSkip();
                swapEmployeeObject.gameObject.SetActive(true);
                swapEmployeeObject.gameObject.transform.SetParent(employeeClone.transform.parent);
                swapEmployeeObject.gameObject.transform.localPosition = new Vector3(-855f + 550f * (float)(employeeMap.Count % 4), -260f - 450f * (float)(employeeMap.Count / 4), 0f);
                swapEmployeeObject.gameObject.transform.localScale = employeeClone.transform.localScale;

                EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_BySpeed, EmployeeCompare.Speed);
                EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByFame, EmployeeCompare.Fame);
                EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByProfit, EmployeeCompare.Profit);
                EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByChrisma, EmployeeCompare.Charisma);
                EmployeeDatabase.AddToSortList(userEmployee2, employeeList_Ava_ByOverAll, EmployeeCompare.Overall);
                num++;
                employeeMap.Add(employeeMap.Count + 1, swapEmployeeObject);
            }
            if (userEmployee2.getEmployeeIsFound() && userEmployee2.getEmployeeLevel() > 0 && userEmployee2.getEmployeeWorkingFloor() == 0)
            {
                flag = true;
            }
        }
        // Both tab boxes are hidden because this path fills only the available lists.
        Assign_box.gameObject.SetActive(false);
        Available_Box.gameObject.SetActive(false);
        currentCompare = EmployeeCompare.Overall;
        CurrentSortText.text = GameText.getInstance().langMap[100313 + (int)currentCompare];
        SwitchStaffPage(false);
        LeanTween.moveY(Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic);
    }

    /// <summary>
    /// Shows one graphic of each tab pair for the chosen page, then rebinds the cards for the
    /// current comparer.
    /// </summary>
    public void SwitchStaffPage(bool _isAssignedPage)
    {
        isAssignedPage = _isAssignedPage;
        Assigned_Select.SetActive(isAssignedPage);
        Assigned_NonSelect.SetActive(!isAssignedPage);
        Available_Select.SetActive(!isAssignedPage);
        Available_NonSelect.SetActive(isAssignedPage);
        SwitchSortedMethod(currentCompare);
    }

    public void SwitchSortedMethod_Button()
    {
        // Steps through five comparers by wrapping the numeric value modulo 5; for example, 4
        // wraps to 0.
        currentCompare = (EmployeeCompare)(((int)(currentCompare + 1)) % 5);
        CurrentSortText.text = GameText.getInstance().langMap[100313 + (int)currentCompare];
        SwitchSortedMethod(currentCompare);
    }

    /// <summary>
    /// Picks the list for the current page and comparer; a value outside the five cases leaves the
    /// cards unchanged.
    /// </summary>
    private void SwitchSortedMethod(EmployeeCompare compareMethod)
    {
        switch (compareMethod)
        {
            case EmployeeCompare.Overall:
                if (isAssignedPage)
                {
                    SetupEmployeeObject(employeeList_Assi_ByOverAll);
                }
                else
                {
                    SetupEmployeeObject(employeeList_Ava_ByOverAll);
                }
                break;
            case EmployeeCompare.Fame:
                if (isAssignedPage)
                {
                    SetupEmployeeObject(employeeList_Assi_ByFame);
                }
                else
                {
                    SetupEmployeeObject(employeeList_Ava_ByFame);
                }
                break;
            case EmployeeCompare.Charisma:
                if (isAssignedPage)
                {
                    SetupEmployeeObject(employeeList_Assi_ByChrisma);
                }
                else
                {
                    SetupEmployeeObject(employeeList_Ava_ByChrisma);
                }
                break;
            case EmployeeCompare.Profit:
                if (isAssignedPage)
                {
                    SetupEmployeeObject(employeeList_Assi_ByProfit);
                }
                else
                {
                    SetupEmployeeObject(employeeList_Ava_ByProfit);
                }
                break;
            case EmployeeCompare.Speed:
                if (isAssignedPage)
                {
                    SetupEmployeeObject(employeeList_Assi_BySpeed);
                }
                else
                {
                    SetupEmployeeObject(employeeList_Ava_BySpeed);
                }
                break;
        }
    }

    /// <summary>
    /// Card i shows the i-th ID of the list, and cards beyond the list length are hidden. The pool
    /// is sized for both groups together, so each page hides the other group's share.
    /// </summary>
    private void SetupEmployeeObject(List<int> ueList)
    {
        for (int i = 1; i <= employeeMap.Count; i++)
        {
            if (i > ueList.Count)
            {
                employeeMap[i].gameObject.SetActive(false);
                continue;
            }
            // The list is 0-based and the pool is 1-based, hence i-1. Each ID is a key into the
            // profile's employee map.
            employeeMap[i].Setup(StaticHelper.GetUserProfile().getUserEmployeeMap()[ueList[i - 1]], cacheShopRoom);
            employeeMap[i].gameObject.SetActive(true);
        }
        // Content height is rows of 450 plus 60, with a minimum of 510. Nine IDs give (8/4+1) = 3
        // rows, so 1410. An empty list gives (-1)/4 = 0 in C#, so one row and 510.
        ScrollContent.sizeDelta = new Vector2(ScrollContent.sizeDelta.x, Mathf.Max(510f, (float)((ueList.Count - 1) / 4 + 1) * 450f + 60f));
    }

    /// <summary>
    /// Refuses to close while GetIsTutor is true, while tutorial 1 runs, or during tutorial 2
    /// before step 220. Otherwise it slides the panel down and destroys it when the tween
    /// completes.
    /// </summary>
    public void MoveOut()
    {
        if (TowerFloorScript.GetInstance().GetIsTutor())
        {
            return;
        }
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1)
        {
            return;
        }
        if (TowerFloorScript.GetInstance().GetTutorNum() == 2 && LateTutorScript.GetInstance().GetStep() < 220)
        {
            return;
        }
        LeanTween.moveY(Movable, -2000f, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete((Action)delegate
        {
            UnityEngine.Object.Destroy(base.gameObject);
        });
        SoundFXManager.GetInstance().PlayMenuExitLoad();
    }

    /// <summary>
    /// Creates the detail pop-up once and reuses it. The confirm delegate captures the room-match
    /// result computed here, so ConfirmSwap gets the value from selection time.
    /// </summary>
    public void SelectedEmployee(UserEmployee cacheUE)
    {
        ToSwitchEmployee = cacheUE;
        if (popDetailInstance == null)
        {
            popDetailInstance = UnityEngine.Object.Instantiate(popDetailRef);
            // Parents the pop-up to this panel and zeroes both offsets, which stretches it to fill
            // the panel.
            popDetailInstance.transform.parent = base.gameObject.transform;
            popDetailInstance.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            popDetailInstance.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            popDetailInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
            popDetailInstance.transform.localScale = Vector3.one;
        }
        ObscuredInt matchId = FormulaUtils.CheckIfMatchRoom(cacheShopRoom, cacheUE);
        popDetailInstance.Setup(cacheUE, false, true, true, true, matchId, delegate
        {
            ConfirmSwap(matchId);
        }, delegate
        {
        }, false);
        SoundFXManager.GetInstance().PlayPopBright();
    }

    /// <summary>
    /// Skips the pop-up and confirms with a match id of 0, which in room-style modes ConfirmSwap
    /// hands to setUserShopRoomStockMax.
    /// </summary>
    public void DirectSelect(UserEmployee cacheUE)
    {
        ToSwitchEmployee = cacheUE;
        ConfirmSwap(0);
    }

    /// <summary>
    /// When the player picks a driver during tutorial 2, the tutorial advances before the truck is
    /// updated.
    /// </summary>
    public void AssignDriver()
    {
        if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
        {
            LateTutorScript.GetInstance().OnClick();
        }
        TruckInventory.GetInstance().UpdateDriver(ToSwitchEmployee);
    }

    public void AssignDriverII()
    {
        LogisticsScript.GetInstance().UpdateDriver(ToSwitchEmployee);
    }

    public void AssignHotalee()
    {
        PopUpBoxScript.AssignMapHouseInfo(ToSwitchEmployee);
    }

    /// <summary>
    /// Trip, SubMission, Truck, Logistics, MapHouse and CEOHead each hand the employee to their own
    /// receiver and close. Any other mode falls through and makes ToSwitchEmployee the manager in
    /// slot cacheManagerID of cacheShopRoom.
    /// </summary>
    public void ConfirmSwap(ObscuredInt matchId)
    {
        if (assignMode == EmployeeAssignMode.Trip)
        {
            TrippingManager.GetInstance().Finish(ToSwitchEmployee);
            MoveOut();
            return;
        }
        if (assignMode == EmployeeAssignMode.SubMission)
        {
            SpecialMissionBox.GetInstance().FinishSelectManager(ToSwitchEmployee);
            MoveOut();
            return;
        }
        if (assignMode == EmployeeAssignMode.Truck)
        {
            AssignDriver();
            TruckInventory.GetInstance().RefreshDriver();
            SoundFXManager.GetInstance().PlayReadyDing();
            MoveOut();
            return;
        }
        if (assignMode == EmployeeAssignMode.Logistics)
        {
            AssignDriverII();
            LogisticsScript.GetInstance().Setup_lite();
            SoundFXManager.GetInstance().PlayReadyDing();
            MoveOut();
            return;
        }
        if (assignMode == EmployeeAssignMode.MapHouse)
        {
            AssignHotalee();
            SoundFXManager.GetInstance().PlayReadyDing();
            MoveOut();
            return;
        }
        if (assignMode == EmployeeAssignMode.CEOHead)
        {
            SoundFXManager.GetInstance().PlayReadyDing();
            if (callBack != null)
            {
                // The employee ID is read without a null check, so ToSwitchEmployee must already
                // be set in this mode.
                callBack(ToSwitchEmployee.getEmployeeID());
            }
            MoveOut();
            return;
        }
        // Set when the slot was empty; in that case the floor's dark overlay is closed below
        // instead of only refreshing profit.
        bool to1AssignMap = false;
        if (ToSwitchEmployee != null)
        {
            if (!cacheShopRoom.getUserShopRoomEmployeeMap().ContainsKey(cacheManagerID))
            {
                // Adds a blank employee to reserve the slot key; the chosen employee overwrites it
                // a few steps later.
                cacheShopRoom.getUserShopRoomEmployeeMap().Add(cacheManagerID, new UserEmployee());
                to1AssignMap = true;
            }
            else
            {
                // The outgoing manager is marked idle (floor 0) before being replaced.
                cacheShopRoom.getUserShopRoomEmployeeMap()[cacheManagerID].setEmployeeWorkingFloor(0);
            }
            ObscuredInt employeeWorkingFloor = ToSwitchEmployee.getEmployeeWorkingFloor();
            // Detaches the chosen employee from where they were. A positive floor is a key in the
            // profile's shop-room map; a negative floor is a truck key, negated.
            if (employeeWorkingFloor != 0)
            {
                if (employeeWorkingFloor > 0)
                {
                    var oldRoomEmployeeMap = StaticHelper.GetUserProfile().getUserShopRoomMap()[employeeWorkingFloor].getUserShopRoomEmployeeMap();
                    // Finds the old room's slot holding this employee by ID, removes only the
                    // first match, and leaves the loop right after the removal.
                    foreach (var oldSlot in oldRoomEmployeeMap)
                    {
                        if (oldSlot.Value.getEmployeeID() == ToSwitchEmployee.getEmployeeID())
                        {
                            oldRoomEmployeeMap.Remove(oldSlot.Key);
                            break;
                        }
                    }
                    TowerFloorScript.GetInstance().KickManagerAway((int)employeeWorkingFloor);
                }
                else if (employeeWorkingFloor < 0)
                {
                    // A truck keeps its driver under key 1; for example, floor -3 clears slot 1 of
                    // truck 3.
                    StaticHelper.GetUserProfile().getUserTruckMap()[-employeeWorkingFloor].getUserShopRoomEmployeeMap().Remove(1);
                }
            }
            cacheShopRoom.getUserShopRoomEmployeeMap()[cacheManagerID] = ToSwitchEmployee;
            // The working floor becomes the room index, which the positive-floor branch uses as a
            // shop-room map key the next time this employee moves.
            ToSwitchEmployee.setEmployeeWorkingFloor(cacheShopRoom.getUserShopRoomIndex());
            cacheShopRoom.setUserShopRoomStockMax(matchId);
            if (to1AssignMap)
            {
                // Profit display refreshes only when the new manager's status is negative or their
                // stock is not above zero.
                if (cacheShopRoom.getUserShopRoomEmployeeMap()[cacheManagerID].getEmployeeStatus() >= 0 && cacheShopRoom.getUserShopRoomEmployeeMap()[cacheManagerID].getEmployeeStock() > 0.0)
                {
                }
                else
                {
                    ZoomUIScript.GetInstance().RefreshPnL();
                }
                // Floor objects are indexed from 0, so room index 5 uses floor object 4.
                TowerFloorScript.GetInstance().GetFloorObject(cacheShopRoom.getUserShopRoomIndex() - 1).CloseDarkOnly();
            }
            else
            {
                ZoomUIScript.GetInstance().RefreshPnL();
            }
            // Slides out with easeIn and destroys the panel directly, without MoveOut's tutorial
            // checks.
            LeanTween.moveY(Movable, -2000f, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete((Action)delegate
            {
                UnityEngine.Object.Destroy(base.gameObject);
            });
            if (singleFloorScript != null)
            {
                singleFloorScript.SwitchEmployee();
            }
            // Advances the late tutorial when a swap finishes during tutorial 1 or 2.
            if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
            {
                LateTutorScript.GetInstance().OnClick();
            }
            if (assignMode == EmployeeAssignMode.Room)
            {
                ZoomUIScript.GetInstance().FinishSwapManager();
            }
            if (TowerFloorScript.GetInstance().GetIsTutor())
            {
                // Feeds the chosen employee's ID into the main tutorial's next step.
                WorldStarterScript.GetInstance().Step09011(ToSwitchEmployee.getEmployeeID());
            }
            SoundFXManager.GetInstance().PlayReadyDing();
        }
        else
        {
            // With no employee chosen it just closes through MoveOut, whose tutorial checks can
            // keep the panel open.
            MoveOut();
        }
    }

    /// <summary>
    /// Drops the cached references and empties the pool and lists when Unity destroys the panel.
    /// </summary>
    private void OnDestroy()
    {
        popDetailInstance = null;
        employeeList_Ava_BySpeed.Clear();
        employeeList_Ava_ByFame.Clear();
        employeeList_Ava_ByProfit.Clear();
        employeeList_Ava_ByOverAll.Clear();
        employeeList_Ava_BySpeed.Clear();
        employeeList_Assi_BySpeed.Clear();
        employeeList_Assi_ByFame.Clear();
        employeeList_Assi_ByProfit.Clear();
        employeeList_Assi_ByChrisma.Clear();
        employeeList_Assi_ByOverAll.Clear();
        employeeMap.Clear();
        cacheShopRoom = null;
        singleFloorScript = null;
        ToSwitchEmployee = null;
    }


    /// <summary>
    /// Counts every pooled card, including those the current page hides.
    /// </summary>
    public int GetShowingStaffNumber()
    {
        return employeeMap.Count;
    }



    /// <summary>
    /// Creates the prompt as a sibling of this panel, so it is not parented under it; while
    /// noSpareStaff is set, further calls do nothing.
    /// </summary>
    private void openNoSpareStaff()
    {
        if (noSpareStaff == null)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(NoSpareStaff_pf);
            gameObject.transform.SetParent(base.transform.parent);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            noSpareStaff = gameObject.GetComponent<NoSpareStaffScript>();
            noSpareStaff.Setup();
            noSpareStaff.Opening();
        }
    }

    /// <summary>
    /// Closes the prompt and clears the reference, so a later openNoSpareStaff can create a new
    /// one.
    /// </summary>
    public void KillNoSpareStaff()
    {
        if (noSpareStaff != null)
        {
            noSpareStaff.Closing();
            noSpareStaff = null;
        }
    }

    /// <summary>
    /// Callback type for CEOHead mode; it receives the chosen employee's ID.
    /// </summary>
    public delegate void TheAction(int id);
}
