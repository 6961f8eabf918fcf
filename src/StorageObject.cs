/*
 * Acts as one EnhancedScroller row that shows up to six storage items from a list slice. Setup
 * selects the inventory display and SetupII the tool/accessory display; both store the list and
 * call dataInput. dataInput creates item clones lazily, names each by its slot index, fills them,
 * and hides unused slots. Press later turns the clicked clone's name back into that index to look
 * up the item in casheList.
 */
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using AssemblyCSharp;

public class StorageObject : EnhancedScrollerCellView
{
    public ScrollRect scrollRect;

    public StorageController controller;
    public GameObject item_pf;
    List<GameObject> item_list = new List<GameObject>();

    int storage_id = 1;
    /// <summary>
    /// 1 selects SetItem and 2 selects SetItemII; in Press, 2 also enables the sell action.
    /// </summary>
    int listNum = 1;

    List<DataObject.UserSetting> casheList;

    int dataIndex;

    private void OnDestroy()
    {
        controller = null;
        casheList = null;
    }

    public void Setup(int _dataIndex, List<UserSetting> _us_list)
    {
        listNum = 1;
        dataIndex = _dataIndex;
        casheList = _us_list;
        dataInput(_us_list);
    }

    public void SetupII(int _dataIndex, List<UserSetting> _us_list)
    {
        listNum = 2;
        dataIndex = _dataIndex;
        casheList = _us_list;
        dataInput(_us_list);
    }

    void dataInput(List<UserSetting> _us_list)
    {
        item_pf.SetActive(true);

        // At most six items are drawn, and list entries past the sixth are ignored. Pooled clones
        // for slots beyond the list are hidden rather than destroyed, so the row can be reused.
        for (int i = 0; i < 6; i++)
        {
            if (i < _us_list.Count)
            {
                if (i >= item_list.Count)
                {
                    GameObject createObj = GameObject.Instantiate(item_pf) as GameObject;
                    createObj.transform.parent = gameObject.transform;

                    createObj.transform.localScale = Vector3.one;

                    // Press relies on this name and parses it back to the index.
                    createObj.name = i.ToString();

                    item_list.Add(createObj);
                }

                item_list[i].SetActive(true);

                if (listNum == 1)
                {
                    SetItem(item_list[i], _us_list[i]);
                }
                else
                {
                    SetItemII(item_list[i], _us_list[i]);
                }
            }
            else
            {
                if (i < item_list.Count)
                {
                    item_list[i].SetActive(false);
                }
            }
        }

        item_pf.SetActive(false);
    }

    void SetItem(GameObject _go, DataObject.UserSetting _us)
    {
        ImageTextLinker2D texter = _go.GetComponent<ImageTextLinker2D>() as ImageTextLinker2D;
        SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.InventorySC);
        texter.ChangeSpriteWithSize(0, sc.GetSprite((int)_us.getItemId()));
        texter.PutText(0, "x" + _us.getItemValue());
       
        _go.GetComponent<StorageItem>().Setup(GameText.getInstance().GetInventoryName((int)_us.getItemId()));
    }

    void SetItemII(GameObject _go, DataObject.UserSetting _us)
    {
        ImageTextLinker2D texter = _go.GetComponent<ImageTextLinker2D>() as ImageTextLinker2D;
       
        // Ids above 10000 are construction tools. For example, id 11003 uses sprite index 11003 −
        // 11000 = 3 and name id 1003.
        if ((int)_us.getItemId() > 10000)
        {
            SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.ConstructionTools);
            texter.ChangeSpriteWithSize(0, sc.GetSprite((int)_us.getItemId() - (10000) - (1000)));
            _go.GetComponent<StorageItem>().Setup(GameText.getInstance().GetConstructionToolName((int)_us.getItemId() - 10000));
        }
        else
        {
            SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC);
            // Accessory ids map to sprites offset by 1001, so id 1005 uses sprite index 4, while
            // the name lookup uses the raw id.
            texter.ChangeSpriteWithSize(0, sc.GetSprite((int)_us.getItemId() - (1000) - 1));
            _go.GetComponent<StorageItem>().Setup(GameText.getInstance().GetAccessoryName((int)_us.getItemId()));
        }

        texter.PutText(0, "x" + _us.getItemValue());
    }
   
    public void Press(GameObject the_go)
    {
        // The clicked clone's name is its slot index, set when it was created in dataInput.
        int index = System.Convert.ToInt32(the_go.name);
        if (listNum == 2)
        {
            // Only the tool/accessory list reacts, and only accessories (ids up to 10000) open the
            // sell menu.
            if ((int)casheList[index].getItemId() > 10000)
            {

            }
            else
            {
                controller.newStorageII.OpenSellMenu((int)casheList[index].getItemId());
            }
        }
    }
}
