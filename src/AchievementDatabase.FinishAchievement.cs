/*
 * Plays the reward effect for a claimed achievement and moves the player on to the next
 * achievement of the same type. The finished entry is copied from achievementMap to choose an
 * icon. The map is then searched for the entry whose open ID equals the finished ID, and that
 * entry replaces the type's slot in the user profile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class AchievementDatabase : MonoBehaviour
{
	#region In Game Data Values

	#endregion

	#region Achievement


	public void FinishAchievementAndCheckNext( int _type, int _ID, GameObject getButton )
	{
		int GetType = _type;
		int ID = _ID;
		UserAchievement finished_achievement = new UserAchievement();
		finished_achievement.copyFrom( achievementMap[ GetType ][ ID ] );
		UserProfile ueserProfile = StaticHelper.GetUserProfile();
			GameObject eff_RewardGemGet = StaticHelper.InstantiateGameObject("Dana/particle/GemBusrt");
			eff_RewardGemGet.transform.position = getButton.transform.position+Vector3.zero;
			eff_RewardGemGet.GetComponent<ParticleSystem>().Play();
			// The burst object is destroyed after one particle lifetime, so each claim leaves no
			// effect object behind.
			GameObject.Destroy(eff_RewardGemGet,eff_RewardGemGet.GetComponent<ParticleSystem>().startLifetime);
			
			// Only the first nonzero reward gets an icon, in the order gems, friend points, cash.
			if( (int)finished_achievement.getAchievementGift() != 0 )
				IconEmitter.GetInstance().Edmit_Diamond_2D(getButton,  (double)(int)finished_achievement.getAchievementGift(), 5, 0.4f , 1, false);
			else if( (int)finished_achievement.getAchievementFriendPts() != 0 )
				IconEmitter.GetInstance().Edmit_FdPoint_2D(getButton.GetComponent<RectTransform>(), (double)(int)finished_achievement.getAchievementFriendPts(),5,0.4f,1, false);
			else if( (int)finished_achievement.getAchievementCash() != 0 )
				IconEmitter.GetInstance().Edmit_Coin_2D(getButton,(double)(int)finished_achievement.getAchievementCash(),5,0.4f, 1, false);

			// Cleared so that a null after the loop means no achievement opens from this one.
			finished_achievement = null;
			// Keys 1 through Count are read, so entries are expected to be keyed from 1; if
			// several match, the last one is kept.
			for( int i = 1; i <= achievementMap[ GetType ].Count; i ++ )
			{
				if( (int)achievementMap[ GetType ][ i ].getAchievementOpenID() == ID )
				{
					finished_achievement = new UserAchievement();
					finished_achievement.copyFrom( achievementMap[ GetType ][ i ] );
					// The goal comes from the check manager by achievement type, not from the
					// copied entry.
					double goal = AchievementCheckManager.GetInstance().GetAchievementGoal( (int)finished_achievement.getAchievementType() );
					finished_achievement.setAchievementGoal( goal );
				}
			}

			// With no follow-up, the user's current entry for this type is left unchanged.
			if( finished_achievement != null )
			{

				// Removing first keeps Add from meeting an existing key for this type.
				StaticHelper.GetUserProfile().getUserAchievementMap().Remove((int)GetType);
				StaticHelper.GetUserProfile().getUserAchievementMap().Add( (int)GetType, finished_achievement );
			}
	}
	
 	public delegate void DispatchCallback( );
	
	#endregion
}
