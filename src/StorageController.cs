using System;
using System.Collections.Generic;
using DataObject;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class StorageController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller myScroller;
    public StorageObject ListObject_pf;
    public NewStorageScriptII newStorageII;
    Dictionary<int, List<UserSetting>> theList = new Dictionary<int, List<UserSetting>>();
    
    int listSize = 10, listNum = 1;
    
    
    void Start()
    {
    }
    
    
    void OnDestroy()
    {
        newStorageII = null;        
    }
    
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Each cell is one row of up to six items, so the cell count is the number of rows.
        return theList.Count;
    }
    
    
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // All rows use the height of the prefab, so every row is the same size.
        return ListObject_pf.GetComponent<RectTransform>().rect.height;
    }
    
    
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        StorageObject cellView = scroller.GetCellView(ListObject_pf) as StorageObject;
        // Resets z to 0 while keeping x and y, so a recycled cell sits flat on the canvas plane.
        cellView.GetComponent<RectTransform>().anchoredPosition3D = 
            new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x,
            cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0.0f);
        // listNum chooses how a row is drawn and must match the builder that filled theList: 1
        // after Setup, 2 after SetupII.
        if (listNum == 1)
            cellView.Setup(dataIndex, theList[dataIndex]);
        else if (listNum == 2)
            cellView.SetupII(dataIndex, theList[dataIndex]);
        return cellView;
    }
    
    public void Setup()
    {
        // listNum is set before the list is built and reloaded so that the cells come back drawn
        // the right way.
        listNum = 1;
        MakeList();
        Vector3 tempPosition = transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(tempPosition.x, tempPosition.y, 0f);
        // Moves the prefab far off to the side so that the template instance is not seen among the
        // real cells.
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000f, 0f, 0f);
        // The delegate is assigned before ReloadData because the reload queries these callbacks
        // for its cell count and views.
        myScroller.Delegate = this;
        myScroller.ReloadData();
    }
    
    public void SetupII()
    {
        listNum = 2;
        MakeListII();
        Vector3 tempPosition = transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(tempPosition.x, tempPosition.y, 0f);
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000f, 0f, 0f);
        myScroller.Delegate = this;
        myScroller.ReloadData();
    }
    
    // make list from userProfile. this "list" is then stored in the dictionary
    public void MakeList()
    {
        // Clearing first is required because Add throws on a key that is already present when the
        // list is rebuilt.
        theList.Clear();
        
        // get dictionary containing inventory items
        int n = 0;                                                                          // initialized index of what list are filled
        UserProfile userProfile = StaticHelper.GetUserProfile();                            // get userProfile data
        List<UserSetting> setting = new List<UserSetting>();                                // making a list to store values
        foreach (UserSetting value in userProfile.getUserProjectInventoryMap().Values)      // for each element in the value of userProfile "UserStting" collection
        {
            setting.Add(value);                                                             // adds each element to setting (our list)
            if (setting.Count >= 6)                                                         // as we add the elements, we imporse a limit on how many elements are added to our list, in this case, 6
            {
                // Each full row of six is stored under the next key, so keys stay 0, 1, 2... with
                // no gaps, which GetCellView relies on when it looks up theList[dataIndex].
                theList.Add(n, setting);                                                    // then after appling the cap on size, we create a key and its where "n" comes in. The key is assigned the list to 'store'
                setting = new List<UserSetting>();                                          // create a new list
                n++;                                                                        // and increment
            }
        }
        // Adds the last partial row, so 14 items give rows of 6, 6 and 2. With no items theList
        // stays empty and the scroller shows zero cells.
        if (setting.Count > 0)                                                              // if the setting (current list) count is not zero, we add it to the dictionary. to almost guarantee to add everything in our original dictionary value collection
        {
            theList.Add(n, setting);
        }
    }

    public void MakeListII()
    {
        theList.Clear();

        // get dictionary containing inventory items
        int n = 0;                                                                          // initialized index of what list are filled
        UserProfile userProfile = StaticHelper.GetUserProfile();                            // get userProfile data
        List<UserSetting> setting = new List<UserSetting>();                                // making a list to store values


        // Keys 1000 through 1011 are read by index, so each must be present in getUserSettingMap
        // or the lookup throws KeyNotFoundException.
        for (int i = 1000; i <= 1011; i++)
        {
            UserSetting temp = new UserSetting();                                           // create variable of type User Setting
            // The 10000 offset keeps these ids apart from employee item ids that share the same
            // row list, so a setting with item id 5 is shown as 10005.
            temp.setItemId(userProfile.getUserSettingMap()[i].getItemId() + 10000);         // using the key from a dictionary, get the itemId for that key and then add it in to temp with an 10000 flag
            temp.setItemValue(userProfile.getUserSettingMap()[i].getItemValue());            // set the itemValue to those that has those keys

            // Only settings with a value above zero get a cell, so a profile with every value at
            // zero adds no setting rows at all.
            if ( (double)userProfile.getUserSettingMap()[i].getItemValue() > 0)               // when these are zero, ignore them
            {
                setting.Add(temp);                                                          // adds each element to setting (our list)
                if (setting.Count >= 6)                                                     // as we add the elements, we imporse a limit on how many elements are added to our list, in this case, 6
                {
                    theList.Add(n, setting);                                                // then after appling the cap on size, we create a key and its where "n" comes in. The key is assigned the list to 'store'
                    setting = new List<UserSetting>();                                      // create a new list
                    n++;                                                                    // and increment
                }
            }
        }

        // Groups employee items by item id, where the stored value is how many items share that
        // id, so three items with id 7 give one entry of value 3.
        Dictionary<int, UserSetting> employeeItems = new Dictionary<int, UserSetting>();
        foreach (GameItem gameItem in userProfile.getUserEmployeeItemMap().Values)          // for each employee item of userProfile, count how many share an item id
        {
            if( employeeItems.ContainsKey((int)gameItem.getItemId())) {
                employeeItems [(int)gameItem.getItemId ()].setItemValue((double)employeeItems [(int)gameItem.getItemId ()].getItemValue() + 1);
            } else {
                UserSetting temp = new UserSetting ();
                temp.setItemId((int)gameItem.getItemId());
                temp.setItemValue(1);
                employeeItems.Add((int)temp.getItemId(), temp);
            }
        }
        // Setting and employee entries share one running list and one key counter, so a row can
        // hold both kinds, for example four settings followed by two employee items.
        foreach(UserSetting value in employeeItems.Values)
        {
            setting.Add(value);                                                             // adds each element to setting (our list)
            if (setting.Count >= 6)                                                         // as we add the elements, we imporse a limit on how many elements are added to our list, in this case, 6
            {
                theList.Add(n, setting);                                                    // then after appling the cap on size, we create a key and its where "n" comes in. The key is assigned the list to 'store'
                setting = new List<UserSetting>();                                          // create a new list
                n++;                                                                        // and increment
            }
        }


        if (setting.Count > 0)                                                              // if the setting (current list) count is not zero, we add it to the dictionary. to almost guarantee to add everything in our original dictionary value collection
        {
            theList.Add(n, setting);
        }


    }


}
