/*
 * Drives the bottom menu's production area, which switches between a "NoProject" panel and a
 * two-panel "Projecting" view, tracked by the currentStage string. The two entries of Production
 * form a carousel. Awake clones the first panel into the second, _p_num indexes the panel parked
 * off screen, and (Production.Length - 1) - _p_num indexes the one on show. changeTask swaps them
 * with LeanTween slides. Touch handlers read currentStage to tell a tap, which opens the SellQueue
 * UI, from a swipe, and timeCounter reschedules itself through Invoke every three seconds to
 * refresh the visible progress.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using AssemblyCSharp;

public class LowMenuScript : MonoBehaviour, IReadyListener {

	public TextInputter TI;
	public FloatTextMaker floatTextMaker;

	public GameObject Building;
	private Image timeBar;
	private Image moneyBar;

	public GameObject[] Production;
	public GameObject PageNum;
	public GameObject NoProject;

	/// <summary>
	/// Starts at 1 because init leaves Production[1] off screen at x = 2000 and Production[0]
	/// visible.
	/// </summary>
	private int _p_num = 1;
	private int taskNum = -1;
	private int displayingTeamId = -1;
	string currentStage = "NoProject";

	private static LowMenuScript instance;

	Vector3 touchPos;
	/// <summary>
	/// Set for the length of a slide so BeginDrag cannot start a second swap mid-animation.
	/// </summary>
	bool rolling = false;

	DateTime FinishTime;
	DateTime StartTime;

	bool started = false;

	public static LowMenuScript GetInstance() {
		return instance;
	}

	void Awake() {
		instance = this;
		init();
	}
	void Start(){
		GameStartUpManager.GetInstance().SubscribeStartGame(this);
	}
	public void OnReady() {
		Debug.Log("H2");
		started = true;
	}

	void OnApplicationFocus(bool focusStatus) {
	}

	void init() {
		// Needs at least two entries in Production; the copy is parented under this object and
		// parked at x = 2000 so only the original shows at first.
		Production[1] = Instantiate(Production[0]) as GameObject;
		Production [1].transform.parent = gameObject.transform;
		Production [1].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (2000f, 0f, 0f);
		Production [1].transform.localScale = Vector3.one;
		// Moved to the last sibling so floating texts draw above the cloned panel.
		floatTextMaker.transform.SetAsLastSibling ();

	}

	public void Setup() {
	}

	public void BeTouch() {
		
	}

	public void Ontouch() {
		// Cleared on each press so OnReleaseBuilding can tell a tap from a swipe.
		draged = false;
		if (currentStage=="Projecting") {touchPos = Input.mousePosition+Vector3.zero;}

	}
	public void OnReleaseBuilding(){
		if (currentStage=="Projecting" && draged==false) {
			BigUIScript.GetInstance ().UiCenter ("SellQueue");
		}
	}
	public void OnRelease() {
		if (currentStage=="NoProject") {
			BigUIScript.GetInstance ().UiCenter ("SellQueue");
		}
	}
	bool draged = false;
	public void BeginDrag(){
		if (currentStage=="Projecting") {
			Vector3 newTouchPos = Input.mousePosition;
			draged = true;
			if (rolling == false) {
				// A swipe to the right calls changeTask(false) and one to the left calls
				// changeTask(true).
				if (newTouchPos.x>touchPos.x) {
					changeTask (false);
				} else {
					changeTask (true);
				}
			}
		}
	}
	void Clear() {
		if (currentStage == "Projecting") {
			Production [0].SetActive (false);
			Production [1].SetActive (false);
			PageNum.SetActive (false);
			// Clear hides only what belongs to the current stage, so it must run before
			// currentStage changes.
			if (IsInvoking ("makeCoin")) {
				CancelInvoke ("makeCoin");
			}
			if (IsInvoking ("timeRepeater")) {
				CancelInvoke ("timeRepeater");
			}
		} else if (currentStage == "NoProject") {
			NoProject.SetActive (false);
		}
	}
	public void SetProjecting() {
		Clear ();

		// resetTask calls SetNoPorject, which turns the NoProject panel on and sets currentStage
		// to "NoProject"; the second Clear then hides that panel again before the production
		// panels are shown.
		resetTask();
		Clear ();
		Production [0].SetActive (true);
		Production [1].SetActive (true);
		PageNum.SetActive (true);
		// timeCounter re-invokes itself, so the pending call is cancelled first to keep a single
		// chain. currentStage is still "NoProject" at this point, so this first call only
		// schedules the next one.
		if (IsInvoking ("timeCounter")) {
			CancelInvoke ("timeCounter");
		}
		timeCounter ();
		currentStage = "Projecting";

		testTime ();
	}
	public void SetNoPorject() {
		Clear ();
		NoProject.SetActive (true);
		currentStage = "NoProject";
	}

	void startFloat() {
		ObscuredDouble AddMoney = 0;

		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		int num = (int)(double)StaticHelper.GetUserProfile ().getUserProjectCap ();
		int toLoop = 0;
		StaticHelper.addUserProfileValue_Coin (AddMoney);
		SellingQueueScript.GetInstance ().UpDateCollectedTime ();
		Invoke ("startFloat", 3.1f);
	}
		
	void timeCounter() {


		if (currentStage=="Projecting") {
			DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
				DateTime currentTime = UnbiasedTime.Instance.Now(); 
				DataObject.UserProject up = new DataObject.UserProject();

				// This index is the panel on show; _p_num points at the one off screen.
				TextInputter textIn = Production [(Production.Length - 1) - (_p_num )].GetComponent<TextInputter> () as TextInputter;
				ChildRedirector cr = Production[(Production.Length-1)-(_p_num)].GetComponent<ChildRedirector>();

				DateTime projectEndTime = StaticHelper.getTimeFromJavaLong(up.getUserProjectEndTime());
				TimeSpan timeRemaining = projectEndTime - currentTime;
				textIn.PutText(0, GameText.getInstance().langMap[100028]+FormatUtils.FormatCoins((double)up.getUserProjectProfit()));
			textIn.PutText(1,(double)up.getUserProjectCurrentProfit());
				// Progress is 1 minus remaining over total time: 150 seconds left of 600 gives a
				// fill of 0.75 and the label "75%".
				cr.GetObject(1).GetComponent<Image>().fillAmount=1-(float)((double)timeRemaining.TotalSeconds/(double)up.getUserProjectTotalTime());

			if((int)up.getUserProjectDone()==0)
			{
				textIn.PutText (4, ((int)((1-(float)((double)timeRemaining.TotalSeconds/(double)up.getUserProjectTotalTime()))*100f)).ToString()+"%");
				cr.GetObject(2).SetActive(false);
			}
			else
			{
				textIn.PutText (4, "100%");	
				textIn.PutText(0, GameText.getInstance().langMap[100019]);
			}

		}
		// Scheduled whatever the stage, so the chain keeps running until cancelled; Clear does not
		// cancel it.
		Invoke ("timeCounter",3f);
	}
	void workingTime(TimeSpan _ts) {
	}
	//用做直向切換
	void resetTask() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		bool isFilling = false;

		if (isFilling==false) {
			SetNoPorject ();
			displayingTeamId = 1;
			taskNum = -1;
		}
	}
	//用做橫向切換
	public void ResetTask(int queueId) {
		// Puts both panels back in their starting places, so _p_num = 1 again names the panel off
		// screen.
		_p_num = 1;
		Production [0].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		Production [1].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (2000f, 0f, 0f);
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		bool isFilling = false;
		if (isFilling==false) {
			SetNoPorject ();
			displayingTeamId = 1;
			taskNum = -1;
		}
		SetDisplay ();

	}
	//生產區塊左右切換
	void changeTask(bool goLeft) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		int checker = -1;
		int reseter = 0;
		DataObject.UserProject up = new DataObject.UserProject ();
		if (goLeft == true) {
			taskNum++;
		} else {
			taskNum--;
		}
		// Wraps taskNum: stepping past checker goes back to reseter, and stepping below reseter
		// goes to checker.
		if (taskNum > checker) {
			taskNum = reseter;
		} else if (taskNum < reseter) {
			taskNum = checker;
		}
		GameObject last = Production [_p_num];
		GameObject last2 = Production [(Production.Length - 1) - _p_num];
		displayingTeamId = (int)up.getUserTeamID ();
		RectTransform lastPos = last.GetComponent<RectTransform> ();

		// The incoming panel starts 750 units out on the side the swipe comes from and slides to 0
		// over 0.4 seconds, while the outgoing one slides 750 units the other way.
		if (goLeft==true) {
			lastPos.anchoredPosition3D = new Vector3(750f,0f,0f);
		} else {
			lastPos.anchoredPosition3D = new Vector3(-750f,0f,0f);
		}
		LeanTween.moveX (lastPos, 0f,0.4f).setEase (LeanTweenType.easeOutCubic);
		if (goLeft == true) {
			LeanTween.moveX(last2.GetComponent<RectTransform> (), -750f, 0.4f).setEase (LeanTweenType.easeOutCubic);
		} else {
			LeanTween.moveX(last2.GetComponent<RectTransform> (), 750f, 0.4f).setEase (LeanTweenType.easeOutCubic);
		}
		// Flips _p_num so it again names the panel now off screen; with two panels, 1 becomes 0.
		_p_num = (Production.Length - 1) - _p_num;
		rolling = true;
		SetupProduction (last,up);
		// Cleared after 0.45 seconds, just after the 0.4 second tweens finish.
		StaticHelper.DispatchAfter (this,delegate {
			rolling = false;
		},0.45f);
	}


	void SetupProduction(GameObject _prod, DataObject.UserProject _up) {
		ChildRedirector cr = _prod.GetComponent<ChildRedirector> ();
		TextInputter textIn = _prod.GetComponent<TextInputter> ();
		textIn.PutText(0, GameText.getInstance().langMap[100028]+FormatUtils.FormatCoins((double)_up.getUserProjectProfit()));
		DateTime currentTime = UnbiasedTime.Instance.Now(); 
		DateTime projectEndTime = StaticHelper.getTimeFromJavaLong(_up.getUserProjectEndTime());
		TimeSpan timeRemaining = projectEndTime - currentTime;
		textIn.PutText(1,(double)_up.getUserProjectCurrentProfit());
		cr.GetObject(1).GetComponent<Image>().fillAmount=1-(float)((double)timeRemaining.TotalSeconds/(double)_up.getUserProjectTotalTime());

		// The same ratio as the fill bar, as a whole percentage: 30 seconds left of 120 gives 75.
		int tempInt = (int)(((1-(float)((double)timeRemaining.TotalSeconds / (double)_up.getUserProjectTotalTime()) ) *(double)(long)100));


		if((int)_up.getUserProjectDone()==0)
		{
			textIn.PutText (4, tempInt.ToString ()+"%");
			cr.GetObject(2).SetActive(false);
		}
		else
		{
			// A done project shows its remaining time and turns on child object 2 in place of the
			// percentage.
			textIn.PutText (4, timeRemaining,0);
			cr.GetObject(2).SetActive(true);
		}
		SetDisplay ();
	}

	public void SetDisplay() {
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		int dispatched = 0;
	}
	public void SetDisplay_Big(int displayId) {
		// Resets only when the changed id is the one on show.
		if (displayId == displayingTeamId ) {
			resetTask ();
		}
		SetDisplay ();
	}
	public void AddProjectValue(int queueNum,int statusNum,ObscuredDouble AddAmount) {
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		DataObject.UserProject uProject = null;
		int fillingId = 0;
		if (uProject==null) {
			return;
		}
		StaticHelper.UpdateUserProfile (uProfile);
		if (fillingId == displayingTeamId) {
			TextInputter textInt = Production [(Production.Length - 1) - _p_num].GetComponent<TextInputter> () as TextInputter;
			textInt.PutText (0, (int)(double)uProject.getUserProjectAbilityCharisma ());
			textInt.PutText (1, (int)(double)uProject.getUserProjectAbilityTech ());
			textInt.PutText (2, (int)(double)uProject.getUserProjectAbilityCooking ());
			textInt.PutText (3, (int)(double)uProject.getUserProjectAbilityAthlete ());

			// statusNum - 3 picks the text item, so statusNum 3 to 6 map to items 0 to 3, the four
			// ability values written above; the float text appears at that item's parent position.
			floatTextMaker.MakeFloatText_2D (textInt.TextItems [statusNum-3].GetComponent<RectTransform> ().parent.GetComponent<RectTransform> ().anchoredPosition3D, "+" + ((int)(double)AddAmount).ToString ());
		}
	}
	public void PutProjectOnFinish(int queueId) {
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		DataObject.UserProject uProject = new DataObject.UserProject();
		int fillingId = 0;
		// Profit is the four abilities each times 100, summed: abilities 2, 3, 1 and 4 give 1000.
		ObscuredDouble abilityTotal = (ObscuredDouble)((double)uProject.getUserProjectAbilityCharisma () *100d+(double)uProject.getUserProjectAbilityTech ()*100d+(double)uProject.getUserProjectAbilityCooking ()*100d+(double)uProject.getUserProjectAbilityAthlete ()*100d);

		uProject.setUserProjectProfit (abilityTotal);
		// Done value 2 is what OpenFinishBox checks before showing the finish popup.
		uProject.setUserProjectDone ((ObscuredInt)2);

	}
	public void OpenFinishBox(int queueId) {
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		DataObject.UserProject uProject = new DataObject.UserProject();
		if ((int)uProject.getUserProjectDone () == 2) {
			PopUpBoxScript.CallPopFinishBox (uProject);
		}
	}
	public void KillProject(int queueId) {
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		DataObject.UserProject uProject = new DataObject.UserProject();
		int fillingId = 0;
		int idManArrange = 0;
		// Queue id -999 is set before the profile is saved and the selling queue and display are
		// rebuilt.
		uProject.setUserProjectQueneID(-999);
		StaticHelper.UpdateUserProfile (uProfile);
		SellingQueueScript.GetInstance ().Setup ();
		GetInstance ().SetDisplay_Big (idManArrange);
	}
	public void PutProjectOnSales(int queueId) {
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		int fillingId = 0;
		int queueDisplayId = 0;

		DataObject.UserProject uProject = new DataObject.UserProject();
		uProject.setUserProjectQueneID(queueDisplayId);
		ObscuredDouble abilityTotal = (ObscuredDouble)((double)uProject.getUserProjectAbilityCharisma () *100d+(double)uProject.getUserProjectAbilityTech ()*100d+(double)uProject.getUserProjectAbilityCooking ()*100d+(double)uProject.getUserProjectAbilityAthlete ()*100d);

		uProject.setUserProjectProfit (abilityTotal);
		uProject.setUserProjectDone ((ObscuredInt)2);
		// Integer Random.Range excludes its upper bound, so the minutes part is 0 and the wait is
		// 10 seconds. That wait sets both the end time and a total time of 10.
		TimeSpan _wTime = new TimeSpan(0,UnityEngine.Random.Range(0,1),10);
		DateTime _tFromNow = UnbiasedTime.Instance.Now() + _wTime;
		uProject.setUserProjectEndTime (StaticHelper.getTimeInJavaLong (_tFromNow));
		uProject.setUserProjectTotalTime ((ObscuredDouble)(long)_wTime.TotalSeconds);
		StaticHelper.UpdateUserProfile (uProfile);
		SellingQueueScript.GetInstance ().Setup ();
		PopUpBoxScript.CallPopFinishBox(uProject);
	}
	void OfflineReward(){
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		DateTime currentTime = UnbiasedTime.Instance.Now();
		StaticHelper.UpdateUserProfile (uProfile);
		resetTask ();
		SellingQueueScript.GetInstance ().Setup ();
	}
	public GameObject helper;
	void makeCoin() {
		DataObject.UserProfile uProfile = StaticHelper.GetUserProfile ();
		double ass = 0;
		// The helper is placed at a random local point, with x from -1 to 3.5 and y from -1.3 to
		// 2.2, and a rotation end of 3 to 6, before the status is emitted from it.
		float tempX = UnityEngine.Random.Range(-1f,3.5f);
		float tempY = UnityEngine.Random.Range(-1.3f,2.2f);
		int rotationEnd = UnityEngine.Random.Range (3,7);
		int animSucceed = UnityEngine.Random.Range (1,(int)ass+1);
		animSucceed = 0-animSucceed;
		helper.transform.localPosition = new Vector3 (tempX,tempY,0f);
		StatusEdmitter.GetInstance().Edmit_Status(helper,animSucceed,1,rotationEnd);
	}
	void testTime() {
		DateTime current = UnbiasedTime.Instance.Now();
		// Stores a one-minute window starting now.
		FinishTime = current + new TimeSpan (0, 1, 0);
		StartTime = current;
	}
}
