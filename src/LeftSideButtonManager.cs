/*
 * Stacks storage bars on the left side of the screen and keeps one bar per icon kind. Callers
 * reserve a slot with GetShow_Y, which hands out Y positions 100 units apart from -420 downward.
 * ShowInventory reuses or clones the bar for an icon, and RemoveShowingObj frees a slot and
 * destroys its bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeftSideButtonManager : MonoBehaviour
{
    /// <summary>
    /// Starts at 1, so barIconSprite is indexed with the value minus one; storage uses sprite 0.
    /// </summary>
    public enum LeftSideBarIcon
    {
        storage = 1,
        ItemInventory,
        pm_UpgradeEmployee,
        pm_CashEarn,
        pm_FillProduct,
        pm_CollectMoneyPool,
        pm_EarnLikeFace,
        pm_UpgradeRoom,
        pm_WatchAds,
        pm_BuyResources
    }
    private static LeftSideButtonManager Instance;
    public ShareStorageBar ShareStorageBar_Clone;

    float First_Y = -420f;
    float Next_Y = -100f;
    List<GameObject> ShowingObjectList = new List<GameObject>();
    Dictionary<int, ShareStorageBar> ShowingBar = new Dictionary<int, ShareStorageBar>();
    public Sprite[] barIconSprite;

    public static LeftSideButtonManager GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// An object already listed keeps its current local Y; a new one is appended and gets First_Y +
    /// (count - 1) × Next_Y, for example -620 as the third.
    /// </summary>
    public float GetShow_Y(GameObject go)
    {
        if (ShowingObjectList.Contains(go))
        {
            return go.transform.localPosition.y;
        }
        else
        {
            ShowingObjectList.Add(go);
            return First_Y + (ShowingObjectList.Count - 1) * Next_Y;
        }
    }

    /// <summary>
    /// Does nothing unless go is listed; index must be the icon key that ShowInventory used, or the
    /// bar lookup fails.
    /// </summary>
    public void RemoveShowingObj(GameObject go, int index)
    {
        if (ShowingObjectList.Contains(go))
        {
            ShowingObjectList.Remove(go);
            Destroy(ShowingBar[index].gameObject);
            ShowingBar.Remove(index);
        }
    }

    public void ShowInventory(float originalInventory, float maxInventory, float currentInventory, float delayCall, GameObject flyObj, LeftSideBarIcon iconIndex, bool isMission)
    {
        ShareStorageBar sBar;

        // One bar per icon kind: an existing bar is updated in place, otherwise the template is
        // cloned under the same parent at the same spot.
        if (ShowingBar.ContainsKey((int)iconIndex))
        {
            sBar = ShowingBar[(int)iconIndex];
        }
        else
        {
            sBar = GameObject.Instantiate(ShareStorageBar_Clone);
            sBar.transform.SetParent(ShareStorageBar_Clone.transform.parent);
            sBar.transform.localScale = new Vector3(1f, 1f, 1f);
            sBar.transform.localPosition = new Vector3(ShareStorageBar_Clone.transform.localPosition.x, ShareStorageBar_Clone.transform.localPosition.y, ShareStorageBar_Clone.transform.localPosition.z);
            ShowingBar.Add((int)iconIndex, sBar);
        }

        sBar.ShowInventory(originalInventory, maxInventory, currentInventory, delayCall, flyObj, barIconSprite[(int)((int)iconIndex-1)], (int)iconIndex, isMission);
    }
}
