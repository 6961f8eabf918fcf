/*
 * Feeds an EnhancedScroller from the rooms of type 0 in the shop room database's hotel map, and
 * hands a chosen one to the build script. Setup rebuilds the list, moves the template aside,
 * registers this object as delegate and reloads. Each cell then gets its list index and room. The
 * list follows the map's enumeration order, and BuildThis relies on indexes from that same list.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class MapHouseController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller myScroller;
    public BuildMapHouseScript buildMapHouseScript;

    public MapHouseObject ListObject_pf;
    private List<DataObject.UserShopRoom> the_list = new List<DataObject.UserShopRoom>();

    private int listSize = 10;

    void Start()
    {

    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return the_list.Count;
    }

    /// <summary>
    /// Every cell takes the template's width, so all cells are the same size.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return ListObject_pf.GetComponent<RectTransform>().rect.width;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Cells are recycled from the template; the z position is reset to 0 before the cell is
        // filled.
        MapHouseObject cellView = scroller.GetCellView(ListObject_pf) as MapHouseObject;

        cellView.GetComponent<RectTransform>().anchoredPosition3D = 
            new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x, 
            cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0f);
        
        cellView.Setup(dataIndex, the_list[dataIndex]);

        return cellView;
    }

    public void Setup()
    {
        Vector3 tmpV = this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D =
            new Vector3(tmpV.x, tmpV.y, 0f);

        makeList();

        // The template itself is moved 3000 units to the side, so only cloned cells show.
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000f, 0f, 0f);

        myScroller.Delegate = this;
        myScroller.ReloadData();
    }

    void makeList()
    {
        the_list.Clear();

        var hotelMap = ShopRoomDatabase.getInstance().GetHotelMap();

        foreach (DataObject.UserShopRoom hm in hotelMap.Values)
        {
            if ((int)hm.getUserShopRoomType() == 0)
            {
                the_list.Add(hm);
            }            
        }
    }

    /// <summary>
    /// dataIndex must come from the list built by the latest Setup, or it may point at a different
    /// room or fall out of range.
    /// </summary>
    public void BuildThis(int dataIndex)
    {
        buildMapHouseScript.BuildIt(the_list[dataIndex]);
    }
}
