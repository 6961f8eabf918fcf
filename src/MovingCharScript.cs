/*
 * Drives one walking character sprite in a tower floor, for either a staff member or a customer,
 * from loading its sprite frames to walking, sitting and emoting. A Setup method stores the
 * employee record and managers, then dataInput loads the frames, places the character, sets
 * sorting orders and requests a first path through CallWalkTo. StartWalking takes a list of points
 * and a parallel list of leg timings, and walk() chains one LeanTween move per point. At the end
 * of a path the character sits and types at a seat, or stands, and after a wait nextRun picks a
 * new destination. Frame animation runs through repeating Invoke calls ("walking", "typing",
 * "markAnimate"), so whichever one is active must be cancelled before another starts.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class MovingCharScript : MonoBehaviour {

	// ---------------
	public Vector3 TheScale;
	/// <summary>
	/// Mirrored horizontally for west-facing walking and for typing.
	/// </summary>
	public GameObject TheBody;
	public GameObject StandBody;
	public SpriteRenderer Head;
	public SpriteRenderer Body;
	public GameObject SitBody;
	public SpriteRenderer Head_sit;
	public SpriteRenderer Hand1;
	public SpriteRenderer Hand2;
	public GameObject RaiseItem;
	/// <summary>
	/// Each of these renderers gets one extra sorting order when the character sits, so it stays
	/// above the seat.
	/// </summary>
	public SpriteRenderer[] ExtraSO;
	public ImageTextLinker2D ITL;

	public ParticleSystem[] skillPE;

	/// <summary>
	/// Frame arrays filled by dataInput; the head and body position arrays share indices with the
	/// body frame arrays.
	/// </summary>
	private Sprite[] headAction;
	private Sprite[] bodyAction;
	private Sprite[] bodyAction_back;
	private Vector3[] headPos;
	private Vector3[] headPos_back;

	private Sprite[] handAction;
	private Vector3[] hand1Pos;
	// --------------
	private Vector3 RealScale;
	/// <summary>
	/// Id of the current path-leg tween, used to pause and resume it when the object is disabled
	/// and re-enabled.
	/// </summary>
	private int leanId;
	private Vector3 TMP_SCALE;
	/// <summary>
	/// The employee record shown by this character; customers get a fresh record that has only an
	/// id set.
	/// </summary>
	private DataObject.UserEmployee casheEmployee = null;
	private PathManager pathManager = null;
	private CharacterManager characterManager = null;
	/// <summary>
	/// Current animation stage ("Walk", "Stand" or "Typing"); DoAction reads it to know which
	/// repeating invoke to cancel.
	/// </summary>
	private string AIstage = "Walk";
	private string direction = "SE";
	private int walkCount;
	/// <summary>
	/// Sorting-order offset from Setup, added to sorting orders so characters do not overlap
	/// wrongly.
	/// </summary>
	private int plusSO = 0;
	private bool isCust = false;
	/// <summary>
	/// Set after the first Setup has added plusSO to all children, so repeated Setup calls do not
	/// add it twice.
	/// </summary>
	private bool isSorted = false;
	private Dictionary<int, Sprite> shopItemSprite = new Dictionary<int, Sprite> ();
	// -----------------
	private string PATH_HEAD = "Melsatix/CharImage/";
	private ObscuredInt floorNum = 0;

	private bool hadMeal = false;

	// --------------
	public GameObject ChatBox; // empty ball box /add sprite_ChatballEmpty_box
	public GameObject Caution;
	public GameObject DropItem;

	public SpriteChooser action; //  -- sleep -- zzzZZZ
	public SpriteChooser emotion; //  -- happy -- sweet -- sad -- angry
	public Material sprite_flash;
	private bool isCautionNow = false;


	// ------------------------
	private List<Vector3> path_pos = new List<Vector3>();
	/// <summary>
	/// Holds one entry for each point in path_pos; the y component is the tween duration for that
	/// leg, and its count decides when the path ends.
	/// </summary>
	private List<Vector2> path_info = new List<Vector2>();
	private int currentPoint = 0; 
	/// <summary>
	/// Index of the current destination; 0 for staff and -1 for a customer entering from the
	/// entrance, then replaced by each new path's destination.
	/// </summary>
	private int DesName = 0;
	private bool isWalking = false;
	private bool onfire = false;

	// new add stuff -----
	public SpriteChooser fireLoop;
	// ------------------------
	private bool nextOrderExit = false;
	/// <summary>
	/// Set once the character has been sent toward the exit; the end of that path destroys the
	/// object instead of scheduling another run.
	/// </summary>
	private bool goAndDisappear = false;

	private int uniqueFlashingId;

	/// <summary>
	/// Position of this character in its room as passed to Setup; -1 for customers set up without
	/// it.
	/// </summary>
	private int numberInRoom = -1;
	private bool isDroping = false;

	// Use this for initialization
	void Start () {
		// The fire loop stays hidden unless SetOnFire(true) was called before Start.
		if (!onfire) {
			fireLoop.gameObject.SetActive (false);
		}
		// Adding Vector3.zero copies the struct into a new value before it is stored.
		RealScale = TheScale + Vector3.zero;
		RaiseItem.SetActive (false);
	}

	/// <summary>
	/// Resumes a path-leg tween that was paused when the object was disabled in the middle of
	/// walking.
	/// </summary>
	void OnEnable(){
		if (this.isWalking) {
			LeanTween.resume (leanId);
		}
	}

	void OnDisable(){
		if (this.isWalking) {
			LeanTween.pause (leanId);
		}
	}

	/// <summary>
	/// Staff setup: DesName is reset to 0 before dataInput, so the character starts at the
	/// entrance. On the first call all child sorting orders are shifted by _so.
	/// </summary>
	public void Setup(DataObject.UserEmployee _employee, CharacterManager _char, PathManager _path, int _so,bool _isCust , int _floorNum, int _number){
		numberInRoom = _number;
		casheEmployee = _employee;
		floorNum = _floorNum;
		pathManager = _path;
		characterManager = _char;
		isCust = _isCust;

		DesName = 0;
		plusSO = _so;
		dataInput ();

		if (!isSorted) {
			MelsatixUtils.AllChildAddSO_3D (this.transform, _so);
			isSorted = true;
		}
	}

	/// <summary>
	/// Customer setup with DesName -1, which makes dataInput place the customer at the entrance; it
	/// also loads the shop item sprites for this floor's room.
	/// </summary>
	public void Setup_Cust(int custId, CharacterManager _char, PathManager _path, int _so,bool _isCust, int _floorNum){
		floorNum = _floorNum;

		DesName = -1;
		
		casheEmployee = new DataObject.UserEmployee ();
		casheEmployee.setEmployeeID (custId);
		pathManager = _path;
		characterManager = _char;
		isCust = _isCust;
		plusSO = _so;
		dataInput ();

		setItemIcon ();
		if (!isSorted) {
			MelsatixUtils.AllChildAddSO_3D (this.transform, _so );
			isSorted = true;
		}

	}

	/// <summary>
	/// Customer setup that picks a random customer path first, so dataInput places the customer at
	/// that path's start position instead of the entrance.
	/// </summary>
	public void Setup_Cust_WithPos(int custId, CharacterManager _char, PathManager _path, int _so,bool _isCust, int _floorNum){
		floorNum = _floorNum;
		DesName = _path.GetRandPath_Cust();
		casheEmployee = new DataObject.UserEmployee ();
		casheEmployee.setEmployeeID (custId);
		pathManager = _path;
		characterManager = _char;
		isCust = _isCust;
		plusSO = _so;
		dataInput ();
		
		setItemIcon ();
		if (!isSorted) {
			MelsatixUtils.AllChildAddSO_3D (this.transform, _so);
			isSorted = true;
		}
		
	}

	/// <summary>
	/// Fills per-frame head offsets for front and rear walking, plus two hand offsets. Index i
	/// matches body frame i, so both head arrays need at least six slots.
	/// </summary>
	private void setHeadPos(){
		headPos [0] = new Vector3 (0.002f, 0.315f, 0.0f);
		headPos [1] = new Vector3 (0.0f, 0.312f, 0.0f);
		headPos [2] = new Vector3 (0.008f, 0.303f, 0.0f);
		headPos [3] = new Vector3 (0.0f, 0.312f, 0.0f);
		headPos [4] = new Vector3 (0.008f, 0.303f, 0.0f);
		headPos [5] = new Vector3 (0.008f, 0.312f, 0.0f);

		headPos_back [0] = new Vector3 (-0.008f, 0.337f, 0.0f);
		headPos_back [1] = new Vector3 (-0.008f, 0.329f, 0.0f);
		headPos_back [2] = new Vector3 (0.0f, 0.317f, 0.0f);
		headPos_back [3] = new Vector3 (-0.017f, 0.345f, 0.0f);
		headPos_back [4] = new Vector3 (-0.017f, 0.345f, 0.0f);
		headPos_back [5] = new Vector3 (-0.017f, 0.332f, 0.0f);


		hand1Pos[0] = new Vector3(0.0f, -0.112f, 0.0f);
		hand1Pos[1] = new Vector3(0.0f, -0.088f, 0.0f);
	}

	/// <summary>
	/// Fills a fresh employee record with fixed sample values.
	/// </summary>
	private void testData(){
		casheEmployee = new DataObject.UserEmployee ();
		casheEmployee.setEmployeeID (3);
		casheEmployee.setEmployeeLevel (12);
		casheEmployee.setEmployeeRarity (2);
		casheEmployee.setEmployeeAbilityCharisma (120);
		casheEmployee.setEmployeeAbilitySpeed (220);
		casheEmployee.setEmployeeAbilityFame (140);
		casheEmployee.setEmployeeAbilityProfitability (90);
		casheEmployee.setEmployeeStock (50);
		casheEmployee.setEmployeeMaxStock (400);
	}

	private void setItemIcon(){
		DataObject.UserProfile userprofile = StaticHelper.GetUserProfile ();
		int partId = 3;
		// Part id 3 of this floor's shop room is loaded into a dictionary of sprites keyed by int.
		shopItemSprite = ShopItemImageScript.GetInstance().GetPartSpriteDic((int)userprofile.getUserShopRoomMap()[floorNum].getUserShopRoomID(), partId);
	}

	public DataObject.UserEmployee GetEmployee(){
		return casheEmployee;
	}

	public int GetNumberInRoom(){
		return numberInRoom;
	}

	/// <summary>
	/// Does not stop the current activity; the flag is read in nextRun when the next destination is
	/// chosen.
	/// </summary>
	public void GoOut(){
		nextOrderExit = true;
	}

	/// <summary>
	/// Loads sprites from Resources folders named after the employee id, or after the common face
	/// id for rarity 1. Each list is copied into an array and then some slots are overwritten to
	/// reorder the walk cycle. The front and rear walk folders each need at least six sprites, and
	/// the typing folder at least five.
	/// </summary>
	private void dataInput(){
		string tmp = getNameById(1);
		string CharImagePath = PATH_HEAD+"Staff_"+casheEmployee.getEmployeeID ();
		if (casheEmployee.getEmployeeRarity () == 1) {
			CharImagePath = "Melsatix/MinionImage/minion_"+casheEmployee.getEmployeeCommonFaceId();
		}

		if(Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode){
			if (casheEmployee.getEmployeeID () == 1) {
				CharImagePath = "Melsatix/MinionImage/minion_14";
			}
		}
			
		//walking
		Object[] tmpS = Resources.LoadAll<Sprite>(CharImagePath+"/WalkFront");
		bodyAction = new Sprite[tmpS.Length];
		for (int i = 0; i < tmpS.Length; i++) {
			bodyAction[i] = (Sprite)tmpS[i];
		}
		// Front walk reorder: slots 2–5 become sprites 0, 2, 3, 0, which differs from the load
		// order; a seventh slot, if present, takes sprite 5.
		bodyAction [2]	= (Sprite)tmpS[0];
		bodyAction [3] = (Sprite)tmpS [2];
		bodyAction [4] = (Sprite)tmpS [3];
		bodyAction [5] = (Sprite)tmpS [0];
		if (bodyAction.Length > 6) {
			bodyAction [6] = (Sprite)tmpS [5];
		}

		tmpS = Resources.LoadAll<Sprite>(CharImagePath+"/WalkRear");
		bodyAction_back = new Sprite[tmpS.Length];
		for (int i = 0; i < tmpS.Length; i++) {
			bodyAction_back[i] = (Sprite)tmpS[i];
		}
		// Rear walk reorder: slots 0–5 take sprites 3, 0, 4, 1, 2, 5, and a seventh slot repeats
		// sprite 3.
		bodyAction_back[0] = (Sprite)tmpS[3];
		bodyAction_back[1] = (Sprite)tmpS[0];
		bodyAction_back[2] = (Sprite)tmpS[4];
		bodyAction_back[3] = (Sprite)tmpS[1];
		bodyAction_back[4] = (Sprite)tmpS[2];
		bodyAction_back[5] = (Sprite)tmpS[5];
		if (bodyAction_back.Length > 6) {
			bodyAction_back [6] = (Sprite)tmpS [3];
		}

		// standing and sit head
		tmpS = Resources.LoadAll<Sprite>(CharImagePath+"/Head");
		headAction = new Sprite[tmpS.Length];
		for (int i = 0; i < tmpS.Length; i++) {
			headAction[i] = (Sprite)tmpS[i];
		}
		// The sitting head always uses head sprite 1.
		Head_sit.sprite = headAction [1];
		// typing

		tmpS = Resources.LoadAll<Sprite>(CharImagePath+"/typing");
		// Sprite 0 of the typing folder is the sitting body; sprites 1–4 are hand frames. typing()
		// pairs slots 2–3 for one hand with slots 0–1 for the other.
		handAction = new Sprite[4];
		handAction [0] = (Sprite)tmpS [1];
		handAction [1] = (Sprite)tmpS [2];
		handAction [2] = (Sprite)tmpS [3];
		handAction [3] = (Sprite)tmpS [4];
		SitBody.GetComponent<SpriteRenderer> ().sprite = (Sprite)tmpS [0];


		// Sized to the frame counts so walking() can index them with the same counter as the body
		// frames.
		headPos = new Vector3[bodyAction.Length];
		headPos_back = new Vector3[bodyAction_back.Length];
		hand1Pos = new Vector3[2];

		setHeadPos ();

		// start will be the first station
		if (pathManager.GetEnterance (isCust) != null) {
			// Only a customer set up with a random path starts at that path's start; staff and
			// entrance customers start at the entrance transform.
			if (isCust && DesName != -1) {
				this.gameObject.transform.position = pathManager.GetStartPos (DesName) + Vector3.zero;
			} else {
				this.gameObject.transform.position = pathManager.GetEnterance (isCust).position;
			}
		} else {
			Debug.LogError("No Startng Position in "+this.gameObject.name);
		}	


		// reset so
		if (!isSorted) {
			MelsatixUtils.AllChildSO_3D (StandBody.transform, pathManager.GetStandSortingOrder (isCust));
		} else {
			MelsatixUtils.AllChildSO_3D (StandBody.transform, pathManager.GetStandSortingOrder (isCust) + plusSO);
		}


		SpriteRenderer fireLoopSPR = fireLoop.GetComponent<SpriteRenderer>();
		// Puts the fire loop one order below its current sorting order.
		fireLoopSPR.sortingOrder = fireLoopSPR.sortingOrder - 1;

		// stanidng
		CallWalkTo (characterManager.GetOrder (isCust));
		// adjust size
		this.transform.localScale = TheScale + Vector3.zero;

		// data setting
		ITL.PutText (0, GameText.getInstance ().GetEmployeeName ((int)casheEmployee.getEmployeeID ()));
		// Name colour by rarity: 1 white, 2 gold, 3 pink, 4 red; any other value leaves the colour
		// unchanged.
		switch (casheEmployee.getEmployeeRarity ()) {
		case 1:
			ITL.TextColor (0, new Color (1, 1, 1)); // white
			break;
		case 2:
			ITL.TextColor (0, new Color (1, 0.6823529f, 0)); // gold
			break;
		case 3:
			ITL.TextColor (0, new Color (1, 0, 1)); // pink
			break;
		case 4:
			ITL.TextColor (0, new Color (1, 0, 0.2705882f)); //red
			break;
		}

		SetStamina ();

		// setup skill particle

		for(int i = 0; i < skillPE.Length; i++){
			// Every skill effect is first stopped, sorted with the standing body and hidden; only
			// the skills matched below turn theirs back on.
			skillPE [i].Stop ();
			skillPE [i].GetComponent<Renderer> ().sortingOrder = pathManager.GetStandSortingOrder (isCust) + plusSO;
			skillPE [i].gameObject.SetActive (false);
		}
		// monster can't have anything just skip
		if (!characterManager.GetIsEnemyTower () && StaticHelper.GetUserProfile ().getUserShopRoomMap ()[floorNum].getUserShopRoomEmployeeMap ().ContainsKey (1)) {
			DataObject.UserEmployee emp = StaticHelper.GetUserProfile ().getUserShopRoomMap ()[floorNum].getUserShopRoomEmployeeMap () [1];
			foreach (DataObject.GameCombo skill in emp.getEmployeeSkillMap ().Values) {
				int selectedIdx = 0;
				float PERatio = 10.0f;
				// 10-11 -> PE idx 0 Size 2
				if (skill.getGameComboType () == 10) {
					selectedIdx = 0;
					PERatio = 2;
					StaticHelper.ActiveEmployeeSkill (skillPE [selectedIdx], PERatio, skill.getGameComboSubType ());
				}
				// 12-13 -> PE idx1 Size 2
				if (skill.getGameComboType () == 12) {
					selectedIdx = 1;
					PERatio = 2;
					StaticHelper.ActiveEmployeeSkill (skillPE [selectedIdx], PERatio, skill.getGameComboSubType ());
				}
				// 14-15 -> PE idx2 Size 4
				if (skill.getGameComboType () == 11) {
					selectedIdx = 2;
					PERatio = 4;
					StaticHelper.ActiveEmployeeSkill (skillPE [selectedIdx], PERatio, skill.getGameComboSubType ());
				}
				// 18-19 -> PE idx3 Size 4
				if (skill.getGameComboType () == 13) {
					selectedIdx = 3;
					PERatio = 4;
					StaticHelper.ActiveEmployeeSkill (skillPE [selectedIdx], PERatio, skill.getGameComboSubType ());
				}
			}
		}
	}

	/// <summary>
	/// Bar 0 shows stock/max and bar 1 shows the excess over max. For example, stock 50 and max 400
	/// give 0.125 and -0.875, while stock 500 gives 1.25 and 0.25.
	/// </summary>
	public void SetStamina(){
		DataObject.UserEmployee casheEmp = casheEmployee;
		
		float stamina = (float)((double)casheEmp.getEmployeeStock () / (double)casheEmp.getEmployeeMaxStock ());
		ITL.Fillamount (0, stamina);
		float stamina1 = (float)(((double)casheEmp.getEmployeeStock () - (double)casheEmp.getEmployeeMaxStock ()) / (double)casheEmp.getEmployeeMaxStock ());
		ITL.Fillamount (1, stamina1);
		
		// check status, and show sleep
		if (casheEmp.getEmployeeStatus () < 0) {
			// sleeping
			SetSleep (true);
		} else {
			SetSleep (false);
		}
	}

	public void UpdateCashe(){
		DataObject.UserProfile userprofile = StaticHelper.GetUserProfile ();		
		// Replaces the held record with the profile's current entry for the same employee id.
		casheEmployee = userprofile.getUserEmployeeMap () [casheEmployee.getEmployeeID ()];
	}

	private void ExtraAddSO(){
		foreach (SpriteRenderer sr in ExtraSO) {
			sr.sortingOrder += 1;
		}
	}

	/// <summary>
	/// West-facing directions mirror the body. North-facing directions draw the head at order 40
	/// instead of 42 (plus plusSO), which changes its layering with the body.
	/// </summary>
	public void Facing(string _direction){
		if (_direction == "NW" || _direction == "SW") {
			TheBody.transform.localScale = new Vector3 (-1, 1, 1);
		} else {
			TheBody.transform.localScale = new Vector3 (1, 1, 1);
		}

		if (_direction == "NW" || _direction == "NE") {
			Head.sortingOrder = 40 + plusSO;
		} else {
			Head.sortingOrder = 42 + plusSO;
		}

		this.direction = _direction;
		Emotion();
	}

	/// <summary>
	/// Cancels the repeating invoke of the current stage before switching, so two frame loops never
	/// run at once.
	/// </summary>
	public void DoAction(string newAction){
		
		// for cancel some action
		if (AIstage == "Walk") {
			if (IsInvoking ("walking")) {
				CancelInvoke ("walking");
			}
		} else if (AIstage == "Stand") {

		} else if (AIstage == "Typing") {
			if (IsInvoking ("typing")) {
				CancelInvoke ("typing");
			}
		}

		ReAction (newAction);

	}
	public void ReAction(string newAction){
		if (newAction == "Walk") {
			if (IsInvoking ("walking")) {
				CancelInvoke ("walking");
			}
			// Walking starts at frame 1 because frame 0 is the standing pose.
			walkCount = 1;
			this.walking ();
			AIstage = newAction;
		} else if (newAction == "Stand") {
			this.standing ();
			AIstage = newAction;
		}  else if (newAction == "Typing") {
			if (IsInvoking ("typing")) {
				CancelInvoke ("typing");
			}
			walkCount = 0;
			this.typing ();
			AIstage = newAction;
		}

		// Any action other than Walk or Stand, including an unrecognised string, shows the sitting
		// body.
		if (newAction == "Walk" || newAction == "Stand") {
			StandBody.SetActive (true);
			SitBody.SetActive (false);

		} else {
			StandBody.SetActive (false);
			SitBody.SetActive (true);
		}
	}

	public void Walk(){
			walking ();
	}

	public void Emotion(){
	}

	/// <summary>
	/// Shows frame 0 of the walk set that matches the current direction.
	/// </summary>
	private void standing(){
		if (IsInvoking ("walking")) {
			CancelInvoke ("walking");
		}

		if (direction == "NW" || direction == "NE") {
			Body.sprite = bodyAction_back [0];
			Head.gameObject.transform.localPosition = headPos_back[0];
		} else {
			Body.sprite = bodyAction [0];
			Head.gameObject.transform.localPosition = headPos[0];
		}
	}

	private void walking(){
		if (IsInvoking ("walking")) {
			CancelInvoke ("walking");
		}

		// Rear frames index with a modulo; front frames index directly, since walkCount is already
		// wrapped by the front array's length.
		if (direction == "NW" || direction == "NE") {
			Body.sprite = bodyAction_back [walkCount % bodyAction_back.Length];
			Head.gameObject.transform.localPosition = headPos_back[walkCount % headPos_back.Length];
		} else {
			Body.sprite = bodyAction [walkCount];
			Head.gameObject.transform.localPosition = headPos[walkCount];
		}
			

		walkCount ++;
		// The counter wraps by the front array's length; the rear arrays wrap by their own. With
		// six frames the cycle is 1,2,3,4,5,1, and it advances every 0.2 s.
		walkCount = (walkCount >= bodyAction.Length)?1:walkCount;
		Invoke ("walking", 0.2f);
	}

	/// <summary>
	/// Typing mirrors the whole body and alternates walkCount between 0 and 1 every 0.3 s. Hand1
	/// shows slots 2 and 3, and Hand2 shows slots 0 and 1.
	/// </summary>
	private void typing(){
		TheBody.transform.localScale = new Vector3 (-1, 1, 1);
		Hand1.sprite = handAction [walkCount + 2];
		Hand2.sprite = handAction [walkCount];

		walkCount ++;
		walkCount = (walkCount == 2)?0:walkCount;
		Invoke ("typing", 0.3f);
	}

	/// <summary>
	/// Ignored while a path is in progress. Otherwise it asks the path manager for a route from the
	/// current destination to des, passing !isCust.
	/// </summary>
	public void CallWalkTo(int des){
		if (isWalking) {
			return;
		}

		pathManager.GetPath (this, DesName, des, !isCust);

	}

	public void StartWalking(List<Vector3> _pos, List<Vector2> _info, int _desNo){

		// After sitting, the character was moved onto the seat and its sorting order raised. It is
		// moved back to the last point of the old path and given the standing order before it
		// leaves.
		if (pathManager.GetSeat (DesName, isCust) != null) {
			// set back and plus track line
			if (path_pos != null && path_pos.Count > 0) {
				this.gameObject.transform.position = path_pos [path_pos.Count - 1];
				MelsatixUtils.AllChildSO_3D (StandBody.transform, pathManager.GetStandSortingOrder (isCust) + plusSO);

				SpriteRenderer fireLoopSPR = fireLoop.GetComponent<SpriteRenderer>();
				fireLoopSPR.sortingOrder = fireLoopSPR.sortingOrder - 1;
			}
		}

		// Replaces the path and restarts at point 0. walk() sets the facing and the first tween
		// before DoAction starts the walk frames.
		this.path_pos = _pos;
		this.path_info = _info;
		this.currentPoint = 0;
		this.DesName = _desNo;
		isWalking = true;


		walk ();
		DoAction ("Walk");
	}

	// sit and standing act by distance
	private void walk(){
		// check next
		if (currentPoint >= path_info.Count) {
			// final one
			isWalking = false;

			// check to sit
			if (pathManager.GetSeat (DesName, isCust) != null) {
				// The sitting position is the seat position shifted down 0.815; the seat's
				// face-left flag sets whether the sitting body is mirrored.
				this.gameObject.transform.position = pathManager.GetSeat (DesName,isCust).position + new Vector3 (0, -0.815f, 0);
				if (!pathManager.GetSeatFaceLeft (DesName, isCust)) {
					SitBody.transform.localScale = new Vector3 (-1, 1, 1);
				} else {
					SitBody.transform.localScale = new Vector3 (1, 1, 1);
				}
				// Sorting is taken from the seat's order plus one, so the sitting character draws
				// above the seat.
				MelsatixUtils.AllChildSO_3D (TheBody.transform, pathManager.GetSeatSo_Man(DesName) + 1);
				ExtraAddSO();
				// do Sitting
				DoAction("Typing");
			} else {
				// Staing
				DoAction("Stand");
			}
			// Staff pause 5 s. Customers use the int overload of Random.Range, which gives a whole
			// number of seconds from 2 to 5.
			float waitTime = 5f;
			if (isCust) {
				waitTime = UnityEngine.Random.Range (2, 6);
			}

			if (goAndDisappear) {
				GameObject.Destroy(this.gameObject);
			} else {
				Invoke ("nextRun", waitTime);
			}
			return;
		}


		float tmpSpeed = path_info[currentPoint].y;
		Vector3 tmpPos = path_pos[currentPoint];
		Vector3 currentPos = this.gameObject.transform.position;

		// Direction comes from the position change: moving left gives W, moving down gives S. For
		// example, from (1,1) to (0,2) the character faces NW.
		if (currentPos.x > tmpPos.x) {
			if (currentPos.y > tmpPos.y) {
				Facing ("SW");
			} else {
				Facing ("NW");
			}
		} else {
			if (currentPos.y > tmpPos.y) {
				Facing ("SE");
			} else {
				Facing ("NE");
			}
		}

		// On the exit path the elevator door opens as the last leg starts, not when it ends.
		if (currentPoint == path_info.Count - 1 && goAndDisappear) {
			// open elevator door
			pathManager.OpenElevatorDoor();

		}

		leanId =LeanTween.move (this.gameObject, tmpPos, tmpSpeed).setOnStart (delegate() {

		}).setOnComplete (()=> { 	 
			currentPoint += 1;
			walk ();
		}).id;
	}

	// call from move
	private void nextRun(){
		if (isCust && hadMeal) {
			payTheMeal();
		} else{
		}
		// Keeps drawing orders until one differs from the current destination, so the character
		// never picks the spot it is already at.
		int _id = characterManager.GetOrder (isCust);

		// run
		while (_id == DesName) {
			_id = characterManager.GetOrder (isCust);
		}
		if (nextOrderExit) {			
			// Destination -1 is the exit; goAndDisappear makes the end of that path destroy the
			// object.
			CallWalkTo (-1);
			goAndDisappear = true;
		} else {
			CallWalkTo (_id);
		}
	}

	private void haveMeal(){

	}

	private void payTheMeal(){
		hadMeal = false;

		// Random.Range(1, 101) gives 1 to 100, so there is a 30% chance of emotion 3 with no coin;
		// otherwise emotion 0 and a rising coin. Either way the customer leaves next and the chat
		// box closes after 3 s.
		if (UnityEngine.Random.Range (1, 101) <= 30) {
			// lose
			SetEmotion(3);
		} else {
			// win
			SetEmotion(0);
			RaiseCoin ();
		}
		nextOrderExit = true;
		Invoke ("CloseChatBox", 3.0f);
	}

	// -------------------
	//  handle caution
	public void PressCaution(){
		QuestionManager.GetInstance().SetHasEvent();
		PopUpBoxScript.CallPopSecretEvent((int)floorNum, 0);
	}

	private void RandomCaution(){

	}

	private void RunCaution(){

	}
	// ------------
	public void PressChar(){
		// Ignored unless the view shows a single floor or is in following mode.
		if (!TowerFloorScript.GetInstance().GetIsSingleFloor() && !ZoomUIScript.GetInstance().GetIsFollowingMode()) {
			return;
		}
		characterManager.ClearOtherManagerFlash ();
		flashSprite ();
		ZoomUIScript.GetInstance ().SetCharacterPromoteMode (true,this.gameObject);
	}

	public void SetFlash(bool _b){
		// Switches the body to the flash material before the flash amount is driven on it.
		if (this.Body.material != sprite_flash) {
			this.Body.material = sprite_flash;
		}
		if (_b) {
			flashSprite ();
		} else {
			LeanTween.cancel (uniqueFlashingId);
			this.setSpriteF (0.0f);
		}
	}

	private void flashSprite(){
		// Ping-pongs _FlashAmount between 0.2 and 0.6 every 0.4 s; the unique id lets
		// SetFlash(false) cancel it and reset the amount to 0.
		uniqueFlashingId = LeanTween.value (gameObject, this.setSpriteF, 0.2f, 0.6f, 0.4f).setLoopPingPong ().uniqueId;
	}

	private void setSpriteF(float _f){
		this.Body.material.SetFloat ("_FlashAmount", _f);
	}

	public void OpenChatBox(){
		// Cancels a pending close, such as the 3 s one from payTheMeal, so an opened box does not
		// vanish early.
		if (IsInvoking ("CloseChatBox")) {
			CancelInvoke ("CloseChatBox");
		}
		if (!ChatBox.activeSelf) {
			ChatBox.SetActive (true);
		}

		markAnimate ();
	}

	public void CloseChatBox(){
		if (ChatBox.activeSelf) {
			ChatBox.SetActive (false);
		}

		// Stops scheduling further bounces; tweens already started still play to the end.
		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}
	}

	public void SetEmotion(int i){
		action.gameObject.SetActive (false);
		emotion.gameObject.SetActive (true);

		// Emotions replace the bouncing caution mark, so its loop stops.
		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}

		emotion.ChangeSpriteWithSize_3D (i);
	}

	public void SetAction(int i){
		action.gameObject.SetActive (true);
		emotion.gameObject.SetActive (false);
		
		action.ChangeSpriteWithSize_3D (i);
	}

	public void SetAction(Sprite _s){
		action.gameObject.SetActive (true);
		emotion.gameObject.SetActive (false);
		
		action.ChangeSpriteWithSize_3D (_s);
	}

	public void SetSleep(bool _b){
		// Only toggles the chat box; the sleep icon itself is not set here.
		if (_b) {
			if (!ChatBox.activeSelf) {
				ChatBox.SetActive (true);
			}

		} else if(!_b) {
			if (ChatBox.activeSelf) {
				ChatBox.SetActive (false);
			}
		}
	}

	public void Healed(){
		RaiseCoin ();
	}

	public void OpenCaution(){
		if (!ChatBox.activeSelf) {
			ChatBox.SetActive (true);
		}

		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}

		// Clears every pending caution invoke before starting a single fresh bounce loop.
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
	/// One bounce has three 0.3 s steps: squash down (1.5×, 0.6×), stretch up (0.6×, 1.5×), then
	/// back to the saved scale. The steps start at 0, 0.31 and 0.62 s, and the loop repeats every
	/// 1.2 s.
	/// </summary>
	private void markAnimate(){
		float _time = 0.3f;
		// The scale is captured at the start of each loop, so the last step returns to it.
		TMP_SCALE = Caution.transform.localScale + Vector3.zero;
		LeanTween.moveLocalY (Caution, -0.05f, _time).setEase (LeanTweenType.easeOutCubic);
		LeanTween.scale (Caution, new Vector3 (TMP_SCALE.x * 1.5f, TMP_SCALE.y * 0.6f, 1.0f), _time).setEase (LeanTweenType.easeOutCubic);
		LeanTween.moveLocalY (Caution, 0.05f, _time).setEase (LeanTweenType.easeOutCubic).setDelay (_time + 0.01f);
		LeanTween.scale (Caution, new Vector3 (TMP_SCALE.x * 0.6f, TMP_SCALE.y * 1.5f, 1.0f), _time).setEase (LeanTweenType.easeOutCubic).setDelay (_time + 0.01f);
		LeanTween.moveLocalY (Caution, 0f, _time).setEase (LeanTweenType.easeOutCubic).setDelay ((_time + 0.01f)*2);
		LeanTween.scale (Caution, new Vector3 (TMP_SCALE.x * 1.0f, TMP_SCALE.y * 1.0f, 1.0f), _time).setEase (LeanTweenType.easeOutCubic).setDelay ((_time + 0.01f)*2);

		Invoke ("markAnimate", _time * 4);
	}
	// -------------------
	private static ObscuredInt managerUnderCaution = 0;

	// ---------------
	public void DropSomeItem(Sprite _sp){
		// Only one drop plays at a time; calls made during a drop are ignored.
		if (isDroping) {
			return;
		}

		DropItem.GetComponent<SpriteRenderer> ().sprite = _sp;

		// Scale is derived from the sprite's pixel size; for example, a 200×192 sprite gives
		// 0.5·200/100 = 1 and 0.5·192/96 = 1.
		DropItem.transform.localScale = new Vector3 (0.5f * _sp.rect.width / 100, 0.5f * _sp.rect.height / 96, 1.0f);
		DropItem.transform.localPosition = new Vector3 (0f, 1.0f, 0f);
		DropItem.SetActive (true);

		isDroping = true;
		// Falls from local y 1.0 to 0.3 in 0.4 s, then clears the sprite and the busy flag.
		LeanTween.moveLocalY (DropItem, 0.3f, 0.4f).setEase (LeanTweenType.easeInCubic).setOnComplete(()=>{
			DropItem.GetComponent<SpriteRenderer> ().sprite = null;
			isDroping = false;
			DropItem.SetActive (false);
		});

	}

	public void SetOnFire(bool _b){
		onfire = _b;
		if(onfire){
			fireLoop.gameObject.SetActive (true);
		 	fireLoop.LoopSprite (0.1f, false);
		}else{
			fireLoop.gameObject.SetActive (false);
			fireLoop.CancelLoop ();
		}
	}


	private void RaiseCoin(){
		RaiseItem.SetActive (true);
		// Rises 0.5 units over 1.2 s, then hides and returns to the local origin for the next use.
		LeanTween.moveLocalY (RaiseItem, RaiseItem.transform.localPosition.y + 0.5f, 1.2f).setOnComplete (delegate() {
			RaiseItem.SetActive (false);
			RaiseItem.transform.localPosition = new Vector3(0,0,0);
		});
	}

	// ------------
	private static System.Action asn;

	/// <summary>
	/// Maps ids 1 to 7 to fixed strings; any other id returns the same string as id 1.
	/// </summary>
	private string getNameById(int Id){
		switch (Id) {
		case 1:
			return "DonaldTrump";
		case 2:
			return "Hillary";
		case 3:
			return "BillGates";
		case 4:
			return "Arnold";
		case 5:
			return "MarkZ";
		case 6:
			return "SteveJobs";
		case 7:
			return "TomCruise";
		default:
			return "DonaldTrump";
		}
	}

	// safely destory variable for prevent code
	void OnDestroy(){
		// Drops the references to the employee record and managers when the object is destroyed.
		casheEmployee = null;
		characterManager = null;
		pathManager = null;
	}
}
