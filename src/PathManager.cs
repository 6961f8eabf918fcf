/*
 * Builds walkable routes for manager and customer characters on one shop floor and runs the
 * floor's animated props. PathSetting turns the ordered waypoint transforms into numbered control
 * points, then turns each one-based inspector path array into a list of control-point indexes with
 * segment lengths. It must run, through Setup or Setup_Enemy, before GetPath, GetPath_Cust,
 * GetRandPath_Cust or the drop-money methods are used. GetPath and GetPath_Cust join two such
 * lists at their deepest shared point and hand the result to the walking character. The same
 * component also cycles the elevator, plays per-seat dish animations and keeps up to three money
 * drops on the floor.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class PathManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so GetInstance returns null before the first Awake
	/// and after the floor is destroyed.
	/// </summary>
	private static PathManager Instance;

	public static PathManager GetInstance() {
		return Instance;
	}

	void Awake() {
		Instance = this;

		// Hides the marker sprites under the "Seat" child and on every waypoint, so they can be
		// seen while laying out the scene but not in play.
		Transform parent = transform.Find ("Seat");
		foreach (Transform item in parent) {
			if (item != null) {
				item.GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
		for (int i = 0; i < WayPoint.Count; i++) {
			Transform item = WayPoint [i];
			if (item != null) {
				item.GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
	}

	void OnDestroy() {
		Instance = null;
	}

	public GameObject ElevatorBox;
	public GameObject ElevatorBox_DoorLeft;
	public GameObject ElevatorBox_DoorRight;
	private bool doorOpen = false;

	public Transform ManagerStartPoint;
	public Transform CustomerStartPoint;

	public int[] EntanceDoorPoints;
	public List<Transform> WayPoint;
	public Transform[] Seat;
	public PathManager.Facing[] SeatFace;
	public enum Facing {
		left,
		right
	}
	public SpriteRenderer[] SeatSprite;

	public Transform[] Seat_Cust;
	public Facing_4d[] SeatFace_Cust;
	public enum Facing_4d {
		NE,
		SE,
		SW,
		NW
	}
	public SpriteRenderer[] SeatSprite_Cust;
	public bool[] paymeny_Cust;
	public GameObject[] dishes_Cust;

	public GameObject[] working_Cust_1;
	public GameObject[] working_Cust_2;
	public GameObject[] working_Cust_3;
	public GameObject[] working_Cust_4;

	private bool working_Cust_1_working = false;
	private bool working_Cust_2_working = false;
	private bool working_Cust_3_working = false;
	private bool working_Cust_4_working = false;

	private int working_Cust_1_pointer = 0;
	private int working_Cust_2_pointer = 0;
	private int working_Cust_3_pointer = 0;
	private int working_Cust_4_pointer = 0;

	public bool[] havePan_Cust;

	public int[] ManagerPath1;
	public int[] ManagerPath2;
	public int[] ManagerPath3;
	public int[] ManagerPath4;
	public int[] ManagerPath5;

	public int[] CustomerExitPath;

	public int[] CustomerPath1;
	public int[] CustomerPath2;
	public int[] CustomerPath3;
	public int[] CustomerPath4;
	public int[] CustomerPath5;
	public int[] CustomerPath6;
	public int[] CustomerPath7;
	public int[] CustomerPath8;
	public int[] CustomerPath9;
	public int[] CustomerPath10;
	public int[] CustomerPath11;

	private int leftDoorKey;
	private int rightDoorKey;

	/// <summary>
	/// Sorting order handed out by GetEleSo.
	/// </summary>
	private int ElevOrder = 2;
	public int ManagerOrder = 41;
	public int CustomerOrder = 42;

	/// <summary>
	/// Maps each control-point index, counted in PathSetting, to its world position with z fixed at
	/// 10.
	/// </summary>
	private List<string> des_list = new List<string>();
	private Dictionary<int, Vector3> ControlPoint = new Dictionary<int, Vector3>();
	/// <summary>
	/// Path key to a list of (control-point index, distance from the previous entry); the first
	/// entry's distance is 0.
	/// </summary>
	private Dictionary<int, List<Vector2>> PathFromCenter_Man = new Dictionary<int, List<Vector2>>();
	private Dictionary<int, List<Vector2>> PathFromCenter_Cust = new Dictionary<int, List<Vector2>>();
    private Dictionary<int, Vector3> SeatPos = new Dictionary<int, Vector3>();

	private Dictionary<int,Sprite> itemSpriteMap = new Dictionary<int,Sprite>();

	/// <summary>
	/// Customer path keys that customers are currently heading to or standing at; GetRandPath_Cust
	/// skips these for seats that exist.
	/// </summary>
	private List<int> UsingPath = new List<int>();
	/// <summary>
	/// When non-empty, GetRandPath_Cust excludes these keys instead of consulting UsingPath.
	/// </summary>
	private List<int> LimitPath = new List<int>();

	public void Setup() {
		PathSetting ();
	}
	/// <summary>
	/// Loads item sprites for the player's room on the given floor; if the profile has no such
	/// room, the previous sprites stay in itemSpriteMap.
	/// </summary>
	public void MakeSprite (int _Tfloor) {
		UserProfile up = StaticHelper.GetUserProfile ();
		if (up.getUserShopRoomMap ().ContainsKey (_Tfloor)) {
			makeSprite(up.getUserShopRoomMap ()[_Tfloor]);
		}

	}
	/// <summary>
	/// Builds routes and then loads sprites from the given room rather than from the player's own
	/// profile.
	/// </summary>
	public void Setup_Enemy (UserShopRoom _usr) {
		PathSetting ();
		makeSprite (_usr);
	}

	/// <summary>
	/// Repeats a loop through its own completion callbacks: rise to y 0.108 over 3.5 s, open both
	/// doors over 1 s, wait 3.5 s, close the doors, then travel to +6.5 or -6.5 and call itself
	/// again. doorOpen records which door step is next.
	/// </summary>
	public void MoveElevator() {
		if (ElevatorBox.transform.localPosition.y != 0.108f) {
			doorOpen = false;
			LeanTween.moveLocalY (ElevatorBox, 0.108f, 3.5f).setEase (LeanTweenType.easeOutCubic).setOnComplete (() => MoveElevator ());
		} else if (!doorOpen) {
			LeanTween.moveLocal (ElevatorBox_DoorLeft, GameKey.KeyOf3D.Elevator_Door_Left_Open, 1).setEase (LeanTweenType.linear);
			LeanTween.moveLocal (ElevatorBox_DoorRight, GameKey.KeyOf3D.Elevator_Door_Right_Open, 1).setEase (LeanTweenType.linear).setOnComplete (() => {doorOpen = true; MoveElevator();});
		} else if (doorOpen) {

			StaticHelper.DispatchAfter(this, () => {
				LeanTween.moveLocal (ElevatorBox_DoorLeft, GameKey.KeyOf3D.Elevator_Door_Left_Close, 1).setEase (LeanTweenType.linear);
				LeanTween.moveLocal (ElevatorBox_DoorRight, GameKey.KeyOf3D.Elevator_Door_Right_Close, 1).setEase (LeanTweenType.linear).setOnComplete (() => {
					// Random.Range with ints excludes the upper bound, so RandFlor is 1 to 10;
					// (-1)^RandFlor gives +6.5 for an even draw and -6.5 for an odd one, e.g. 4
					// moves up and 7 moves down.
					int RandFlor = Random.Range (1, 11);
					doorOpen = false;
					LeanTween.moveLocalY (ElevatorBox, Mathf.Pow (-1f, RandFlor) * 6.5f, 3f).setEase (LeanTweenType.easeInCubic).setOnComplete (() => MoveElevator ());
				});
			}, 3.5f);
		}

	}
	/// <summary>
	/// Any close tween still running and any pending CloseElevatorDoor call are cancelled first, so
	/// repeated calls keep the doors open and restart the 3.5 s close delay.
	/// </summary>
	public void OpenElevatorDoor() {
		if (LeanTween.isTweening (leftDoorKey)) {
			LeanTween.cancel (leftDoorKey);
		}
		if (LeanTween.isTweening (rightDoorKey)) {
			LeanTween.cancel (rightDoorKey);
		}
		if (IsInvoking ("CloseElevatorDoor")) {
			CancelInvoke ("CloseElevatorDoor");
		}

		LeanTween.moveLocal (ElevatorBox_DoorLeft, GameKey.KeyOf3D.Elevator_Door_Left_Open, 1).setEase (LeanTweenType.linear);
		LeanTween.moveLocal (ElevatorBox_DoorRight, GameKey.KeyOf3D.Elevator_Door_Right_Open, 1).setEase (LeanTweenType.linear);

		Invoke ("CloseElevatorDoor", 3.5f);

		SoundFXManager.GetInstance ().PlayFloorDoorBell ();
	}
	/// <summary>
	/// The tween ids are stored so that OpenElevatorDoor can cancel a close that is still in
	/// progress.
	/// </summary>
	public void CloseElevatorDoor() {
		leftDoorKey = LeanTween.moveLocal (ElevatorBox_DoorLeft, GameKey.KeyOf3D.Elevator_Door_Left_Close, 1).setEase (LeanTweenType.linear).id;
		rightDoorKey = LeanTween.moveLocal (ElevatorBox_DoorRight, GameKey.KeyOf3D.Elevator_Door_Right_Close, 1).setEase (LeanTweenType.linear).id;
	}

	public int GetEleSo() {
		return ElevOrder;
	}

	/// <summary>
	/// Counts only paths whose inspector array was non-empty, because PathSetting skips empty ones;
	/// the customer count includes the exit path -1 when it is set.
	/// </summary>
	public int GetPathMax(bool isCust) {
		if (!isCust) {
			return PathFromCenter_Man.Count;
		} else {
			return PathFromCenter_Cust.Count;
		}
	}
    public void SetLimitPath(List<int> _limit) {
		LimitPath = _limit;
	}
	/// <summary>
	/// Picks a random customer destination. The exit path -1 is never picked; keys with no matching
	/// seat are always candidates; other keys are filtered by LimitPath when it has entries,
	/// otherwise by UsingPath. At least one key has to qualify, because indexing the empty list
	/// throws.
	/// </summary>
	public int GetRandPath_Cust() {
		List<int> CanEra = new List<int> ();
		foreach (KeyValuePair<int, List<Vector2>> item in PathFromCenter_Cust) {
			if (item.Key == -1) {
				continue;
			} else if (Seat_Cust.Length <= item.Key) {
                CanEra.Add (item.Key);
			} else if (LimitPath.Count > 0) {
				if (LimitPath.Contains (item.Key))
					continue;
				CanEra.Add (item.Key);
			} else {
				if (Seat_Cust [item.Key] != null && UsingPath.Contains(item.Key))
					continue;
				CanEra.Add (item.Key);
			}
		}

		// The int overload of Random.Range excludes its maximum, so every index of CanEra can be
		// drawn.
		int r = CanEra[Random.Range(0, CanEra.Count)];

		return r;
	}

	public bool checkHaveDes(int key, bool isCust) {
		if (!isCust) {
			if (PathFromCenter_Man.ContainsKey (key)) {
				return true;
			} else {
				return false;
			}
		} else {
			if (PathFromCenter_Cust.ContainsKey (key)) {
				return true;
			} else {
				return false;
			}

		}
	}

	/// <summary>
	/// Reports the payment flag for a seat; -1 and indexes past paymeny_Cust give false.
	/// </summary>
	public bool checkHaveOrder(int key) {
		if (key == -1)
			return false;
        else if (key >= paymeny_Cust.Length)
            return false;
       
		return paymeny_Cust [key];
		
	}
    /// <summary>
    /// Item keys are read as 1 through Count, so the room's item map needs contiguous keys starting
    /// at 1; the map is cleared first so that it reflects one room only.
    /// </summary>
    public void makeSprite (UserShopRoom _usr) {
        itemSpriteMap.Clear ();
        for (int j = 1; j <= _usr.getUserShopRoomItemMap ().Count; j++) {
            UserShopItem itm = _usr.getUserShopRoomItemMap () [j];
            Sprite itemSprite = AssemblyCSharp.ShopItemUtils.LoadItemSprites ((int)_usr.getUserShopRoomID(), j);
            itemSpriteMap.Add (j, itemSprite);
        }

    }

	public Dictionary<int, Sprite> GetUnlockedItemSprite() {
        return itemSpriteMap;
	}

	/// <summary>
	/// Builds the waypoint and control-point lists for a walk from path _from to path _to and
	/// starts the character on them. For customers it moves the path key from _from to _to in
	/// UsingPath, without adding a duplicate.
	/// </summary>
	public void GetPath(MovingCharScript _char, int _from, int _to, bool isManager) {
		if (!isManager) {
			if (UsingPath.Contains (_from))
				UsingPath.Remove (_from);
			if (!UsingPath.Contains (_to))
				UsingPath.Add (_to);
		}
		List<Vector2> path_start;
		List<Vector2> path_end;

		if (!isManager) {
			path_start = PathFromCenter_Cust [_from];
			path_end = PathFromCenter_Cust [_to];
		} else {
			
			path_start = PathFromCenter_Man [_from];
			path_end = PathFromCenter_Man [_to];
		}

		// Finds the junction: scanning path_start from its far end toward, but not including,
		// entry 0, the first control point that also appears anywhere in path_end.
		if (_from != _to) {
			bool foundCenter = false;
			int centerNum = -999;
			for (int i = path_start.Count - 1; i > 0; i--) {
				for (int ii = 0; ii < path_end.Count; ii++) {
					if ((int)path_start [i].x == (int)path_end [ii].x) {
						centerNum = (int)path_start [i].x;
						foundCenter = true;
						break;
					}
				}
				if (foundCenter)
					break;
			}
			List<Vector2> wayPoint_ = new List<Vector2> ();
			List<Vector3> controlPoin_ = new List<Vector3> ();
			// No junction found: walk path_start back to entry 0, then out along path_end from
			// entry 1.
			if (!foundCenter) {
				for (int i = path_start.Count - 2; i >= 0; i--) {
					// Going backward from i+1 to i covers the segment whose length is stored on
					// entry i+1, so that y is paired with point i.
					Vector2 way_ = new Vector2 (path_start [i].x, path_start [i + 1].y);
					wayPoint_.Add (way_);
					controlPoin_.Add (ControlPoint [(int)path_start [i].x]);
				}

				for (int i = 1; i < path_end.Count; i++) {
					Vector2 way_ = new Vector2 (path_end [i].x, path_end [i].y);
					wayPoint_.Add (way_);
					controlPoin_.Add (ControlPoint [(int)path_end [i].x]);
				}
			} else {
				// Walk back along path_start until the junction is reached. If the start's last
				// entry is itself the junction, nothing is added. Example: start [0,3,5] and end
				// [0,3,7] meet at 3, which gives the route 5→3→7.
				for (int i = path_start.Count - 1; i >= 0; i--) {

					if (i == path_start.Count - 1) {
						if ((int)path_start [i].x == centerNum) {
							break;
						}
					} else {
						Vector2 way_ = new Vector2 (path_start [i].x, path_start [i + 1].y);
						wayPoint_.Add (way_);
						controlPoin_.Add (ControlPoint [(int)path_start [i].x]);
						if ((int)path_start [i].x == centerNum) {
							break;
						}
					}

				}
				// Entries of path_end up to and including the junction are skipped; each one after
				// it is added with its own stored segment length.
				bool goDown = false;
				for (int i = 1; i < path_end.Count; i++) {

					if (goDown) {
						Vector2 way_ = new Vector2 (path_end [i].x, path_end [i].y);
						wayPoint_.Add (way_);
						controlPoin_.Add (ControlPoint [(int)path_end [i].x]);
					}
					if ((int)path_end [i].x == centerNum) {
						goDown = true;
					}
				}
			}
			_char.StartWalking (controlPoin_, wayPoint_, _to);
		} else {
			List<Vector2> wayPoint_ = new List<Vector2> ();
			List<Vector3> controlPoin_ = new List<Vector3> ();
			for (int i = path_start.Count - 2; i >= 0; i--) {
				Vector2 way_ = new Vector2 (path_start [i].x, path_start [i + 1].y);
				wayPoint_.Add (way_);
				controlPoin_.Add (ControlPoint [(int)path_start [i].x]);
			}

			for (int i = 1; i < path_end.Count; i++) {
				Vector2 way_ = new Vector2 (path_end [i].x, path_end [i].y);
				wayPoint_.Add (way_);
				controlPoin_.Add (ControlPoint [(int)path_end [i].x]);
			}
			_char.StartWalking (controlPoin_, wayPoint_, _to);
		}
	}
	/// <summary>
	/// Works like GetPath but for MovingCustScript. _to is added to UsingPath even when it is
	/// already present, and List.Remove drops only one copy of _from. The junction is compared as a
	/// float, which matches GetPath because every x value comes from an int.
	/// </summary>
	public void GetPath_Cust(MovingCustScript _char, int _from, int _to, bool isManager) {
		if (!isManager) {
			if (UsingPath.Contains (_from))
				UsingPath.Remove (_from);
			UsingPath.Add (_to);
		}
		List<Vector2> path_start;
		List<Vector2> path_end;

		if (!isManager) {
			path_start = PathFromCenter_Cust [_from];
			path_end = PathFromCenter_Cust [_to];
		} else {

			path_start = PathFromCenter_Man [_from];
			path_end = PathFromCenter_Man [_to];
		}

		if (_from != _to) {
			bool foundCenter = false;
			float centerNum = -999f;
			for (int i = path_start.Count - 1; i > 0; i--) {
				for (int ii = 0; ii < path_end.Count; ii++) {
					if ((int)path_start [i].x == (int)path_end [ii].x) {
						centerNum = path_start [i].x;
						foundCenter = true;
						break;
					}
				}
				if (foundCenter)
					break;
			}
			List<Vector2> wayPoint_ = new List<Vector2> ();
			List<Vector3> controlPoin_ = new List<Vector3> ();
			if (!foundCenter) {
				for (int i = path_start.Count - 2; i >= 0; i--) {
					Vector2 way_ = new Vector2 (path_start [i].x, path_start [i + 1].y);
					wayPoint_.Add (way_);
					controlPoin_.Add (ControlPoint [(int)path_start [i].x]);
				}

				for (int i = 1; i < path_end.Count; i++) {
					Vector2 way_ = new Vector2 (path_end [i].x, path_end [i].y);
					wayPoint_.Add (way_);
					controlPoin_.Add (ControlPoint [(int)path_end [i].x]);
				}
			} else {
				for (int i = path_start.Count - 1; i >= 0; i--) {

					if (i == path_start.Count - 1) {
						if (path_start [i].x == centerNum) {
							break;
						}
					} else {
						Vector2 way_ = new Vector2 (path_start [i].x, path_start [i + 1].y);
						wayPoint_.Add (way_);
						controlPoin_.Add (ControlPoint [(int)path_start [i].x]);
						if (path_start [i].x == centerNum) {
							break;
						}
					}

				}
				bool goDown = false;
				for (int i = 1; i < path_end.Count; i++) {

					if (goDown) {
						Vector2 way_ = new Vector2 (path_end [i].x, path_end [i].y);
						wayPoint_.Add (way_);
						controlPoin_.Add (ControlPoint [(int)path_end [i].x]);
					}
					if (path_end [i].x == centerNum) {
						goDown = true;
					}
				}
			}
			_char.StartWalking (controlPoin_, wayPoint_, _to);
		} else {
			List<Vector2> wayPoint_ = new List<Vector2> ();
			List<Vector3> controlPoin_ = new List<Vector3> ();
			for (int i = path_start.Count - 2; i >= 0; i--) {
				Vector2 way_ = new Vector2 (path_start [i].x, path_start [i + 1].y);
				wayPoint_.Add (way_);
				controlPoin_.Add (ControlPoint [(int)path_start [i].x]);
			}

			for (int i = 1; i < path_end.Count; i++) {
				Vector2 way_ = new Vector2 (path_end [i].x, path_end [i].y);
				wayPoint_.Add (way_);
				controlPoin_.Add (ControlPoint [(int)path_end [i].x]);
			}
			_char.StartWalking (controlPoin_, wayPoint_, _to);
		}
	}

	/// <summary>
	/// A seat number that is -1 or past the end of the array returns null from a twelve-slot array
	/// of nulls; -1 reads slot 0.
	/// </summary>
	public Transform GetSeat(int seatNo, bool isCust) {
		if (!isCust) {
			if (seatNo >= Seat.Length || seatNo == -1) {
				if (seatNo == -1)
					seatNo = 0;
				Transform[] Seat_tmp = new Transform[12]{
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null};
				return Seat_tmp[seatNo];
			}
			return Seat [seatNo];
		} else {
			if (seatNo >= Seat_Cust.Length || seatNo == -1) {
				if (seatNo == -1)
					seatNo = 0;
				Transform[] Seat_Cust_tmp = new Transform[12]{
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null};
				return Seat_Cust_tmp[seatNo];
			}
			return Seat_Cust[seatNo];
		}
	}

	/// <summary>
	/// Customers are never reported as facing left; manager seats that are out of range or -1 are
	/// reported as facing left.
	/// </summary>
	public bool GetSeatFaceLeft(int seatNo, bool isCust) {
		if (!isCust) {
			if (seatNo >= Seat.Length || seatNo == -1) {
				return true;
			} else if (SeatFace [seatNo] == Facing.left)
				return true;
			else
				return false;
		} else {
			return false;
		}
	}

	public Transform GetEnterance(bool isCust) {
		if (!isCust) {
			return ManagerStartPoint;
		} else {
			return CustomerStartPoint;
		}

	}
	/// <summary>
	/// Returns the control point of the last entry of the customer path, that is, the far end of
	/// the route from entry 0.
	/// </summary>
	public Vector3 GetStartPos(int pathNo) {
		return ControlPoint [(int)PathFromCenter_Cust [pathNo] [PathFromCenter_Cust [pathNo].Count - 1].x];
	}

	public int GetStandSortingOrder(bool isCust) {
		if (!isCust) {
			return ManagerOrder;
		} else {
			return CustomerOrder;
		}
	}

	/// <summary>
	/// Seat numbers past SeatFace_Cust fall back to SE.
	/// </summary>
	public Facing_4d GetSitDirection_Cust(int seatNo) {
		if (seatNo < SeatFace_Cust.Length) {
			return SeatFace_Cust [seatNo];
		} else {
			return Facing_4d.SE;
		}
	}

	public bool GetHavePan(int seatNo) {
		if (seatNo < havePan_Cust.Length) {
			return havePan_Cust [seatNo];
		} else {
			return false;
		}
	}

	/// <summary>
	/// Returns the path array itself, already shifted to zero-based values by PathSetting: -1 is
	/// the exit path, 0 to 10 are the customer paths, and any other value gets ManagerPath1. Its
	/// last element is the path's endpoint.
	/// </summary>
	int[] GetPath_DesName(int DesName) {
		int[] EndPath;
		switch (DesName) {
		case -1:
			EndPath = CustomerExitPath;
			break;
		case 0:
			EndPath = CustomerPath1;
			break;
		case 1:
			EndPath = CustomerPath2;
			break;
		case 2:
			EndPath = CustomerPath3;
			break;
		case 3:
			EndPath = CustomerPath4;
			break;
		case 4:
			EndPath = CustomerPath5;
			break;
		case 5:
			EndPath = CustomerPath6;
			break;
		case 6:
			EndPath = CustomerPath7;
			break;
		case 7:
			EndPath = CustomerPath8;
			break;
		case 8:
			EndPath = CustomerPath9;
			break;
		case 9:
			EndPath = CustomerPath10;
			break;
		case 10:
			EndPath = CustomerPath11;
			break;
		default:
			EndPath = ManagerPath1;
			break;
		}
		return EndPath;
	}

	/// <summary>
	/// Counts waypoints whose names contain "point" in the same order as PathSetting, so index n
	/// matches ControlPoint key n. The result is the live transform position with its real z, not
	/// the z of 10 stored in ControlPoint.
	/// </summary>
	private Vector3 GetControlPointPos(int index) {
		int n = 0;
		for (int i = 0; i < WayPoint.Count; i++) {
			if (WayPoint [i].gameObject.name.Contains ("point")) {
				if (n == index)
					return WayPoint [i].position;
				n++;
			}
		}
		return ControlPoint [index];
	}

	private int floorNum = 1;
	/// <summary>
	/// dropMoneyMap and dropMoney_Pos_Map always share keys from 1 to 3: SetDropMoney adds to both
	/// and PickMoney removes from both.
	/// </summary>
	private Dictionary<int, ShopRoomDropMoney> dropMoneyMap = new Dictionary<int, ShopRoomDropMoney>();
	private Dictionary<int, Vector3> dropMoney_Pos_Map = new Dictionary<int, Vector3>();
	/// <summary>
	/// Places one rarity-1 drop worth 1 when fewer than three are out. It uses the lowest free slot
	/// from 1 to 3 and the endpoint of the first paying seat that has no drop yet, or, with no
	/// payment flags at all, the first seat endpoint that has no drop.
	/// </summary>
	public void SetDropMoney(int Floor) {
		floorNum = Floor;
		if (dropMoneyMap.Count < 3) {
			int useIndex = 0;
			for (int i = 1;i <= 3;++i) {
				if (!dropMoneyMap.ContainsKey (i)) {
					useIndex = i;
					break;
				}
			}

			if (paymeny_Cust.Length > 0) {
				for (int i = 0; i < paymeny_Cust.Length; i++) {
					// The end point is the control point waypoint that the already shifted path
					// value refers to.
					if (paymeny_Cust [i] && !dropMoney_Pos_Map.ContainsValue (GetControlPointPos (GetPath_DesName (i) [GetPath_DesName (i).Length - 1]))) {
						SetDropMoney (GetControlPointPos (GetPath_DesName (i) [GetPath_DesName (i).Length - 1]), useIndex, 1, 1d);
						break;
					}
				}
			} else if (Seat_Cust.Length > 0) {
				for (int i = 0; i < Seat_Cust.Length; i++) {
					if (!dropMoney_Pos_Map.ContainsValue (GetControlPointPos (GetPath_DesName (i) [GetPath_DesName (i).Length - 1]))) {
						SetDropMoney (GetControlPointPos (GetPath_DesName (i) [GetPath_DesName (i).Length - 1]), useIndex, 1, 1d);
						break;
					}
				}
			}
		
		}
	}

	/// <summary>
	/// Spawns a tipped drop at the customer's destination endpoint. The chance is rarity×10 - 1
	/// percent (randRate 1 to 100 must be below rarity×10; rarity 3 gives 29 %), or always when the
	/// room's trend item matches the employee's non-zero stock item. The employee used is key 1 of
	/// the floor's employee map.
	/// </summary>
	public void SetDropMoney_FromCust(int Floor, int DesName, ObscuredDouble tips) {
		floorNum = Floor;
		int randRate = Random.Range (1, 101);
		UserProfile up = StaticHelper.GetUserProfile ();
		UserEmployee employee = up.getUserShopRoomMap () [Floor].getUserShopRoomEmployeeMap () [1];
		UserShopRoom shop_tmp = up.getUserShopRoomMap () [Floor];
		if ((randRate < (int)employee.getEmployeeRarity () * 10) || ((int)shop_tmp.getUserShopRoomTrendItem () == (int)employee.getEmployeeStockItemId() && (int)employee.getEmployeeStockItemId() != 0)) {
			if (dropMoneyMap.Count < 3) {
				int useIndex = 0;
				for (int i = 1;i <= 3;++i) {
					if (!dropMoneyMap.ContainsKey (i)) {
						useIndex = i;
						break;
					}
				}
				// Skipped when a drop already sits on that endpoint, so one spot never holds two
				// drops.
				if(!dropMoney_Pos_Map.ContainsValue (GetControlPointPos (GetPath_DesName (DesName) [GetPath_DesName (DesName).Length - 1]))) {

					SetDropMoney (GetControlPointPos (GetPath_DesName (DesName) [GetPath_DesName (DesName).Length - 1]), useIndex, (int)employee.getEmployeeRarity(), tips);
				}
			
			}
		}
	}
	/// <summary>
	/// Spawns the drop prefab under this floor and records it in slot index. The scale grows with
	/// rarity: 1 + rarity/5, so rarity 1 gives 1.2× and rarity 3 gives 1.6×.
	/// </summary>
	private void SetDropMoney(Vector3 money_Pos, int index,int rarity, ObscuredDouble tips) {
		float scalePercent = 1f + (((float)rarity) / 5f);

		GameObject moneyObj = StaticHelper.InstantiateGameObject ("FloorPf/RoomDropMoney");
		moneyObj.GetComponent<ShopRoomDropMoney> ().SetUpPathMan (this, floorNum, rarity);
		moneyObj.transform.SetParent (gameObject.transform);
		moneyObj.transform.position = money_Pos;
		moneyObj.transform.localScale = new Vector3(moneyObj.transform.localScale.x * scalePercent, moneyObj.transform.localScale.y * scalePercent, moneyObj.transform.localScale.z * scalePercent);
		moneyObj.GetComponent<ShopRoomDropMoney> ().SetUpTips ((double)tips);

		dropMoneyMap.Add (index, moneyObj.GetComponent<ShopRoomDropMoney>());
		dropMoney_Pos_Map.Add (index, money_Pos);
	}
	/// <summary>
	/// The argument is not read; instead every entry whose component now compares equal to null, as
	/// a destroyed Unity object does, is purged from both maps, which frees its slot and position.
	/// </summary>
	public void PickMoney(GameObject moneyObj) {
		// Keys are collected first because removing from a Dictionary while enumerating it throws.
		List<int> removeIndexList = new List<int> ();
		foreach (KeyValuePair<int,ShopRoomDropMoney> item in dropMoneyMap) {
			if (item.Value == null) {
				removeIndexList.Add (item.Key);
			}
		}
		foreach (int key in removeIndexList) {
			dropMoneyMap.Remove (key);
			dropMoney_Pos_Map.Remove (key);
		}
	}

	/// <summary>
	/// Seats 0 to 3 that have frames in working_Cust_N start that seat's frame loop unless it is
	/// already running; any other case, including a seat whose loop is already running, just shows
	/// the seat's dish object if one is set.
	/// </summary>
	public void OpenDish(int seatNo) {
		if (seatNo == 0 && working_Cust_1.Length > 0 && working_Cust_1_working == false) {
			working_Cust_1_pointer = 0;
			working_Cust_1_working = true;
			loopWorking1 ();
		} else if (seatNo == 1 && working_Cust_2.Length > 0 && working_Cust_2_working == false) {
			working_Cust_2_pointer = 0;
			working_Cust_2_working = true;
			loopWorking2 ();
		} else if (seatNo == 2 && working_Cust_3.Length > 0 && working_Cust_3_working == false) {
			working_Cust_3_pointer = 0;
			working_Cust_3_working = true;
			loopWorking3 ();
		} else if (seatNo == 3 && working_Cust_4.Length > 0 && working_Cust_4_working == false) {
			working_Cust_4_pointer = 0;
			working_Cust_4_working = true;
			loopWorking4 ();
		} else {
			if (seatNo < dishes_Cust.Length) {
				if (dishes_Cust [seatNo] != null) {
					dishes_Cust [seatNo].gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// For seats 0 to 3 with a running loop only the flag is cleared; the loop hides its frames on
	/// its next tick, up to 0.65 s later.
	/// </summary>
	public void CloseDish(int seatNo) {
		if (seatNo == 0 && working_Cust_1.Length > 0 && working_Cust_1_working == true) {
			working_Cust_1_working = false;
		} else if (seatNo == 1 && working_Cust_2.Length > 0 && working_Cust_2_working == true) {
			working_Cust_2_working = false;
		} else if (seatNo == 2 && working_Cust_3.Length > 0 && working_Cust_3_working == true) {
			working_Cust_3_working = false;
		} else if (seatNo == 3 && working_Cust_4.Length > 0 && working_Cust_4_working == true) {
			working_Cust_4_working = false;
		} else {
			if (seatNo < dishes_Cust.Length) {
				if (dishes_Cust [seatNo] != null) {
					dishes_Cust [seatNo].gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Each tick shows frames 0 through pointer and reschedules itself in 0.65 s. The pointer runs
	/// from 0 to Length before it resets, so with 3 frames the steps show 1, 2, 3, 3 frames and the
	/// cycle then restarts at 1. Once the flag is false the next tick hides every frame and stops.
	/// </summary>
	public void loopWorking1() {
		if (working_Cust_1_working) {
			if (working_Cust_1_pointer > working_Cust_1.Length) {
				working_Cust_1_pointer = 0;
			}
			for (int i = 0; i < working_Cust_1.Length; i++) {
				if (i <= working_Cust_1_pointer) {
					working_Cust_1 [i].SetActive (true);
				} else {
					working_Cust_1 [i].SetActive (false);
				}
			}
			working_Cust_1_pointer++;
			Invoke ("loopWorking1", 0.65f);
		} else {
			working_Cust_1_pointer = 0;
			for (int i = 0; i < working_Cust_1.Length; i++) {
				working_Cust_1 [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Same frame loop as loopWorking1, for seat 1.
	/// </summary>
	public void loopWorking2() {
		if (working_Cust_2_working) {
			if (working_Cust_2_pointer > working_Cust_2.Length) {
				working_Cust_2_pointer = 0;
			}
			for (int i = 0; i < working_Cust_2.Length; i++) {
				if (i <= working_Cust_2_pointer) {
					working_Cust_2 [i].SetActive (true);
				} else {
					working_Cust_2 [i].SetActive (false);
				}
			}
			working_Cust_2_pointer++;
			Invoke ("loopWorking2", 0.65f);
		} else {
			working_Cust_2_pointer = 0;
			for (int i = 0; i < working_Cust_2.Length; i++) {
				working_Cust_2 [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Same frame loop as loopWorking1, for seat 2.
	/// </summary>
	public void loopWorking3() {
		if (working_Cust_3_working) {
			if (working_Cust_3_pointer > working_Cust_3.Length) {
				working_Cust_3_pointer = 0;
			}
			for (int i = 0; i < working_Cust_3.Length; i++) {
				if (i <= working_Cust_3_pointer) {
					working_Cust_3 [i].SetActive (true);
				} else {
					working_Cust_3 [i].SetActive (false);
				}
			}
			working_Cust_3_pointer++;
			Invoke ("loopWorking3", 0.65f);
		} else {
			working_Cust_3_pointer = 0;
			for (int i = 0; i < working_Cust_3.Length; i++) {
				working_Cust_3 [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Same frame loop as loopWorking1, for seat 3.
	/// </summary>
	public void loopWorking4() {
		if (working_Cust_4_working) {
			if (working_Cust_4_pointer > working_Cust_4.Length) {
				working_Cust_4_pointer = 0;
			}
			for (int i = 0; i < working_Cust_4.Length; i++) {
				if (i <= working_Cust_4_pointer) {
					working_Cust_4 [i].SetActive (true);
				} else {
					working_Cust_4 [i].SetActive (false);
				}
			}
			working_Cust_4_pointer++;
			Invoke ("loopWorking4", 0.65f);
		} else {
			working_Cust_4_pointer = 0;
			for (int i = 0; i < working_Cust_4.Length; i++) {
				working_Cust_4 [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Uses the seat sprite's sorting order when the sprite exists; otherwise it uses
	/// CustomerOrder.
	/// </summary>
	public int GetSeatSo(int seatNo) {
		if (seatNo < SeatSprite_Cust.Length && SeatSprite_Cust [seatNo] != null) {
			return SeatSprite_Cust [seatNo].sortingOrder;
		} else {
			return CustomerOrder;
		}
	}
	/// <summary>
	/// Uses the manager seat sprite's sorting order when the sprite exists; otherwise it uses
	/// CustomerOrder.
	/// </summary>
	public int GetSeatSo_Man(int seatNo) {
        if (seatNo < SeatSprite.Length && SeatSprite [seatNo] != null) {
            return SeatSprite [seatNo].sortingOrder;
        } else {
            return CustomerOrder;
        }
    }

	/// <summary>
	/// Rebuilds ControlPoint, then fills the manager paths under keys 0 to 4 and the customer paths
	/// under keys -1 to 10. Empty arrays are skipped and get no key.
	/// </summary>
	public void PathSetting() {
		
		float ControlZ = 10f;
		float EachMeter = 1.0f;
		ControlPoint.Clear ();
		int way_ = 0;
		// Only waypoints whose names contain "point" become control points, numbered 0, 1, 2… in
		// list order.
		for (int i = 0; i < WayPoint.Count; i++) {
			Transform point_ = WayPoint [i];
			if (point_.gameObject.name.Contains ("point")) {
				ControlPoint.Add (way_, new Vector3 (point_.position.x, point_.position.y, ControlZ));
				way_++;
			}
		}


		List<Vector2> pathFromCenter_;
		for (int j = 0; j < 5; j++) {	
			pathFromCenter_ = new List<Vector2> ();
			int[] ManagerPath;
			switch (j) {
			default:
				ManagerPath = ManagerPath1;
				break;
			case 0:
				ManagerPath = ManagerPath1;
				break;
			case 1:
				ManagerPath = ManagerPath2;
				break;
			case 2:
				ManagerPath = ManagerPath3;
				break;
			case 3:
				ManagerPath = ManagerPath4;
				break;
			case 4:
				ManagerPath = ManagerPath5;
				break;
			}
			if (ManagerPath.Length > 0) {
				
			} else {
				continue;
			}
			for (int i = 0; i < ManagerPath.Length; i++) {

				// Turns the one-based inspector value into a ControlPoint key by decrementing it
				// in place, so later readers of these arrays, such as GetPath_DesName, see
				// zero-based values.
				ManagerPath [i]--;

				if (i == 0) {
					pathFromCenter_.Add (new Vector2 (ManagerPath [i], 0f));
				} else {
					// Straight-line length of the segment from the previous point; points at (0,0)
					// and (3,4) give √(9+16) = 5, scaled by EachMeter (1).
					float a_ = Mathf.Pow (Mathf.Abs (ControlPoint [ManagerPath [i]].x - ControlPoint [ManagerPath [i - 1]].x), 2)
					           + Mathf.Pow (Mathf.Abs (ControlPoint [ManagerPath [i]].y - ControlPoint [ManagerPath [i - 1]].y), 2);

					a_ = Mathf.Sqrt (a_);
					a_ = a_ * EachMeter;
					pathFromCenter_.Add (new Vector2 (ManagerPath [i], a_));
				}

			}
			PathFromCenter_Man.Add (j, pathFromCenter_);
		}

		// Key -1 holds the customer exit path; the default branch is never reached for -1 to 10.
		for (int j = -1; j < 11; j++) {	
			pathFromCenter_ = new List<Vector2> ();
			int[] CustomerPath;
			switch (j) {
			default:
				CustomerPath = ManagerPath1;
				break;
			case -1:
				CustomerPath = CustomerExitPath;
				break;
			case 0:
				CustomerPath = CustomerPath1;
				break;
			case 1:
				CustomerPath = CustomerPath2;
				break;
			case 2:
				CustomerPath = CustomerPath3;
				break;
			case 3:
				CustomerPath = CustomerPath4;
				break;
			case 4:
				CustomerPath = CustomerPath5;
				break;
			case 5:
				CustomerPath = CustomerPath6;
				break;
			case 6:
				CustomerPath = CustomerPath7;
				break;
			case 7:
				CustomerPath = CustomerPath8;
				break;
			case 8:
				CustomerPath = CustomerPath9;
				break;
			case 9:
				CustomerPath = CustomerPath10;
				break;
			case 10:
				CustomerPath = CustomerPath11;
				break;
			}
			if (CustomerPath.Length > 0) {

			} else {
				continue;
			}
			for (int i = 0; i < CustomerPath.Length; i++) {

				// Decrements in place, like the manager loop, so the customer arrays also become
				// zero-based control-point keys.
				CustomerPath [i]--;

				if (i == 0) {
					pathFromCenter_.Add (new Vector2 (CustomerPath [i], 0f));
				} else {
					float a_ = Mathf.Pow (Mathf.Abs (ControlPoint [CustomerPath [i]].x - ControlPoint [CustomerPath [i - 1]].x), 2)
						+ Mathf.Pow (Mathf.Abs (ControlPoint [CustomerPath [i]].y - ControlPoint [CustomerPath [i - 1]].y), 2);

					a_ = Mathf.Sqrt (a_);
					a_ = a_ * EachMeter;
					pathFromCenter_.Add (new Vector2 (CustomerPath [i], a_));
				}

			}
			PathFromCenter_Cust.Add (j, pathFromCenter_);
		}
	}
}
