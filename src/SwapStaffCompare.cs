/*
 * Compares a staff member in a shop room with a swap candidate on the room's two requirements,
 * showing each value, the difference and an up or down marker. The Assign methods cache the room,
 * the candidate slot object and the room employee; AssignRoomEmployee and AssignSwapEmployee then
 * call Setup, which maps each requirement type to an ability through GetAbilityFromEmployee and
 * fills the texts. AssignShopRoom must come before those calls, and AssignSwapSEO before
 * AssignSwapEmployee, because Setup and the swap animation read the cached room and slot object.
 * Awake publishes the component through a static reference for GetInstance.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

// Disable missing comments warning
#pragma warning disable 1591

/// <summary>
/// 交換FORM的能力比較
/// </summary>
public class SwapStaffCompare : MonoBehaviour
{
    private DataObject.UserShopRoom cacheShopRoom;
    /// <summary>
    /// Set in Awake, so if several instances exist the one whose Awake ran last is returned.
    /// </summary>
    private static SwapStaffCompare Instance;
    public TMPro.TextMeshProUGUI roomValue_Req_1;

    public TMPro.TextMeshProUGUI roomValue_Req_2;

    public TMPro.TextMeshProUGUI swapValue_Req_1;

    public TMPro.TextMeshProUGUI swapValue_Req_2;

    public TMPro.TextMeshProUGUI diffValue_Req_1;

    public TMPro.TextMeshProUGUI diffValue_Req_2;

    public GameObject Req_1_up;

    public GameObject Req_2_up;

    public GameObject Req_1_down;

    public GameObject Req_2_down;

    public UnityEngine.UI.Text Req_1_Text;

    public UnityEngine.UI.Text Req_2_Text;

    private SwapEmployeeObject roomEmployee;

    private SwapEmployeeObject swapEmployee;
    private SwapEmployeeObject swapTemplateEmployee;

    /// <summary>
    /// Shown on positive differences, a yellow-green with red about 0.56, full green and no blue;
    /// DownColor is pure red for negative ones.
    /// </summary>
    private Color UpColor = new Color(144 / 255f, 1, 0);
    private Color DownColor = new Color(255 / 255f, 0, 0);
    private Vector3 room_Pos;
    private Vector3 swap_Pos;
    /// <summary>
    /// Only while true does Setup write anything, so a non-room mode leaves the panel as it was.
    /// </summary>
    private bool isRoomMode = true;

    public static SwapStaffCompare GetInstance()
    {
        return Instance;
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 家具對應的需求1和需求2
    /// </summary>
    public void AssignShopRoom(DataObject.UserShopRoom _usr)
    {
        this.cacheShopRoom = _usr;
    }

    public void AssignSwapSEO(SwapEmployeeObject _swapEmployee)
    {
        this.swapEmployee = _swapEmployee;
        this.swap_Pos = _swapEmployee.transform.position;
        this.swapTemplateEmployee = _swapEmployee;
    }

    public void AssignRoomEmployee(SwapEmployeeObject _roomEmployee, int assignMode)
    {
        // An assignMode of 1 selects room mode; any other value turns it off.
        this.isRoomMode = ((assignMode == 1) ? true : false);
        this.roomEmployee = _roomEmployee;
        this.Setup();
    }

    public void AssignSwapEmployee(SwapEmployeeObject _swapEmployee, Transform swapPos, int assignMode)
    {
        this.isRoomMode = ((assignMode == 1) ? true : false);
        // The slot object shrinks to zero over 0.2 seconds, and Setup runs only in the completion
        // callback, so the numbers change after the shrink finishes.
        LeanTween.scale(this.swapEmployee.gameObject, Vector3.zero, 0.2f).setOnComplete(delegate
        {
            // The same candidate object is reused: it takes the clicked employee's data, moves to
            // the clicked employee's position, then is tweened into the slot.
            this.swapEmployee.Setup(_swapEmployee.GetCacheEmployee(), cacheShopRoom);
            this.swapEmployee.transform.position = _swapEmployee.transform.position;
            // Restores a visible size after the shrink to zero, before the 0.5 second ease-out
            // move into swapPos.
            this.swapEmployee.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);
            LeanTween.move(this.swapEmployee.gameObject, swapPos, 0.5F).setEase(LeanTweenType.easeOutCubic);
            this.Setup();
        });
    }

    public SwapEmployeeObject GetRoomEmployee()
    {
        return roomEmployee;
    }

    public SwapEmployeeObject GetSwapEmployee()
    {
        return swapEmployee;
    }

    public void Clean()
    {
        // Leaves the requirement labels and the difference colors unchanged; the next Setup
        // overwrites them.
        roomValue_Req_1.text = "-";
        roomValue_Req_2.text = "-";
        swapValue_Req_1.text = "-";
        swapValue_Req_2.text = "-";
        diffValue_Req_1.text = string.Empty;
        diffValue_Req_2.text = string.Empty;
        Req_1_up.SetActive(false);
        Req_2_up.SetActive(false);
        Req_1_down.SetActive(false);
        Req_2_down.SetActive(false);
    }

    private void Setup()
    {
        if (isRoomMode)
        {
            //不管是事件要求1或是事件要求2都是用显示text的方式来讓玩家知道
            this.Req_1_Text.text = GameText.getInstance().langMap[(int)cacheShopRoom.getUserShopRoomReq1() + 1999];
            this.Req_2_Text.text = GameText.getInstance().langMap[(int)cacheShopRoom.getUserShopRoomReq2() + 1999];
        }
        // Stay zero when there is no room employee, so the difference then equals the candidate's
        // full value.
        var _value_Req_1 = 0;
        var _value_Req_2 = 0;
        if (this.roomEmployee != null && isRoomMode)
        {
            // Prefixing string.Empty turns the integer into text.
            this.roomValue_Req_1.text = string.Empty + GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq1(), this.roomEmployee.GetCacheEmployee());
            this.roomValue_Req_2.text = string.Empty + GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq2(), this.roomEmployee.GetCacheEmployee());
            _value_Req_1 = GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq1(), this.roomEmployee.GetCacheEmployee());
            _value_Req_2 = GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq2(), this.roomEmployee.GetCacheEmployee());
        }
        if (this.swapEmployee != null && isRoomMode)
        {
            this.swapValue_Req_1.text = string.Empty + GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq1(), this.swapEmployee.GetCacheEmployee());
            this.swapValue_Req_2.text = string.Empty + GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq2(), this.swapEmployee.GetCacheEmployee());
            // The difference is candidate minus room employee; for 12 against 9 it is 3, giving
            // the up marker and UpColor.
            var _value_DIFF_1 = GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq1(), this.swapEmployee.GetCacheEmployee()) - _value_Req_1;
            var _value_DIFF_2 = GetAbilityFromEmployee((int)cacheShopRoom.getUserShopRoomReq2(), this.swapEmployee.GetCacheEmployee()) - _value_Req_2;
            // The text shows only the size of the difference; its sign is carried by the markers
            // and the color.
            this.diffValue_Req_1.text = (Mathf.Abs(_value_DIFF_1) + string.Empty);
            this.diffValue_Req_2.text = (Mathf.Abs(_value_DIFF_2) + string.Empty);

            Req_1_up.SetActive(_value_DIFF_1 > 0);
            Req_1_down.SetActive(_value_DIFF_1 < 0);
            Req_2_up.SetActive(_value_DIFF_2 > 0);
            Req_2_down.SetActive(_value_DIFF_2 < 0);

            // An equal value blanks the text and hides both markers, while the color from the last
            // non-zero result stays.
            if (_value_DIFF_1 == 0)
            {
                this.diffValue_Req_1.text = string.Empty;
            }
            else if (_value_DIFF_1 > 0)
            {
                this.diffValue_Req_1.color = UpColor;
            }
            else if (_value_DIFF_1 < 0)
            {
                this.diffValue_Req_1.color = DownColor;
            }

            if (_value_DIFF_2 == 0)
            {
                this.diffValue_Req_2.text = string.Empty;
            }
            else if (_value_DIFF_2 > 0)
            {
                this.diffValue_Req_2.color = UpColor;
            }
            else if (_value_DIFF_2 < 0)
            {
                this.diffValue_Req_2.color = DownColor;
            }
        }
    }

    /// <summary>
    /// Types 1 to 4 pick charisma, profit, speed or fame; any other type yields 0, and profit is
    /// cast to int, dropping any fraction.
    /// </summary>
    private int GetAbilityFromEmployee(int type, DataObject.UserEmployee ue)
    {
        var _base_value = 0;

        switch (type)
        {
            case 1:
                _base_value = FormulaUtils.GetEmployeeCharisma(ue);
                break;

            case 2:
                _base_value = (int)FormulaUtils.GetEmployeeProfit(ue);
                break;

            case 3:
                _base_value = FormulaUtils.GetEmployeeSpeed(ue);
                break;

            case 4:
                _base_value = FormulaUtils.GetEmployeeFame(ue);
                break;
        }
        return _base_value;
    }
}
