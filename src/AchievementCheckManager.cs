/*
 * Compares each of the user's achievements with a live progress value and lights a notification
 * icon when a stage goal is reached. Awake stores the singleton, and Start subscribes to
 * user-setting updates. Each update runs CheckFinish, which reads the current stage record from
 * AchievementDatabase, raises the stored progress to the live value, and shows a bottom notice the
 * first time progress reaches that stage's goal. Clicked hides the icon again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DataObject;

public class AchievementCheckManager : MonoBehaviour, IUserSettingListener
{
	public GameObject newNotiIcon;
	
	private float newNotiIcon_PosY;

	CodeStage.AntiCheat.ObscuredTypes.ObscuredBool haveFinish = false;

	//For Singleton
	static AchievementCheckManager instance = null;
	
	public static AchievementCheckManager GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{	
		instance = this;
	}

	void Start()
	{
		GameStartUpManager.GetInstance().SubscribeUserSettingUpdate (this);
		newNotiIcon.SetActive (false);
	}
	
	public void UserSettingUpdated()
	{
		CheckFinish ();
	}

	public void CheckFinish(){

		UserProfile userProfile = StaticHelper.GetUserProfile();

		foreach (UserAchievement ua in userProfile.getUserAchievementMap().Values) {

			//check value
			double goalValue = GetAchievementGoal((int)ua.getAchievementType());

			//check new Value
			UserAchievement newUA = new UserAchievement();
			int type = (int)ua.getAchievementType();
			int ID = (int)ua.getAchievementID();
			// The stage record is looked up by the achievement's type and its current ID, so
			// newUA's goal is the target of the stage the user is working on now.
			newUA.copyFrom( AchievementDatabase.getInstance().GetAchievementMap_ByType(type)[ID] as IContent );

			//greeting if cross num
			Boolean greetingThisNum = false;
			// This is checked before the stored value is raised below, so the notice fires only on
			// the check where progress crosses the goal. For example, with stored 4, goal 5 and
			// live 5, greeting is true and stored becomes 5; on the next check 5 < 5 is false.
			if( (double)ua.getAchievementGoal() < (double)newUA.getAchievementGoal() ){
				greetingThisNum = true;
			}


			//refreash value if had bigger 
			if(goalValue > (double)ua.getAchievementGoal()){
				// Stored progress only grows; a lower live value leaves it unchanged.
				ua.setAchievementGoal(goalValue);
			}

			// The icon depends on the live value, so it lights on every check while the stage
			// stays unclaimed, not only on the crossing one.
			if(goalValue >= (double)newUA.getAchievementGoal() ){
				newNotiIcon.SetActive(true);
				haveFinish = true;

				if ( greetingThisNum ){
					BottomNotice.GetInstance().ShowBottomNotice( GameText.getInstance().langMap[100116] + " "
					                                            + GameText.getInstance().langMap[(int)ua.getAchievementType()].Replace("<NUM>",AssemblyCSharp.FormatUtils.FormatDPS((double)newUA.getAchievementGoal()) ) );
				}
				
			}

			
		}
	}

	/// <summary>
	/// Maps a type code to the user's current progress: 1501 gives the level, 1502 the count of
	/// found employees, 1503 the office level, and 1504 to 1506 the user-setting item with the same
	/// code. Any other code returns 0.
	/// </summary>
	public double GetAchievementGoal(int type){
		double val = 0;
		UserProfile userProfile = StaticHelper.GetUserProfile();
		switch (type)
		{
		case 1501 :
			val = (int)userProfile.getUserLv();
			break;
		case 1502 :
			foreach (UserEmployee ue in userProfile.getUserEmployeeMap().Values) {
				if( ue.getEmployeeIsFound() ){
					val++;
				}
			}
			break;
		case 1503 :
			val = (int)userProfile.getUserOfficeLv();
			break;
		case 1504 :
		case 1505 :
		case 1506 :
			val = (double) StaticHelper.getUserSettingMapItem (type).getItemValue ();
			break;
		default:
			break;
		}
		return val;
	}

	public void Clicked(){
		newNotiIcon.SetActive (false);
	}
}
