/*
 * Holds the game's fixed office-position and employee data in one shared instance and builds
 * per-player views from it. initDatabase stores a callback, fills nine positions and a hundred
 * employee templates, creates the five card buckets and only then invokes the callback; anything
 * that reads the maps or buckets has to run after that point. Each template gets its passive-skill
 * combos copied from PassiveSkillDataBase. InitProfileList copies every template into a player
 * profile with its progress reset. GenerateAvailableCards, LevelUpEmployee and AddToSortList then
 * read or change the profile returned by StaticHelper.GetUserProfile, while calEmployeeAbility
 * projects stats for a level on a copy and leaves its argument alone.
 */
using System.Collections.Generic;
using DataObject;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// A single shared store whose maps are filled once by initDatabase and then handed out by
/// reference. The getters return the live dictionaries, so a caller that edits them edits the
/// template data that every later call sees.
/// </summary>
public class EmployeeDatabase
{
    /// <summary>
    /// Set by initDatabase and invoked synchronously as the last step of initSizeList, after the
    /// card buckets exist. A null callback makes that final invocation throw
    /// NullReferenceException, even though all the data is already loaded by then.
    /// </summary>
    private Action callBack;
    
    /// <summary>
    /// Created when the type is initialized; getInstance returns this object, so callers going
    /// through it share the same maps and the same card buckets.
    /// </summary>
    private static EmployeeDatabase instance = new EmployeeDatabase();
    
    /// <summary>
    /// Template employees keyed by employee ID, holding IDs 1 to 70 and 1001 to 1030 after
    /// initSizeList. InitProfileList copies from these and GenerateAvailableCards draws from them;
    /// levels are raised on the profile's copies, not on these objects.
    /// </summary>
    private Dictionary<int, UserEmployee> employeeMap = new Dictionary<int, UserEmployee>();
    /// <summary>
    /// Office positions keyed 1 to 9, filled by initPositionList. The fill uses Dictionary.Add, so
    /// a second initDatabase call throws ArgumentException at position 1 before any employee is
    /// rebuilt.
    /// </summary>
    private Dictionary<int, UserPosition> positionMap = new Dictionary<int, UserPosition>();
    /// <summary>
    /// Card buckets keyed 0 to 4. Key 0 collects every eligible employee, and keys 1 to 4 hold the
    /// same employees split by rarity. The lists are created once at the end of initSizeList and
    /// then reused: GenerateAvailableCards clears and refills them and returns this same dictionary
    /// each time, so a result kept from an earlier call changes when the method runs again.
    /// </summary>
    private Dictionary<int, List<UserEmployee>> availableCard = new Dictionary<int, List<UserEmployee>>();
    private string configurePath = "EmployeeList";

    /// <summary>
    /// The field is set by its static initializer, so this neither creates anything lazily nor
    /// locks.
    /// </summary>
    public static EmployeeDatabase getInstance()
    {
        return instance;
    }
    
    /// <summary>
    /// Returns the live template dictionary rather than a copy; InitProfileList reads every
    /// template through it.
    /// </summary>
    public Dictionary<int, UserEmployee> GetEmployeeMap()
    {
        return employeeMap;
    }

    /// <summary>
    /// Returns the live dictionary of the UserPosition objects built in initPositionList, so
    /// changing an entry changes it for every caller.
    /// </summary>
    public Dictionary<int, UserPosition> GetPositionMap()
    {
        return positionMap;
    }

    public void initDatabase(MonoBehaviour mono, Action _callBack)
    {
        // Stored before anything is built, so that initSizeList can invoke it as its final step.
        callBack = _callBack;
        // Positions are built first. If employee building throws, the positions are already in
        // place, but the card buckets are never created and callBack is never invoked.
        initPositionList();
        initSizeList();
    }

    /// <summary>
    /// Copies each template into the given profile's employee map under its employee ID. On each
    /// copy it sets level to 0, experience to 0 and found to false. Dictionary.Add means the
    /// profile must not already hold any of these IDs: a duplicate throws ArgumentException and
    /// leaves the IDs added before it in place. Called before initDatabase, the template map is
    /// empty and nothing is added.
    /// </summary>
    public void InitProfileList(UserProfile profile)
    {
        Dictionary<int, UserEmployee> database = getInstance().GetEmployeeMap();
        foreach (var entry in database)
        {
            // A fresh object for each template, so the resets below act on the profile's entry and
            // not on the template.
            UserEmployee ue = new UserEmployee();
            ue.copyFrom(database[entry.Key]);
            // Level 0 is below the level-1 test in GenerateAvailableCards' intro scan. It is also
            // outside every case of LevelUpEmployee's switches, so the first level-up from here
            // costs nothing and changes no ability.
            ue.setEmployeeLevel(0);
            ue.setEmployeeExp(0);
            // Found starts false for every copied employee, and nothing in this method sets it
            // true.
            ue.setEmployeeIsFound(false);
            profile.getUserEmployeeMap().Add(ue.getEmployeeID(), ue);
        }
    }

