/*
 * Loads the project table from the ProjectList text resource into projectMap, one project per line
 * without a '#', keyed by the ID in the first column. Each project's items are copied from
 * ProjectItemDetailDatabase's map, with the project ID used as the industry type, so that database
 * must be loaded first or the lookup throws. Job types in the fourth column become unlock entries.
 * initDatabase runs the whole parse synchronously and then calls the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

public class ProjectDatabase
{
    private DispatchCallback callBack;
    private Dictionary<int, DataObject.UserProject> projectMap = new Dictionary<int, DataObject.UserProject>();
    private string configurePath = "ProjectList";
    //---------------------

    /** 実体 */
    static ProjectDatabase instance = new ProjectDatabase();
    /** 唯一のインスタンスを取得 */
    public static ProjectDatabase getInstance()
    {
        return ProjectDatabase.instance;
    }

    public delegate void DispatchCallback();

    public ProjectDatabase()
    {}

    public Dictionary<int, DataObject.UserProject> GetProjectMap()
    {
        return projectMap;
    }

    public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack)
    {
        callBack = _callBack;
        initBuildingList();
    }

    void initBuildingList()
    {
        // If the asset is missing, the as-cast yields null and reading text throws.
        TextAsset textAsset = Resources.Load("TextAsset/" + configurePath) as TextAsset;
        String data = textAsset.text;

        var splitedStr = data.Split('\n');
        // A new dictionary is made on each load, so a repeated initDatabase rebuilds the table
        // instead of throwing on duplicate IDs; a caller that still holds the old dictionary keeps
        // the stale entries.
        projectMap = new Dictionary<int, DataObject.UserProject>();

        for (int index = 0; index < splitedStr.Length; index++)
        {
            var line = splitedStr[index];

            // A '#' anywhere in the line skips the whole line, not just the text after it.
            if (line.Length > 0 && !line.Contains("#") && line != string.Empty)
            {
                // Every tab and space is stripped, so no field in this file can contain a space;
                // column 1 is never read.
                line = line.Replace("\t", string.Empty);
                line = line.Replace(" ", string.Empty);
                var lineSplit = line.Split(',');
                DataObject.UserProject userProject = new DataObject.UserProject();

                userProject.setUserProjectID(int.Parse(lineSplit[0]));

                // "3=5" gives items 3 and 5, and "3" gives item 3 alone. An empty list is skipped.
                if (lineSplit[2] != string.Empty)
                {
                    var splitUnlockItem = lineSplit[2].Split('=');
                    for (int i = 0; i < splitUnlockItem.Length; i++)
                    {
                        DataObject.UserProjectItem item = new DataObject.UserProjectItem();
                        item.copyFrom(ProjectItemDetailDatabase.getInstance().GetItemDetailMap()[(IndustryType)int.Parse(lineSplit[0])][int.Parse(splitUnlockItem[i])]);

                        // Items are keyed by their position from 1, not by item ID: "3=5" stores
                        // item 3 under key 1 and item 5 under key 2.
                        userProject.getUserItemMap().Add(i + 1, item);
                    }
                }

                if (lineSplit[3] != string.Empty)
                {
                    var splitUnlockJob = lineSplit[3].Split('=');
                    for (int i = 0; i < splitUnlockJob.Length; i++)
                    {
                        DataObject.UserEmployee userEm = new DataObject.UserEmployee();
                        userEm.setEmployeeJobType(int.Parse(splitUnlockJob[i]));
                        // Job types are added in file order, with no check for duplicates.
                        userProject.getUserUnlockJobMap().Add(userEm);
                    }
                }

                // A repeated project ID throws ArgumentException here and ends the load before the
                // callback runs.
                projectMap.Add(int.Parse(lineSplit[0]), userProject);
            }
        }
        callBack();
    }
 }
