/*
 * Feeds a paged EnhancedScroller with the items of one slot type, two per cell, for either one
 * employee or none. Setup stores the slot id and employee and builds the_list through makeList. It
 * then makes itself the scroller delegate and reloads, after which the scroller pulls cell counts
 * and views from the three delegate methods. makeList puts the employee's own item for that slot
 * first, followed by each profile item of that type that no employee above level zero holds in
 * that slot. pageId 2 switches cells to their non-normal visual.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DataObject;
using EnhancedUI.EnhancedScroller;
using CodeStage.AntiCheat.ObscuredTypes;

public class AccVehController : MonoBehaviour, IEnhancedScrollerDelegate {

    public EnhancedScroller myScroller;
    public AccVehObject ListObject_pf;
    public AccVehListScript accVehListScript;

    private List<GameItem> the_list = new List<GameItem>();
    private Dictionary<int, int> amount_list = new Dictionary<int, int>();
    private UserEmployee casheEmplyee;
    /// <summary>
    /// Stays at -999 until a Setup overload stores the slot id that makeList and GetCellView read.
    /// </summary>
    private int pageId = -999;
    private bool haveEq;
    int listSize = 10;

    /// <summary>
    /// Returns ceil((Count + 1) / 2), because the list is shifted by one so that the first cell has
    /// an empty left slot. Count 0 gives 1 cell, 2 gives 2, 3 gives 2 and 4 gives 3.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller) {
        int count = (int)((float)(the_list.Count + 1) / 2f);
        if((the_list.Count + 1) % 2 == 1)
            count += 1;
        return count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
        return ListObject_pf.GetComponent<RectTransform>().rect.width;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
        // Recycled views get their z forced to 0 while keeping their x and y.
        var cellView = scroller.GetCellView(ListObject_pf) as AccVehObject;
        cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0f);       
        bool normalVisual = true;
        if(pageId == 2)
            normalVisual = false;
        
        // Cell k takes the_list[2k-1] and the_list[2k]. In cell 0 the first entry stays null, and
        // in the last cell the second entry is null once 2k reaches Count. With 4 items, cell 2
        // holds item 3 and null.
        GameItem[] giArray = new GameItem[2];
        if(dataIndex > 0)
            giArray[0] = the_list[dataIndex * 2 - 1];

        if(dataIndex * 2 < the_list.Count)
            giArray[1] = the_list[dataIndex * 2];

        cellView.SetUp_new(dataIndex, giArray, normalVisual);
        return cellView;
    }

    public void Setup(int _pageId, UserEmployee _ue) {
        pageId = _pageId;
        casheEmplyee = _ue;
 
        // Only the z of the sibling named Container is reset; its x and y keep their values.
        RectTransform y = base.transform.parent.Find("Container").GetComponent<RectTransform>();
        Vector3 x = y.anchoredPosition3D;
        base.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x.x, x.y, 0f);

        // The list is rebuilt before ReloadData, because the reload calls back into
        // GetNumberOfCells and GetCellView, which both read the_list.
        makeList();
        
        // The prefab is pushed to x 3000 so it stays out of view while it serves as the template
        // passed to scroller.GetCellView.
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000f, 0f, 0f);
        myScroller.Delegate = this;
        myScroller.ReloadData();

        RectTransform _pt_1 = y.GetComponent<RectTransform>();
        RectTransform _pt_2 = base.GetComponent<RectTransform>();
        // Container is widened to one unit more than this object when it is narrower, and its
        // layout group then stops stretching children to fill the width.
        if(_pt_1.sizeDelta.x < _pt_2.sizeDelta.x) {
            _pt_1.sizeDelta = new Vector2(_pt_2.sizeDelta.x + 1, _pt_1.sizeDelta.y);
        }

        _pt_1.GetComponent<HorizontalLayoutGroup>().childForceExpandWidth = false;
    }

    public void Setup(int _pageId) {
        pageId = _pageId;
        casheEmplyee = null;

        RectTransform y = base.transform.parent.Find("Container").GetComponent<RectTransform>();
        Vector3 x = y.anchoredPosition3D;
        base.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x.x, x.y, 0f);

        makeList();
        
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000f, 0f, 0f);
        myScroller.Delegate = this;
        myScroller.ReloadData();
    }

    private void makeList() {
        // haveEq is true only for page 1 or 2 when the cached employee holds an item under that
        // same key; any other page id leaves it false.
        if(casheEmplyee == null)
            haveEq = false;
        else if(pageId == 1 && casheEmplyee.getEmployeeItem().ContainsKey(1))
            haveEq = true;
        else if(pageId == 2 && casheEmplyee.getEmployeeItem().ContainsKey(2))
            haveEq = true;
        else
            haveEq = false;

        the_list.Clear();
        // When the edited employee's level is above zero, its own item is in this list, so the
        // loop below skips it and it appears only once, at index 0.
        List<int> equipedList = makeEquipedList();
        
        if(haveEq)
            the_list.Add(casheEmplyee.getEmployeeItem()[pageId]);

        UserProfile up = StaticHelper.GetUserProfile();
        foreach (GameItem j in up.getUserEmployeeItemMap().Values) {
            if((int)j.getItemType() == pageId && !equipedList.Contains((int)j.getItemTabId()))
                the_list.Add(j);
        }
    }
    
    /// <summary>
    /// Collects the tab ids of items held in slot pageId by employees of level above zero. The same
    /// id can appear more than once, which Contains tolerates.
    /// </summary>
    private List<int> makeEquipedList() {
        List<int> returnList = new List<int>();
        UserProfile up = StaticHelper.GetUserProfile();
        foreach (UserEmployee ue in up.getUserEmployeeMap().Values) {
            if((int)ue.getEmployeeLevel() > 0 && ue.getEmployeeItem().ContainsKey(pageId))
                returnList.Add((int)ue.getEmployeeItem()[pageId].getItemTabId());
        }
        return returnList;
    }
    
}
