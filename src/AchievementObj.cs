/*
 * Fills one achievement row with the text, progress and reward of the stage the user is working
 * toward, and lets the player claim that reward. Setup looks up the stage record by type and ID,
 * marks the row finished when stored progress reaches the stage goal, and shows the first nonzero
 * reward among gift, friend points and cash. GetGift passes a finished row to AchievementManager,
 * which advances the achievement and rebuilds the whole list.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;   
using DataObject;
using UnityEngine.UI;

public class AchievementObj : MonoBehaviour
{
	public Image achieveIcon;
	public Image processBar;
	public Image GiftIcon;

	public Text achievementName;
	public Text goalText;
	public Text GiftText;

	public Button GetButton;
	public SpriteChooser sc;

	private UserAchievement ua;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isFinish = false;

	public void Setup(Sprite sp,UserAchievement _ua)
	{
		ua = null;
		ua = _ua;
		achieveIcon.sprite = sp;

		//Get only
		UserAchievement newUA = new UserAchievement ();
		int type = (int)_ua.getAchievementType ();
		int ID = (int)_ua.getAchievementID ();
		int ID_max = AchievementDatabase.getInstance().GetAchievementMap_ByType(type).Count;
		newUA.copyFrom( AchievementDatabase.getInstance().GetAchievementMap_ByType(type)[ID] as IContent );

		//Set text
		string showStr = GameText.getInstance ().langMap [(int)ua.getAchievementType ()].Replace ("<NUM>", AssemblyCSharp.FormatUtils.FormatDPS((double)newUA.getAchievementGoal()) ); 
		achievementName.text = showStr;

		isFinish = false;
		// Stored progress can exceed the goal because it tracks the live value, so >= rather than
		// == is what marks completion.
		if( (double)ua.getAchievementGoal() >= (double)newUA.getAchievementGoal() ){
			isFinish = true;
		}
		
		if( isFinish ){
			goalText.text = GameText.getInstance().langMap[100116];
		}else{
			// For example, stored 3 against a goal of 8 gives Math.Round(37.5) = 38 (halves round
			// to even), which shows as "38%".
			goalText.text = System.Math.Round( ((double)ua.getAchievementGoal()/(double)newUA.getAchievementGoal() * 100) ) + "%";
		}

		// Unity's Image clamps fillAmount to 0..1, so a row past its goal shows a full bar.
		processBar.fillAmount = (float)((double)ua.getAchievementGoal()/(double)newUA.getAchievementGoal()) ;
		
		// Only one reward is shown, and sprites 0, 1 and 2 match gift, friend points and cash in
		// that order. If all three are zero, the text and icon keep their previous content.
		if( (int)newUA.getAchievementGift() != 0 ){
			GiftText.text = "+" + newUA.getAchievementGift();
			GiftIcon.sprite =  sc.GetSprite(0);
		}else if( (int)newUA.getAchievementFriendPts() != 0 ){
			GiftText.text = "+" + newUA.getAchievementFriendPts();
			GiftIcon.sprite =  sc.GetSprite(1);
		}else if( (int)newUA.getAchievementCash() != 0 ){
			GiftText.text = "+" + newUA.getAchievementCash();
			GiftIcon.sprite =  sc.GetSprite(2);
		}
		GiftIcon.SetNativeSize ();
	}
	
	public void GetGift ()
	{
		if( isFinish ){
			AchievementManager.GetInstance().getGift( ua, GetButton.gameObject);
			SoundFXManager.GetInstance().PlayCollectItemOrMenu();
		}else{
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[ 100117 ]); //未完成成就
			SoundFXManager.GetInstance().PlayCancelButton();
		}


	}
	
	void OnDestroy(){
		ua = null;
	}
}
