/*
 * Supplies an EnhancedScroller with the rows of a map of upgrade items. Setup stores the map and
 * sets the count, parks the cell prefab off screen, registers this object as the delegate and
 * reloads. The scroller then asks for the cell count, the height and each cell view, and the view
 * for data index i is filled from map key i + 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;


public class UpgradeObjectController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller myScroller;
    public UpgradeItemObj ListObject_pf;
    private Dictionary<ObscuredInt, UserUpgradeItem> cacheMap = new Dictionary<ObscuredInt, UserUpgradeItem>();
    /// <summary>
    /// The list shows 9 cells until Setup replaces this with the map's count.
    /// </summary>
    private int listSize = 9;

    private SpriteChooser sc;

    void Start()
    {

    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return this.listSize;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell uses the prefab's height.
        return this.ListObject_pf.GetComponent<RectTransform>().rect.height;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The scroller recycles views from the prefab, and each one's z position is reset to 0.
        UpgradeItemObj item = scroller.GetCellView(this.ListObject_pf) as UpgradeItemObj;
        item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(item.GetComponent<RectTransform>().anchoredPosition3D.x, item.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
        // Map keys start at 1, so data index 0 reads key 1; the icon is chosen by the item's
        // upgrade ID.
        item.Setup(dataIndex, this.cacheMap[dataIndex + 1], sc.GetSprite((int)cacheMap[dataIndex + 1].getUpgradeItemID()));

        return item;
    }

    public void Setup(Dictionary<ObscuredInt, UserUpgradeItem> setUpList, SpriteChooser _sc)
    {
        sc = _sc;
        Vector3 wtf = this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        // Only the Container's z position is zeroed; x and y are kept.
        this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(wtf.x, wtf.y, 0);
        this.cacheMap = setUpList;
        this.listSize = setUpList.Count;
        // The template prefab is moved to x 3000 so it stays out of view.
        this.ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000, 0, 0);
        // The delegate must be set before ReloadData, which queries it for count, sizes and cells.
        this.myScroller.Delegate = this;
        this.myScroller.ReloadData();
    }
}
