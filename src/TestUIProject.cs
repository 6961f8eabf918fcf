/*
 * Debug panel that draws three buttons with the immediate-mode GUI and builds test project objects
 * from the user profile data types. AddWork and AddSales take each project ID from count, which
 * starts at 1000 and rises by one per call; take grows only in AddWork and scales each new work
 * project. Each action ends by writing the profile back through StaticHelper.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TestUIProject : MonoBehaviour
{
	int take = 0;
	int count = 1000;

	private void OnGUI(){
		if (GUI.Button (new Rect (10, 10, 50, 50), "Add Work")) {
			AddWork ();
		}
		if (GUI.Button (new Rect (10, 60, 50, 50), "Add Sales")) {
			AddSales ();
		}
		if (GUI.Button (new Rect (10, 110, 50, 50), "Work > Sales")) {
			WorkToSales ();
		}
	}
	void AddWork(){
		DataObject.UserProfile u = StaticHelper.GetUserProfile ();
		DataObject.UserProject pro = new DataObject.UserProject ();
		int emptyID = -1;
		int selectedTeam = 1;
		int doing = 0;
		List<int> roBot = new List<int> ();
		// roBot is empty here, so the loop never runs and the team stays 1.
		while (roBot.Contains(selectedTeam)) {
			selectedTeam++;
		}
		pro.setUserProjectID (count);
		pro.setUserTeamID (selectedTeam);
		pro.setUserProjectDone (0);
		pro.setUserProjectQueneID (emptyID);
		// Example: on the third click take is 2, which gives abilities of 20, a total time of 15
		// and an end time 15 seconds from now.
		pro.setUserProjectAbilityCharisma (0 + take*10);
		pro.setUserProjectAbilityAthlete (0 + take*10);
		pro.setUserProjectAbilityCooking (0 + take*10);
		pro.setUserProjectAbilityTech (0 + take*10);
		pro.setUserProjectTotalTime (5 + take*5);
		pro.setUserProjectLastcollectedTime (StaticHelper.getTimeInJavaLong (UnbiasedTime.Instance.Now ()));
		pro.setUserProjectEndTime (StaticHelper.getTimeInJavaLong (UnbiasedTime.Instance.Now () + new TimeSpan (0, 0, 5 + (take * 5))));
		pro.setUserProjectProfit(2000f);

		count++;
		take++;
		StaticHelper.UpdateUserProfile (u);
		// doing is always 0, so SetProjecting runs on every call before the queue and the menu are
		// refreshed.
		if (doing == 0) {
			LowMenuScript.GetInstance().SetProjecting();
		}
		SellingQueueScript.GetInstance().Setup();
		LowMenuScript.GetInstance().SetDisplay();
	}
	void AddSales(){
		DataObject.UserProfile u = StaticHelper.GetUserProfile ();
		int emptyID = 0;
		int timePass = 0;
		DataObject.UserProject pro = new DataObject.UserProject ();
		pro.setUserProjectID (count);
		pro.setUserProjectDone (1);
		pro.setUserProjectQueneID (emptyID);
		pro.setUserProjectAbilityCharisma (50f);
		pro.setUserProjectAbilityAthlete (50f);
		pro.setUserProjectAbilityCooking (50f);
		pro.setUserProjectAbilityTech (50f);
		pro.setUserProjectTotalTime (1800f);
		// With each ability at 50, the profit is 200.
		double profit = (double)pro.getUserProjectAbilityCharisma () + (double)pro.getUserProjectAbilityAthlete () 
		                + (double)pro.getUserProjectAbilityCooking () + (double)pro.getUserProjectAbilityTech ();
		pro.setUserProjectProfit (profit);
		// The end and last-collected times are set only when the profile's project cap is above
		// zero; the total time of 1800 is truncated to whole seconds for the TimeSpan.
		if (timePass < (double)u.getUserProjectCap ()) {
			pro.setUserProjectEndTime (StaticHelper.getTimeInJavaLong (UnbiasedTime.Instance.Now () + new TimeSpan (0, 0, (int)(double)pro.getUserProjectTotalTime ())));

			pro.setUserProjectLastcollectedTime (StaticHelper.getTimeInJavaLong (UnbiasedTime.Instance.Now ()));

		}
		count++;
		StaticHelper.UpdateUserProfile (u);
	}
	void WorkToSales(){
		DataObject.UserProfile u = StaticHelper.GetUserProfile ();
		// The profile is read and written back with no change in between.
		StaticHelper.UpdateUserProfile (u);
	}
}
