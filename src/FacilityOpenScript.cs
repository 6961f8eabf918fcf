/*
 * Shows or hides facility buildings according to the user's office level. Awake stores the
 * component as a shared instance, which other code reaches through GetInstance. StartChecking
 * reads the level once and, for slots 2, 3, 4 and 7, shows either the building image or its
 * construction site. It also calls EntranceScript for the car park and EmptyLandManager for the
 * land slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacilityOpenScript : MonoBehaviour {

    public Button[] BuildingButton;
    public GameObject[] BuildingImage;
    public GameObject[] ConstructionSite;

    /// <summary>
    /// Set in Awake, so GetInstance returns null until then, and the last instance to wake replaces
    /// any earlier one.
    /// </summary>
    private static FacilityOpenScript instance;

    public static FacilityOpenScript GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// id indexes BuildingButton directly, so an out-of-range id throws.
    /// </summary>
    public void OnOffButton(int id, bool OnOff)
    {
        BuildingButton[id].interactable = OnOff;
        
    }

    public void StartChecking()
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        int companyLv = (int)userProfile.getUserOfficeLv();
        // Slot ids index both BuildingImage and ConstructionSite, so each array needs at least
        // eight entries for id 7.
        int id = 0;

        id = 2; //駐車場
        // Example: at level 4 the car park opens, while land (5), clinic (15) and my room (25)
        // still show construction sites.
        if (companyLv >= 4)
        {
            //駐車場が開放されている場合
            EntranceScript.GetInstance().OpenCarPark();
            BuildingImage[id].gameObject.SetActive(true);
            ConstructionSite[id].gameObject.SetActive(false);
        }
        else
        {
            //駐車場が開放されていない
            BuildingImage[id].gameObject.SetActive(false);
            ConstructionSite[id].gameObject.SetActive(true);
        }

        id = 3; //マイルーム
        if (companyLv >= 25)
        {
            //マイルームが開放されている場合
            BuildingImage[id].gameObject.SetActive(true);
            ConstructionSite[id].gameObject.SetActive(false);
        }
        else
        {
            //マイルームが開放されていない
            BuildingImage[id].gameObject.SetActive(false);
            ConstructionSite[id].gameObject.SetActive(true);
        }

        id = 4; //土地
        if (companyLv >= 5)
        {
            //土地が開放されている場合
            EmptyLandManager.GetInstance().InSalesBoard();

            BuildingImage[id].gameObject.SetActive(true);
            ConstructionSite[id].gameObject.SetActive(false);
        }
        else
        {
            //土地が開放されていない
            EmptyLandManager.GetInstance().OutSalesBoard();

            BuildingImage[id].gameObject.SetActive(false);
            ConstructionSite[id].gameObject.SetActive(true);
        }

        id = 7; //クリニック
        if (companyLv >= 15)
        {
            //クリニックが開放されている場合
            BuildingImage[id].gameObject.SetActive(true);
            ConstructionSite[id].gameObject.SetActive(false);
        }
        else
        {
            //クリニックが開放されていない
            BuildingImage[id].gameObject.SetActive(false);
            ConstructionSite[id].gameObject.SetActive(true);
        }
    }
}