    /// <summary>
    /// Rebuilds the card buckets from the templates. Each template whose unlock level is at or
    /// below the player's level goes into bucket 0 and into the bucket for its rarity; with isIntro
    /// set, one employee the player already holds at level 1 or higher is left out. The buckets
    /// only exist after initDatabase; before that, availableCard[0] throws KeyNotFoundException.
    /// With the data built here, where every unlock level is 1, a level-1 player with isIntro false
    /// gets 100 employees in bucket 0 and 30, 32, 31 and 7 in buckets 1 to 4.
    /// </summary>
    public Dictionary<int, List<UserEmployee>> GenerateAvailableCards(bool isIntro)
    {
        // All five lists are cleared first because the same List objects are reused on every call;
        // without this, repeated calls would stack duplicate entries.
        availableCard[0].Clear();
        availableCard[1].Clear();
        availableCard[2].Clear();
        availableCard[3].Clear();
        availableCard[4].Clear();

        UserProfile profile = StaticHelper.GetUserProfile();
        // 0 means there is no employee to skip. No template uses ID 0, so if the intro scan finds
        // nothing, the skip test below never matches.
        int foundAV = 0;
        // The scan reads the profile's employees, because levels are raised on those copies and
        // not on the templates.
        if (isIntro) {
            // When several profile employees are at level 1 or higher, each overwrites foundAV.
            // Only the last one in the profile map's enumeration order is skipped; the others are
            // still offered.
            foreach (var entry in profile.getUserEmployeeMap())
            {
                // The lookup by key gives the same object as entry.Value, which is the profile's
                // copy rather than the template.
                UserEmployee ue = profile.getUserEmployeeMap()[entry.Key];
                if (ue.getEmployeeLevel() >= 1)
                {
                    foundAV = ue.getEmployeeID();
                }
            }
        }
        // Read once before the loop. A player level below 1 leaves every bucket empty with this
        // data, because every unlock level set in initSizeList is 1.
        int playerLevel = profile.getUserLv();
        foreach (UserEmployee ue in employeeMap.Values)
        {
            // The skip compares IDs only, so the template sharing the found employee's ID is left
            // out of every bucket, bucket 0 included.
            if (isIntro && ue.getEmployeeID() == foundAV) {
                continue;
            }
            // An unlock level equal to the player's level counts: a level-1 player sees the
            // unlock-level-1 templates.
            if (ue.getEmployeeUnlockLevel() <= playerLevel) {
                // The rarity is used directly as the bucket key, and the order within each bucket
                // follows employeeMap's enumeration order. Rarity 0 would put the employee into
                // bucket 0 twice, and a value outside 0 to 4 throws KeyNotFoundException; the
                // templates built here use 1 to 4.
                availableCard[ue.getEmployeeRarity()].Add(ue);
                // Bucket 0 receives the same object reference as the rarity bucket, so the lists
                // share entries rather than holding copies.
                availableCard[0].Add(ue);
            }
        }

        // The lists hold the template objects themselves, not the profile's copies, so fields such
        // as level on these entries are template values.
        return availableCard;
    }

    /// <summary>
    /// Office positions 1 to 9, each named by text 145000 + id and showing its effect value in its
    /// buff text 146000 + id (e.g. "Visitors +5%"). Position 1 is always open; the others open one
    /// at a time, each for its unlock cost in coins (OfficePosController.OpenPos).
    /// </summary>
    private void initPositionList()
    {
        // Index id - 1 holds the values for position id. For example, position 4 gets effect 10
        // and unlock cost 20000, and position 9 gets effect 20 and unlock cost 1000000.
        int[] effectValues = { 5, 5, 5, 10, 10, 10, 10, 15, 20 };
        // The loop bound comes from effectValues, so this array needs at least as many entries as
        // that one; otherwise unlockCosts[id - 1] throws IndexOutOfRangeException. Position 1
        // costs 0.
        int[] unlockCosts = { 0, 1000, 5000, 20000, 50000, 100000, 250000, 500000, 1000000 };
        // Runs for ids 1 to 9 and subtracts 1 when indexing, because the ids start at 1 and the
        // arrays start at 0.
        for (int id = 1; id <= effectValues.Length; id++)
        {
            // A new object for each id, so the nine map entries are independent of one another.
            UserPosition position = new UserPosition();
            position.setPositionId(id);
            position.setPositionEffectValue(effectValues[id - 1]);
            position.setPositionUnlockCost(unlockCosts[id - 1]);
            positionMap.Add(position.getPositionId(), position);
        }
    }

