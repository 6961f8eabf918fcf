/*
 * Runs the pop-up panel around AccVehController: it slides the panel in, sets the title and
 * applies equip or unequip choices to the stored employee. Setup passes the page and employee on
 * to the controller before animating. The title comes from language entry 100206 for page 1 and
 * from 100207 for any other page. Equip and UnEquip edit the profile's own employee record, found
 * by the cached employee's ID, and then ask StaffPromoteScript to refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

public class AccVehListScript : MonoBehaviour {

    public AccVehController accVehController;
    public StaffPromoteScript staffPromoteScript;
    public RectTransform Movable;
    public RectTransform bg_black;

    public Text Title;

    private UserEmployee casheEmplyee;
    private int pageId;

    /// <summary>
    /// The panel starts 2000 units above its resting place, and the dark backdrop stays off until
    /// Opening runs.
    /// </summary>
    private void Start() {
        Movable.anchoredPosition = new Vector2(0f, 2000f);
        bg_black.gameObject.SetActive(false);
    }

    public void Setup(int _pageId, UserEmployee _ue) {
        pageId = _pageId;
        casheEmplyee = _ue;
        accVehController.Setup(_pageId, _ue);
        Opening();
        if(_pageId == 1)
            Title.text = GameText.getInstance().langMap[100206];
        else
            Title.text = GameText.getInstance().langMap[100207];
    }

    /// <summary>
    /// No employee here, so casheEmplyee is cleared. Equip and UnEquip then change nothing.
    /// </summary>
    public void Setup(int _pageId) {
        pageId = _pageId;
        casheEmplyee = null;
        accVehController.Setup(_pageId);
        Opening();
        if(_pageId == 1)
            Title.text = GameText.getInstance().langMap[100206];
        else
            Title.text = GameText.getInstance().langMap[100207];
    }

    public void Opening() {
        bg_black.gameObject.SetActive(true);
        // The panel is reset to y 2000 before each tween, so reopening an already open panel still
        // slides in from above.
        Movable.anchoredPosition = new Vector2(0f, 2000f);
        LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    public void Closing() {
        // The backdrop is turned off only when the 0.4 s slide ends; the panel itself stays parked
        // at y 2000.
        LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
            bg_black.gameObject.SetActive(false);
        });
        SoundFXManager.GetInstance().PlayMenuExitLoad();
    }

    public void Exit() {
        Closing();
    }

    public void UnEquip() {
        if(casheEmplyee == null)
            return;
        UserProfile up = StaticHelper.GetUserProfile();
        // The ID must exist in the profile's employee map, since the dictionary indexer throws
        // otherwise. Nothing is refreshed when the slot was already empty.
        UserEmployee ue = up.getUserEmployeeMap()[casheEmplyee.getEmployeeID()];
        if(ue.getEmployeeItem().ContainsKey(pageId)) {
            ue.getEmployeeItem().Remove(pageId);
            staffPromoteScript.RefreshEq(ue);
        }
    }

    public void Equip(int item_id) {
        if(casheEmplyee == null)
            return;
        UserProfile up = StaticHelper.GetUserProfile();
        UserEmployee ue = up.getUserEmployeeMap()[casheEmplyee.getEmployeeID()];

        // The first item whose tab id matches item_id goes into slot pageId and replaces any
        // earlier one; removing first keeps Dictionary.Add from throwing on an existing key. If no
        // item matches, nothing changes. The item's type is not compared with pageId here.
        foreach (GameItem gi in up.getUserEmployeeItemMap().Values) {
            if((int)gi.getItemTabId() == item_id) {
                if(ue.getEmployeeItem().ContainsKey(pageId))
                    ue.getEmployeeItem().Remove(pageId);
                ue.getEmployeeItem().Add(pageId, gi);
                staffPromoteScript.RefreshEq(ue);
                break;
            }
        }        
    }
}
