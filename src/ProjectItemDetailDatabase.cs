/*
 * Loads project item details from the ProjectItemList text resource into two maps grouped by
 * industry type. itemDetailMap holds each item's name, team cap, cost time and profit. itemStarMap
 * holds three values per item, keyed by star levels 1 to 3. ProjectDatabase copies its project
 * items out of itemDetailMap, so this load has to finish first. initDatabase parses synchronously
 * and then calls the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using System.Globalization;

public class ProjectItemDetailDatabase
{
    private DispatchCallback callBack;
    private Dictionary<IndustryType, Dictionary<int, DataObject.UserProjectItem>> itemDetailMap = new Dictionary<IndustryType, Dictionary<int, DataObject.UserProjectItem>>();
    /// <summary>
    /// Nested as industry type, then item ID, then star level 1 to 3, then the value read from
    /// columns 6 to 8.
    /// </summary>
    private Dictionary<IndustryType, Dictionary<int, Dictionary<int, double>>> itemStarMap = new Dictionary<IndustryType, Dictionary<int, Dictionary<int, double>>>();
    private string configurePath = "ProjectItemList";
    //---------------------

    /** 実体 */
    static ProjectItemDetailDatabase instance = new ProjectItemDetailDatabase();
    /** 唯一のインスタンスを取得 */
    public static ProjectItemDetailDatabase getInstance()
    {
        return ProjectItemDetailDatabase.instance;
    }

    public delegate void DispatchCallback();

    public ProjectItemDetailDatabase()
    {}

    public Dictionary<IndustryType, Dictionary<int, DataObject.UserProjectItem>> GetItemDetailMap()
    {
        return itemDetailMap;
    }

    public Dictionary<IndustryType, Dictionary<int, Dictionary<int, double>>> GetItemStarMap()
    {
        return itemStarMap;
    }

    public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack)
    {
        callBack = _callBack;
        initBuildingList();
    }



    void initBuildingList()
    {

         

        TextAsset textAsset = Resources.Load("TextAsset/" + configurePath) as TextAsset;
        String data = textAsset.text;

        var splitedStr = data.Split('\n');

        // Only itemDetailMap is renewed here; itemStarMap keeps its entries, so a second load
        // throws when star 1 is added again for an item that is already there.
        itemDetailMap = new Dictionary<IndustryType, Dictionary<int, DataObject.UserProjectItem>>();

        for (int index = 0; index < splitedStr.Length; index++)
        {
           var line = splitedStr[index];

            if (line.Length > 0 && !line.Contains("#") && line != string.Empty)
            {
                line = line.Replace("\t", string.Empty);
                // Only spaces that directly follow a comma are removed, unlike the full strip in
                // ProjectDatabase, so item names can keep inner spaces.
                line = line.Replace(", ", ",");
                var lineSplit = line.Split(',');

                // Inner dictionaries are created the first time each industry type is seen, so
                // later lines can add to them directly.
                if (!itemDetailMap.ContainsKey((IndustryType)int.Parse(lineSplit[0])))
                {
                    itemDetailMap.Add((IndustryType)int.Parse(lineSplit[0]), new Dictionary<int, DataObject.UserProjectItem>());
                }

                if (!itemStarMap.ContainsKey((IndustryType)int.Parse(lineSplit[0])))
                {
                    itemStarMap.Add((IndustryType)int.Parse(lineSplit[0]), new Dictionary<int, Dictionary<int, double>>());
                }

                IndustryType type = (IndustryType)int.Parse(lineSplit[0]);

                DataObject.UserProjectItem item = new DataObject.UserProjectItem();
                item.setProjectItemID(int.Parse(lineSplit[1]));
                item.setProjectItemName(lineSplit[2]);
                item.setProjectItemTeamCap(int.Parse(lineSplit[3]));
                // InvariantCulture makes '.' the decimal separator, so "1.5" parses the same
                // whatever the device locale.
                item.setProjectItemCostTime(double.Parse(lineSplit[4], CultureInfo.InvariantCulture));
                item.setProjectItemProfit(double.Parse(lineSplit[5], CultureInfo.InvariantCulture));

                // A second line with the same industry type and item ID throws ArgumentException
                // here.
                itemDetailMap[type].Add(int.Parse(lineSplit[1]), item);
                if (!itemStarMap[type].ContainsKey(int.Parse(lineSplit[1])))
                {
                    itemStarMap[type].Add(int.Parse(lineSplit[1]), new Dictionary<int, double>());
                }

                // Example: "1,3,Small Shop,4,60,120.5,10,20,30" stores item 3 under industry type
                // 1, and its star values become {1: 10, 2: 20, 3: 30}. A line with fewer than nine
                // fields throws on the index.
                itemStarMap[type][int.Parse(lineSplit[1])].Add(1, double.Parse(lineSplit[6], CultureInfo.InvariantCulture));
                itemStarMap[type][int.Parse(lineSplit[1])].Add(2, double.Parse(lineSplit[7], CultureInfo.InvariantCulture));
                itemStarMap[type][int.Parse(lineSplit[1])].Add(3, double.Parse(lineSplit[8], CultureInfo.InvariantCulture));
            }
        }
        // Called with no null check, so a null callback throws after both maps are built.
        callBack();
    }
 }
