/*
 * Fills and animates a staff panel in two modes: mode 0 steps through hireList, and mode 1 steps
 * through the employees in the user profile. SetupForHire and SetupForUpgradeStaff set the mode,
 * the count used for wrapping and the title and button text, then call FillInfo to pick
 * targetEmployee at currentPtr. Previous and Next only move currentPtr, so FillInfo must follow
 * them to change the employee. In mode 1, OnLevelUp raises the level and plays tweens that write
 * the grown ability values into TextInputter slots.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using DataObject;
namespace AssemblyCSharp
{
	public class StaffManager:MonoBehaviour{
		public TextMeshProUGUI topicTitle;
		public TextMeshProUGUI ability_math;
		public TextMeshProUGUI ability_design;
		public TextMeshProUGUI ability_creativity;
		public TextMeshProUGUI ability_planning;
		public RectTransform characterSprite;
		public TextMeshProUGUI levelUp;
		public GameObject npcIcon;
		public GameObject hirePart;
		public GameObject levelupPart;
		public TextMeshProUGUI hireOrUpgradeText;
		public TextMeshProUGUI diamondCost;
		public TextMeshProUGUI coinCost;
		private Vector3 defaultVector3;
		private Vector3 defaultFont;
		private UserEmployee targetEmployee;
		private int currentPtr=0;
		private int maxNumber=0;
		private List<UserEmployee > hireList=new List<UserEmployee >(); 
		/// <summary>
		/// 0 selects hiring from hireList and 1 selects upgrading owned staff; OnLevelUp and
		/// FillInfo branch on it.
		/// </summary>
		private int hireStaffMode=0;
		private TextInputter textholder;
		void Awake(){
            textholder = this.GetComponent<TextInputter>();
            defaultVector3 = characterSprite.anchoredPosition3D;
			defaultFont= levelUp.rectTransform.anchoredPosition3D;
			// In the editor a sample employee with preset level, abilities and growth percentages
			// fills targetEmployee before any FillInfo call.
			if (Application.isEditor){
				targetEmployee=new UserEmployee();
				targetEmployee.setEmployeeLevel(2);
				targetEmployee.setEmployeeAbilityCharisma(20);
				targetEmployee.setEmployeeAbilitySpeed(32);
				targetEmployee.setEmployeeAbilityFame(20);
				targetEmployee.setEmployeeAbilityProfitability(15);
				targetEmployee.setEmployeeAbilityCharismaGrowth(4.0);
				targetEmployee.setEmployeeAbilitySpeedGrowth(8.0);
				targetEmployee.setEmployeeAbilityFameGrowth(10.0);
				targetEmployee.setEmployeeAbilityProfitabilityGrowth(5.0);
			}
		}
		public void SetupForHire(){
			hireStaffMode=0;
			maxNumber=hireList.Count;
			// The title is localized entry 1000 followed by the pointer and the list count, for
			// example (0/5) at the first of five candidates.
			topicTitle.text=GameText.getInstance().langMap[1000] +" ("+currentPtr+"/"+hireList.Count+")";
			hireOrUpgradeText.text=GameText.getInstance().langMap[1002];
			coinCost.text="1234";
			FillInfo();
		}
		public void SetupForUpgradeStaff(){
			hireStaffMode=1;
			maxNumber=StaticHelper.GetUserProfile().getUserEmployeeMap().Count;
			topicTitle.text=GameText.getInstance().langMap[1001] +" ("+currentPtr+"/"+StaticHelper.GetUserProfile().getUserEmployeeMap().Count+")";
			hireOrUpgradeText.text=GameText.getInstance().langMap[1003];
			coinCost.text="1234";
			FillInfo();
		}
		private void OnHireClick(){
		}
		public void OnLevelUp(){
			// Hire mode hands off to OnHireClick and returns before any level or animation work.
			if (hireStaffMode==0) {
				OnHireClick();
				return;
			}
			IconEmitter.GetInstance().Edmit_Coin_ToObj(npcIcon,-1,20,0.4f,0.0f,false);
			// Only the level is written back; the four ability values below are computed for
			// display from the stored base and growth.
			ObscuredInt currentLevel=targetEmployee.getEmployeeLevel()+1;
			targetEmployee.setEmployeeLevel(currentLevel);
			// Each value is base × (1 + growth / 100); charisma 20 with growth 4.0 gives 20.8, and
			// the bracketed gain is 20 × 4.0 / 100 = 0.8.
			double currentMaths=targetEmployee.getEmployeeAbilityCharisma()*(1.0d+targetEmployee.getEmployeeAbilityCharismaGrowth()/100);
			double currentDesign=targetEmployee.getEmployeeAbilitySpeed()*(1.0d+targetEmployee.getEmployeeAbilitySpeedGrowth()/100);
			double currentCEO=targetEmployee.getEmployeeAbilityFame()*(1.0d+targetEmployee.getEmployeeAbilityFameGrowth()/100);
			double currentSale=targetEmployee.getEmployeeAbilityProfitability()*(1.0d+targetEmployee.getEmployeeAbilityProfitabilityGrowth()/100);
			// The labels bounce in turn with delays of 0, 0.2, 0.4 and 0.6 seconds, and each
			// writes its text only when its tween completes; the bracketed gain reads
			// targetEmployee at that moment, while the main number is fixed at click time.
			LeanTween.moveLocalY(ability_math.gameObject, ability_math.transform.localPosition.y+15, 0.3f).setEase(LeanTweenType.punch).setOnComplete(()=>{
				textholder.PutText(0,FormatUtils.FormatNoDecimal(currentMaths)+ MelsatixUtils.colorWord(" (+"+FormatUtils.FormatNoDecimal(targetEmployee.getEmployeeAbilityCharisma()*targetEmployee.getEmployeeAbilityCharismaGrowth()/100)+")","B1FF00"));
			}).setDelay(0.0f);
			LeanTween.moveLocalY(ability_planning.gameObject, ability_planning.transform.localPosition.y+15, 0.3f).setEase(LeanTweenType.punch).setOnComplete(()=>{
				textholder.PutText(1,FormatUtils.FormatNoDecimal(currentDesign)+MelsatixUtils.colorWord(" (+"+FormatUtils.FormatNoDecimal(targetEmployee.getEmployeeAbilitySpeed()*targetEmployee.getEmployeeAbilitySpeedGrowth()/100)+")","B1FF00"));
			}).setDelay(0.2f);
			LeanTween.moveLocalY(ability_design.gameObject, ability_design.transform.localPosition.y+15, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>{				
				textholder.PutText(2,FormatUtils.FormatNoDecimal(currentCEO)+MelsatixUtils.colorWord(" (+"+FormatUtils.FormatNoDecimal(targetEmployee.getEmployeeAbilityFame()*targetEmployee.getEmployeeAbilityFameGrowth()/100)+")","B1FF00"));
			}).setDelay(0.4f);
			LeanTween.moveLocalY(ability_creativity.gameObject, ability_creativity.transform.localPosition.y+15, 0.3f).setEase(LeanTweenType.punch).setOnComplete(()=>{				
				textholder.PutText(3,FormatUtils.FormatNoDecimal(currentSale)+MelsatixUtils.colorWord(" (+"+FormatUtils.FormatNoDecimal(targetEmployee.getEmployeeAbilityProfitability()*targetEmployee.getEmployeeAbilityProfitabilityGrowth()/100)+")","B1FF00"));
			}).setDelay(0.6f);
			textholder.PutText(4,FormatUtils.FormatNoDecimal(currentLevel));
			textholder.PutText(5,FormatUtils.FormatNoDecimal(currentLevel));
			LeanTween.move(characterSprite, new Vector3(defaultVector3.x,defaultVector3.y+1.0f,defaultVector3.z), 0.5f).setEase(LeanTweenType.punch);
			levelUp.gameObject.SetActive(true);
			// Resetting to the stored start position makes each click replay the 20-unit rise from
			// the same spot before the text hides.
			levelUp.rectTransform.anchoredPosition3D=defaultFont;
			LeanTween.move(levelUp.rectTransform, new Vector3(defaultFont.x,defaultFont.y+20.0f,defaultFont.z), 0.5f).setOnComplete(()=>{
				levelUp.gameObject.SetActive(false);
			});
		}
		public void Previous(){
			// Wraps at both ends over maxNumber; with three entries, Previous from 0 gives 2 and
			// Next from 2 gives 0.
			currentPtr--;
			if (currentPtr<=-1) {
				currentPtr=maxNumber-1;
			}
		}
		public void Next(){
			currentPtr++;
			if (currentPtr>=maxNumber) {
				currentPtr=0;
			}
		}
		public void FillInfo(){
			// Mode 0 indexes hireList, and mode 1 looks up the profile's employee map by
			// currentPtr, so currentPtr must be valid there.
			if (hireStaffMode == 0) {
				targetEmployee=hireList[currentPtr];
			} else {
				UserProfile playerSingleProfile = StaticHelper.GetUserProfile();
				targetEmployee=playerSingleProfile.getUserEmployeeMap()[currentPtr];
			}
		}			
		void OnGUI(){
		}
	}
}
