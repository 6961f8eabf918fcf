/*
 * Keeps user achievements in one static shared instance, grouped by type and then by a second int
 * key; initDatabase stores the callback and then calls initAchievementList.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;

public partial class AchievementDatabase : MonoBehaviour
{
	private DispatchCallback callBack = null;
	private Dictionary<int, Dictionary<int, UserAchievement>> achievementMap = new Dictionary<int, Dictionary<int, UserAchievement>>();

	public AchievementDatabase ()
	{
	}

	private static AchievementDatabase instance = new AchievementDatabase();
	public static AchievementDatabase getInstance(){
		return instance;
	}

	public Dictionary<int, Dictionary<int, UserAchievement>> GetAchievementMap(){
		// Returns the live map itself, so callers' changes affect every reader.
		return achievementMap;
	}

	public Dictionary<int, UserAchievement> GetAchievementMap_ByType(int type){
		// Throws KeyNotFoundException when the map holds no entry for this type.
		return achievementMap[type];
	}

	private string configurePath = "AchievementList";

	public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack){
		callBack = _callBack;
		initAchievementList ();
	}
}
