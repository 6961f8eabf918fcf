/*
 * Drives one animated customer or staff figure in a shop tower. It builds its look from a random
 * appearance prefab, walks routes from PathManager, and at each stop sits, eats, stands or leaves.
 * Setup_Cust or Setup_Cust_WithPos must run first, because they store the managers and flags that
 * dataInput, walk and nextRun read. Movement is a chain of LeanTween moves, and each completed
 * move calls walk again; arrival schedules nextRun, which settles payment and asks for the next
 * route. Animations are self-rescheduling Invoke loops named by AIstage that share walkCount, so
 * switching goes through DoAction to cancel the running loop.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using AssemblyCSharp;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using TMPro;

public class MovingCustScript : MonoBehaviour {

	/// <summary>
	/// Copied onto the root localScale each time dataInput runs.
	/// </summary>
	public Vector3 TheScale;
	public GameObject TheBody;

	public GameObject StandBody;
	public SpriteRenderer Body;
	public GameObject TypeBody;
	public SpriteRenderer Head_sit;
	public SpriteRenderer Hand1,Hand2;

	public GameObject EatBody;
	public GameObject EatBody_Front;
	public GameObject EatBody_Rear;
	public SpriteRenderer Hand_Eat;
	public GameObject Spoon;
	public Transform[] SpoonPos;

	public GameObject RealSitBody;
	public GameObject RealSitBody_Front;
	public GameObject RealSitBody_Rear;

	public SpriteRenderer[] AllBodyImage;
	public SpriteRenderer[] ExtraSO;

	public GameObject ChatBox;
	public GameObject RaiseItem;

	public GameObject Caution;

	public GameObject DropItem;

	public Transform Extra;
	public TextMeshPro TMR;

	public Text textMsg;

	public GameObject action;
	public GameObject emotion;
	public Material sprite_flash;

	public ParticleSystem[] skillPE;

	/// <summary>
	/// Scales for the rising coin label: largeScale in the multi-floor view, zoomScale in the
	/// single-floor view.
	/// </summary>
	private Vector3 largeScale = new Vector3(4,4,4);
	private Vector3 zoomScale = new Vector3(2,2,2);

	// Sprite
	private Sprite frontHead,backHead;
	/// <summary>
	/// Walk frames; index 0 is the standing pose, so the walk loop cycles only from index 1 upward.
	/// </summary>
	private Sprite[] bodyAction,bodyAction_back;
	private Sprite backStand;
	private Sprite[] handAction;
	private Sprite[] eatHand;

	/// <summary>
	/// Name of the running animation stage; DoAction uses it to know which Invoke loop to cancel
	/// before switching.
	/// </summary>
	private string AIstage = "Walk";
	/// <summary>
	/// Last facing set by Facing; standing and walking read it to choose rear sprites for NW and
	/// NE.
	/// </summary>
	private string direction = "SE";

	private Dictionary<int,Sprite> shopItemSprite = new Dictionary<int,Sprite>();

	private string PATH_HEAD = "Melsatix/CharImage/" ;

	/// <summary>
	/// Id of the LeanTween move in progress, kept so OnEnable and OnDisable can resume or pause it.
	/// </summary>
	private int leanId;

	private Vector3 TheFirstScale,TMP_SCALE;

	/// <summary>
	/// Percentages summed from the floor manager's skills in dataInput and reset to 0 on each call;
	/// speed shortens tween and wait times, tips raises the coin payout and fdpt raises friend
	/// points.
	/// </summary>
	private ObscuredDouble tips_EmployeeSkill_effect = 0;
	private ObscuredDouble fdpt_EmployeeSkill_effect = 0;
	private ObscuredDouble employee_fame = 0;
	private ObscuredDouble satisfaction_EmployeeSkill_effect = 0;
	private ObscuredDouble speed_EmployeeSkill_effect = 0;

	private UserEmployee casheEmployee;

	private PathManager pathManager;
	private CharacterManager characterManager;
	private CustImageLib CIL;
	private UserCustomer casheCustomer;

	private static ObscuredInt managerUnderCaution = 0;

	/// <summary>
	/// Set as a side effect of getMealAvailable and getMealAvailableID; PayTheTips prices the meal
	/// with it.
	/// </summary>
	private ObscuredInt latestMealId = 0;
	/// <summary>
	/// Multiplier on every move duration and on the wait before nextRun; values above 1 slow the
	/// figure.
	/// </summary>
	private ObscuredFloat speedFactor = 1f;
	private ObscuredFloat tipsFactor = 1f;
	private ObscuredInt likeFactor = 0;
	private ObscuredFloat fdPtFactor = 1f;



	/// <summary>
	/// Floor index; 0 means ground floor, where no meals or skills apply and nextRun always sends
	/// the figure out.
	/// </summary>
	private ObscuredInt floorNum = 0;

	/// <summary>
	/// Frame counter shared by all animation loops; ReAction resets it, because each loop wraps it
	/// at a different length.
	/// </summary>
	private int walkCount;

	private int plusSO;

	private bool isCautionNow;
	private bool isCust,isSorted;

	private bool hadMeal;
	/// <summary>
	/// Index into path_pos and path_info of the segment being walked.
	/// </summary>
	private int currentPoint;
	/// <summary>
	/// Destination id passed to PathManager; -1 means no destination yet, so dataInput places the
	/// figure at the entrance.
	/// </summary>
	private int DesName;
	/// <summary>
	/// nextOrderExit makes the next nextRun head for the exit; goAndDisappear makes the arrival at
	/// that exit destroy the object.
	/// </summary>
	private bool isWalking,nextOrderExit,goAndDisappear;

	private bool isPressed;

	private bool isEnemyTowerMode;

	private bool isDroping;

	private static Action ast;

	/// <summary>
	/// Parallel lists from PathManager: the position at each index is a target point, and the
	/// matching y in path_info is the seconds to reach it.
	/// </summary>
	List<Vector3> path_pos = new List<Vector3>();
	List<Vector2> path_info = new List<Vector2>();

	// Use this for initialization
	void Start () {
		// Adding Vector3.zero produces a separate value rather than a reference.
		TheFirstScale = TheScale+Vector3.zero;
		RaiseItem.SetActive (false);
		textMsg.text = string.Empty;
	}

	/// <summary>
	/// Pausing the move tween while disabled and resuming it here keeps a walking figure from
	/// arriving off-screen and lets it continue from where it stopped.
	/// </summary>
	void OnEnable(){

		if (isWalking) {
			LeanTween.resume (leanId);
		}

	}

	void OnDisable(){

		if (isWalking) {
			LeanTween.pause (leanId);
		}

	}

	/// <summary>
	/// RaiseCoin reparents RaiseItem under the CharacterManager, so destroying this object would
	/// not always take it along.
	/// </summary>
	void OnDestroy(){
		Destroy (RaiseItem);

	}

	/// <summary>
	/// Stores the managers, flags and sorting offset before dataInput, which needs all of them.
	/// DesName -1 makes dataInput start the figure at the entrance.
	/// </summary>
	public void Setup_Cust(int custId, CharacterManager _char, PathManager _path, int _so, bool _isCust,int _floorNum){
		
		floorNum = _floorNum;

		DesName = -1;

		casheEmployee = new UserEmployee ();

		casheEmployee.setEmployeeID (custId);

		pathManager = _path;

		characterManager = _char;

		isCust = _isCust;

		plusSO = _so;

		dataInput();

		setItemIcon ();

		// isSorted keeps the plusSO offset from being added to all children again if the object is
		// set up a second time.
		if (!isSorted) {
			MelsatixUtils.AllChildAddSO_3D (transform, _so);
			isSorted = true;
		}

		// Overrides the stand order that dataInput set without plusSO.
		MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetStandSortingOrder (isCust) + plusSO);
		ExtraAddSO ();
	}

	/// <summary>
	/// Same as Setup_Cust except that it first picks a random customer path, so a customer starts
	/// at that path's start position instead of the entrance.
	/// </summary>
	public void Setup_Cust_WithPos(int custId, CharacterManager _char, PathManager _path, int _so, bool _isCust,int _floorNum){

		floorNum = _floorNum;

		DesName = _path.GetRandPath_Cust ();

		casheEmployee = new UserEmployee ();

		casheEmployee.setEmployeeID (custId);

		pathManager = _path;

		characterManager = _char;

		isCust = _isCust;

		plusSO = _so;

		dataInput();

		setItemIcon ();

		if (!isSorted) {
			MelsatixUtils.AllChildAddSO_3D (transform, _so);
			isSorted = true;
		}

		MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetStandSortingOrder (isCust) + plusSO);
		ExtraAddSO ();
	}

	private void setItemIcon(){
	}

	public void SetEnemyMode(bool _b){
		isEnemyTowerMode = _b;
	}

	public void GoOut(){
		nextOrderExit = true;
	}

	public void SetTimeFactor(float _factor){
		speedFactor = _factor;
	}

	public void SetTipsFactor(float _factor){
		tipsFactor = _factor;
	}

	public UserCustomer GetCasheCust(){
	
		return casheCustomer;
	}

	public void SetLikeFactor(int _factor){

		likeFactor = _factor;
	}

	public void SetFdPtFactor(float _factor){
		fdPtFactor = _factor;
	}

	/// <summary>
	/// Rebuilds appearance, position, first route and manager-skill effects. Random.Range with ints
	/// excludes the upper bound, so prefabs Cust_1 to Cust_6 are chosen. Any previous appearance
	/// prefab is destroyed first so repeated setups do not stack sprites.
	/// </summary>
	private void dataInput(){

		int random = UnityEngine.Random.Range (1,7);

		if (CIL != null) {
			Destroy (CIL.gameObject);
			CIL = null;
		}

		GameObject prefabC = Instantiate (Resources.Load ("Melsatix/CustImage/Cust_"+random.ToString ())) as GameObject;
		prefabC.transform.SetParent(transform);
		CIL = prefabC.GetComponent<CustImageLib>();

		casheCustomer = CustomerDatabase.RandomAvailableCustomer ();

		bodyAction = CIL.GetFrontWalk_Array();

		bodyAction_back = CIL.GetRearWalk_Array();

		backStand = CIL.GetBackStand();

		// Typing uses walkCount 0 or 1 for Hand1 and walkCount+2 for Hand2, so Hand1 alternates
		// type hands 2 and 4 while Hand2 alternates 1 and 3.
		handAction = new Sprite[4];
		handAction [0] = CIL.GetTypeHand (2);
		handAction [1] = CIL.GetTypeHand (4);
		handAction [2] = CIL.GetTypeHand (1);
		handAction [3] = CIL.GetTypeHand (3);

		eatHand = CIL.GetEatHand_Array();

		// AllBodyImage needs at least six entries.
		AllBodyImage [0].sprite = CIL.GetFrontSit();
		AllBodyImage [1].sprite = CIL.GetBackSit_Leg();
		AllBodyImage [2].sprite = CIL.GetFrontEat();
		AllBodyImage [3].sprite = CIL.GetEatHand_Steady();
		AllBodyImage [4].sprite = CIL.GetBackEat_Leg();

		AllBodyImage [5].sprite = CIL.GetBackEat_LeftHand();

		if (pathManager.GetEnterance(isCust) != null) {
			if (isCust && DesName != -1) {
				gameObject.transform.position = pathManager.GetStartPos (DesName) + Vector3.zero;
			} else {
				gameObject.transform.position = pathManager.GetEnterance (isCust).position;
			}
		} else {
			Debug.LogError("No Startng Position in "+gameObject.name);
		}
		MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetStandSortingOrder (isCust));
		ExtraAddSO ();
		// Requests the first route from the current DesName to an order slot chosen by the
		// CharacterManager.
		CallWalkTo (characterManager.GetOrder(isCust));

		transform.localScale = TheScale+Vector3.zero;

		// skillPE needs at least four systems, because the skill branches below index up to 3; all
		// start stopped and hidden at the stand sorting order.
		for (int a = 0; a < skillPE.Length; a++) {

			skillPE [a].Stop ();
			skillPE [a].GetComponent<Renderer> ().sortingOrder = pathManager.GetStandSortingOrder (isCust) + plusSO;
			skillPE [a].gameObject.SetActive (false);
		}

		int rand = 0;
		// Resetting these keeps effects from piling up across repeated setups.
		tips_EmployeeSkill_effect = 0;
		employee_fame = 0;
		fdpt_EmployeeSkill_effect = 0;
		satisfaction_EmployeeSkill_effect = 0;
		speed_EmployeeSkill_effect = 0;

		// In enemy tower mode and on floor 0 the effects stay at 0.
		if (!isEnemyTowerMode) {
			if (floorNum < 1) {
				return;
			}

			UserProfile _p = StaticHelper.GetUserProfile ();

		// Only the employee in slot 1 of the floor counts as manager here.
		if (_p.getUserShopRoomMap () [floorNum].getUserShopRoomEmployeeMap ().ContainsKey (1)) {
			UserEmployee _employee = _p.getUserShopRoomMap () [floorNum].getUserShopRoomEmployeeMap () [1];


				ObscuredDouble fameBasic = FormulaUtils.GetEmployeeFame (_employee);
				ObscuredDouble fameItem = FormulaUtils.GetManagerItemEffect_Fame (_employee);

				employee_fame = fameBasic + fameItem;

				// Reads skills by keys 1 through Count, so the skill map is expected to use
				// consecutive keys from 1.
				for (int a = 1; a <= _employee.getEmployeeSkillMap ().Count; a++) {

					GameCombo _skill = _employee.getEmployeeSkillMap () [a];

					// A roll of 1–100 above 60 triggers the skill, a 40% chance per skill per
					// setup.
					rand = UnityEngine.Random.Range (1, 101);

					if (rand <= 60) {
					
					} else {
						int tempSkillID = 0;
						float tempSkilltime = 10f;

						// Each matched type adds its effect percentage and plays one particle for
						// 2 seconds: type 4 uses index 0, 6 uses 1, 5 uses 2 and 3 uses 3.
						if (_skill.getGameComboType () == 4) {
							fdpt_EmployeeSkill_effect += _skill.getGameComboEffect ();
							tempSkillID = 0;
							tempSkilltime = 2;
							StaticHelper.ActiveEmployeeSkill (skillPE [tempSkillID], tempSkilltime, _skill.getGameComboSubType ());
						}
						if (_skill.getGameComboType () == 6) {
							satisfaction_EmployeeSkill_effect += _skill.getGameComboEffect ();
							tempSkillID = 1;
							tempSkilltime = 2;
							StaticHelper.ActiveEmployeeSkill (skillPE [tempSkillID], tempSkilltime, _skill.getGameComboSubType ());
						}
						if (_skill.getGameComboType () == 5) {
							speed_EmployeeSkill_effect += _skill.getGameComboEffect ();
							tempSkillID = 2;
							tempSkilltime = 2;
							StaticHelper.ActiveEmployeeSkill (skillPE [tempSkillID], tempSkilltime, _skill.getGameComboSubType ());
						}
						if (_skill.getGameComboType () == 3) {
							tips_EmployeeSkill_effect += _skill.getGameComboEffect ();
							tempSkillID = 3;
							tempSkilltime = 2;
							StaticHelper.ActiveEmployeeSkill (skillPE [tempSkillID], tempSkilltime, _skill.getGameComboSubType ());
						}
					}
				}

			}
		}
	}

	/// <summary>
	/// Replaces casheEmployee with the profile's current record for the same employee id.
	/// </summary>
	public void UpdateCashe(){
		UserProfile _profile = StaticHelper.GetUserProfile ();

		casheEmployee = _profile.getUserEmployeeMap() [casheEmployee.getEmployeeID()];
	}

	/// <summary>
	/// Shifts the extra renderers relative to their current order, so the result depends on what
	/// set those orders just before. Each renderer gains 1, and entries 5 and 6 then lose 3, a net
	/// of -2; an order of 10 becomes 11, or 8 for those two. ExtraSO needs at least seven entries.
	/// </summary>
	private void ExtraAddSO(){

		foreach (SpriteRenderer _s in ExtraSO) {
			_s.sortingOrder = _s.sortingOrder + 1;
		}

	

		ExtraSO [5].sortingOrder = ExtraSO [5].sortingOrder - 3;
		ExtraSO [6].sortingOrder = ExtraSO [6].sortingOrder - 3;

	}

	/// <summary>
	/// West-facing directions mirror the body on X; north-facing ones swap the eat and sit bodies
	/// to their rear versions.
	/// </summary>
	public void Facing(string _direction){

		if (_direction == "NW" || _direction == "SW") {
			TheBody.transform.localScale = new Vector3(-1,1,1);
		}else{
			TheBody.transform.localScale = new Vector3(1,1,1);
		}


		if (_direction == "NW" || _direction == "NE") {

			if (EatBody_Front.activeSelf) {
				EatBody_Front.SetActive (false);
			}

			if (!EatBody_Rear.activeSelf) {
				EatBody_Rear.SetActive (true);
			}

			if (RealSitBody_Front.activeSelf) {
				RealSitBody_Front.SetActive (false);
			}

			if (!RealSitBody_Rear.activeSelf) {
				RealSitBody_Rear.SetActive (true);
			}

		}else{

			if (!EatBody_Front.activeSelf) {
				EatBody_Front.SetActive (true);
			}

			if (EatBody_Rear.activeSelf) {
				EatBody_Rear.SetActive (false);
			}

			if (!RealSitBody_Front.activeSelf) {
				RealSitBody_Front.SetActive (true);
			}

			if (RealSitBody_Rear.activeSelf) {
				RealSitBody_Rear.SetActive (false);
			}
		}

		direction = _direction;
	}


	/// <summary>
	/// Cancels the Invoke loop of the current stage before starting the new one; Stand has no loop
	/// of its own, so it cancels any leftover walking loop.
	/// </summary>
	public void DoAction(string newAction){

		if (AIstage == "Walk") {
			if (IsInvoking ("walking")) {
				CancelInvoke ("walking");
			}
		} else if (AIstage == "Stand") {
			if (IsInvoking ("walking")) {
				CancelInvoke ("walking");
			}
		} else if (AIstage == "Typing") {
			if (IsInvoking ("typing")) {
				CancelInvoke ("typing");
			}
		} else if (AIstage == "Eating") {
			if (IsInvoking ("eating")) {
				CancelInvoke ("eating");
			}
		}else if(AIstage == "Sitting"){
			if (IsInvoking ("sitting")) {
				CancelInvoke ("sitting");
			}
		}

		ReAction (newAction);
	}

	/// <summary>
	/// Starts the new stage's loop and shows only the matching body. Called directly, it does not
	/// stop the old stage's loop. An unknown action name changes nothing.
	/// </summary>
	public void ReAction(string newAction){

		if (newAction == "Walk") {
			if (IsInvoking ("walking")) {
				CancelInvoke ("walking");
			}
			// Starts at 1 because frame 0 of the walk arrays is the standing pose.
			walkCount = 1;
			walking ();
			AIstage = newAction;
		}else if (newAction == "Stand") {
			standing ();
			AIstage = newAction;
		} else if (newAction == "Typing") {
			if (IsInvoking ("typing")) {
				CancelInvoke ("typing");
			}
			walkCount = 0;
			typing ();
			AIstage = newAction;
		}else if (newAction == "Eating") {
			if(IsInvoking("eating")){
				CancelInvoke("eating");
			}
			walkCount = 0;
			eating ();
			AIstage = newAction;

		}else if(newAction == "Sitting"){
			if(IsInvoking("sitting")){
				CancelInvoke("sitting");
			}
			walkCount = 0;
			sitting ();
			AIstage = newAction;
		}

		// The chat box sits higher for seated and typing poses than for standing ones.
		if (newAction == ("Walk") || newAction == ("Stand")) {
			ChatBox.transform.localPosition = new Vector3(0,0.1f,0);
			StandBody.SetActive (true);
			TypeBody.SetActive (false);
			EatBody.SetActive (false);
			RealSitBody.SetActive (false);
		}else if (newAction == "Typing") {
			ChatBox.transform.localPosition = new Vector3(0,0.3f,0);
			StandBody.SetActive (false);
			TypeBody.SetActive (true);
			EatBody.SetActive (false);
			RealSitBody.SetActive (false);
		}else if (newAction == "Eating") {
			ChatBox.transform.localPosition = new Vector3(0,0.3f,0);
			StandBody.SetActive (false);
			TypeBody.SetActive (false);
			EatBody.SetActive (true);
			RealSitBody.SetActive (false);
		}else if (newAction == "Sitting") {
			ChatBox.transform.localPosition = new Vector3(0,0.3f,0);
			StandBody.SetActive (false);
			TypeBody.SetActive (false);
			EatBody.SetActive (false);
			RealSitBody.SetActive (true);
		}
	}



	public void Walk(){
		walking ();
	}
		
	private void standing(){
		if (IsInvoking ("walking")) {
			CancelInvoke ("walking");
		}
		if (direction == "NW" || direction == "NE") {
			Body.sprite = backStand;
		} else {
			Body.sprite = bodyAction [0];
		}
	}

	/// <summary>
	/// Shows one frame every 0.2 seconds. The wrap uses bodyAction.Length for both arrays, so
	/// bodyAction_back must be at least as long. With four frames the order is 1, 2, 3, 1, ...
	/// </summary>
	private void walking(){
		if (IsInvoking ("walking")) {
			CancelInvoke ("walking");
		}

		if (direction == "NW" || direction == "NE") {
			Body.sprite = bodyAction_back [walkCount];
		} else {
			Body.sprite = bodyAction [walkCount];
		}

		walkCount++;
		walkCount = (walkCount >= bodyAction.Length) ? 1 : walkCount;

		Invoke ("walking", 0.2f);
	}

	/// <summary>
	/// Forces the mirrored pose on every tick and alternates walkCount between 0 and 1 every 0.3
	/// seconds.
	/// </summary>
	private void typing(){
		TheBody.transform.localScale = new Vector3 (-1, 1, 1);
			Hand1.sprite = handAction [walkCount];
		Hand2.sprite = handAction [walkCount+2];
		walkCount++;
		walkCount = (walkCount == 2) ? 0 : walkCount;

		Invoke("typing",0.3f);
	}

	/// <summary>
	/// SpoonPos must have at least as many entries as eatHand, because the same index moves the
	/// spoon with each hand frame.
	/// </summary>
	private void eating(){
		Hand_Eat.sprite = eatHand [walkCount];
		Spoon.transform.localPosition = SpoonPos[walkCount].localPosition+Vector3.zero;
		walkCount++;
		walkCount = (walkCount == eatHand.Length) ? 0 : walkCount;

		Invoke("eating",0.3f);
	}

	/// <summary>
	/// Changes no sprite; it keeps an Invoke loop alive so the stage works like the others.
	/// </summary>
	private void sitting(){
		walkCount++;
		walkCount = (walkCount == 2) ? 0 : walkCount;

		Invoke("sitting",0.3f);
	}

	/// <summary>
	/// Ignored while a route is being walked. Otherwise PathManager is asked for a route from
	/// DesName to des; -1 is the exit target used by nextRun.
	/// </summary>
	public void CallWalkTo(int des){

		if (isWalking) {
			return;
		}

		pathManager.GetPath_Cust (this, DesName,des,false);

	}

	/// <summary>
	/// Receives a route. If the old destination is a seat, the figure first jumps back to the last
	/// point of the previous route, undoing the seat offset walk applied on arrival.
	/// </summary>
	public void StartWalking(List<Vector3> _pos, List<Vector2> _info, int _desNo){

		if (pathManager.GetSeat (DesName,isCust) != null) {
			if (path_pos != null && path_pos.Count > 0) {
				gameObject.transform.position = path_pos [path_pos.Count - 1];
			}
				
		}

		path_pos = _pos;
		path_info = _info;
		currentPoint = 0;
		DesName = _desNo;
		isWalking = true;

		walk ();
		DoAction ("Walk");
	}

	/// <summary>
	/// Walks one segment per call; each tween completion advances currentPoint and calls walk again
	/// until the list runs out.
	/// </summary>
	private void walk(){

		if (currentPoint >= path_info.Count) {

			// Arrival: a seat gets a seated pose; any other stop gets a standing pose.
			isWalking = false;

			if (pathManager.GetSeat (DesName,isCust) != null) {
				// Places the figure 0.815 units below the seat so it lines up with the seat.
				gameObject.transform.position = pathManager.GetSeat (DesName,isCust).position + new Vector3 (0, -0.815f, 0);

				if (pathManager.GetSitDirection_Cust(DesName) == PathManager.Facing_4d.NE) {
					this.Facing ("NE");
					// North-facing seats draw the figure one order below the seat's; south-facing
					// ones draw it one order above.
					MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetSeatSo(DesName)-1);
				}

				else if (pathManager.GetSitDirection_Cust(DesName) == PathManager.Facing_4d.NW) {
					this.Facing ("NW");
					MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetSeatSo(DesName)-1);
				}

				else if (pathManager.GetSitDirection_Cust(DesName) == PathManager.Facing_4d.SW) {
					this.Facing ("SW");
					MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetSeatSo(DesName)+1);
				}

				else if (pathManager.GetSitDirection_Cust(DesName) == PathManager.Facing_4d.SE) {
					this.Facing ("SE");
					MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetSeatSo(DesName)+1);
				}

				ExtraAddSO ();

				// Rear seats choose sprites with or without a pan, depending on the seat.
				if (pathManager.GetSitDirection_Cust(DesName) == PathManager.Facing_4d.NW || pathManager.GetSitDirection_Cust(DesName) == PathManager.Facing_4d.NE) {
					if (pathManager.GetHavePan(DesName)) {
						EatBody_Rear.GetComponent<SpriteRenderer> ().sprite = CIL.GetBackEat ();
						RealSitBody_Rear.GetComponent<SpriteRenderer> ().sprite = CIL.GetBackSit ();
					} else {
						EatBody_Rear.GetComponent<SpriteRenderer> ().sprite = CIL.GetBackEat_NoPan ();
						RealSitBody_Rear.GetComponent<SpriteRenderer> ().sprite = CIL.GetBackSit_NoPan ();
					}
				}



				// Enemy tower mode always serves a meal; otherwise an empty stock leaves the
				// figure sitting with emotion 17.
				if (isEnemyTowerMode) {
					DoAction ("Eating");
					pathManager.OpenDish (DesName);
					if (isCust) {
						haveMeal ();
					}
				} else {

					if (checkHaveStock ()) {
						DoAction ("Eating");
						pathManager.OpenDish (DesName);
						if (isCust) {
							haveMeal ();
						}

					} else {
						DoAction ("Sitting");
						ChatBox.SetActive (true);
						SetEmotion (17);
					}
				}

			}else {
				DoAction ("Stand");
				// A standing stop serves a meal only where PathManager reports an order.
				if (pathManager.checkHaveOrder (DesName)) {
					
					if (isEnemyTowerMode) {
						haveMeal ();
					} else {
						if (checkHaveStock ()) {
							haveMeal ();
						} else {
							ChatBox.SetActive (true);
							SetEmotion (17);
						}
					}
				}
			}
				
			// Non-customers wait 5 seconds. Customers wait a whole 2 to 5 seconds, since the int
			// Range excludes 6.
			float timewait = 5f;

			if (isCust) {
				timewait = UnityEngine.Random.Range (2, 6);
			}

			if (goAndDisappear) {
				ZoomUIScript.GetInstance ().CheckFollowing (gameObject);
				Destroy (gameObject);
			} else {
				// Example: a 4-second wait with speedFactor 1 and a 25% speed effect runs nextRun
				// after 3 seconds.
				Invoke ("nextRun", timewait * (float)speedFactor * (float)( 1 - ((double)speed_EmployeeSkill_effect / 100d) ) );
			}

			return;
		}
		// Picks the facing from the move direction: target to the left gives W, target below gives
		// S. From (2,1) to (1,0) the figure faces SW.
		float _time = path_info [currentPoint].y;
		Vector3 _pos = path_pos [currentPoint];
		Vector3 _currentPos = gameObject.transform.position;
		if (_currentPos.x > _pos.x) {

			if (_currentPos.y > _pos.y) {
				Facing ("SW");
			} else {
				Facing ("NW");
			}
			
		} else {
			if (_currentPos.y > _pos.y) {
				Facing ("SE");
			} else {
				Facing ("NE");
			}
		}

		// As the final segment of an exit route starts, the ground floor opens the entrance door
		// and counts the customer; higher floors open the elevator.
		if (currentPoint == path_info.Count-1 && goAndDisappear) {
			if (floorNum == 0) {
				EntranceScript.GetInstance ().OpenDoor ();
				EntranceScript.GetInstance ().AddCustNum ();
			} else {
				pathManager.OpenElevatorDoor ();
			}
		}

		// Duration uses the same scaling as the wait: a 1.5-second segment with a 20% speed effect
		// takes 1.2 seconds.
		leanId = LeanTween.move (gameObject, _pos, _time * (float)speedFactor * (float)( 1 - ((double)speed_EmployeeSkill_effect / 100d) )).setOnStart (() => {

		}).setOnComplete (() => {
			currentPoint++;
			walk ();
		}).id;
	}

	/// <summary>
	/// Runs after the wait at a stop: settles a meal or closes the chat box, restores the standing
	/// sort order, then routes onward or out.
	/// </summary>
	private void nextRun(){
		
		if (isCust && hadMeal) {

			if (!isEnemyTowerMode) {
				PayTheTips ();
			}

			pathManager.CloseDish (DesName);
		} else {
			CloseChatBox ();
		}

		MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetStandSortingOrder(isCust)+plusSO);
		ExtraAddSO ();

		int _i = characterManager.GetOrder (isCust);

		// Asks again until GetOrder yields a slot other than DesName, so the figure never reroutes
		// to the spot it is at.
		while (_i == DesName) {
			_i = characterManager.GetOrder (isCust);
		}

		// goAndDisappear is set here so the arrival at the exit destroys the object instead of
		// scheduling another nextRun.
		if (nextOrderExit || floorNum == 0) {
			CallWalkTo (-1);
			goAndDisappear = true;
		} else {
			CallWalkTo (_i);
		}
	}


	/// <summary>
	/// Ground-floor figures never eat. hadMeal makes the next nextRun pay and close the dish.
	/// </summary>
	private void haveMeal(){

		if (floorNum > 0) {
			OpenChatBox ();
			Sprite _s = getMealAvailable ();
			if (_s != null) {
				SetAction (_s);
			}
			hadMeal = true;
		}

	}

	/// <summary>
	/// True when any employee in slots 1 to 3 has working state 2 and stock above 0.
	/// </summary>
	private bool checkHaveStock(){
		if (floorNum >= 1) {
			UserShopRoom _room = StaticHelper.GetUserProfile ().getUserShopRoomMap () [floorNum];
			for (int a = 1; a <= 3; a++) {
				if (_room.getUserShopRoomEmployeeMap ().ContainsKey (a)) {
					UserEmployee _employee = _room.getUserShopRoomEmployeeMap () [a];
					if (_employee.getEmployeeWorkingState () == 2) {
						if (_employee.getEmployeeStock() > 0) {
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The sprite lookup uses the Dictionary indexer, so an item id without an unlocked sprite
	/// throws KeyNotFoundException.
	/// </summary>
	private Sprite getMealAvailable(){
		Dictionary<int,Sprite> _d = pathManager.GetUnlockedItemSprite ();
		if (isEnemyTowerMode) {
			// Enemy tower shops are indexed from 0, hence floorNum - 1.
			latestMealId = EnemyTowerScript.GetInstance ().GetShop () [floorNum - 1].getUserShopRoomEmployeeMap () [1].getEmployeeStockItemId ();
		} else {
			latestMealId = getServingEmployee (StaticHelper.GetUserProfile ().getUserShopRoomMap () [floorNum]).getEmployeeStockItemId ();
		}
		return _d [(int)latestMealId];
	}

	private int getMealAvailableID(){
		Dictionary<int,Sprite> _d = pathManager.GetUnlockedItemSprite ();
		if (isEnemyTowerMode) {
			latestMealId = EnemyTowerScript.GetInstance ().GetShop () [floorNum - 1].getUserShopRoomEmployeeMap () [1].getEmployeeStockItemId ();
		} else {
			latestMealId = getServingEmployee (StaticHelper.GetUserProfile ().getUserShopRoomMap () [floorNum]).getEmployeeStockItemId ();
		}
		return (int)latestMealId;
	}

	/// <summary>
	/// Slot 1 wins whatever its state; then slot 2 or 3 with working state 2 and stock; then any
	/// slot 2 or 3; a room with none of slots 1 to 3 gives null.
	/// </summary>
	private UserEmployee getServingEmployee(UserShopRoom _room){
		var _map = _room.getUserShopRoomEmployeeMap ();
		if (_map.ContainsKey (1)) {
			return _map [1];
		}
		for (int a = 2; a <= 3; a++) {
			if (_map.ContainsKey (a) && _map [a].getEmployeeWorkingState () == 2 && _map [a].getEmployeeStock () > 0) {
				return _map [a];
			}
		}
		for (int a = 2; a <= 3; a++) {
			if (_map.ContainsKey (a)) {
				return _map [a];
			}
		}
		return null;
	}

	/// <summary>
	/// Settles one meal: registers the sale, rolls satisfaction, pays coins and friend points on
	/// success, uses one stock unit and marks the figure to leave.
	/// </summary>
	private void PayTheTips(){

		hadMeal = false;

		UserProfile _profile =  StaticHelper.GetUserProfile();

		UserShopRoom _shop = _profile.getUserShopRoomMap () [floorNum];

		ObscuredInt rand = UnityEngine.Random.Range (1, 101);

		UserEmployee manager = getServingEmployee (_shop);

		// The base tip is raised by the tips skill percentage; a 20% effect turns 100 into 120.
		ObscuredDouble _tipCoin = FormulaUtils.CalTipsSalesPrice (_shop, latestMealId, manager) * (1 + (double)tips_EmployeeSkill_effect / 100d);

		// The roll of 1–100 succeeds when it is at most 25 + 4 × fame. Fame 5 gives 45, a 45%
		// chance; fame of 18.75 or more always succeeds.
		ObscuredDouble hopeGift = 25 + (4 * employee_fame);

		SmallUIScript.GetInstance().AddWhiteSales((int)_shop.getUserShopRoomID(),getMealAvailableID());

		if (rand > hopeGift) {

			SetEmotion (3);
			if (!isEnemyTowerMode) {
				characterManager.BadMeal ();
			}
			textMsg.text = GameText.getInstance().GetCustRandWord(StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum].getUserShopRoomEventType(),false);

			newsBarII.GetInstance().AddCustMsg((int)floorNum,textMsg.text,2);
		} else {
			SetEmotion (0);
			if (!isEnemyTowerMode) {
				StaticHelper.addUserSettingMapValue (1405, 1);
				characterManager.NiceMeal ();
			}
			textMsg.text = GameText.getInstance().GetCustRandWord(StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum].getUserShopRoomEventType(),true);

			newsBarII.GetInstance().AddCustMsg((int)floorNum,textMsg.text,1);
			if (!isEnemyTowerMode) {
				StaticHelper.addUserProfileValue_Coin (_tipCoin);
				// Friend points are the meal id × (1 + fdpt%/100) × (1 + fame/10). Meal 12 with a
				// 50% effect and fame 5 gives 12 × 1.5 × 1.5 = 27.
				ObscuredDouble _dPt = Math.Round((int)latestMealId * (1d + ((double)fdpt_EmployeeSkill_effect / 100d)) * (1 + employee_fame/10));
				ObscuredDouble _dPt_Round = Math.Round((double)_dPt);
				StaticHelper.addUserProfileValue_FriendPt (_dPt_Round);
				RaiseCoin (_tipCoin, _dPt_Round);
				SoundFXManager.GetInstance().PlayCollectLiteCoin();
				StaticHelper.UpdateUserProfile (_profile);
			}
			// Dropped money is shown at ten times the tip.
			pathManager.SetDropMoney_FromCust (floorNum, DesName, _tipCoin * 10);
		}
		nextOrderExit = true;
		// Stock drops by one whether the roll succeeded or not.
		if (!isEnemyTowerMode) {
			StaticHelper.AddStockValue (floorNum, -1);
		}
		if (TowerFloorScript.GetInstance ().GetIsSingleFloor () && !isEnemyTowerMode) {
			ZoomUIScript.GetInstance ().ChangeStock (false, false);
		}
		// OpenChatBox cancels this pending close if a new meal opens the box first.
		Invoke ("CloseChatBox", 3f);
	}

	public void PressCaution(){
		QuestionManager.GetInstance ().SetHasEvent ();
		PopUpBoxScript.CallPopSecretEvent (floorNum, 0);
	}

	private void RandomCaution(){
	}

	private void RunCaution(){
	}

	/// <summary>
	/// Starts the repeating flash and tells the zoom UI to follow this figure.
	/// </summary>
	public void PressChar(){
		flashSprite ();
		ZoomUIScript.GetInstance ().SetFollowCustomerMode (true,gameObject);
	}

	/// <summary>
	/// Switches the body to the flash material and restarts the flash loop, or just stops it when
	/// _b is false; the material is not switched back.
	/// </summary>
	public void SetFlash(bool _b){
		if (Body.material != sprite_flash) {
			Body.material = sprite_flash;
		}

		if(IsInvoking("flashSprite")){
			CancelInvoke("flashSprite");
		}
		if (_b) {
			flashSprite ();
		}
	}

	/// <summary>
	/// Brightens over 0.4 seconds and dims over another 0.4, restarting every 0.85 seconds until
	/// SetFlash cancels it.
	/// </summary>
	private void flashSprite(){
		LeanTween.value (gameObject, setSpriteF, 0.2f, 0.6f, 0.4f).setOnComplete(()=>{
			LeanTween.value (gameObject, setSpriteF, 0.6f, 0.2f, 0.4f);
		});
		Invoke("flashSprite",0.85f);
	}

	/// <summary>
	/// Reading Renderer.material gives this renderer its own material instance, so only this figure
	/// flashes.
	/// </summary>
	private void setSpriteF(float _f){
		Body.material.SetFloat ("_FlashAmount", _f);
	}

	/// <summary>
	/// Cancels a pending CloseChatBox so the box does not close while a new message is shown.
	/// </summary>
	public void OpenChatBox(){

		if (IsInvoking ("CloseChatBox")) {
			CancelInvoke ("CloseChatBox");
		}
		if (!ChatBox.activeSelf) {
			ChatBox.SetActive (true);
		}

		markAnimate ();
	}

	/// <summary>
	/// Also stops the bounce loop and clears the message text.
	/// </summary>
	public void CloseChatBox(){
		if (ChatBox.activeSelf) {
			ChatBox.SetActive (false);
		}
		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}

		textMsg.text = string.Empty;
	}

	/// <summary>
	/// Shows emotion sprite i in place of the action icon and stops the bounce loop.
	/// </summary>
	public void SetEmotion(int i){
		action.gameObject.SetActive (false);

		Sprite _s = SpriteChooserHelper.GetInstance().emotionSC.item[i];

		emotion.gameObject.SetActive (true);
		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}
		emotion.GetComponent<SpriteChooser> ().ChangeSprite (_s);
	}

	public void SetAction(int i){
	}

	/// <summary>
	/// Shows the meal sprite in the bubble and hides any emotion.
	/// </summary>
	public void SetAction(Sprite _s){
		action.gameObject.SetActive (true);
		emotion.gameObject.SetActive (false);
		action.GetComponent<SpriteChooser> ().ChangeSpriteWithSize_3D (_s);
	}

	/// <summary>
	/// Cancels pending caution invokes and restarts the bounce.
	/// </summary>
	public void OpenCaution(){
		if (!ChatBox.activeSelf) {
			ChatBox.SetActive (true);
		}
		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}
		if (IsInvoking ("RandomCaution")) {
			CancelInvoke ("RandomCaution");
		}
		if (IsInvoking ("RunCaution")) {
			CancelInvoke ("RunCaution");
		}

		markAnimate ();
	}

	public void CloseCaution(){
		if (ChatBox.activeSelf) {
			ChatBox.SetActive (false);
		}
		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}
	}

	/// <summary>
	/// Squash and stretch from the scale read at call time: 0 to 0.3 seconds down to -0.05 and
	/// wide, from 0.31 seconds up to 0.05 and tall, from 0.62 seconds back to rest; it repeats
	/// every 1.2 seconds.
	/// </summary>
	private void markAnimate(){
		float _time = 0.3f;
		TMP_SCALE = Caution.transform.localScale + Vector3.zero;
		LeanTween.moveLocalY (Caution, -0.05f, (float)_time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.scale (Caution, new Vector3 (TMP_SCALE.x * 1.5f, TMP_SCALE.y * 0.6f, 1f), (float)_time).setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveLocalY (Caution, 0.05f, (float)_time).setEase (LeanTweenType.easeInOutSine).setDelay((float)_time + 0.01f);
		LeanTween.scale (Caution, new Vector3 (TMP_SCALE.x * 0.6f, TMP_SCALE.y * 1.5f, 1f), (float)_time).setEase (LeanTweenType.easeInOutSine).setDelay((float)_time + 0.01f);
		LeanTween.moveLocalY (Caution, 0f, (float)_time).setEase (LeanTweenType.easeInOutSine).setDelay(((float)_time + 0.01f)*2);
		LeanTween.scale (Caution, new Vector3 (TMP_SCALE.x * 1f, TMP_SCALE.y * 1f, 1f), (float)_time).setEase (LeanTweenType.easeInOutSine).setDelay(((float)_time + 0.01f)*2);
		Invoke ("markAnimate", (float)_time * 4);
	}

	/// <summary>
	/// Plays one drop at a time and ignores calls while one is running.
	/// </summary>
	public void DropSomeItem(Sprite _sp){

		if (isDroping) {
			return;
		}

		DropItem.GetComponent<SpriteRenderer>().sprite = _sp;
		// Size comes from the sprite's pixel rect: a 200×96 sprite gives a scale of (1, 0.5).
		DropItem.transform.localScale = new Vector3(0.5f*_sp.rect.width/100f,0.5f*_sp.rect.height/96f,1);
		DropItem.transform.localPosition = new Vector3 (0,1,0);
		DropItem.SetActive (true);

		isDroping = true;

		// Falls from local y 1 to 0.3 over 0.4 seconds, then clears and hides the item.
		LeanTween.moveLocalY (DropItem, 0.3f, 0.4f).setEase (LeanTweenType.easeOutSine).setOnComplete(()=>{
			DropItem.GetComponent<SpriteRenderer> ().sprite = null;
			isDroping = false;
			DropItem.SetActive(false);
		});
	}

	/// <summary>
	/// Shows the coin amount and, when friend points are positive, the icon in child 1 and the
	/// amount in child 3.
	/// </summary>
	public void RaiseCoin(ObscuredDouble _tips, ObscuredDouble _fdpt){
		TMR.text = "+"+FormatUtils.FormatCostNoSign (_tips);
		ChildRedirector _c = RaiseItem.GetComponent<ChildRedirector> ();

		if (_fdpt <= 0) {
			_c.GetObject (1).SetActive (false);

			if (_c.GetObject (3).GetComponent<TextMeshPro> () != null) {
				_c.GetObject (3).GetComponent<TextMeshPro> ().text = string.Empty;
			}

		} else {
			_c.GetObject (1).SetActive (true);
			if (_c.GetObject (3).GetComponent<TextMeshPro> () != null) {
				_c.GetObject (3).GetComponent<TextMeshPro> ().text = FormatUtils.FormatDPS ((double)_fdpt);
			}
		}
		RaiseItem.SetActive (true);
		// Reparenting to the CharacterManager lets the label rise in place even if the figure
		// walks away.
		RaiseItem.transform.SetParent (characterManager.transform);

		if (!TowerFloorScript.GetInstance ().GetIsSingleFloor ()) {
			RaiseItem.gameObject.transform.localScale = largeScale;
		}else{
			RaiseItem.gameObject.transform.localScale = zoomScale;
		}
		// A zero-duration scale tween sets 1.5 times the chosen scale at once.
		LeanTween.scale(RaiseItem,new Vector3(RaiseItem.gameObject.transform.localScale.x*1.5f,RaiseItem.gameObject.transform.localScale.y*1.5f,RaiseItem.gameObject.transform.localScale.z*1.5f),0);
		LeanTween.moveY(RaiseItem,RaiseItem.transform.position.y+1,1.8f).setOnComplete(()=>{
			// Unity's overloaded null check skips the reset if this figure was destroyed while the
			// label was rising.
			if(this!=null){
				RaiseItem.SetActive(false);
				RaiseItem.transform.SetParent(transform);
				RaiseItem.transform.localPosition = new Vector3(0, 0, 0);
			}
		});
	}
}
