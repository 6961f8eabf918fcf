/*
 * Keeps one shared table of eight hard-coded progress missions, plus the player's active copies of
 * them. initDatabase fills missionMap, keyed by mission ID, and then calls the given callback
 * before it returns. DetectIfTask takes a setting's value off the goals of the matching missions
 * in userMissionMap, so a goal counts down rather than up. Both maps are handed out by reference,
 * so callers edit the same dictionaries this class reads.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ProgressMissionDatabase
{
    /// <summary>
    /// Stored only so initBuildingList can call it once the table is built; each initDatabase call
    /// replaces it.
    /// </summary>
    private DispatchCallback callBack;
    /// <summary>
    /// Filled only by initBuildingList and never cleared, so a second load throws ArgumentException
    /// on the repeated key 1.
    /// </summary>
    private Dictionary<int, DataObject.UserProgressMission> missionMap = new Dictionary<int, DataObject.UserProgressMission>();
    /// <summary>
    /// The player's missions, copies of the table's whose goal counts down to 0, keyed by mission
    /// ID. ProgressMissionManager.CheckNew adds them; they are kept for the session, not saved.
    /// </summary>
    private Dictionary<int, DataObject.UserProgressMission> userMissionMap = new Dictionary<int, DataObject.UserProgressMission>();
    //---------------------

    /** 実体 */
    static ProgressMissionDatabase instance = new ProgressMissionDatabase();
    /** 唯一のインスタンスを取得 */
    public static ProgressMissionDatabase getInstance()
    {
        // The static field initializer creates this instance, so every caller of getInstance
        // shares the same maps; an object made with the public constructor has its own empty maps.
        return ProgressMissionDatabase.instance;
    }

    public delegate void DispatchCallback();

    public ProgressMissionDatabase()
    {}

    public Dictionary<int, DataObject.UserProgressMission> GetMissionMap()
    {
        // Returns the live dictionary rather than a copy, so entries that callers add or change
        // are seen here too.
        return missionMap;
    }

    public Dictionary<int, DataObject.UserProgressMission> GetUserMissionMap()
    {
        return userMissionMap;
    }

    public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack)
    {
        // Loading is synchronous: the callback has already run by the time initDatabase returns.
        callBack = _callBack;
        initBuildingList();
    }

    /// <summary>
    /// Takes a setting's added value off the goal of the player's missions of its task: coins
    /// earned (1506) count for TOTAL_CASHFLOW, the town's industry upgrades (1804) for
    /// UNLOCK_INDUSTRY. No setting counts the SOLO_ tasks.
    /// </summary>
    public void DetectIfTask(int key, ObscuredDouble value)
    { 
        // Stays 0 for any key other than the two below; the type > 0 test then skips every
        // mission, so no goal changes.
        int type = 0;
        if (key == GameKey.UserSettingMapItem.Trophy_EarnMoney) {
            type = (int)MissionTaskType.TOTAL_CASHFLOW;
        } else if (key == GameKey.UserSettingMapItem.Town_Industry) {
            type = (int)MissionTaskType.UNLOCK_INDUSTRY;
        }
        foreach (DataObject.UserProgressMission mission in userMissionMap.Values) {
            if (type > 0 && (int)mission.getUserMissionType() == type) {
                // Example: a TOTAL_CASHFLOW mission with goal 100 and value 30 drops to 70.
                // Nothing here stops the goal from going below 0, and the table entries in
                // missionMap are left untouched.
                mission.setUserMissionGoal(mission.getUserMissionGoal() - value);
            }
        }
    }
    
    /// <summary>
    /// Builds the eight missions in order, each as a new object, under keys 1 to 8 that match their
    /// IDs, and keys each unlock entry by its setting's item ID. The callback runs only after every
    /// Add, so a listener sees the full table; a duplicate key throws before the callback is
    /// reached.
    /// </summary>
    void initBuildingList()
    {
        DataObject.UserSetting setting = null;
        DataObject.UserProgressMission mission;


        // Mission 1 is the only one whose unlock map stays empty.
        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(1);
        mission.setUserMissionType((int)MissionTaskType.TOTAL_CASHFLOW);
        mission.setUserMissionGoal(100);
        mission.setUserMissionPrizeType(2f);
        mission.setUserMissionPrizeAmount(5f);
        mission.setUserMissionPrizeExp(5f);
        missionMap.Add(1, mission);

        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(2);
        mission.setUserMissionType((int)MissionTaskType.UNLOCK_INDUSTRY);
        mission.setUserMissionGoal(1);
        mission.setUserMissionPrizeType(1f);
        mission.setUserMissionPrizeAmount(50f);
        mission.setUserMissionPrizeExp(5f);
        // setting gets a new object before each Add, so no two unlock entries share one
        // UserSetting.
        setting = new DataObject.UserSetting();
        setting.setItemId(1);
        mission.getUserMissionUnlockMap().Add(1, setting);
        missionMap.Add(2, mission);

        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(3);
        mission.setUserMissionType((int)MissionTaskType.TOTAL_CASHFLOW);
        mission.setUserMissionGoal(100);
        mission.setUserMissionPrizeType(3f);
        mission.setUserMissionPrizeAmount(5f);
        mission.setUserMissionPrizeExp(5f);
        setting = new DataObject.UserSetting();
        setting.setItemId(2);
        mission.getUserMissionUnlockMap().Add(2, setting);
        missionMap.Add(3, mission);

        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(4);
        mission.setUserMissionType((int)MissionTaskType.SOLO_START_BUSINESS);
        mission.setUserMissionGoal(1);
        mission.setUserMissionPrizeType(2f);
        mission.setUserMissionPrizeAmount(5f);
        mission.setUserMissionPrizeExp(5f);
        setting = new DataObject.UserSetting();
        setting.setItemId(2);
        mission.getUserMissionUnlockMap().Add(2, setting);
        missionMap.Add(4, mission);

        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(5);
        mission.setUserMissionType((int)MissionTaskType.TOTAL_CASHFLOW);
        mission.setUserMissionGoal(400);
        mission.setUserMissionPrizeType(3f);
        mission.setUserMissionPrizeAmount(10f);
        mission.setUserMissionPrizeExp(5f);
        setting = new DataObject.UserSetting();
        setting.setItemId(3);
        mission.getUserMissionUnlockMap().Add(3, setting);
        missionMap.Add(5, mission);

        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(6);
        mission.setUserMissionType((int)MissionTaskType.TOTAL_CASHFLOW);
        mission.setUserMissionGoal(800);
        mission.setUserMissionPrizeType(3f);
        mission.setUserMissionPrizeAmount(10f);
        mission.setUserMissionPrizeExp(5f);
        setting = new DataObject.UserSetting();
        setting.setItemId(4);
        mission.getUserMissionUnlockMap().Add(4, setting);
        missionMap.Add(6, mission);

        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(7);
        // Missions 7 and 8 both unlock items 5 and 6 and both have a goal of 2.
        mission.setUserMissionType((int)MissionTaskType.SOLO_UNLOCK_INDUSTRY);
        mission.setUserMissionGoal(2);
        mission.setUserMissionPrizeType(3f);
        mission.setUserMissionPrizeAmount(10f);
        mission.setUserMissionPrizeExp(5f);
        setting = new DataObject.UserSetting();
        setting.setItemId(5);
        mission.getUserMissionUnlockMap().Add(5, setting);
        setting = new DataObject.UserSetting();
        setting.setItemId(6);
        mission.getUserMissionUnlockMap().Add(6, setting);
        missionMap.Add(7, mission);

        mission = new DataObject.UserProgressMission();
        mission.setUserMissionID(8);
        mission.setUserMissionType((int)MissionTaskType.SOLO_TOTAL_CASHFLOW);
        mission.setUserMissionGoal(2);
        mission.setUserMissionPrizeType(3f);
        mission.setUserMissionPrizeAmount(10f);
        mission.setUserMissionPrizeExp(5f);
        setting = new DataObject.UserSetting();
        setting.setItemId(5);
        mission.getUserMissionUnlockMap().Add(5, setting);
        setting = new DataObject.UserSetting();
        setting.setItemId(6);
        mission.getUserMissionUnlockMap().Add(6, setting);
        missionMap.Add(8, mission);

        // Called with no null check, so initDatabase must be given a non-null callback or this
        // throws after the table is built.
        callBack();
    }
}
