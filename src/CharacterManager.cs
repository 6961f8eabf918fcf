/*
 * Runs the characters of one shop floor: it spawns employee and customer objects from prefabs as
 * children of this object, passes shared multipliers to them, and drives spawning with Unity's
 * named Invoke timers. There are two customer systems. The pooled one keeps cust_list, capped by
 * custLimit, and custExtra_list, capped by custExtraLimit, and is fed one customer at a time by
 * the self-rescheduling MakeSomeCust loop. The slotted one keeps six single fields that CallCust
 * fills and DisMissCust empties on random timers. Call Setup or Setup_enemy first, because plusSO
 * and the caps they set are read at spawn time; the floor field set by SetFloor or MakeEmployee
 * picks the floor every spawn uses.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class CharacterManager : MonoBehaviour {
	public GameObject Char_pf;
	public GameObject Cust_pf;
	/// <summary>
	/// Entries are only read here, in UpdateEmployee, which skips null ones.
	/// </summary>
	public List<MovingCharScript> Char;
	public PathManager pathManager;

	private DataObject.UserEmployee userEmployee;
	private DataObject.UserEmployee userEmployee1;
	private DataObject.UserEmployee userEmployee2;
	private MovingCharScript employeeChar;
	private MovingCharScript employeeChar1;
	private MovingCharScript employeeChar2;
	/// <summary>
	/// Clamped to at least 3 wherever it is set; the extra pool gets whatever lies above 3, so a
	/// cap of 5 leaves room for 2 extra customers.
	/// </summary>
	private int cust_cap;
	private MovingCustScript custChar;
	private MovingCustScript custChar1;
	private MovingCustScript custChar2;

	/// <summary>
	/// These three and the three fields above form six fixed slots, checked in the order custChar,
	/// custChar1, custChar2, then the _SF ones, by CallCust and DisMissCust.
	/// </summary>
	private MovingCustScript custChar_SF;
	private MovingCustScript custChar1_SF;
	private MovingCustScript custChar2_SF;

	/// <summary>
	/// Customers that were destroyed stay in the list as Unity-null entries until a prune loop
	/// removes them, so the list must be pruned before Count is trusted.
	/// </summary>
	private List<MovingCustScript> cust_list = new List<MovingCustScript>();
	private int custLimit = 3;

	/// <summary>
	/// Filled only while TowerFloorScript reports a single floor, and emptied by OffSingleShopping.
	/// </summary>
	private List<MovingCustScript> custExtra_list = new List<MovingCustScript>();
	private int custExtraLimit = 3;

	private int plusSO = 0;
	private int floor = 0;
	/// <summary>
	/// The multipliers use the anti-cheat library's obscured types, so their values are kept
	/// encoded in memory; each one is copied onto every new customer in AddCust2 and AddCustExtra2.
	/// </summary>
	private ObscuredFloat speedFactor = 1;
	private ObscuredFloat tipsFactor = 1;
	private ObscuredInt likeFactor = 0;
	private ObscuredFloat enterFactor = 1;
	private ObscuredFloat FdPtFactor = 1;
    private bool isEnemyTowerMode = false;

	/// <summary>
	/// Only read, in GetOrder; nothing shown adds to it.
	/// </summary>
	List<int> custUsingPath = new List<int>();

	/// <summary>
	/// Set in Awake, so if more than one manager exists, the last one to wake is the one
	/// GetInstance returns.
	/// </summary>
	static CharacterManager Instance;

	public static CharacterManager GetInstance() {
		return Instance;
	}

	void Awake() {
		Instance = this;

	}

	void Start() {

	}

	/// <summary>
	/// Example: _cust_cap 1 is raised to 3, which gives an extra limit of 0; _cust_cap 6 gives an
	/// extra limit of 3.
	/// </summary>
	public void Setup(int _so, int _cust_cap) {
        isEnemyTowerMode = false;
		plusSO = _so;
		cust_cap = _cust_cap;
		if (cust_cap < 3) {
			cust_cap = 3;
		}
		custExtraLimit = cust_cap - 3;
	}

    public void Setup_enemy(int _so, int _cust_cap) {
        isEnemyTowerMode = true;
        plusSO = _so;
        cust_cap = _cust_cap;
        if (cust_cap < 3) {
            cust_cap = 3;
        }
        custExtraLimit = cust_cap - 3;
    }
    
	public void SetCustCap(int _cust_cap) {
		cust_cap = _cust_cap;
		if (cust_cap < 3) {
			cust_cap = 3;
		}
		custExtraLimit = cust_cap - 3;
	}

	/// <summary>
	/// Changes only the cap on new spawns; customers already over a lowered limit are not removed.
	/// </summary>
	public void ChangeCustLimit_Entance(int _cust_Limit) {
		custLimit = _cust_Limit;
	}

	/// <summary>
	/// Places three customers at once through the random-position path, which skips visitor
	/// counting, then starts the spawn loop. AddCust2 still respects custLimit, so fewer appear if
	/// the pool is already full.
	/// </summary>
	public void SetupCust(int custNum) {
        isEnemyTowerMode = false;

		AddCust2(floor, true);
		AddCust2(floor, true);
		AddCust2(floor, true);

		MakeSomeCust();
	}

    public void SetupCust_enemy(int custNum) {
        isEnemyTowerMode = true;
        AddCust2(floor, true);
        AddCust2(floor, true);
        AddCust2(floor, true);

        MakeSomeCust();
    }

	/// <summary>
	/// Indices 1 to 3 match the last argument that MakeEmployee, MakeEmployee1 and MakeEmployee2
	/// pass to Setup; any other value does nothing.
	/// </summary>
	public void CallFollowCharMode(int EmployeeIndex) {
		switch (EmployeeIndex) {
		case 1:
			employeeChar.PressChar();
			break;
		case 2:
			employeeChar1.PressChar();
			break;
		case 3:
			employeeChar2.PressChar();
			break;
		}
	}

	public void UpdateEmployee() {
		foreach (MovingCharScript mc in Char) {
			if (mc != null) {
				mc.UpdateCashe();
			}
		}
	}

	/// <summary>
	/// Stores the value for later spawns and pushes it to every customer already in either pool;
	/// SetSpeedFactor and SetFdPtFactor below work the same way.
	/// </summary>
	public void SetTipsFactor(float _factor) {
		tipsFactor = _factor;

		foreach (MovingCustScript mc in cust_list) {
			mc.SetTipsFactor(tipsFactor);
		}

		foreach (MovingCustScript mc in custExtra_list) {
			mc.SetTipsFactor(tipsFactor);
		}
	}

	public void SetSpeedFactor(float _factor) {
		speedFactor = _factor;

		foreach (MovingCustScript mc in cust_list) {
			mc.SetTimeFactor(speedFactor);
		}

		foreach (MovingCustScript mc in custExtra_list) {
			mc.SetTimeFactor(speedFactor);
		}
	}
	
	/// <summary>
	/// The fraction is dropped before storing, so 2.7 becomes 2.
	/// </summary>
	public void SetLikeFactor(float _factor) {
		likeFactor = (int)_factor;

		foreach (MovingCustScript mc in cust_list) {
			mc.SetLikeFactor(likeFactor);
		}

		foreach (MovingCustScript mc in custExtra_list) {
			mc.SetLikeFactor(likeFactor);
		}
	}

	public void SetFdPtFactor(float _factor) {
		FdPtFactor = _factor;

		foreach (MovingCustScript mc in cust_list) {
			mc.SetFdPtFactor(FdPtFactor);
		}

		foreach (MovingCustScript mc in custExtra_list) {
			mc.SetFdPtFactor(FdPtFactor);
		}
	}

	/// <summary>
	/// Read only by MakeSomeCust when it works out its next delay, so a change takes effect from
	/// the next scheduled attempt.
	/// </summary>
	public void SetEnterSpeed(float _factor) {
		enterFactor = _factor;
	}

	public void SetOnFire(bool _b) {
		if (employeeChar != null) {
			employeeChar.SetOnFire(_b);
		}
	}

	/// <summary>
	/// The factor scales the base cap and does not stack. Example: cust_cap 5 and factor 1.5 give
	/// (int)7.5 = 7, minus 3, so 4 extra customers.
	/// </summary>
	public void SetMoreCsut(float _factor) {
		custExtraLimit = (int)(cust_cap * _factor) - 3;
	}

	public MovingCharScript GetStaffObject() {
		if (employeeChar != null) {
			return employeeChar;
		}

		return null;
	}

	public bool GetIsEnemyTower() {
		return isEnemyTowerMode;
	}

	public void SetFloor(int num) {
		floor = num;
	}

	public void ClearOtherManagerFlash() {
		if (employeeChar != null) {
			employeeChar.SetFlash(false);
		}
		if (employeeChar1 != null) {
			employeeChar1.SetFlash(false);
		}
		if (employeeChar2 != null) {
			employeeChar2.SetFlash(false);
		}
	}
	
	/// <summary>
	/// Moves the floor's visitor-like value toward the expected value by a fifth of the gap, kept
	/// between 1 and 5. Example: current 40 and expected 80 give 8, capped to 5, so 45. Current 78
	/// and expected 80 give 0, raised to 1, so 79. The result is written to the profile and saved.
	/// </summary>
	public void NiceMeal() {
		DataObject.UserProfile _userProfile = StaticHelper.GetUserProfile();

		int likeAdd = (int)_userProfile.getUserShopRoomMap()[floor].getUserShopRoomVisitorLike();
		int expectedLike = (int)FormulaUtils.ConvertShopRoomExpectedLike(_userProfile.getUserShopRoomMap()[floor]);

		likeAdd += Mathf.Min(5, Mathf.Max((expectedLike - likeAdd) / 5, 1));

		_userProfile.getUserShopRoomMap()[floor].setUserShopRoomVisitorLike(likeAdd);	
		
		StaticHelper.UpdateUserProfile(_userProfile);		
	}
	
	/// <summary>
	/// Removes 5% of the current like value, rounded down by integer division: 100 becomes 95, but
	/// any value below 20 is left as it is.
	/// </summary>
	public void BadMeal() {
		DataObject.UserProfile _userProfile = StaticHelper.GetUserProfile();

		int likeAdd = (int)_userProfile.getUserShopRoomMap()[floor].getUserShopRoomVisitorLike();
		int expectedLike = (int)FormulaUtils.ConvertShopRoomExpectedLike(_userProfile.getUserShopRoomMap()[floor]);

		likeAdd -= (int)(likeAdd / 20);

		_userProfile.getUserShopRoomMap()[floor].setUserShopRoomVisitorLike(likeAdd);	
		
		StaticHelper.UpdateUserProfile(_userProfile);				
	}

	public void HealEmployee() {
		if (employeeChar != null) {
			employeeChar.Healed();
		}
	}

	public void AddRandomMoney() {
		// The int overload of Random.Range excludes its upper bound, so the index stays inside the
		// list when it has entries.
		int randNum = Random.Range(0, cust_list.Count);
		if (cust_list[randNum] != null) {
			cust_list[randNum].RaiseCoin((ObscuredDouble)10, (ObscuredDouble)0);
		}
	}

	public void RemoveMoney(System.Action removeAction) {
		// Only schedules the callback 1.2 seconds later through LeanTween; no state here changes.
		LeanTween.delayedCall(1.2f, removeAction);
	}

	/// <summary>
	/// Each pass wakes the first employee and cancels any pending run, so only one loop is ever
	/// scheduled. It prunes dead entries and adds at most one customer: the main pool comes first,
	/// and the extra pool only when the main pool is full and a single floor is shown. Then it
	/// reschedules itself.
	/// </summary>
	public void MakeSomeCust() {
		if (employeeChar != null) {
			employeeChar.SetSleep(false);
		}
		if (IsInvoking("MakeSomeCust")) {
			CancelInvoke("MakeSomeCust");
		}

		// Stepping i back after RemoveAt makes the element that shifted into slot i get checked
		// too.
		for (int i = 0; i < cust_list.Count; i++) {
			if (cust_list[i] == null) {
				cust_list.RemoveAt(i);
				i--;
			}
		}

		for (int i = 0; i < custExtra_list.Count; i++) {
			if (custExtra_list[i] == null) {
				custExtra_list.RemoveAt(i);
				i--;
			}
		}

		if (cust_list.Count < custLimit) {
			// AddCust only opens the door and schedules the spawn; AddCust2 checks the limit again
			// a second later, because the list may have changed in between.
			AddCust();
		}
		else if (custExtra_list.Count < custExtraLimit && TowerFloorScript.GetInstance().GetIsSingleFloor()) {
			AddCustExtra();
		}

		// Enemy mode keeps a fixed 6 seconds. Otherwise the floor's formula value is scaled by
		// enterFactor, so a formula value of 4 with factor 0.5 gives a 2-second wait.
		float invokeTime = 6.0f;

        if (!isEnemyTowerMode) {
            invokeTime = FormulaUtils.CalculateShopRoomVisitorFactor(floor);
            invokeTime *= (float)enterFactor;

		}

		Invoke("MakeSomeCust", invokeTime);
	}

	public void OffSingleShopping() {
		foreach (MovingCustScript mc in custExtra_list) {
			if (mc != null) {
				Destroy(mc.gameObject);
			}
		}
		custExtra_list.Clear();
	}

	/// <summary>
	/// Cancels every pending pooled spawn before destroying, so nothing is created after teardown.
	/// Only the first employee is destroyed here; the list references turn Unity-null and are
	/// pruned later.
	/// </summary>
	public void ManagerGoAway() {
		if (IsInvoking("MakeSomeCust")) {
			CancelInvoke("MakeSomeCust");
		}
		if (IsInvoking("AddCust1")) {
			CancelInvoke("AddCust1");
		}
		if (IsInvoking("AddCustExtra1")) {
			CancelInvoke("AddCustExtra1");
		}

		if (employeeChar != null) {
			Destroy(employeeChar.gameObject);
		}
		foreach (MovingCustScript mc in cust_list) {
			if (mc != null) {
				Destroy(mc.gameObject);
			}
		}
		foreach (MovingCustScript mc in custExtra_list) {
			if (mc != null) {
				Destroy(mc.gameObject);
			}
		}
	}

	/// <summary>
	/// Stops the spawn loop and sends every pooled customer out instead of destroying them, and
	/// puts the first employee to sleep.
	/// </summary>
	public void ShopClosing() {
		if (IsInvoking("MakeSomeCust")) {
			CancelInvoke("MakeSomeCust");
		}

		if (employeeChar != null) {
			employeeChar.SetSleep(true);
		}

		foreach (MovingCustScript mc in cust_list) {
			mc.GoOut();
		}

		foreach (MovingCustScript mc in custExtra_list) {
			mc.GoOut();
		}
	}

	public void AddCust() {
		// The elevator door opens first and the customer is created one second later in AddCust1.
		pathManager.OpenElevatorDoor();

		Invoke("AddCust1", 1.0f);
	}

	/// <summary>
	/// Does the same as AddCust but comes in through the entrance door, after a shorter 0.5-second
	/// delay and after pruning both lists.
	/// </summary>
	public void AddCust_Entrance() {
		for (int i = 0; i < cust_list.Count; i++) {
			if (cust_list[i] == null) {
				cust_list.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < custExtra_list.Count; i++) {
			if (custExtra_list[i] == null) {
				custExtra_list.RemoveAt(i);
				i--;
			}
		}


		EntranceScript.GetInstance().OpenDoor();
		
		Invoke("AddCust1", 0.5f);
	}

	/// <summary>
	/// Same as AddCust_Entrance but without opening any door.
	/// </summary>
	public void AddCust_Hotel() {
		for (int i = 0; i < cust_list.Count; i++) {
			if (cust_list[i] == null) {
				cust_list.RemoveAt(i);
				i--;
			}
		}
		
		for (int i = 0; i < custExtra_list.Count; i++) {
			if (custExtra_list[i] == null) {
				custExtra_list.RemoveAt(i);
				i--;
			}
		}
		

		
		Invoke("AddCust1", 0.5f);
	}

	public void AddCust1() {
		AddCust2(floor, false);
	}

	/// <summary>
	/// The floor parameter hides the field of the same name. Enemy mode is applied before
	/// Setup_Cust, and the current multipliers are applied after it. Only spawns that are not at a
	/// random position count as shop visitors and refresh the visitor number in the zoom UI.
	/// </summary>
	private void AddCust2(int floor, bool randPos) {
			if (cust_list.Count < custLimit) {
				GameObject obj = Instantiate(Cust_pf) as GameObject;
				obj.transform.parent = gameObject.transform;
				obj.transform.localPosition = Vector3.zero;
				MovingCustScript _cust = obj.GetComponent<MovingCustScript>();
				cust_list.Add(_cust);

                if (isEnemyTowerMode) {
                    _cust.SetEnemyMode(true);
                }

				if (!randPos) {
					_cust.Setup_Cust(0, this, pathManager, plusSO, true, floor);
				}
				else {
					_cust.Setup_Cust_WithPos(0, this, pathManager, plusSO, true, floor);
				}
				_cust.SetTimeFactor(speedFactor);
				_cust.SetTipsFactor(tipsFactor);
				_cust.SetLikeFactor(likeFactor);
				_cust.SetFdPtFactor(FdPtFactor);
				if (!randPos) {
					StaticHelper.AddShopVisitor(floor, 1);
					
					if (TowerFloorScript.GetInstance().GetIsSingleFloor()) {
						ZoomUIScript.GetInstance().ChangeVisitorsNum();
					}
				}
			}
	}

	public void AddCust_Rand() {
		AddCust2(floor, true);
	}

	/// <summary>
	/// The extra-pool counterpart of AddCust, with the same door-then-one-second order.
	/// </summary>
	public void AddCustExtra() {
		pathManager.OpenElevatorDoor();

		Invoke("AddCustExtra1", 1.0f);
	}
	
	public void AddCustExtra1() {
		AddCustExtra2(floor, false);
	}
	
	/// <summary>
	/// Mirrors AddCust2 but checks and fills custExtra_list against custExtraLimit.
	/// </summary>
	private void AddCustExtra2(int floor, bool randPos) {
		if (custExtra_list.Count < custExtraLimit) {
			GameObject obj = Instantiate(Cust_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			MovingCustScript _cust = obj.GetComponent<MovingCustScript>();
			custExtra_list.Add(_cust);

            if (isEnemyTowerMode) {
                _cust.SetEnemyMode(true);
            }

			if (!randPos) {
				_cust.Setup_Cust(0, this, pathManager, plusSO, true, floor);
			}
			else {
				_cust.Setup_Cust_WithPos(0, this, pathManager, plusSO, true, floor);
			}
			
			_cust.SetTimeFactor(speedFactor);
			_cust.SetLikeFactor(likeFactor);
			_cust.SetTipsFactor(tipsFactor);
			_cust.SetFdPtFactor(FdPtFactor);

			if (!randPos) {
				StaticHelper.AddShopVisitor(floor, 1);
				
				if (TowerFloorScript.GetInstance().GetIsSingleFloor()) {
					ZoomUIScript.GetInstance().ChangeVisitorsNum();
				}
			}
		}
	}

	/// <summary>
	/// Cancels both slot timers so restarting never doubles them, then schedules the first CallCust
	/// 10 to 30 seconds later, since the int upper bound 31 is excluded.
	/// </summary>
	public void StartRunInOut() {
		if (IsInvoking("DisMissCust")) {
			CancelInvoke("DisMissCust");
		}
		if (IsInvoking("CallCust")) {
			CancelInvoke("CallCust");
		}

		int rand = Random.Range(10, 31);
		Invoke("CallCust", rand);
	}

	/// <summary>
	/// The first pass only checks whether any of the six slots is filled; if none is, it tries
	/// again in 20 to 40 seconds. Otherwise it picks slots at random until it draws a filled one,
	/// sends that customer out, and schedules the next dismissal.
	/// </summary>
	public void DisMissCust() {
		MovingCustScript pickedCustScript = null;

		bool _custExist = false;
		if (custChar != null) {
			pickedCustScript = custChar;
			_custExist = true;
		}

		if (custChar1 != null) {
			pickedCustScript = custChar1;
			_custExist = true;
		}
		
		if (custChar2 != null) {
			pickedCustScript = custChar2;
			_custExist = true;
		}

		if (custChar_SF != null) {
			pickedCustScript = custChar_SF;
			_custExist = true;
		}
		
		if (custChar1_SF != null) {
			pickedCustScript = custChar1_SF;
			_custExist = true;
		}
		
		if (custChar2_SF != null) {
			pickedCustScript = custChar2_SF;
			_custExist = true;
		}

		if (!_custExist) {
			int rand = Random.Range(20, 41);
			Invoke("DisMissCust", rand);
			return;
		}
		
		Debug.Log ("Amen!"); 
		
		bool sucPick = false;
		
		// The loop ends only on a filled slot, which the first pass shows exists.
		while (!sucPick) {
			int rand = Random.Range(0, 6);
			if (rand == 0) {
				pickedCustScript = custChar;
			}
			else if (rand == 1) {
				pickedCustScript = custChar1;
			}
			else if (rand == 2) {
				pickedCustScript = custChar2;
			}
			else if (rand == 3) {
				pickedCustScript = custChar_SF;
			}
			else if (rand == 4) {
				pickedCustScript = custChar1_SF;
			}
			else if (rand == 5) {
				pickedCustScript = custChar2_SF;
			}
			
			if (pickedCustScript != null) {
				sucPick = true;
			}
		}
			pickedCustScript.GoOut();
	
		int rand2 = Random.Range(20, 41);
		Invoke("DisMissCust", rand2);
	}

	/// <summary>
	/// Fills only the first empty slot in the fixed order, slots 0 to 2 through the mak helpers and
	/// 3 to 5 through the MakeTempCust helpers. If all six are filled nothing spawns, but the next
	/// call is still scheduled 20 to 40 seconds later.
	/// </summary>
	public void CallCust() {
		for (int i = 0; i < 6; i++) {
			if (i == 0 && custChar == null) {
				mak0();
				break;
			}
			else if (i == 1 && custChar1 == null) {
				mak1();
				break;
			}
			else if (i == 2 && custChar2 == null) {
				mak2();
				break;
			} 
			else if (i == 3 && custChar_SF == null) {
				MakeTempCust();
				break;
			}
			else if (i == 4 && custChar1_SF == null) {
				MakeTempCust1();
				break;
			}
			else if (i == 5 && custChar2_SF == null) {
				MakeTempCust2();
				break;
			}
		}

		int rand = Random.Range(20, 41);
		Invoke("CallCust", rand);
	}
	
	/// <summary>
	/// For employees it samples path indices from 0 to GetPathMax minus 1 and returns the first one
	/// that passes checkHaveDes, so at least one index must pass for the loop to finish. Customers
	/// get GetRandPath_Cust directly.
	/// </summary>
	public int GetOrder(bool isCust) {
		bool sucCatch = false;
		
		if (!isCust) {
			int rand = Random.Range(0, pathManager.GetPathMax(isCust));
			
			while (!pathManager.checkHaveDes(rand, isCust) && !sucCatch) {
				rand = Random.Range(0, pathManager.GetPathMax(isCust));
				if (custUsingPath.Contains(rand) && isCust) {
					sucCatch = false;
				}
				else {
					sucCatch = pathManager.checkHaveDes(rand, isCust);
				}
			}
			
			return rand;
		}
		else {
			return pathManager.GetRandPath_Cust();
		}
	}
	
	public void CancelOrder(int pathId) {
	}

	/// <summary>
	/// Reuses the existing employee object if there is one and passes slot index 1; it also sets
	/// the floor field that later customer spawns use. MakeEmployee1 and MakeEmployee2 do the same
	/// for slots 2 and 3.
	/// </summary>
	public void MakeEmployee(DataObject.UserEmployee _ue, int _floor) {
		userEmployee = _ue;
		
		if (employeeChar == null) {
			GameObject obj = Instantiate(Char_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			employeeChar = obj.GetComponent<MovingCharScript>();
		}
		employeeChar.Setup(_ue, this, pathManager, plusSO, false, _floor, 1);
		floor = _floor;
	}
	
	public void MakeEmployee1(DataObject.UserEmployee _ue, int _floor) {
		userEmployee1 = _ue;
		
		if (employeeChar1 == null) {
			GameObject obj = Instantiate(Char_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			employeeChar1 = obj.GetComponent<MovingCharScript>();
		}
		
		employeeChar1.Setup(_ue, this, pathManager, plusSO, false, _floor, 2);
		floor = _floor;
	}
	
	public void MakeEmployee2(DataObject.UserEmployee _ue, int _floor) {
		userEmployee2 = _ue;
		
		if (employeeChar2 == null) {
			GameObject obj = Instantiate(Char_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			employeeChar2 = obj.GetComponent<MovingCharScript>();
		}
		
		employeeChar2.Setup(_ue, this, pathManager, plusSO, false, _floor, 3);
		
		floor = _floor;
	}
	
	public void RefreshStamina() {
		if (employeeChar != null) {
			employeeChar.SetStamina();
		}
	}

	public void StartShopping() {
		MakeSomeCust();
	}
	
	/// <summary>
	/// Cancels pending creation for slots 0 to 2 before destroying them, so a delayed mak00 cannot
	/// bring a customer back. The _SF slots are left alone.
	/// </summary>
	public void FinishShopping() {
		if (IsInvoking("mak00")) {
			CancelInvoke("mak00");
		}
		if (custChar != null) {
			Destroy(custChar.gameObject);
		}
		if (IsInvoking("mak11")) {
			CancelInvoke("mak11");
		}
		if (custChar1 != null) {
			Destroy(custChar1.gameObject);
		}
		if (IsInvoking("mak22")) {
			CancelInvoke("mak22");
		}
		if (custChar2 != null) {
			Destroy(custChar2.gameObject);
		}
	}

	/// <summary>
	/// Opens the elevator door and creates the slot-0 customer one second later; mak1 and mak2 do
	/// the same for their slots.
	/// </summary>
	private void mak0() {
		
		pathManager.OpenElevatorDoor();
		
		Invoke("mak00", 1.0f);
		
	}
	
	private void mak00() {
		MakeCustomers(floor, false);
	}

	/// <summary>
	/// Reuses the slot's object if it is still alive and gives it a random id from 1 to 25, where
	/// pooled customers get 0. Setup_Cust_WithPos is used when randPos is true.
	/// </summary>
	public void MakeCustomers(int floor, bool randPos) {
		if (custChar == null) {
			GameObject obj = Instantiate(Cust_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			custChar = obj.GetComponent<MovingCustScript>();
		}
		
		int randame = Random.Range(1, 26);
		
		if (!randPos) {
			custChar.Setup_Cust(randame, this, pathManager, plusSO, true, floor);
		}
		else {
			custChar.Setup_Cust_WithPos(randame, this, pathManager, plusSO, true, floor);
		}
	}
	
	private void mak1() {
		
		pathManager.OpenElevatorDoor();
		
		Invoke("mak11", 1.0f);
		
	}
	
	private void mak11() {
		MakeCustomers1(floor, false);
	}

	public void MakeCustomers1(int floor, bool randPos) {
		if (custChar1 == null) {
			GameObject obj = Instantiate(Cust_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			custChar1 = obj.GetComponent<MovingCustScript>();
		}
		
		int randame = Random.Range(1, 26);
		
		if (!randPos) {
			custChar1.Setup_Cust(randame, this, pathManager, plusSO, true, floor);
		}
		else {
			custChar1.Setup_Cust_WithPos(randame, this, pathManager, plusSO, true, floor);
		}
	}
	
	private void mak2() {
		
		pathManager.OpenElevatorDoor();
		
		Invoke("mak22", 1.0f);
		
	}
	
	private void mak22() {
		MakeCustomers2(floor, false);
	}

	public void MakeCustomers2(int floor, bool randPos) {
		if (custChar2 == null) {
			GameObject obj = Instantiate(Cust_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			custChar2 = obj.GetComponent<MovingCustScript>();
		}
		
		int randame = Random.Range(1, 26);
		
		if (!randPos) {
			custChar2.Setup_Cust(randame, this, pathManager, plusSO, true, floor);
		}
		else {
			custChar2.Setup_Cust_WithPos(randame, this, pathManager, plusSO, true, floor);
		}
	}

	public void StartSingleShopping() {

	}

	public void FinishSingleShopping() {
		OffSingleShopping();
	}

	/// <summary>
	/// The _SF slots always use Setup_Cust, never the position variant, after the same
	/// door-then-one-second delay.
	/// </summary>
	private void MakeTempCust() {

		pathManager.OpenElevatorDoor();

		Invoke("MakeTempCustPre", 1.0f);

	}

	private void MakeTempCustPre() {
		MakeTempCustReal(floor);
	}

	public void MakeTempCustReal(int floor) {
		if (custChar_SF == null) {
			GameObject obj = Instantiate(Cust_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			custChar_SF = obj.GetComponent<MovingCustScript>();
		}

		int randame = Random.Range(1, 26);

		custChar_SF.Setup_Cust(randame, this, pathManager, plusSO, true, floor);
	}
	
	private void MakeTempCust1() {

		pathManager.OpenElevatorDoor();

		Invoke("MakeTempCust1Pre", 1.0f);
		
	}
	
	private void MakeTempCust1Pre() {
		MakeTempCust1Real(floor);
	}

	public void MakeTempCust1Real(int floor) {
		if (custChar1_SF == null) {
			GameObject obj = Instantiate(Cust_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			custChar1_SF = obj.GetComponent<MovingCustScript>();
		}
		
		int randame = Random.Range(1, 26);
		
		custChar1_SF.Setup_Cust(randame, this, pathManager, plusSO, true, floor);
	}
	
	private void MakeTempCust2() {
		
		pathManager.OpenElevatorDoor();

		Invoke("MakeTempCust2Pre", 1.0f);
		
	}
	
	private void MakeTempCust2Pre() {
		MakeTempCust2Real(floor);
	}

	public void MakeTempCust2Real(int floor) {
		if (custChar2_SF == null) {
			GameObject obj = Instantiate(Cust_pf) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = Vector3.zero;
			custChar2_SF = obj.GetComponent<MovingCustScript>();
		}
		
		int randame = Random.Range(1, 26);
		
		custChar2_SF.Setup_Cust(randame, this, pathManager, plusSO, true, floor);
		
	}
}
