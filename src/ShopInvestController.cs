/*
 * Feeds an EnhancedScroller with one room-summary cell followed by one cell per item of a shop
 * room. MakeList copies the room's items into theList, makeSprite loads each item's sprite under
 * keys 1 to Count, and ReloadData then pulls cells through the three delegate methods. Setup also
 * zeroes the Container's depth and moves the template cell out to x=3000. Setup_lite rebuilds the
 * same data but restores the scroll position.
 */
using AssemblyCSharp;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0168

public class ShopInvestController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller myScroller;
    public ShopInvestObject ListObject_pf;

    private DataObject.UserShopRoom userShopRoom;
    private Dictionary<int, Sprite> itemSpriteMap = new Dictionary<int, Sprite>();
    private List<DataObject.UserShopItem> theList = new List<DataObject.UserShopItem>();
    private int listSize = 10;

    private static ShopInvestController Instance;

    public static ShopInvestController GetInstance()
    {
        return Instance;
    }

    private void Awake()
    {
        Instance = this;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // The extra cell is row 0, the room summary; item i sits in row i+1.
        return theList.Count + 1;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row uses the template's height.
        return ListObject_pf.GetComponent<RectTransform>().rect.height;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        ShopInvestObject cellView = scroller.GetCellView(ListObject_pf) as ShopInvestObject;
        // Keeps the recycled cell's x and y but sets its z to 0.
        cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
        if (dataIndex == 0)
        { //this is for room details
            cellView.Setup(dataIndex, userShopRoom);
        }
        else
        {
            // Item rows are shifted by one: dataIndex 3 shows theList[2].
            cellView.Setup(dataIndex, this.theList[dataIndex - 1]);
        }
        return cellView;
    }

    public void Setup(DataObject.UserShopRoom _usr)
    {
        MakeList(_usr);
        makeSprite(_usr);
        Vector3 oldContainer = this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(oldContainer.x, oldContainer.y, 0);
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000, 0, 0);
        myScroller.Delegate = this;
        myScroller.ReloadData();

    }

    public void Setup_lite(DataObject.UserShopRoom _usr)
    {
        MakeList(_usr);
        makeSprite(_usr);
        // ReloadData moves the scroller, so the old position is saved here and written back
        // afterwards.
        float oldPos = myScroller.ScrollPosition;
        myScroller.Delegate = this;
        myScroller.ReloadData();
        myScroller.ScrollPosition = oldPos;
    }

    public void MakeList(DataObject.UserShopRoom _usr)
    {
        theList.Clear();
        userShopRoom = _usr;
        // Row order follows the order in which the item map enumerates its values.
        foreach (DataObject.UserShopItem usi in _usr.getUserShopRoomItemMap().Values)
        {
            theList.Add(usi);
        }
    }

    public void makeSprite(DataObject.UserShopRoom _usr)
    {
        itemSpriteMap.Clear();
        // Assumes the item map uses the consecutive keys 1 to Count, which also become the sprite
        // keys.
        for (int nn = 1; nn <= _usr.getUserShopRoomItemMap().Count; nn++)
        {
            DataObject.UserShopItem us = _usr.getUserShopRoomItemMap()[nn];
            Sprite themap = ShopItemUtils.LoadItemSprites(_usr.getUserShopRoomID(), us.getShopItemID());

            itemSpriteMap.Add(nn, themap);
        }
    }

    public Dictionary<int, Sprite> GetUnlockedItemSprite()
    {
        return itemSpriteMap;
    }

    public void Exit()
    {
        ZoomUIScript.GetInstance().CloseInvestment();
    }
}
