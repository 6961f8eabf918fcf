/*
 * Holds one guide mission for a tab button and, when pressed, asks GuideMissionManager to show it.
 * Setup_SubMission deselects every tab before this tab marks itself selected.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

public class GuideMissionTab : MonoBehaviour
{
    public Image MissionIcon;
    public GameObject Tab_Select;
    public GameObject Tab_NotSelect;

    UserGuideMission cacheMission;

    public void Setup(UserGuideMission _ugm)
    {
        this.cacheMission = _ugm;
    }

    public void Press(int TabID)
    {
        // A tab with no mission from Setup ignores presses.
        if (cacheMission != null)
        {
            GuideMissionManager.GetInstnace().Setup_SubMission(cacheMission, TabID);
            Tab_NotSelect.SetActive(false);
            Tab_Select.SetActive(true);

            SoundFXManager.GetInstance().PlaySmallClick();
        }
    }

    public void NotSelected()
    {
        Tab_NotSelect.SetActive(true);
        Tab_Select.SetActive(false);
    }

    void OnDestroy()
    {
        cacheMission = null;
    }
}
