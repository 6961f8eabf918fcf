/*
 * Implements one row of the investment list. Row 0 shows room level, name and maximum capacity;
 * rows 1 and up show a shop item either as locked (level 0) or with its sprite, sale price and
 * upgrade cost. Upgrade spends friend points to raise an item's level and asks the controller to
 * rebuild the list in place, or for row 0 hands off to ZoomUIScript's room upgrade. OnPointerDown
 * and OnDrag track dragging so a drag does not count as a tap, and turn the drag into ScrollRect
 * velocity.
 */
using AssemblyCSharp;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
#pragma warning disable 0168

public class ShopInvestObject : EnhancedScrollerCellView
{
    public ScrollRect scrollRect;
    public ShopInvestController controller;
    public ImageTextLinker2D ITL;

    private DataObject.UserShopItem userShopItem;
    private int dataIndex;
    /// <summary>
    /// Set by OnDrag and cleared by OnPointerDown; Upgrade ignores taps while it is true.
    /// </summary>
    private bool isMoved;
    private Vector3 lastPos;
    /// <summary>
    /// The first OnDrag after a press only records the start position, so velocity is computed from
    /// two sampled positions.
    /// </summary>
    private bool firstFrame = true;

    public void Setup(int _dataIndex, DataObject.UserShopRoom _usr)
    {
        dataIndex = _dataIndex; //0
        dataInput0(_usr);
    }

    public void Setup(int _dataIndex, DataObject.UserShopItem _usi)
    {
        dataIndex = _dataIndex; //1 - 10
        userShopItem = _usi;
        dataInput(_usi);
    }

    private void dataInput0(DataObject.UserShopRoom _usr)
    {
        ITL.OnlyOneActive(1);
        ITL.ImageActive(0, true);
        ITL.ChangeSpriteWithSize(0, 0); //room 1 because it is invest;
        ITL.RectActive(0, false);
        ITL.PutText(0, "Lv." + _usr.getUserShopRoomLevel().ToString() + " " + GameText.getInstance().GetRoomName(_usr.getUserShopRoomID()));
        ITL.PutText(1, GameText.getInstance().langMap[100164] + ": " + FormulaUtils.CalculateMaxCap(_usr).ToString());
    }

    private void dataInput(DataObject.UserShopItem _usi)
    {
        if (dataIndex > 0)
        {
            ITL.OnlyOneActive(0);
            // Level 0 shows placeholder text and "?" as the price; level 1 and up show the sprite
            // and sale price. The upgrade cost in text slot 2 is set in both cases.
            if (_usi.getShopItemLevel() == 0)
            {
                //lv0 = UnlockList
                ITL.RectActive(0, true);
                ITL.ImageActive(0, false);
                ITL.PutText(0, GameText.getInstance().langMap[100162]);
                ITL.PutText(3, GameText.getInstance().langMap[100161]); //upgrade
                ITL.PutText(1, GameText.getInstance().langMap[100163] + ": ?");
            }
            else
            {
                //lv1++ = Normal
                ITL.ImageActive(0, true);
                Sprite returnSprite = ShopItemUtils.LoadItemSprites(_usi.getShopItemBelongRoomID(), _usi.getShopItemID());
                ITL.ChangeSprite(0, returnSprite);
                ITL.RectActive(0, false);
                ITL.PutText(0, "Lv." + _usi.getShopItemLevel().ToString() + " " + GameText.getInstance().GetShopItemName(_usi.getShopItemBelongRoomID(), _usi.getShopItemID()));
                ITL.PutText(3, GameText.getInstance().langMap[100051]); //UPGRADE
                ITL.PutText(1, GameText.getInstance().langMap[100163] + ":" + FormulaUtils.CalculateItemSalesPrice(_usi));
            }
            ITL.PutText(2, (double)FormulaUtils.CalculateItemUpgradeCost(_usi));
        }
    }

    public void Upgrade()
    {
        if (isMoved) { return; }
        if (dataIndex > 0)
        {
            // The check uses userShopItem's cost, while the deduction and level change read the
            // item by dataIndex from the profile's room.
            if ((double)FormulaUtils.CalculateItemUpgradeCost(userShopItem) > (double)StaticHelper.GetUserProfile().getUserFriendPts())
            {
                StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100160]); //no more chips!
                return;
            }
            int roomFloor = ZoomUIScript.GetInstance().GetFloorNum();
            DataObject.UserProfile up = StaticHelper.GetUserProfile();
            // The room key is the zoomed floor number plus one, so floor 0 reads room 1.
            DataObject.UserShopRoom temp = up.getUserShopRoomMap()[roomFloor + 1];
            StaticHelper.addUserProfileValue_FriendPt((double)-1 * FormulaUtils.CalculateItemUpgradeCost(temp.getUserShopRoomItemMap()[dataIndex]));
            temp.getUserShopRoomItemMap()[dataIndex].setShopItemLevel(temp.getUserShopRoomItemMap()[dataIndex].getShopItemLevel() + 1);
            // Saves the profile after both the deduction and the level increase.
            StaticHelper.UpdateUserProfile(up);
            userShopItem = temp.getUserShopRoomItemMap()[dataIndex];
            // Setup_lite rebuilds the rows and keeps the scroll position, so this cell is set up
            // again with the new level.
            this.controller.Setup_lite(temp);
        }
        else if (dataIndex == 0)
        {
            ZoomUIScript.GetInstance().Upgrade();
        }
    }

    public void OnPointerDown()
    { // called on click
        isMoved = false;
        firstFrame = true;
    }

    public void OnDrag()
    {
        isMoved = true;
        if (firstFrame)
        {
            firstFrame = false;
            lastPos = Input.mousePosition;
            // At drag start, a position beyond 0 to 1 is pulled back just inside the range, to
            // 0.99 or 0.01.
            if (scrollRect.verticalNormalizedPosition > 1)
            {
                scrollRect.verticalNormalizedPosition = 0.99f;
            }
            else if (scrollRect.verticalNormalizedPosition < 0)
            {
                scrollRect.verticalNormalizedPosition = 0.01f;
            }
        }
        else
        {
            Vector3 newPos = Input.mousePosition;
            // The vertical move is scaled by 1000 over the screen height, then by 25 for velocity:
            // 10 px on a 1000 px screen gives yy=10 and velocity 250.
            float yy = (newPos.y - lastPos.y) / Screen.height * 1000;
            scrollRect.velocity = new Vector2(0, yy * 25);
            lastPos = Input.mousePosition;
        }
    }



}