    /// <summary>
    /// Builds the hundred employee templates, then the card buckets, then invokes callBack. Each
    /// block assigns a new UserEmployee to ue before setting fields, so every map entry is a
    /// separate object. Two ID ranges are filled: 1 to 70 with rarity 2 to 4 and face id 0, and
    /// 1001 to 1030 with rarity 1 and face ids 1 to 15. Every template here gets unlock level 1.
    /// </summary>
    private void initSizeList() {
        // Every block follows this one's order: ID, rarity, face, job type, order, unlock level,
        // the four abilities, then skill combos. AddSkill numbers the combos by call order, so
        // here combo 19 becomes skill 1 and combo 23 becomes skill 2.
        UserEmployee ue = new UserEmployee();
        ue.setEmployeeID(1);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(11);
        ue.setEmployeeOrderId(1);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 19);
        AddSkill(ue, 23);
        // The map key is written as a literal, separately from setEmployeeID, and the two must
        // match. InitProfileList keys the profile by getEmployeeID, and LevelUpEmployee and
        // AddToSortList look employees up by that ID.
        this.employeeMap.Add(1, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(2);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(10);
        ue.setEmployeeOrderId(2);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 24);
        AddSkill(ue, 21);
        this.employeeMap.Add(2, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(3);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(3);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 16);
        AddSkill(ue, 25);
        this.employeeMap.Add(3, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(4);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(11);
        // The order id is set separately from the ID and does not always equal it. ID 4 takes
        // order 8, ID 9 takes order 4, and IDs 62 to 70 take orders 69 to 77, so ordering by order
        // id differs from ordering by ID.
        ue.setEmployeeOrderId(8);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        // Three combos here, so this employee's skill map ends with keys 1 to 3.
        AddSkill(ue, 37);
        AddSkill(ue, 34);
        AddSkill(ue, 3);
        this.employeeMap.Add(4, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(5);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(16);
        ue.setEmployeeOrderId(9);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 18);
        AddSkill(ue, 14);
        this.employeeMap.Add(5, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(6);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(10);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 27);
        AddSkill(ue, 31);
        AddSkill(ue, 16);
        this.employeeMap.Add(6, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(7);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(11);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 4);
        AddSkill(ue, 3);
        this.employeeMap.Add(7, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(8);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(7);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 29);
        AddSkill(ue, 6);
        this.employeeMap.Add(8, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(9);
        // Rarity 4 puts this template in bucket 4. It also makes each LevelUpEmployee step cost
        // four times the rarity-1 price (40, 80, 200 and 400 friend points) with a gain of 2.0 per
        // step.
        ue.setEmployeeRarity(4);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(15);
        ue.setEmployeeOrderId(4);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(6);
        // Four combos, the most any template here gets, so this skill map ends with keys 1 to 4.
        AddSkill(ue, 52);
        AddSkill(ue, 33);
        AddSkill(ue, 44);
        AddSkill(ue, 16);
        this.employeeMap.Add(9, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(10);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(15);
        ue.setEmployeeOrderId(5);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 39);
        AddSkill(ue, 23);
        AddSkill(ue, 16);
        this.employeeMap.Add(10, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(11);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(12);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 16);
        AddSkill(ue, 8);
        this.employeeMap.Add(11, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(12);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(13);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 29);
        AddSkill(ue, 8);
        AddSkill(ue, 6);
        this.employeeMap.Add(12, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(13);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(14);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 22);
        AddSkill(ue, 2);
        this.employeeMap.Add(13, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(14);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(11);
        ue.setEmployeeOrderId(6);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 16);
        AddSkill(ue, 25);
        AddSkill(ue, 8);
        this.employeeMap.Add(14, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(15);
        ue.setEmployeeRarity(4);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(15);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(7);
        AddSkill(ue, 52);
        AddSkill(ue, 33);
        AddSkill(ue, 14);
        AddSkill(ue, 2);
        this.employeeMap.Add(15, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(16);
        ue.setEmployeeRarity(4);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(16);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(6);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(6);
        ue.setEmployeeAbilitySpeed(6);
        AddSkill(ue, 14);
        AddSkill(ue, 39);
        AddSkill(ue, 9);
        this.employeeMap.Add(16, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(17);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(10);
        ue.setEmployeeOrderId(19);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 48);
        AddSkill(ue, 21);
        this.employeeMap.Add(17, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(18);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(17);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 31);
        AddSkill(ue, 28);
        AddSkill(ue, 3);
        this.employeeMap.Add(18, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(19);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(18);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 16);
        AddSkill(ue, 36);
        AddSkill(ue, 1);
        this.employeeMap.Add(19, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(20);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(20);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 33);
        AddSkill(ue, 9);
        AddSkill(ue, 2);
        this.employeeMap.Add(20, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(21);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(21);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 1);
        AddSkill(ue, 2);
        AddSkill(ue, 4);
        this.employeeMap.Add(21, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(22);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(23);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 17);
        AddSkill(ue, 6);
        this.employeeMap.Add(22, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(23);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(24);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 36);
        AddSkill(ue, 9);
        this.employeeMap.Add(23, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(24);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(25);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 36);
        AddSkill(ue, 30);
        AddSkill(ue, 6);
        this.employeeMap.Add(24, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(25);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(15);
        ue.setEmployeeOrderId(22);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 52);
        AddSkill(ue, 33);
        AddSkill(ue, 31);
        this.employeeMap.Add(25, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(26);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(26);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 24);
        AddSkill(ue, 22);
        AddSkill(ue, 8);
        this.employeeMap.Add(26, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(27);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(27);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 23);
        AddSkill(ue, 21);
        this.employeeMap.Add(27, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(28);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(28);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 19);
        AddSkill(ue, 6);
        AddSkill(ue, 2);
        this.employeeMap.Add(28, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(29);
        ue.setEmployeeRarity(4);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(13);
        ue.setEmployeeOrderId(29);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(7);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(7);
        AddSkill(ue, 46);
        AddSkill(ue, 22);
        AddSkill(ue, 13);
        this.employeeMap.Add(29, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(30);
        ue.setEmployeeRarity(4);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(30);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(6);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 38);
        AddSkill(ue, 23);
        AddSkill(ue, 17);
        this.employeeMap.Add(30, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(31);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(13);
        ue.setEmployeeOrderId(31);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 33);
        AddSkill(ue, 13);
        AddSkill(ue, 9);
        this.employeeMap.Add(31, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(32);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(13);
        ue.setEmployeeOrderId(32);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 20);
        AddSkill(ue, 13);
        this.employeeMap.Add(32, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(33);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(33);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 30);
        AddSkill(ue, 10);
        AddSkill(ue, 12);
        this.employeeMap.Add(33, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(34);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(13);
        ue.setEmployeeOrderId(34);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 33);
        AddSkill(ue, 22);
        this.employeeMap.Add(34, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(35);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(13);
        ue.setEmployeeOrderId(35);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 20);
        AddSkill(ue, 4);
        this.employeeMap.Add(35, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(36);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(36);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 13);
        AddSkill(ue, 4);
        this.employeeMap.Add(36, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(37);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(37);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 15);
        AddSkill(ue, 5);
        this.employeeMap.Add(37, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(38);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(10);
        ue.setEmployeeOrderId(38);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 16);
        AddSkill(ue, 18);
        AddSkill(ue, 13);
        this.employeeMap.Add(38, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(39);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(10);
        ue.setEmployeeOrderId(39);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(6);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 34);
        AddSkill(ue, 37);
        this.employeeMap.Add(39, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(40);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(40);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 16);
        AddSkill(ue, 25);
        AddSkill(ue, 10);
        this.employeeMap.Add(40, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(41);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(41);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 30);
        AddSkill(ue, 32);
        this.employeeMap.Add(41, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(42);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(42);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(6);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 19);
        AddSkill(ue, 17);
        this.employeeMap.Add(42, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(43);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(43);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 14);
        AddSkill(ue, 13);
        AddSkill(ue, 4);
        this.employeeMap.Add(43, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(44);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(13);
        ue.setEmployeeOrderId(44);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 23);
        AddSkill(ue, 17);
        AddSkill(ue, 6);
        this.employeeMap.Add(44, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(45);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(23);
        ue.setEmployeeOrderId(45);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 19);
        AddSkill(ue, 13);
        AddSkill(ue, 3);
        this.employeeMap.Add(45, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(46);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(23);
        ue.setEmployeeOrderId(46);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 15);
        AddSkill(ue, 12);
        AddSkill(ue, 3);
        this.employeeMap.Add(46, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(47);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(47);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 40);
        AddSkill(ue, 22);
        AddSkill(ue, 6);
        this.employeeMap.Add(47, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(48);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(48);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 21);
        AddSkill(ue, 5);
        this.employeeMap.Add(48, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(49);
        ue.setEmployeeRarity(4);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(24);
        ue.setEmployeeOrderId(49);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(7);
        ue.setEmployeeAbilityCharisma(7);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 45);
        AddSkill(ue, 43);
        AddSkill(ue, 25);
        AddSkill(ue, 23);
        this.employeeMap.Add(49, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(50);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(13);
        ue.setEmployeeOrderId(50);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 33);
        AddSkill(ue, 1);
        this.employeeMap.Add(50, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(51);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(51);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 32);
        AddSkill(ue, 16);
        this.employeeMap.Add(51, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(52);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(15);
        ue.setEmployeeOrderId(52);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(6);
        AddSkill(ue, 26);
        AddSkill(ue, 14);
        AddSkill(ue, 3);
        this.employeeMap.Add(52, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(53);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(15);
        ue.setEmployeeOrderId(53);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(7);
        AddSkill(ue, 39);
        AddSkill(ue, 22);
        AddSkill(ue, 17);
        this.employeeMap.Add(53, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(54);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(54);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 19);
        AddSkill(ue, 2);
        AddSkill(ue, 4);
        this.employeeMap.Add(54, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(55);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(12);
        ue.setEmployeeOrderId(55);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(6);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 32);
        AddSkill(ue, 16);
        AddSkill(ue, 24);
        this.employeeMap.Add(55, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(56);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(56);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 30);
        AddSkill(ue, 25);
        AddSkill(ue, 1);
        this.employeeMap.Add(56, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(57);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(57);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 4);
        AddSkill(ue, 3);
        AddSkill(ue, 2);
        this.employeeMap.Add(57, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(58);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(58);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 4);
        AddSkill(ue, 10);
        AddSkill(ue, 5);
        this.employeeMap.Add(58, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(59);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(14);
        ue.setEmployeeOrderId(59);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 25);
        AddSkill(ue, 15);
        this.employeeMap.Add(59, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(60);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(60);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 16);
        AddSkill(ue, 5);
        AddSkill(ue, 1);
        this.employeeMap.Add(60, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(61);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(10);
        ue.setEmployeeOrderId(61);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(6);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 24);
        AddSkill(ue, 34);
        AddSkill(ue, 16);
        this.employeeMap.Add(61, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(62);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(16);
        // From here the order id runs 7 ahead of the ID (62 takes 69, 70 takes 77), and the
        // rarity-1 templates below carry the sequence on from 78 to 107.
        ue.setEmployeeOrderId(69);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(5);
        // A single combo, so this employee's skill map holds only key 1.
        AddSkill(ue, 39);
        this.employeeMap.Add(62, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(63);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(16);
        ue.setEmployeeOrderId(70);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 22);
        this.employeeMap.Add(63, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(64);
        ue.setEmployeeRarity(4);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(71);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(6);
        ue.setEmployeeAbilitySpeed(7);
        AddSkill(ue, 39);
        AddSkill(ue, 15);
        AddSkill(ue, 16);
        this.employeeMap.Add(64, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(65);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(72);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(6);
        AddSkill(ue, 39);
        this.employeeMap.Add(65, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(66);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(73);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(5);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(7);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 43);
        AddSkill(ue, 33);
        this.employeeMap.Add(66, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(67);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(25);
        ue.setEmployeeOrderId(74);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 9);
        AddSkill(ue, 2);
        this.employeeMap.Add(67, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(68);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(15);
        ue.setEmployeeOrderId(75);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(4);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(5);
        AddSkill(ue, 25);
        AddSkill(ue, 14);
        this.employeeMap.Add(68, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(69);
        ue.setEmployeeRarity(2);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(9);
        ue.setEmployeeOrderId(76);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(5);
        ue.setEmployeeAbilitySpeed(4);
        AddSkill(ue, 32);
        AddSkill(ue, 10);
        this.employeeMap.Add(69, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(70);
        ue.setEmployeeRarity(3);
        ue.setEmployeeCommonFaceId(0);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(77);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(4);
        ue.setEmployeeAbilityFame(5);
        ue.setEmployeeAbilityCharisma(4);
        ue.setEmployeeAbilitySpeed(6);
        AddSkill(ue, 44);
        AddSkill(ue, 27);
        AddSkill(ue, 3);
        this.employeeMap.Add(70, ue);

        ue = new UserEmployee();
        // Start of the rarity-1 range. The IDs jump from 70 to 1001, so employee IDs are not
        // contiguous and cannot be used as list indexes.
        ue.setEmployeeID(1001);
        // Rarity 1 gives the smallest LevelUpEmployee numbers: costs of 10, 20, 50 and 100 friend
        // points for levels 1 to 4, and a gain of 0.5 per step. These templates fill bucket 1.
        ue.setEmployeeRarity(1);
        // Unlike IDs 1 to 70, these templates carry non-zero face ids, and the values repeat: face
        // 8 is used by 1001, 1009 and 1029.
        ue.setEmployeeCommonFaceId(8);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(78);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 10);
        this.employeeMap.Add(1001, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1002);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(9);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(79);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 1);
        this.employeeMap.Add(1002, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1003);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(10);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(80);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        AddSkill(ue, 11);
        this.employeeMap.Add(1003, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1004);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(11);
        ue.setEmployeeJobType(1);
        ue.setEmployeeOrderId(81);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(1);
        AddSkill(ue, 4);
        this.employeeMap.Add(1004, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1005);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(12);
        ue.setEmployeeJobType(18);
        ue.setEmployeeOrderId(82);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        AddSkill(ue, 2);
        this.employeeMap.Add(1005, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1006);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(13);
        ue.setEmployeeJobType(19);
        ue.setEmployeeOrderId(83);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(2);
        AddSkill(ue, 9);
        this.employeeMap.Add(1006, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1007);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(14);
        ue.setEmployeeJobType(7);
        ue.setEmployeeOrderId(84);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        AddSkill(ue, 6);
        this.employeeMap.Add(1007, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1008);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(15);
        ue.setEmployeeJobType(26);
        ue.setEmployeeOrderId(85);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(3);
        AddSkill(ue, 8);
        this.employeeMap.Add(1008, ue);

        // From 1009 through 1030 no AddSkill call is made, so these templates keep whatever skill
        // map a new UserEmployee starts with.
        ue = new UserEmployee();
        ue.setEmployeeID(1009);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(8);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(86);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(2);
        this.employeeMap.Add(1009, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1010);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(9);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(87);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1010, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1011);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(10);
        ue.setEmployeeJobType(8);
        ue.setEmployeeOrderId(88);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1011, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1012);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(11);
        ue.setEmployeeJobType(1);
        ue.setEmployeeOrderId(89);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1012, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1013);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(12);
        ue.setEmployeeJobType(18);
        ue.setEmployeeOrderId(90);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1013, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1014);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(13);
        ue.setEmployeeJobType(19);
        ue.setEmployeeOrderId(91);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1014, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1015);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(1);
        ue.setEmployeeJobType(3);
        ue.setEmployeeOrderId(92);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1015, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1016);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(2);
        ue.setEmployeeJobType(2);
        ue.setEmployeeOrderId(93);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1016, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1017);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(3);
        ue.setEmployeeJobType(6);
        ue.setEmployeeOrderId(94);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(2);
        this.employeeMap.Add(1017, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1018);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(4);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(95);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1018, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1019);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(5);
        ue.setEmployeeJobType(3);
        ue.setEmployeeOrderId(96);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1019, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1020);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(6);
        ue.setEmployeeJobType(5);
        ue.setEmployeeOrderId(97);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1020, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1021);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(7);
        ue.setEmployeeJobType(6);
        ue.setEmployeeOrderId(98);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1021, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1022);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(11);
        ue.setEmployeeJobType(1);
        ue.setEmployeeOrderId(99);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(2);
        this.employeeMap.Add(1022, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1023);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(9);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(100);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(3);
        this.employeeMap.Add(1023, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1024);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(13);
        ue.setEmployeeJobType(2);
        ue.setEmployeeOrderId(101);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(3);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(2);
        this.employeeMap.Add(1024, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1025);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(6);
        ue.setEmployeeJobType(5);
        ue.setEmployeeOrderId(102);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(2);
        this.employeeMap.Add(1025, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1026);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(15);
        ue.setEmployeeJobType(26);
        ue.setEmployeeOrderId(103);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1026, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1027);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(14);
        ue.setEmployeeJobType(5);
        ue.setEmployeeOrderId(104);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(3);
        this.employeeMap.Add(1027, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1028);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(5);
        ue.setEmployeeJobType(3);
        ue.setEmployeeOrderId(105);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(2);
        ue.setEmployeeAbilityFame(1);
        ue.setEmployeeAbilityCharisma(3);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1028, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1029);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(8);
        ue.setEmployeeJobType(17);
        ue.setEmployeeOrderId(106);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(3);
        ue.setEmployeeAbilityCharisma(2);
        ue.setEmployeeAbilitySpeed(1);
        this.employeeMap.Add(1029, ue);

        ue = new UserEmployee();
        ue.setEmployeeID(1030);
        ue.setEmployeeRarity(1);
        ue.setEmployeeCommonFaceId(10);
        ue.setEmployeeJobType(1);
        ue.setEmployeeOrderId(107);
        ue.setEmployeeUnlockLevel(1);
        ue.setEmployeeAbilityProfitability(1);
        ue.setEmployeeAbilityFame(2);
        ue.setEmployeeAbilityCharisma(1);
        ue.setEmployeeAbilitySpeed(3);
        this.employeeMap.Add(1030, ue);

        // The buckets are created only after every template exists and just before the callback,
        // so GenerateAvailableCards works only once initDatabase has reached this point. Key 0 is
        // the combined bucket, and keys 1 to 4 match the rarities used above.
        this.availableCard.Add(0, new List<UserEmployee>());
        this.availableCard.Add(1, new List<UserEmployee>());
        this.availableCard.Add(2, new List<UserEmployee>());
        this.availableCard.Add(3, new List<UserEmployee>());
        this.availableCard.Add(4, new List<UserEmployee>());
        // Invoked synchronously as the very last step, so every map and bucket is ready when the
        // callback runs; any code placed after this line would run after the callback.
        callBack();
    }

    /// <summary>
    /// Appends a combo to the employee's skill map under key Count + 1, so keys run 1, 2, 3 in call
    /// order while the map holds keys 1 to Count. If existing keys had a gap, Count + 1 could
    /// already be taken and Add would throw ArgumentException. The employee holds a new GameCombo
    /// filled by copyFrom, not the object PassiveSkillDataBase returns.
    /// </summary>
    private void AddSkill(UserEmployee ue, int comboKey) {
        GameCombo gc = new GameCombo();
        // This lookup runs inside initDatabase, so the combos from PassiveSkillDataBase have to be
        // available by the time initDatabase is called.
        gc.copyFrom(PassiveSkillDataBase.getInstance().GetCombo_ByID(comboKey));
        ue.getEmployeeSkillMap().Add(ue.getEmployeeSkillMap().Count + 1, gc);
    }

    /// <summary>
    /// Raises one profile employee by a level and charges friend points first. The argument only
    /// supplies the ID: the profile's own copy is read, charged for and changed, so the object
    /// passed in stays as it is. If the player has fewer points than the cost, it shows the
    /// friend-chip popup and returns false with nothing changed. Otherwise it pays, adds the gain
    /// to two abilities chosen by the current level, increments the level and returns true. An ID
    /// absent from the profile map throws KeyNotFoundException.
    /// </summary>
    public bool LevelUpEmployee(UserEmployee ue)
    {
        UserEmployee userEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[ue.getEmployeeID()];
        int cost = 0;
        // The gain is half the rarity. Each ability is raised in exactly two of the four steps
        // (charisma at 1 and 3, fame at 1 and 4, profitability at 2 and 3, speed at 2 and 4), so
        // going from level 1 to 5 adds the full rarity to every ability. For rarity 3 that is 1.5
        // per step and 3.0 in total.
        double gain = 0.5 * userEmployee.getEmployeeRarity();
        // Cost is 10, 20, 50 and 100 times the rarity for levels 1 to 4. For rarity 3 that is 30,
        // 60, 150 and 300, or 540 friend points from level 1 to 5. Any other level, including 0
        // and 5 or above, matches no case and leaves the cost at 0.
        switch (userEmployee.getEmployeeLevel())
        {
            case 1:
                cost = 10 * userEmployee.getEmployeeRarity();
                break;
            case 2:
                cost = 20 * userEmployee.getEmployeeRarity();
                break;
            case 3:
                cost = 50 * userEmployee.getEmployeeRarity();
                break;
            case 4:
                cost = 100 * userEmployee.getEmployeeRarity();
                break;
        }
        // Checked before anything changes, so a refused level-up leaves points, abilities and
        // level as they were. With a cost of 0, the check passes whenever the balance is not
        // negative.
        if (StaticHelper.GetUserProfile().getUserFriendPts() < cost)
        {
            // The popup call is the only effect of a refused level-up; the caller sees false.
            PopUpBoxScript.CallAnyToFriendChips();
            return false;
        }
        // Points are taken before the stats change, passing the negated cost, for example -60 for
        // a rarity-3 employee at level 2.
        StaticHelper.addUserProfileValue_FriendPt(-1 * cost);

        // Switches on the level again, which still holds the old value because the increment comes
        // after, so the same step is chosen as for the cost. Moving the increment above either
        // switch would charge one level's price and grant another level's gains.
        switch (userEmployee.getEmployeeLevel())
        {
            case 1:
                // Level 1 raises charisma and fame. For rarity 2 each rises by 1.0, for example
                // charisma 4 to 5.
                userEmployee.setEmployeeAbilityCharisma(userEmployee.getEmployeeAbilityCharisma() + gain);
                userEmployee.setEmployeeAbilityFame(userEmployee.getEmployeeAbilityFame() + gain);
                break;
            case 2:
                // For a rarity-3 employee at level 2 with profitability 5 and speed 3, these end
                // at 6.5 and 4.5.
                userEmployee.setEmployeeAbilityProfitability(userEmployee.getEmployeeAbilityProfitability() + gain);
                userEmployee.setEmployeeAbilitySpeed(userEmployee.getEmployeeAbilitySpeed() + gain);
                break;
            case 3:
                userEmployee.setEmployeeAbilityCharisma(userEmployee.getEmployeeAbilityCharisma() + gain);
                userEmployee.setEmployeeAbilityProfitability(userEmployee.getEmployeeAbilityProfitability() + gain);
                break;
            case 4:
                userEmployee.setEmployeeAbilityFame(userEmployee.getEmployeeAbilityFame() + gain);
                userEmployee.setEmployeeAbilitySpeed(userEmployee.getEmployeeAbilitySpeed() + gain);
                break;
        }

        // Runs for every level, including those no case matches. An employee at level 0 reaches
        // level 1 with no cost and no ability change, and levels above 4 keep rising the same way.
        userEmployee.setEmployeeLevel(userEmployee.getEmployeeLevel() + 1);

        return true;
    }

    /// <summary>
    /// Returns a new employee with each of the four abilities multiplied by (1 + growth) raised to
    /// Level - 1; ue itself is left unchanged. Level 1 gives a factor of 1, so the copy matches the
    /// input. For example, charisma 5 with charisma growth 0.1 at Level 3 gives 5 × 1.1² = 6.05. At
    /// Level 0 with positive growth the factor drops below 1, so the same charisma becomes about
    /// 4.55. Mathf.Pow works in float, so results carry float precision.
    /// </summary>
    public UserEmployee calEmployeeAbility(UserEmployee ue, int Level)
    {
        //For the purpose of calculation
        UserEmployee dummy = new UserEmployee();
        // copyFrom also carries over the growth rates. Calling this again on the returned copy
        // with another Level would therefore compound from the already scaled values.
        dummy.copyFrom(ue);
        // Each ability uses its own growth rate, so two abilities with the same base value can
        // drift apart as Level rises.
        dummy.setEmployeeAbilityCharisma(ue.getEmployeeAbilityCharisma() * Mathf.Pow(1f + (float)ue.getEmployeeAbilityCharismaGrowth(), Level - 1));
        dummy.setEmployeeAbilitySpeed(ue.getEmployeeAbilitySpeed() * Mathf.Pow(1f + (float)ue.getEmployeeAbilitySpeedGrowth(), Level - 1));
        dummy.setEmployeeAbilityFame(ue.getEmployeeAbilityFame() * Mathf.Pow(1f + (float)ue.getEmployeeAbilityFameGrowth(), Level - 1));
        dummy.setEmployeeAbilityProfitability(ue.getEmployeeAbilityProfitability() * Mathf.Pow(1f + (float)ue.getEmployeeAbilityProfitabilityGrowth(), Level - 1));
        return dummy;
    }

    /// <summary>
    /// Inserts one employee ID into a list of IDs kept in descending order of the stat chosen by
    /// compareValue. IDs already in the list are looked up in the player profile, while the new
    /// employee's stats come from ue itself, so ue need not be the profile's copy. Every ID already
    /// in sortList must be in the profile map, or the lookup throws KeyNotFoundException. Building
    /// a list by calling this once per employee is an insertion sort, taking up to n(n-1)/2
    /// comparisons for n employees.
    /// </summary>
    public static void AddToSortList(UserEmployee ue, List<int> sortList, EmployeeCompare compareValue)
    {
        // An empty list needs no comparison, so the first employee goes straight in.
        if (sortList.Count == 0)
        {
            sortList.Add(ue.getEmployeeID());
        }
        else
        {
            bool added = false;
            // Scans from the front for the first entry strictly lower than ue on the chosen stat
            // and inserts ue in front of it. Equal values never trigger an insert, so ties go
            // after existing equal entries and keep arrival order. For fame values [9, 7, 7, 4]
            // and a new fame of 7, indexes 0 to 2 are not lower and index 3 is, giving [9, 7, 7,
            // 7, 4].
            for (int i = 0; i < sortList.Count; i++)
            {
                // The compared employee is read from the profile map at each step, so the order
                // reflects the profile's values at insertion time; later changes to those values
                // do not reorder the list.
                UserEmployee ue2 = StaticHelper.GetUserProfile().getUserEmployeeMap()[sortList[i]];
                switch (compareValue)
                {
                    case EmployeeCompare.Overall:
                        // Overall compares the sum of the four abilities, each cast to double.
                        // With their initial values, employees 1 and 2 both sum to 16 (5+4+5+2 and
                        // 5+4+4+3), so whichever is added second lands right after the other.
                        if ((double)ue.getEmployeeAbilityProfitability() + (double)ue.getEmployeeAbilityCharisma() + (double)ue.getEmployeeAbilityFame() + (double)ue.getEmployeeAbilitySpeed()
                    > (double)ue2.getEmployeeAbilityProfitability() + (double)ue2.getEmployeeAbilityCharisma() + (double)ue2.getEmployeeAbilityFame() + (double)ue2.getEmployeeAbilitySpeed())
                        {
                            // Inserting at i shifts the beaten entry and everything after it one
                            // place right. Each call adds exactly one ID, through the first add,
                            // this insert or the append below.
                            sortList.Insert(i, ue.getEmployeeID());
                            added = true;
                        }
                        break;
                    // The single-stat modes compare one ability each, using the same strict
                    // greater-than test, so the tie rule is the same in all five modes.
                    case EmployeeCompare.Fame:
                        if (ue.getEmployeeAbilityFame() > ue2.getEmployeeAbilityFame())
                        {
                            sortList.Insert(i, ue.getEmployeeID());
                            added = true;
                        }
                        break;
                    case EmployeeCompare.Profit:
                        if (ue.getEmployeeAbilityProfitability() > ue2.getEmployeeAbilityProfitability())
                        {
                            sortList.Insert(i, ue.getEmployeeID());
                            added = true;
                        }
                        break;
                    case EmployeeCompare.Charisma:
                        if (ue.getEmployeeAbilityCharisma() > ue2.getEmployeeAbilityCharisma())
                        {
                            sortList.Insert(i, ue.getEmployeeID());
                            added = true;
                        }
                        break;
                    case EmployeeCompare.Speed:
                        if (ue.getEmployeeAbilitySpeed() > ue2.getEmployeeAbilitySpeed())
                        {
                            sortList.Insert(i, ue.getEmployeeID());
                            added = true;
                        }
                        break;
                }
                if (added)
                {
                    // A break inside the switch only leaves the switch; this one leaves the loop.
                    // Without it, index i + 1 would hold the entry ue just beat, so ue's ID would
                    // be inserted again at every later step and the list would keep growing.
                    break;
                }
            }
            // Reached when no entry is lower: every entry is higher than or equal to ue, or
            // compareValue has no case in the switch. The ID then goes to the end.
            if (!added)
            {
                sortList.Add(ue.getEmployeeID());
            }
        }
    }
}
