/*
 * Fills a panel for a shop floor's staff member: name, level, working or resting state, up to two
 * ability grades for the floor room's requirements, a two-part stamina bar, and a row of stocked
 * items (setting ids 1100–1107) that can be dragged onto the panel. Setup draws everything and
 * records floorNum, which MoveStamina and UseItem then use, so Setup must run before any drag.
 * While isFlying is set, Update moves the dragged icon each frame. EndDrag tests the drop position
 * and may call UseItem, which raises the floor's Service_Boy stock, saves the profile, takes one
 * item and calls Setup again to redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharItemUIScript : MonoBehaviour {

    public ImageTextLinker2D ITL;
    public SpriteChooser[] Grade1;
    public SpriteChooser[] Grade2;
    public GameObject item_pf;
    public GameObject itemGroup;
    public RectTransform flyItem;
    public RectTransform outFlash;

    /// <summary>
    /// MoveStamina overwrites this with the floor's Service_Boy employee, so after Setup it holds
    /// that employee rather than the one passed in.
    /// </summary>
    private DataObject.UserEmployee casheEmployee;
    /// <summary>
    /// Maps item setting id to owned count; only ids with a count above zero are added.
    /// </summary>
    private Dictionary<int, int> item_dic = new Dictionary<int, int>();
    private int floorNum;
    private bool isFlying = false;
    private bool inTarget = false;
    /// <summary>
    /// -999 means no item has been picked; UseItem does nothing while it holds that value.
    /// </summary>
    private int pickItemId = -999;
    /// <summary>
    /// Pool of item slot objects kept across redraws; it only grows, and unused slots are hidden
    /// rather than destroyed.
    /// </summary>
    private List<GameObject> item_list = new List<GameObject>();
    private int LeanId;

    void Update()
    {
        if (isFlying)
        {
            flyingItem();
        }

    }

    public void Setup(DataObject.UserEmployee _ue) {
        outFlash.gameObject.SetActive(false);
        // Parks the drag icon at y 2000, far outside the 750x1334 space flyingItem maps the
        // pointer into, so it stays out of view until dragged.
        flyItem.anchoredPosition3D = new Vector3(0, 2000, 0);
        casheEmployee = _ue;
        dataInput(_ue);
        dataInput_storage();
    }

    private void SetFlash(bool _b)
    {
        if (LeanTween.isTweening(LeanId))
        {
            LeanTween.cancel(LeanId);
        }
        // Showing the flash shrinks it from 1.2 to 1; hiding it grows it from 1 to 1.2 and
        // deactivates it only once that tween completes.
        if (_b)
        {
            outFlash.gameObject.SetActive(true);
            outFlash.localScale = new Vector3(1.2f, 1.2f, 1f);
            LeanTween.scale(outFlash, Vector3.one, 0.2f);
        }
        else
        {
            outFlash.localScale = new Vector3(1f, 1f, 1f);
            LeanTween.scale(outFlash, new Vector3(1.2f, 1.2f, 1f),0.2f).setOnComplete(() => {
                outFlash.gameObject.SetActive(false);
            });
        }
    }

    private void dataInput(DataObject.UserEmployee _ue)
    {
        ITL.PutText(0, "Lv" + _ue.getEmployeeLevel() + " " + GameText.getInstance().GetEmployeeName((int)_ue.getEmployeeID()));

        if ((int)_ue.getEmployeeStatus() == (int)EmployeeStatusEnum.Active)
        {
            ITL.PutText(1, GameText.getInstance().langMap[100145]);
            ITL.TextColor(1, Color.green);
        }
        else if ((int)_ue.getEmployeeStatus() == (int)EmployeeStatusEnum.Rest)
        {
            ITL.PutText(1, GameText.getInstance().langMap[100146]);
            ITL.TextColor(1, Color.red);
        }

        // The room map is keyed by floor number plus one, so floor 0 reads room key 1.
        DataObject.UserShopRoom UserShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[ZoomUIScript.GetInstance().GetFloorNum() + 1];
        floorNum = ZoomUIScript.GetInstance().GetFloorNum();
        // Each requirement is an ability index starting at 1, with 0 meaning no requirement;
        // GetAbilityName takes the index minus one, and a 0 blanks the label and hides both grade
        // icons.
        int ability1 = (int)UserShopRoom.getUserShopRoomReq1();
        int ability2 = (int)UserShopRoom.getUserShopRoomReq2();
        if (ability1 > 0)
        {
            ITL.PutText(2, GameText.getInstance().GetAbilityName(ability1 - 1) + " :");
            inputGrade(AssemblyCSharp.FormulaUtils.ManagerAbilityToShopGrade(ability1,10,_ue),Grade1);
        }
        else {
            ITL.PutText(2, string.Empty);
            closeGrade(Grade1);
        }
        if (ability2 > 0)
        {
            ITL.PutText(3, GameText.getInstance().GetAbilityName(ability2 - 1) + " :");
            inputGrade(AssemblyCSharp.FormulaUtils.ManagerAbilityToShopGrade(ability2, 10, _ue), Grade2);
        }
        else
        {
            ITL.PutText(3, string.Empty);
            closeGrade(Grade2);
        }

        MoveStamina();
    }

    private void dataInput_storage() {
        DataObject.UserProfile UserProfile = StaticHelper.GetUserProfile();
        item_dic.Clear();
        // Eight item settings, ids 1100 to 1107; their offset from 1100 (0 to 7) is also the
        // sprite index used here and in BeginDrag.
        for (int i = 1100; i <= 1107; i++)
        {
            if ((double)UserProfile.getUserSettingMap()[i].getItemValue() > 0)
            {
                item_dic.Add(i, (int)(double)UserProfile.getUserSettingMap()[i].getItemValue());
            }
        }

        int counter = 0;
        // The template is switched on before cloning so new slots start active, then switched off
        // again at the end.
        item_pf.SetActive(true);
        // Hide every pooled slot first; only as many as there are owned items are shown again
        // below, so leftover slots stay hidden.
        foreach (GameObject go in item_list) {
            go.SetActive(false);
        }
        foreach (KeyValuePair<int, int> kvp in item_dic)
        {
            if (counter >= item_list.Count) {
                GameObject newGameObject = GameObject.Instantiate(item_pf) as GameObject;
                newGameObject.transform.SetParent(itemGroup.transform);
                newGameObject.transform.localScale = Vector3.one;
                newGameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                item_list.Add(newGameObject);
            }

            item_list[counter].SetActive(true);
            // The slot's name carries the item id; BeginDrag parses it back into pickItemId.
            item_list[counter].name = kvp.Key.ToString();
            ImageTextLinker2D img = item_list[counter].GetComponent<ImageTextLinker2D>();
            img.ChangeSprite(0, kvp.Key-1100);
            img.PutText(0, "x" + kvp.Value.ToString());
            counter++;
        }
        item_pf.SetActive(false);
    }

    public void MoveStamina() {
        // Always reads the Service_Boy of the recorded floor, whichever employee was given to
        // Setup.
        casheEmployee = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1].getUserShopRoomEmployeeMap()[(int)EmployeeTypeEnum.Service_Boy];
        // Bar 0 gets stock/max and bar 1 gets the part above max. For stock 150 and max 100, bar 0
        // gets 1.5 and bar 1 gets 0.5. Stock can reach twice max through UseItem, so bar 1 shows
        // the overflow. A max stock of zero gives non-finite ratios.
        ITL.Fillamount(0, (float)((double)casheEmployee.getEmployeeStock() / (double)casheEmployee.getEmployeeMaxStock()));
        ITL.Fillamount(1, (float)(((double)casheEmployee.getEmployeeStock() - (double)casheEmployee.getEmployeeMaxStock()) / (double)casheEmployee.getEmployeeMaxStock()));
        if ((int)casheEmployee.getEmployeeStatus() == (int)EmployeeStatusEnum.Active)
        {
            ITL.PutText(1, GameText.getInstance().langMap[100145]);
            ITL.TextColor(1, Color.green);
        }
        else if ((int)casheEmployee.getEmployeeStatus() == (int)EmployeeStatusEnum.Rest)
        {
            ITL.PutText(1, GameText.getInstance().langMap[100146]);
            ITL.TextColor(1, Color.red);
        }
    }

    private void UseItem() {
        if (pickItemId != -999)
        {
            DataObject.UserProfile UserProfile = StaticHelper.GetUserProfile();
            if ((double)UserProfile.getUserSettingMap()[pickItemId].getItemValue() > 0)
            {
                DataObject.GameItem GameItem = ItemDatabase.getInstance().GetItemMap()[pickItemId];
                // The item effect is a percentage of max stock. Effect 50, max 100 and stock 80
                // gives 80 + 50 = 130. The result is capped at 200, twice max.
                float percent = (float)(double)GameItem.getItemEffect() / 100;

                DataObject.UserEmployee boy = UserProfile.getUserShopRoomMap()[floorNum + 1].getUserShopRoomEmployeeMap()[(int)EmployeeTypeEnum.Service_Boy];
                float boy_stock = (float)(double)boy.getEmployeeStock();
                boy_stock += (float)(double)boy.getEmployeeMaxStock() * percent;
                if (boy_stock > (float)(double)boy.getEmployeeMaxStock() * 2)
                {
                    boy_stock = (float)(double)boy.getEmployeeMaxStock() * 2;
                }
                boy.setEmployeeStock((double)boy_stock);
                // Any status below Active is raised to Active, and the floor's shop is reopened.
                if ((int)boy.getEmployeeStatus() < (int)EmployeeStatusEnum.Active)
                {
                    boy.setEmployeeStatus((int)EmployeeStatusEnum.Active);
                    TowerFloorScript.GetInstance().GetFloorObject(floorNum).OpenShop();
                }
                TowerFloorScript.GetInstance().GetFloorObject(floorNum).HealEmployee();

                // The profile is saved first; then the item count is lowered by one, and Setup
                // redraws the stamina and the item row with the new counts.
                StaticHelper.UpdateUserProfile(UserProfile);
                StaticHelper.addUserSettingMapValue(pickItemId, -1d);
                Setup(boy);
                if (TowerFloorScript.GetInstance().GetIsSingleFloor())
                {
                    ZoomUIScript.GetInstance().SetStamina();
                }
            }
        }
    }

    public void GoOut() {
        ZoomUIScript.GetInstance().SetFollowCharacterMode(false, null);
    }

    //Drag and move Part
    public void BeginDrag(GameObject _go)
    {
        // Throws if the name is not numeric; slot names are set in dataInput_storage.
        int id = System.Convert.ToInt32(_go.name);
        pickItemId = id;
        flyItem.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(id - 1100);
        flyItem.gameObject.SetActive(true);
        isFlying = true;
        SoundFXManager.GetInstance().PlayPopBright();

    }

    public void EndDrag()
    {
        // The drop zone (x within ±75, y within ±100) is smaller than the highlight zone in
        // flyingItem (x within ±125, y from -250 to 300), so the panel can flash while a drop
        // still misses.
        if (flyItem.anchoredPosition3D.y >= -100 && flyItem.anchoredPosition3D.y <= 100 && flyItem.anchoredPosition3D.x >= -75 && flyItem.anchoredPosition3D.x <= 75)
        {
            UseItem();
        }
        // The drag state is reset whether or not the item was used, and the icon is parked back
        // off screen.
        inTarget = false;
        SetFlash(false);
        isFlying = false;
        flyItem.gameObject.SetActive(false);
        flyItem.anchoredPosition3D = new Vector3(0, 2000, 0);
        SoundFXManager.GetInstance().PlayCoinMachineStart();
    }

    private void flyingItem()
    {
        if (Input.GetMouseButton(0))
        {
            // Maps the pointer's pixel position into a 750x1334 space centred on the origin. The
            // screen centre gives (0, 0), and the bottom-left corner gives (-375, -667). The icon
            // only moves while button 0 is held.
            Vector3 pos = new Vector3((Input.mousePosition.x / Screen.width) * 750 - 375, (Input.mousePosition.y / Screen.height) * 1334 - 667, 0);
            flyItem.anchoredPosition3D = pos;

            if (flyItem.anchoredPosition3D.y >= -250 && flyItem.anchoredPosition3D.y <= 300 && flyItem.anchoredPosition3D.x >= -125 && flyItem.anchoredPosition3D.x <= 125)
            {
                // inTarget makes the flash fire only when the icon enters or leaves the zone, not
                // on every frame.
                if (!inTarget)
                {
                    inTarget = true;
                    SetFlash(true);
                }
            }
            else {
                if (inTarget) {
                    inTarget = false;
                    SetFlash(false);
                }
            }
        }
    }

    //Image Control 
    private void closeGrade(SpriteChooser[] _image) {
        // Hides both icons of a grade pair, used when the room has no such requirement.
        _image[0].gameObject.SetActive(false);
        _image[1].gameObject.SetActive(false);
    }
    private void inputGrade(RankGradeEnum _grade, SpriteChooser[] _image)
    {
        // Icon 0 shows the letter, with sprite 0 to 5 for E to S. Icon 1 shows the minus or plus
        // mark, with sprite 2×letter for minus and 2×letter+1 for plus. For example, C_M gives 2
        // and 4, and C_P gives 2 and 5. Icon 1 is hidden for a plain letter. A grade no case
        // matches leaves both icons active with their old sprites.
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

}
