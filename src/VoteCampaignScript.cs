/*
 * Runs a campaign panel with four states that are read back from numbered keys in the user
 * profile's setting map, so the panel can be closed and reopened in any state. The states are a
 * cooldown wait, an election where staff and a budget are picked, a timed vote, and a result that
 * pays rewards. Setup calls the_setup, which picks the state from the stored times and the stored
 * campaign id. InvokeRepeating timers check once a second to move from wait to election and from
 * voting to result. Each move slides the board up, swaps the content in a 0.4 s delayed call, then
 * slides the board back down. startVoting saves the vote's data, dataInput_result rolls against
 * the saved success rate, and collectResult pays the rewards and sets key 5001 back to -999.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

using DataObject;


using CodeStage.AntiCheat.ObscuredTypes;

using AssemblyCSharp;

using System;
using System.Collections.Generic;


public class VoteCampaignScript : MonoBehaviour {

	/// <summary>
	/// Board that LeanTween slides on Y: it starts at 2000 off screen, UpTheBoard sends it to 1000
	/// and DownTheBoard brings it to 0.
	/// </summary>
	public RectTransform Movable;
	public RectTransform LeftLabel;

	public ImageTextLinker2D ITL_election;
	public ImageTextLinker2D ITL_Wait;

	public GameObject reward_pf;

	/// <summary>
	/// Six tab buttons: the one at index campaignId - 1 sits at x 0, and the others are pushed to x
	/// 18 by setBtnPos.
	/// </summary>
	public RectTransform[] ButtonList;


	public ImageTextLinker2D ITL_voting;

	public ImageTextLinker2D ITL_result;

	public SpriteChooser Speaker;
	public Text SpeakerName;

	public SpeechTyper speechTyper;



	/// <summary>
	/// 0 means waiting, 1 election, 2 voting and 3 result; Closing collects rewards only when this
	/// is 3.
	/// </summary>
	private int mode;
	/// <summary>
	/// Campaign ids 1 to 6 have cases in the cost and reward switches; any other id leaves the cost
	/// at 0 and the reward key base at 0.
	/// </summary>
	private int campaignId = 1;
	/// <summary>
	/// Keyed by slot 1 to 3; PickChar keeps each employee in only one slot.
	/// </summary>
	private Dictionary<int,UserEmployee> pickedStaff = new Dictionary<int, UserEmployee>();
	/// <summary>
	/// Budget multiplier, kept between 1 and 10 by AddBudget and ReduceBudget.
	/// </summary>
	private int pickedBudget = 1;
	/// <summary>
	/// Set by the roll in dataInput_result and read by collectResult to choose between the win rows
	/// and the lose rows.
	/// </summary>
	private ObscuredBool isSucceed = false;
	/// <summary>
	/// Icons are created on the first setReward call and reused after that: indices 0 to 2 hold win
	/// rewards and indices 0 to 1 hold lose rewards.
	/// </summary>
	private List<GameObject> reward_win = new List<GameObject>();
	private List<GameObject> reward_lose = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
		
	public void Setup(){
		
		// Renders the canvas through the shared UI camera and lets it sort above other canvases.
		GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
		GetComponent<Canvas> ().overrideSorting = true;

		the_setup ();

	}

	/// <summary>
	/// The checks run in a fixed order: a running vote comes first, then an uncollected result (key
	/// 5001 is not -999), then an elapsed cooldown, and otherwise the wait state. For example, if
	/// the vote has ended and 5001 holds 3, the result state is shown even though the cooldown may
	/// also have passed.
	/// </summary>
	private void the_setup(){
		UserProfile userProfile = StaticHelper.GetUserProfile ();
		DateTime timeNow = UnbiasedTime.Instance.Now ();

		// Times are stored as OLE Automation doubles and turned back into DateTime here.
		DateTime votingEndTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[5002].getItemValue());
		TimeSpan timeSpan = votingEndTime-timeNow;

		DateTime cdWaitTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[5003].getItemValue());



		// Starting the board at 2000 lets DownTheBoard slide it in from above after its 0.1 s
		// delay.
		Movable.anchoredPosition = new Vector2(0f, 2000f);
		DownTheBoard ();

		// Hides all four panels first so that only the branch below switches one of them on.
		ITL_election.gameObject.SetActive (false);
		ITL_voting.gameObject.SetActive (false);
		ITL_result.gameObject.SetActive (false);
		ITL_Wait.gameObject.SetActive (false);


		// Voting and result states replace this value with the id stored in 5001.
		campaignId = 1;
		if (timeNow < votingEndTime) {
			//			报名已顺利结束 ， 进入投票状态
			dataInput_voting ();
			mode = 2;
			Debug.Log ("dataInput_voting");
		} else if((double)userProfile.getUserSettingMap()[5001].getItemValue() != -999) {
			//			报名已顺利结束 ， 进入unchecked结束状态
			Debug.Log ("dataInput_result");
			dataInput_result ();
			mode = 3;
		} else if (timeNow > cdWaitTime ){
			
			//进入报名状态
			Debug.Log ("dataInput_election");
			dataInput_election ();
			//					0选举状态
			mode = 1;

		} else {
			
			Debug.Log ("setWaiting");
			mode = 0;
			// The election panel is filled under the wait overlay, and setWaitTime fills it again
			// when the countdown ends.
			dataInput_election ();
			//进入等待cd状态 
			setWaiting ();
		}



	}


	/// <summary>
	/// The 0.4 s tween matches the 0.4 s delayed calls, so content is swapped while the board is
	/// out of view.
	/// </summary>
	public void UpTheBoard(){
		LeanTween.moveY(Movable, 1000f, 0.4f).setEase(LeanTweenType.easeInCubic);

	}

	public void DownTheBoard(){
		LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic).setDelay(0.1f);


	}

	/// <summary>
	/// Destroy waits 0.4 s so the slide-out tween can finish before the object is removed.
	/// </summary>
	public void Closing(){

		SoundFXManager.GetInstance ().PlayPopExit ();

		if (mode == 3) { 
			collectResult ();//投票已经有结果 处理得到的道具
		}


		LeanTween.moveY(Movable, 1000f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		Destroy (this.gameObject,0.4f);

	}

	/// <summary>
	/// makeNewReward has to run before setReward, because setReward reads the reward keys it may
	/// regenerate. Picks are cleared here, but pickedBudget is kept.
	/// </summary>
	private void dataInput_election(){
		pickedStaff.Clear ();

		LeftLabel.gameObject.SetActive (true);
		ITL_election.gameObject.SetActive (true);
		ITL_election.PutText (0, GameText.getInstance().GetElectionyName(campaignId));
		makeNewReward ();
		pickedCharSetup ();
		setBudget ();
		succeedRate ();
		setReward ();
		setBtnPos ();

	}

	/// <summary>
	/// For slot n (1 to 3), image n-1 shows the portrait and image n+3 is switched with it. Rarity
	/// above 1 uses the character sprite at employee id - 1; otherwise the minion sprite at face id
	/// - 1 is used. For example, an employee with id 7 and rarity 3 in slot 2 puts character sprite
	/// 6 into image 1.
	/// </summary>
	private void pickedCharSetup(){

		SpriteChooser characterStandSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
		SpriteChooser minionStandSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand);

		if (pickedStaff.ContainsKey (1)) {

			ITL_election.ImageActive (0, true);
			ITL_election.ImageActive (4, true);

			if ((int)pickedStaff [1].getEmployeeRarity () > 1) {
				ITL_election.ChangeSpriteWithSize (0, characterStandSC.GetSprite ((int)pickedStaff [1].getEmployeeID () - 1));
			} else {
				ITL_election.ChangeSpriteWithSize (0, minionStandSC.GetSprite ((int)pickedStaff [1].getEmployeeCommonFaceId () - 1));
			}

		} else {

			ITL_election.ImageActive (0, false);
			ITL_election.ImageActive (4, false);

		}




		if (pickedStaff.ContainsKey (2)) {

			ITL_election.ImageActive (1, true);
			ITL_election.ImageActive (5, true);

			if ((int)pickedStaff [2].getEmployeeRarity () > 1) {
				ITL_election.ChangeSpriteWithSize (1, characterStandSC.GetSprite ((int)pickedStaff [2].getEmployeeID () - 1));
			} else {
				ITL_election.ChangeSpriteWithSize (1, minionStandSC.GetSprite ((int)pickedStaff [2].getEmployeeCommonFaceId () - 1));
			}

		} else {

			ITL_election.ImageActive (1, false);
			ITL_election.ImageActive (5, false);

		}





		if (pickedStaff.ContainsKey (3)) {

			ITL_election.ImageActive (2, true);
			ITL_election.ImageActive (6, true);

			if ((int)pickedStaff [3].getEmployeeRarity () > 1) {
				ITL_election.ChangeSpriteWithSize (2, characterStandSC.GetSprite ((int)pickedStaff [3].getEmployeeID () - 1));
			} else {
				ITL_election.ChangeSpriteWithSize (2, minionStandSC.GetSprite ((int)pickedStaff [3].getEmployeeCommonFaceId () - 1));
			}

		} else {

			ITL_election.ImageActive (2, false);
			ITL_election.ImageActive (6, false);

		}
		// The click plays on every redraw, including the one inside dataInput_election.
		SoundFXManager.GetInstance ().PlayMenuClick ();



	}

	/// <summary>
	/// The cost shown is the campaign's base cost times the budget multiplier. For example,
	/// campaign 3 with budget 4 shows 4000 × 4 = 16000 coins.
	/// </summary>
	private void setBudget(){
		
		double costValue = 0;

		switch (campaignId) {
		case 1:
			costValue = 1000;		//編輯
			break;
		case 2:
			costValue = 2000;		//組長
			break;
		case 3:
			costValue = 4000;		//主編
			break;
		case 4:
			costValue = 8000;		//副總
			break;
		case 5:
			costValue = 10000;			//總編
			break;
		case 6:
			costValue = 20000;		//董事
			break;

		}
		ITL_election.PutText (1, AssemblyCSharp.FormatUtils.FormatCoins(costValue * pickedBudget));

	}


	private void succeedRate(){
		// The rate is a percentage. For example, 65 shows "65%" and fills bar 3 to 0.65.
		int rate = FormulaUtils.CalSucceed (campaignId, pickedStaff, pickedBudget);

		ITL_election.PutText (2, rate.ToString () + "%");
		ITL_election.Fillamount (3, (float)rate / 100f);

	}

	/// <summary>
	/// The first call builds three win icons under ExtraItem[1] and two lose icons under
	/// ExtraItem[2]. Later calls skip this because the lists already hold 3 and 2, and only refresh
	/// the sprites for slots 1 to 3 and 1 to 2.
	/// </summary>
	private void setReward(){

		reward_pf.SetActive (true);

		if (reward_win.Count < 3) {
			for (int i = 0; i < 3; i++) {
				GameObject new_rewardGo=GameObject.Instantiate (ITL_election.ExtraItem [0]);
				new_rewardGo.transform.SetParent (ITL_election.ExtraItem [1].transform);

				new_rewardGo.transform.localScale = Vector3.one;
				new_rewardGo.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.one;
				reward_win.Add (new_rewardGo);
			}
		}
		if (reward_lose.Count < 2) {
			for (int i = 0; i < 2; i++) {
				GameObject new_rewardGo=GameObject.Instantiate (ITL_election.ExtraItem [0]);
				new_rewardGo.transform.SetParent (ITL_election.ExtraItem [2].transform);
				new_rewardGo.transform.localScale = Vector3.one;
				new_rewardGo.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.one;
				reward_lose.Add (new_rewardGo);
			}
		}

		reward_pf.SetActive (false);

		for (int i = 0; i < 3; i++) {
			setReward_pf (reward_win [i], i + 1, true);
		}
		for (int i = 0; i < 2; i++) {
			setReward_pf (reward_lose [i], i + 1, false);
		}

	}

	/// <summary>
	/// The setting key is 5000 + 100 × campaignId, plus 10 for a lose row, plus the slot id. For
	/// example, campaign 2, lose, slot 1 reads key 5211. Values 1 and 2 pick currency sprites 3 and
	/// 2. A value of 1000 or more picks the accessory sprite at value % 1000 - 1, so 1005 uses
	/// sprite 4. Any other value leaves the icon as it was.
	/// </summary>
	private void setReward_pf(GameObject _go,int id,bool win){
		UserProfile userProfile = StaticHelper.GetUserProfile ();

		int recordBaseId = 0;
		switch (campaignId) {
		case 1:		//編輯
			recordBaseId = 5100;
			break;
		case 2:		//組長
			recordBaseId = 5200;
			break;
		case 3:		//主編
			recordBaseId = 5300;
			break;
		case 4:		//副總
			recordBaseId = 5400;
			break;
		case 5:			//總編
			recordBaseId = 5500;
			break;
		case 6:		//董事
			recordBaseId = 5600;
			break;
		}

		if (!win) {
			recordBaseId += 10;
		}

		recordBaseId += id;

		int recordValue = (int)(double)userProfile.getUserSettingMap()[recordBaseId].getItemValue ();
		ImageTextLinker2D itl2d = _go.GetComponent<ImageTextLinker2D> ();

		if (recordValue == 1 || recordValue == 2) {
			SpriteChooser CurrencySC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
			if (recordValue == 1) {
				itl2d.ChangeSpriteWithSize (0, CurrencySC.GetSprite (3));
			}
			if (recordValue == 2) {
				itl2d.ChangeSpriteWithSize (0, CurrencySC.GetSprite (2));
			}

		} else if(recordValue>=1000) {
			SpriteChooser AccessoryIconSC= SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC);
			itl2d.ChangeSpriteWithSize (0,AccessoryIconSC.GetSprite(recordValue%1000-1));
		}

//		调用道具表
//      1金币，2钻石

	}

	/// <summary>
	/// Moves the selected tab out from the others by 18 units.
	/// </summary>
	private void setBtnPos(){
		for (int i = 0; i < 6; i++) {
			if (i == campaignId- 1) {
				
				ButtonList [i].anchoredPosition = new Vector2 (0, 0);
			} else {
				ButtonList [i].anchoredPosition = new Vector2 (18, 0);
			}
		}
	}

	/// <summary>
	/// An existing timer is cancelled before InvokeRepeating so only one runs. The countdown is
	/// drawn at once, then every second after a 1 s delay.
	/// </summary>
	private void setWaiting(){

		ITL_Wait.gameObject.SetActive (true);
		LeftLabel.gameObject.SetActive (false);
		setWaitTime ();

		if (IsInvoking ("setWaitTime")) {
			CancelInvoke ("setWaitTime");
		}
		InvokeRepeating ("setWaitTime", 1, 1f);

	}

	/// <summary>
	/// When the countdown reaches zero or below, the timer stops and the board swaps the wait
	/// overlay for the election panel.
	/// </summary>
	private void setWaitTime(){


		UserProfile userProfile = StaticHelper.GetUserProfile ();
		DateTime timeNow = UnbiasedTime.Instance.Now ();

		DateTime cdWaitTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[5003].getItemValue());
		TimeSpan timeSpan = cdWaitTime-timeNow;

		ITL_Wait.PutText (1, timeSpan, 0);

		if (timeSpan.TotalSeconds <= 0) {
			UpTheBoard ();

			CancelInvoke ("setWaitTime");

			LeanTween.delayedCall(0.4f,()=> {
				dataInput_election();

				ITL_Wait.gameObject.SetActive (false);

				DownTheBoard();
			});
		}



	}




	/// <summary>
	/// Saves the vote state: 5001 gets the campaign, 5002 the end time, 5003 the next cooldown,
	/// 5004 to 5006 the employee ids or -999, and 5007 the success rate.
	/// </summary>
	private void startVoting(){

		UserProfile userProfile = StaticHelper.GetUserProfile ();
		userProfile.getUserSettingMap()[5001].setItemValue(campaignId);

		DateTime timeNow = UnbiasedTime.Instance.Now ();


		// The vote lasts 8 hours from now.
		DateTime votingEndDate = timeNow+new TimeSpan(8,0,0);
		userProfile.getUserSettingMap()[5002].setItemValue(votingEndDate.ToOADate());

		// The cooldown lifts at 00:00:30 on the day after the vote started, whatever the hour. For
		// a vote started at 23:00, that is before the vote ends at 07:00, but the_setup checks the
		// running vote first.
		DateTime cdWaitDate = new DateTime (timeNow.Year,timeNow.Month,timeNow.Day,0,0,30) + new TimeSpan (1, 0, 0, 0);

		userProfile.getUserSettingMap()[5003].setItemValue(cdWaitDate.ToOADate());

		// -999 marks an empty slot; dataInput_voting tests for it before looking up the employee.
		if (pickedStaff.ContainsKey (1)) {
			userProfile.getUserSettingMap()[5004].setItemValue((int)pickedStaff[1].getEmployeeID());
		} else {
			userProfile.getUserSettingMap()[5004].setItemValue(-999);
		}

		if (pickedStaff.ContainsKey (2)) {
			userProfile.getUserSettingMap()[5005].setItemValue((int)pickedStaff[2].getEmployeeID());
		} else {
			userProfile.getUserSettingMap()[5005].setItemValue(-999);
		}

		if (pickedStaff.ContainsKey (3)) {
			userProfile.getUserSettingMap()[5006].setItemValue((int)pickedStaff[3].getEmployeeID());
		} else {
			userProfile.getUserSettingMap()[5006].setItemValue(-999);
		}

		// The rate is computed from the current picks and budget and saved, and the later roll
		// uses this saved value.
		int succeedRate = FormulaUtils.CalSucceed (campaignId, pickedStaff, pickedBudget);

		userProfile.getUserSettingMap()[5007].setItemValue(succeedRate);

		UpTheBoard ();
		LeanTween.delayedCall(0.4f,()=> {
			ITL_election.gameObject.SetActive (false);
			dataInput_voting();
			DownTheBoard();
		});

		SoundFXManager.GetInstance ().PlayBizStart ();

	}

	/// <summary>
	/// Returns early while now is before the time in 5008; otherwise it rebuilds every campaign's
	/// reward rows and moves 5008 to 00:00:30 the next day. Item pools are built by rarity: pools 1
	/// to 3 take rarity 1 and 2, pool 4 takes rarity 2 and 3, pool 5 takes 2 to 4, and pool 6 takes
	/// 3 and 4. Each pool used needs at least one item, or indexing it throws.
	/// </summary>
	private void makeNewReward(){

		UserProfile userProfile = StaticHelper.GetUserProfile ();
		DateTime timeNow = UnbiasedTime.Instance.Now ();
		DateTime makeNewRewardTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[5008].getItemValue());
		if (timeNow < makeNewRewardTime) {
			return;
		}

		List<int> reward_1_1 = new List<int> ();
		List<int> reward_2_1 = new List<int> ();
		List<int> reward_3_1 = new List<int> ();
		List<int> reward_4_1 = new List<int> ();
		List<int> reward_5_1 = new List<int> ();
		List<int> reward_6_1 = new List<int> ();

		// An item with rarity 2 goes into five pools; items with rarity outside 1 to 4 go into
		// none.
		foreach (GameItem gameItem in ItemDatabase.getInstance().GetItemMap().Values) {
			if ((int)gameItem.getItemRarity () == 1) {
				reward_1_1.Add ((int)gameItem.getItemId ());
				reward_2_1.Add ((int)gameItem.getItemId ());
				reward_3_1.Add ((int)gameItem.getItemId ());
			} else if ((int)gameItem.getItemRarity () == 2) {
				reward_1_1.Add ((int)gameItem.getItemId ());
				reward_2_1.Add ((int)gameItem.getItemId ());
				reward_3_1.Add ((int)gameItem.getItemId ());

				reward_4_1.Add ((int)gameItem.getItemId ());
				reward_5_1.Add ((int)gameItem.getItemId ());
			
			} else if ((int)gameItem.getItemRarity () == 3) {
				reward_4_1.Add ((int)gameItem.getItemId ());
				reward_5_1.Add ((int)gameItem.getItemId ());
				reward_6_1.Add ((int)gameItem.getItemId ());

			} else if ((int)gameItem.getItemRarity () == 4) {
				reward_5_1.Add ((int)gameItem.getItemId ());
				reward_6_1.Add ((int)gameItem.getItemId ());
			}
		}


		// Win slots 1 and 2 hold the currency codes 1 and 2, and slot 3 holds a random item id
		// from this campaign's pool. Lose rows (x11, x12) hold code 1 and an item from a lower
		// pool.
		userProfile.getUserSettingMap()[5101].setItemValue(1);
		userProfile.getUserSettingMap()[5102].setItemValue(2);
		userProfile.getUserSettingMap()[5103].setItemValue(reward_1_1[UnityEngine.Random.Range(0,reward_1_1.Count)]);

		userProfile.getUserSettingMap()[5111].setItemValue(1);
		userProfile.getUserSettingMap()[5112].setItemValue(reward_1_1[UnityEngine.Random.Range(0,reward_1_1.Count)]);

		userProfile.getUserSettingMap()[5201].setItemValue(1);
		userProfile.getUserSettingMap()[5202].setItemValue(2);
		userProfile.getUserSettingMap()[5203].setItemValue(reward_2_1[UnityEngine.Random.Range(0,reward_2_1.Count)]);

		userProfile.getUserSettingMap()[5211].setItemValue(1);
		userProfile.getUserSettingMap()[5212].setItemValue(reward_1_1[UnityEngine.Random.Range(0,reward_1_1.Count)]);

		userProfile.getUserSettingMap()[5301].setItemValue(1);
		userProfile.getUserSettingMap()[5302].setItemValue(2);
		userProfile.getUserSettingMap()[5303].setItemValue(reward_3_1[UnityEngine.Random.Range(0,reward_3_1.Count)]);

		userProfile.getUserSettingMap()[5311].setItemValue(1);
		userProfile.getUserSettingMap()[5312].setItemValue(reward_1_1[UnityEngine.Random.Range(0,reward_1_1.Count)]);

		userProfile.getUserSettingMap()[5401].setItemValue(1);
		userProfile.getUserSettingMap()[5402].setItemValue(2);
		userProfile.getUserSettingMap()[5403].setItemValue(reward_4_1[UnityEngine.Random.Range(0,reward_4_1.Count)]);

		userProfile.getUserSettingMap()[5411].setItemValue(1);
		userProfile.getUserSettingMap()[5412].setItemValue(reward_2_1[UnityEngine.Random.Range(0,reward_2_1.Count)]);

		userProfile.getUserSettingMap()[5501].setItemValue(1);
		userProfile.getUserSettingMap()[5502].setItemValue(2);
		userProfile.getUserSettingMap()[5503].setItemValue(reward_5_1[UnityEngine.Random.Range(0,reward_5_1.Count)]);

		userProfile.getUserSettingMap()[5511].setItemValue(1);
		userProfile.getUserSettingMap()[5512].setItemValue(reward_3_1[UnityEngine.Random.Range(0,reward_2_1.Count)]);

		userProfile.getUserSettingMap()[5601].setItemValue(1);
		userProfile.getUserSettingMap()[5602].setItemValue(2);
		userProfile.getUserSettingMap()[5603].setItemValue(reward_6_1[UnityEngine.Random.Range(0,reward_6_1.Count)]);

		userProfile.getUserSettingMap()[5611].setItemValue(1);
		userProfile.getUserSettingMap()[5612].setItemValue(reward_4_1[UnityEngine.Random.Range(0,reward_4_1.Count)]);

		// The same next-day 00:00:30 rule as the vote cooldown.
		DateTime cdWaitDate = new DateTime (timeNow.Year,timeNow.Month,timeNow.Day,0,0,30) + new TimeSpan (1, 0, 0, 0);

		userProfile.getUserSettingMap()[5008].setItemValue(cdWaitDate.ToOADate());


	}

	private void calRewardItem(int theCampaignId,bool isWin ){
		


	}

	/// <summary>
	/// Rebuilds the vote from saved settings, so it works after reopening. Each slot whose stored
	/// id is not -999 is looked up in the employee map by that id, and its walking character is
	/// started.
	/// </summary>
	private void dataInput_voting(){


		LeftLabel.gameObject.SetActive (false);
		ITL_voting.gameObject.SetActive (true);


		UserProfile userProfile = StaticHelper.GetUserProfile ();

		campaignId = (int)(double)userProfile.getUserSettingMap()[5001].getItemValue();
		ITL_election.PutText (0, GameText.getInstance().GetElectionyName(campaignId));

		pickedStaff.Clear ();

		if ((double)userProfile.getUserSettingMap()[5004].getItemValue() != -999) {
			ITL_voting.ExtraActive (0, true);
			// The stored id is used as the key into the employee map, so that employee must still
			// exist.
			pickedStaff.Add (1, userProfile.getUserEmployeeMap () [(int)(double)userProfile.getUserSettingMap ()[5004].getItemValue()]);
			ITL_voting.ExtraItem [0].GetComponent<CharRepeatWalking> ().Setup ((int)pickedStaff [1].getEmployeeID (), 1);
			ITL_voting.ExtraItem [0].GetComponent<CharRepeatWalking> ().SwitchOn ();
		} else {
			ITL_voting.ExtraActive (0, false);
		}
		if ((double)userProfile.getUserSettingMap()[5005].getItemValue() != -999) {
			ITL_voting.ExtraActive (1, true);
			pickedStaff.Add (2, userProfile.getUserEmployeeMap () [(int)(double)userProfile.getUserSettingMap ()[5005].getItemValue()]);
			ITL_voting.ExtraItem [1].GetComponent<CharRepeatWalking> ().Setup ((int)pickedStaff [2].getEmployeeID (), 1);
			ITL_voting.ExtraItem [1].GetComponent<CharRepeatWalking> ().SwitchOn ();
		} else {
			ITL_voting.ExtraActive (1, false);
		}
		if ((double)userProfile.getUserSettingMap()[5006].getItemValue() != -999) {
			ITL_voting.ExtraActive (2, true);
			pickedStaff.Add (3, userProfile.getUserEmployeeMap () [(int)(double)userProfile.getUserSettingMap ()[5006].getItemValue()]);
			ITL_voting.ExtraItem [2].GetComponent<CharRepeatWalking> ().Setup ((int)pickedStaff [3].getEmployeeID (), 1);
			ITL_voting.ExtraItem [2].GetComponent<CharRepeatWalking> ().SwitchOn ();
		} else {
			ITL_voting.ExtraActive (2, false);
		}

		setTimeLeft ();

		if (IsInvoking ("setTimeLeft")) {
			CancelInvoke ("setTimeLeft");
		}
		// The timer restarts the same way as in setWaiting, so only one countdown runs.
		InvokeRepeating ("setTimeLeft", 1, 1f);


	}

	/// <summary>
	/// For example, 2 hours left gives 7200 / 28800 = 0.25 of the bar.
	/// </summary>
	private void setTimeLeft(){


		UserProfile userProfile = StaticHelper.GetUserProfile ();
		DateTime timeNow = UnbiasedTime.Instance.Now ();

		DateTime votingEndTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[5002].getItemValue());
		TimeSpan timeSpan = votingEndTime-timeNow;

		ITL_voting.PutText (2, timeSpan, 0);
		// The fill bar is scaled against the 8-hour vote, so it empties as time runs out.
		ITL_voting.Fillamount (0, (float)timeSpan.TotalSeconds/(8f*60f*60f));



		// Once time is up, the timer stops and the board swaps to the result panel.
		if (timeSpan.TotalSeconds <= 0) {
			UpTheBoard ();

			CancelInvoke ("setTimeLeft");

			LeanTween.delayedCall(0.4f,()=> {
				ITL_voting.gameObject.SetActive (false);
				dataInput_result();
				DownTheBoard();
			});
		}



	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the roll is 1 to 100. A saved rate of 65
	/// succeeds on rolls 1 to 65. The roll is not saved, so it runs again each time this method
	/// shows the result.
	/// </summary>
	private void dataInput_result(){

		ITL_result.gameObject.SetActive (true);
		LeftLabel.gameObject.SetActive (false);

		UserProfile userProfile = StaticHelper.GetUserProfile ();
		campaignId = (int)(double)userProfile.getUserSettingMap()[5001].getItemValue();

		//秘書名
		ChangeSpeaker();


		int successRate = (int)(double)userProfile.getUserSettingMap()[5007].getItemValue();

		int randomRate = UnityEngine.Random.Range (1, 101);


		if (randomRate <= successRate) {
			isSucceed = true;
			ITL_result.ChangeSprite (0, 0);
			ITL_result.PutText (1, GameText.getInstance().langMap[100085]);
			ITL_result.TextColor (1, Color.yellow);
			speechTyper.TypeSpeech (100227, 0.5f, null);
		} else {
			isSucceed = false;
			ITL_result.ChangeSprite (0, 1);
			ITL_result.PutText (1, GameText.getInstance().langMap[100086]);
			ITL_result.TextColor (1, Color.red);
			speechTyper.TypeSpeech (100228, 0.5f, null);
		}

		// Redraws the win and lose rows for the campaign read from 5001.
		setReward ();
	}

	/// <summary>
	/// Key 4501 holds a zero-based index, and the employee map key is that index + 1. Rarity above
	/// 1 uses the character sprite at the index; otherwise the minion sprite at face id - 1 is
	/// used. On iPhone, or when isIOSCharMode is set, index 0 is shown with minion sprite 13.
	/// </summary>
	public void ChangeSpeaker(){

		int recordRepresentativeIdx=(int)(double)StaticHelper.GetUserProfile().getUserSettingMap()[4501].getItemValue();
		SpeakerName.text = GameText.getInstance ().GetEmployeeName (recordRepresentativeIdx+1);

		UserEmployee userEmployee = StaticHelper.GetUserProfile ().getUserEmployeeMap () [recordRepresentativeIdx+1];

		if ((int)userEmployee.getEmployeeRarity () > 1) {

			Speaker.ChangeSpriteWithSize_2D (SpriteChooserHelper.GetInstance().characterStandSC.item [recordRepresentativeIdx]);

		} else {
			Speaker.ChangeSpriteWithSize_2D (SpriteChooserHelper.GetInstance().minionStandSC.item [(int)userEmployee.getEmployeeCommonFaceId () - 1]);
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance ().isIOSCharMode) {
			if (recordRepresentativeIdx == 0) {
				Speaker.ChangeSpriteWithSize_2D (SpriteChooserHelper.GetInstance().minionStandSC.item [13]);
			}

		}
	}


	private void setReward(bool _win){


		reward_pf.SetActive (true);
		int itemAmount = 3;
		if (!_win) {
			itemAmount = 2;
		}


		for (int i = 0; i < 3; i++) {

			if (reward_win.Count <= itemAmount) {
				GameObject new_rewardGo=GameObject.Instantiate (ITL_election.ExtraItem [0]);
				new_rewardGo.transform.SetParent (ITL_election.ExtraItem [1].transform);

				new_rewardGo.transform.localScale = Vector3.one;
				new_rewardGo.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.one;
				reward_win.Add (new_rewardGo);
			}

			if (i + 1 > itemAmount) {
				reward_win [i].gameObject.SetActive (false);
			} else {
				reward_win [i].gameObject.SetActive (true);
			}

		}


		reward_pf.SetActive (false);

		if (_win) {
			for (int i = 0; i < 3; i++) {
				setReward_pf (reward_win [i], i, true);
			}
		} else {
			for (int i = 0; i < 2; i++) {
				setReward_pf (reward_lose [i], i , false);
			}
		}

	}

	/// <summary>
	/// A success reads keys base+1 to base+3, and a failure reads base+11 and base+12. Code 1 emits
	/// points and code 2 emits diamonds from the first win icon, passing 1000 × the voted campaign
	/// id, so a success in campaign 4 with 5402 = 2 passes 4000. Codes of 1000 or more add a copy
	/// of that item to the employee item map.
	/// </summary>
	private void collectResult(){

		UserProfile userProfile = StaticHelper.GetUserProfile ();
		int votedCampaignId = (int)(double)userProfile.getUserSettingMap()[5001].getItemValue();

		int thisCampaign = 0 ;
		switch (campaignId) {
		case 1:		//編輯
			thisCampaign = 5100;
			break;
		case 2:		//組長
			thisCampaign = 5200;
			break;
		case 3:		//主編
			thisCampaign = 5300;
			break;
		case 4:		//副總
			thisCampaign = 5400;
			break;
		case 5:			//總編
			thisCampaign = 5500;
			break;
		case 6:		//董事
			thisCampaign = 5600;
			break;
		}

		int amountReward = 3;

		if (!(bool)isSucceed) {
			
			thisCampaign += 10;
			amountReward = 2;
		}

		for (int i = 1; i <= amountReward; i++) {

			//				调用道具表
			//      1金币，2钻石

			int rewardCode = (int)(double)userProfile.getUserSettingMap () [thisCampaign + i].getItemValue ();

			if( rewardCode == 1){
				IconEmitter.GetInstance ().Edmit_FdPoint_2D (reward_win[0].GetComponent<RectTransform> (), 1000 * votedCampaignId, 5, 0.4f, 1f, false);
			}else if (rewardCode == 2) {
				IconEmitter.GetInstance ().Edmit_Diamond_2D (reward_win[0].GetComponent<RectTransform> (), 1000 * votedCampaignId, 5, 0.4f, 1f, false);
			}else if (rewardCode >= 1000) {
				GameItem rewardItem = new GameItem ();
				rewardItem.copyFrom(ItemDatabase.getInstance().GetItemMap ()[rewardCode]);
				// The new item takes key Count + 1, which is free only while the existing keys run
				// from 1 to Count.
				userProfile.getUserEmployeeItemMap ().Add (userProfile.getUserEmployeeItemMap ().Count + 1, rewardItem);
			}
				
		}

		// Clearing 5001 stops the_setup from entering the result state again for this vote.
		userProfile.getUserSettingMap()[5001].setItemValue(-999);

		SoundFXManager.GetInstance ().PlayCollectItemOrMenu ();


	}






	/// <summary>
	/// dataInput_election already clears the picks and sets the tab positions, so switching tabs
	/// drops any staff picked before.
	/// </summary>
	public void SelectPage(int id){
		campaignId = id;
		dataInput_election ();
		setBtnPos ();
	}

	/// <summary>
	/// Each change redraws the cost and the success rate; the picks stay as they are.
	/// </summary>
	public void AddBudget(){
		if (pickedBudget < 10) {
			pickedBudget += 1;
			setBudget ();
			succeedRate ();
		}
	}

	public void ReduceBudget(){
		if (pickedBudget > 1) {
			pickedBudget -= 1;
			setBudget ();
			succeedRate ();
		}
	}

	public void StartElection(){
		startVoting ();
	}

	/// <summary>
	/// The callback gets an employee id, removes that employee from any slot it already holds, and
	/// replaces whoever is in posId. For example, picking employee 12 from slot 1 for slot 3
	/// empties slot 1 and puts 12 in slot 3.
	/// </summary>
	public void PickChar(int posId){
		

		PopUpBoxScript.CallPickStaffPage (delegate(int the_id) {
			UserProfile userProfile = StaticHelper.GetUserProfile ();
			for (int i = 1; i <= 3; i++) {
				if (pickedStaff.ContainsKey (i)) {
					if ((int)pickedStaff [i].getEmployeeID () == the_id) {
						pickedStaff.Remove (i);
					}
				}
			}

			if (pickedStaff.ContainsKey (posId)) {
				pickedStaff.Remove (posId);
			}
			pickedStaff.Add (posId, userProfile.getUserEmployeeMap () [the_id]);
			pickedCharSetup ();
			succeedRate ();
		});
	}

	/// <summary>
	/// Removing an empty slot does nothing except redraw the panel.
	/// </summary>
	public void RemoveChar(int posId){

		if (pickedStaff.ContainsKey (posId)) {
			pickedStaff.Remove (posId);
		}

		pickedCharSetup ();
		succeedRate ();

	}

	/// <summary>
	/// After collecting, 5001 is -999, so the_setup rerun after 0.4 s shows the election or the
	/// wait state, depending on the cooldown.
	/// </summary>
	public void ConfirmResult(){

		UpTheBoard ();

		collectResult ();
		LeanTween.delayedCall(0.4f,()=> {
			the_setup();
		});


	}

}
