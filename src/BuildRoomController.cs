/*
 * Acts as the data source for the EnhancedScroller that lists buildable rooms. Setup rebuilds the
 * list from the room database, registers itself as the scroller's delegate, reloads and scrolls to
 * the user's office level. Cells are recycled copies of one prefab, each as wide as the prefab and
 * filled by BuildRoomObject.Setup.
 */
using UnityEngine;
using System.Collections.Generic;

using DataObject;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class BuildRoomController : MonoBehaviour, IEnhancedScrollerDelegate {
    public EnhancedScroller myScroller;
    public BuildRoomObject ListObject_pf;

    private int pageId;

    private List<UserShopRoom> shopList = new List<UserShopRoom>();

    int nowBuildTo = -999;
    int listSize = 10;

	// Use this for initialization
	void Start () {
        Vector3 vc = transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vc.x, vc.y, 0);
	}
	
    // enhanced
    public int GetNumberOfCells(EnhancedScroller scroller) {
        return shopList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
        return ListObject_pf.GetComponent<RectTransform>().rect.width;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
        BuildRoomObject bro = (scroller.GetCellView(ListObject_pf)) as BuildRoomObject;
        // A recycled cell may carry a z offset, so only z is reset.
        bro.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(bro.GetComponent<RectTransform>().anchoredPosition3D.x, bro.GetComponent<RectTransform>().anchoredPosition3D.y, 0);

        bro.Setup(dataIndex, shopList[dataIndex]);
        return bro;
    }

    public void Setup(int _pageId) {
        pageId = _pageId;

        makeList(pageId);

        // The template is parked off to the side at x 3000.
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000, 0, 0);

        
        // Scroll offset counts cells: office level 3 with 200-wide cells gives 600, or 400 in the
        // tutorial, where one level is subtracted.
        float defaultPos = (nowBuildTo) * ListObject_pf.GetComponent<RectTransform>().rect.width;

        myScroller.Delegate = this;
        // The delegate must be set before ReloadData, and the scroll position set after it so it
        // applies to the reloaded list.
        myScroller.ReloadData();
        myScroller.ScrollPosition = defaultPos;
    }

    private void makeList(int _pageId) {
        nowBuildTo = -999;

        UserProfile up = StaticHelper.GetUserProfile();
        shopList.Clear();

        Dictionary<int, UserShopRoom> map = ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv();
        // Keys must run from 1 to Count with no gaps, or a KeyNotFoundException is thrown.
        for (int i = 1; i <= map.Count; ++i) {
            shopList.Add(map[i]);
        }

        nowBuildTo = up.getUserOfficeLv();
        if (TowerFloorScript.GetInstance().GetIsTutor()) {
            nowBuildTo -= 1;
        }
        if (nowBuildTo == -999) {
            nowBuildTo = 0;
        }
    }
}
