/*
 * Shows one scroller row holding up to two item boxes for picking an accessory or vehicle, and
 * turns a tap on a box into an equip or unequip request. SetUp_new builds the two boxes from the
 * hidden Object_pf template on first use and reuses them on later calls. It fills each box as the
 * unequip entry, an item card or a hidden slot. It also stores the items and row index that Press
 * later reads to decide what to equip, so SetUp_new must run before any Press.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using DataObject;

public class AccVehObject : EnhancedScrollerCellView {
    public ScrollRect scrollRect;
    public AccVehController controller;
    public AccVehListScript accVehListScript;
    public SpriteChooser[] bg_image;
    public GameObject Object_pf;

    /// <summary>
    /// Boxes created from the template, in slot order; grows to two on the first SetUp_new and is
    /// reused afterwards.
    /// </summary>
    private List<RectTransform> box_list = new List<RectTransform>();

    /// <summary>
    /// Tint colours for rarity values 4, 3, 2 and 1 (from this line down), applied to sprite 1 of
    /// an item card.
    /// </summary>
    private Color color_Leg = new Color(1.0f, 0.2509804f, 0.2509804f);
    private Color color_Epic = new Color(0.72156864f, 0.38039216f, 0.90588236f);
    private Color color_Rare = new Color(1.0f, 0.7647059f, 0f);
    private Color color_Common = new Color(1f, 1f, 1f);

    /// <summary>
    /// Items of the current row, indexed by slot; Press reads the tab id from here.
    /// </summary>
    private GameItem[] CasheItem;
    private int dataIndex;
    private bool isAccesory;
    private bool firstFrame = true;
    private bool is001;
    private bool isMoved;
    private Vector3 lastPos;

    public void Setup(int _dataIndex, GameItem _gi, bool _isAccesory)
    {
        
    }
    public void Setup_001(int _dataIndex, GameItem _gi, bool _isAccesory)
    {
        
    }

    /// <summary>
    /// Expects _gi to hold at least two entries, since both slots index into it.
    /// </summary>
    public void SetUp_new(int _dataIndex, GameItem[] _gi, bool _isAccesory) {
        CasheItem = _gi;
        dataIndex = _dataIndex;


        // Create Object
        for (int i = 0; i < 2; ++i) {
            if (box_list.Count <= i) {
                // The template is activated only while cloning so the clone starts active, then
                // deactivated again so the template itself stays hidden.
                Object_pf.SetActive(true);
                GameObject go = Instantiate(Object_pf);
                go.transform.SetParent(transform);
                // SetParent keeps world scale by default, so local scale is reset to one to match
                // the row.
                go.transform.localScale = Vector3.one;
                // The slot number becomes the object name, which Press parses back into an index.
                go.name = i.ToString();
                box_list.Add(go.GetComponent<RectTransform>());
                Object_pf.SetActive(false);
            }
            // Slot 0 of row 0 is the unequip entry, matching the unequip case in Press; the item
            // passed there is not read.
            if (_dataIndex == 0 && i == 0) {
                dataInput(box_list[i], _gi[i], true);
            }
            else if (_gi[i] != null) {
                dataInput(box_list[i], _gi[i], false);
            }
            else {
                // A null item hides the whole box through rect 6.
                dataInput_rest(box_list[i]);
            }
        }
    }
    private void dataInput_rest(RectTransform _rest) {
        ImageTextLinker2D itl = _rest.GetComponent<ImageTextLinker2D>();
        itl.RectActive(6, false);
    }
    private void dataInput(RectTransform _rest, GameItem _gi, bool is001) {
        ImageTextLinker2D itl = _rest.GetComponent<ImageTextLinker2D>();
        itl.RectActive(6, true);
        // The unequip entry shows rect 4 and hides rect 5, which holds the item details.
        if (is001) {
            itl.RectActive(4, true);
            itl.RectActive(5, false);
        }
        else {
            itl.RectActive(4, false);
            itl.RectActive(5, true);
            itl.PutText_Outline(0, GameText.getInstance().GetAccessoryName((int)_gi.getItemId()));
            SpriteChooser SC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC);
            // Icon index is item id minus 1001, so item id 1001 uses sprite 0 and 1005 uses sprite
            // 4.
            itl.ChangeSpriteWithSize(0, SC.GetSprite((int)(_gi.getItemId()) - 1000 - 1));

            // Rarity values outside 1 to 4 leave sprite 1 with whatever colour the reused box last
            // had.
            if ((int)_gi.getItemRarity() == 1) {
                itl.ColorSprite(1, color_Common);
            }
            else if ((int)_gi.getItemRarity() == 2) {
                itl.ColorSprite(1, color_Rare);
            }
            else if ((int)_gi.getItemRarity() == 3) {
                itl.ColorSprite(1, color_Epic);
            }
            else if ((int)_gi.getItemRarity() == 4) {
                itl.ColorSprite(1, color_Leg);
            }
            // Each of the four stats shows a "+N" row only when positive; zero or negative hides
            // that row. For example, a charisma of 3 shows "+3".
            int added = (int)_gi.getItemCharismaValue();
            if (added > 0) {
                itl.RectActive(0, true);
                itl.PutText_Outline(1, "+" + added.ToString());
            }
            else {
                itl.RectActive(0, false);
            }

            added = (int)_gi.getItemFameValue();
            if (added > 0) {
                itl.RectActive(1, true);
                itl.PutText_Outline(2, "+" + added.ToString());
            }
            else {
                itl.RectActive(1, false);
            }
            added = (int)_gi.getItemSpeedValue();
            if (added > 0) {
                itl.RectActive(2, true);
                itl.PutText_Outline(3, "+" + added.ToString());
            }
            else {
                itl.RectActive(2, false);
            }
            added = (int)_gi.getItemProfitValue();
            if (added > 0) {
                itl.RectActive(3, true);
                itl.PutText_Outline(4, "+" + added.ToString());
            }
            else {
                itl.RectActive(3, false);
            }
        }
    }
    public void Press(GameObject _go) {
        // The name is "0" or "1", set when the box was created.
        int _index = System.Convert.ToInt32(_go.name);
        if (isMoved) {
            return;
        }
        if (dataIndex == 0 && _index == 0) {
            accVehListScript.UnEquip();
        }
        else {
            // Any other slot equips the cached item of that slot by its tab id; the list is closed
            // after either action.
            accVehListScript.Equip((int)CasheItem[_index].getItemTabId());
        }
        accVehListScript.Exit();
        SoundFXManager.GetInstance().PlaySmallClick();
    }

    public void OnPointerDown() {
        
    }

    public void OnDrag() {
        
    }
}
