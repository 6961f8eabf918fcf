/*
 * Base behaviour for a tower floor. It builds walking paths and staff and customer characters from
 * a shop room entry, shows decorative parts by room level, and toggles the window banner, elevator
 * tunnel and selection cover. Setup reads the room from the user profile by floorNum, while
 * Setup_Enemy takes a room passed in. Both do the one-time path and character setup only on their
 * first call. Refresh_Lite, ChangeEmployee, CallSingleShopping and CheckBannerActive reuse the
 * floorNum stored by the last Setup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class FloorController : MonoBehaviour {

	public GameObject floormodel;

	public PathManager pathManager;
	public CharacterManager characterManager;
	public MeshingFloor meshingFloor;
    public GameObject[] SmallParts;
    public SpriteRenderer windowBanner;

	/// <summary>
	/// Set by the first Setup or Setup_Enemy, so later calls only refresh parts and staff.
	/// </summary>
	private bool isSetup = false;
	/// <summary>
	/// Key into the user's shop room map; Setup must store it before the refresh methods are used.
	/// </summary>
	private int floorNum;

	/// <summary>
	/// Cached after the first successful lookup in HideLiftTunnel; ShowLiftTunnel does nothing
	/// until then.
	/// </summary>
	private GameObject ElevatorTunnel;
    /// <summary>
    /// Hides up to two scene objects found by name, if they are present.
    /// </summary>
    void Start()
    {
        if(GameObject.Find("DonalDWalkFront_0") !=null)
        {
            GameObject.Find("DonalDWalkFront_0").SetActive(false);
        }
        if (GameObject.Find("DonalDWalkFront_0 (1)") != null)
        {
            GameObject.Find("DonalDWalkFront_0 (1)").SetActive(false);
        }
    }

    public void HideLiftTunnel(){
		if (ElevatorTunnel == null) {
			// Looks up ElevatorItem/ElevatorTunnel under the floor model once and caches it.
			if (floormodel.transform.Find ("ElevatorItem").Find("ElevatorTunnel") != null) {
				ElevatorTunnel = floormodel.transform.Find ("ElevatorItem").Find("ElevatorTunnel").gameObject;
				ElevatorTunnel.SetActive (false);
			}	
		} else {
			ElevatorTunnel.SetActive (false);
		}
	}
	public void ShowLiftTunnel(){
		if (ElevatorTunnel != null) {
			ElevatorTunnel.SetActive (true);
		}
	}

    private GameObject SelectCover;
    
    /// <summary>
    /// Window banner at 60% opacity when zoomed in, fully opaque otherwise; skipped if no banner is
    /// assigned.
    /// </summary>
    public void ZoomInViewAdjustment(bool isZoom) {
        if (isZoom)
        {
            if (windowBanner != null)
            {
                windowBanner.color = new Color(1, 1, 1, 0.6f);
            }
        } else
        {
            if (windowBanner != null)
            {
                windowBanner.color = new Color(1, 1, 1, 1f);
            }
        }
    }
    public GameObject GetStaffObject() {
        return characterManager.GetStaffObject().gameObject;
    }
    /// <summary>
    /// Banner is shown from room level 2 upwards and hidden below that.
    /// </summary>
    public void CheckBannerActive() {
        var userProfile = StaticHelper.GetUserProfile();
        var shopRoom = userProfile.getUserShopRoomMap()[floorNum];
        if ((int)shopRoom.getUserShopRoomLevel() >= 2)
        {
            windowBanner.gameObject.SetActive(true);
        } else
        {
            windowBanner.gameObject.SetActive(false);
        }
    }
    public virtual void Setup(int _so, int _floorNum){
		floorNum = _floorNum;
		DataObject.UserProfile mUP;
		mUP = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom mUserShopRoom;

		mUserShopRoom = mUP.getUserShopRoomMap () [_floorNum];

		if (!isSetup) {
			pathManager.Setup ();
            pathManager.MakeSprite(_floorNum);
			// Customer capacity comes from FormulaUtils.CalculateMaxCap for this room.
			characterManager.Setup (_so, (int)FormulaUtils.CalculateMaxCap (mUserShopRoom));
			isSetup = true;
		}

        // Part i is shown when the room level exceeds i: level 2 shows SmallParts[0] and [1] and
        // hides the rest. Null slots are skipped.
        for (int iii = 0; iii < SmallParts.Length; iii++) {
            if ((int)mUserShopRoom.getUserShopRoomLevel() > iii) {
                if (SmallParts[iii] != null)
                {
                    SmallParts[iii].gameObject.SetActive(true);
                }
            }else {
                if (SmallParts[iii] != null)
                {
                    SmallParts[iii].gameObject.SetActive(false);
                }
            }
        }
		// Employee slots 1, 2 and 3 each map to their own CharacterManager maker.
		if (mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (1)) {
			characterManager.MakeEmployee (mUserShopRoom.getUserShopRoomEmployeeMap () [1], floorNum);
		}
		if (mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (2)) {
			characterManager.MakeEmployee1 (mUserShopRoom.getUserShopRoomEmployeeMap () [2], floorNum);
		}
		if (mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (3)) {
			characterManager.MakeEmployee2 (mUserShopRoom.getUserShopRoomEmployeeMap () [3], floorNum);
		}
		// Customers are set up only when at least one employee slot is filled.
		if (mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (1) ||
			mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (2) ||
			mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (3)) {
			characterManager.SetupCust (3);
		}
        CheckBannerActive();
    }
	public void Refresh_Lite(){
		DataObject.UserProfile mUP;
		mUP = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom mUserShopRoom;
		mUserShopRoom = mUP.getUserShopRoomMap () [floorNum];

        // Updates only customer capacity and banner, without rebuilding paths or staff.
        characterManager.SetCustCap((int)FormulaUtils.CalculateMaxCap(mUserShopRoom));
        CheckBannerActive();
    }

	public virtual void Setup_Enemy(int _so, int _floorNum,DataObject.UserShopRoom _usr){
		floorNum = _floorNum;
		DataObject.UserProfile mUP;
		mUP = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom mUserShopRoom;

		// Uses the passed room rather than the profile. Only employee slot 1 is placed, and the
		// banner is always shown.
		mUserShopRoom = _usr;

		if (!isSetup) {
			pathManager.Setup_Enemy (_usr);
			characterManager.Setup_enemy (_so, (int)FormulaUtils.CalculateMaxCap (_usr));
			isSetup = true;
		}

		for (int iii = 0; iii < SmallParts.Length; iii++) {
			if ((int)_usr.getUserShopRoomLevel() > iii) {
				if (SmallParts[iii] != null)
				{
					SmallParts[iii].gameObject.SetActive(true);
				}
			}else {
				if (SmallParts[iii] != null)
				{
					SmallParts[iii].gameObject.SetActive(false);
				}
			}
		}
		if (_usr.getUserShopRoomEmployeeMap ().ContainsKey (1)) {
			characterManager.MakeEmployee (_usr.getUserShopRoomEmployeeMap () [1], floorNum);
			characterManager.SetupCust_enemy (3);
		}

		windowBanner.gameObject.SetActive(true);

	}

	public void CallSingleShopping(){
		DataObject.UserProfile mUP;
		mUP = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom mUserShopRoom;
		mUserShopRoom = mUP.getUserShopRoomMap () [floorNum];

		// Starts single shopping only when selling slot 1 is filled.
		if (mUserShopRoom.getUserShopRoomSellingMap ().ContainsKey (1)) {
			characterManager.StartSingleShopping ();
		}
	}
    public void ChangeEmployee(){
		DataObject.UserProfile mUP;
		mUP = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom mUserShopRoom;
		mUserShopRoom = mUP.getUserShopRoomMap () [floorNum];
		if (mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (1)) {
			characterManager.MakeEmployee (mUserShopRoom.getUserShopRoomEmployeeMap () [1], floorNum);
		}
		if (mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (2)) {
			characterManager.MakeEmployee1 (mUserShopRoom.getUserShopRoomEmployeeMap () [2], floorNum);
		}
		if (mUserShopRoom.getUserShopRoomEmployeeMap ().ContainsKey (3)) {
			characterManager.MakeEmployee2 (mUserShopRoom.getUserShopRoomEmployeeMap () [3], floorNum);
		}
	}
    
	/// <summary>
	/// Creates the selection cover on the first press, parented to this floor at unit scale and
	/// zero offset, then reuses it.
	/// </summary>
	public void OnPressSuperButton_Floor(){
		if (SelectCover == null) {
			SelectCover = StaticHelper.InstantiateGameObject ("FloorPf/SelectCover");
			SelectCover.transform.parent = gameObject.transform;
			SelectCover.transform.localScale = Vector3.one;
			SelectCover.transform.localPosition = Vector3.zero;
		}
		SelectCover.SetActive (true);
	}
	public void QuitPressSuperButton_Floor(){
		SelectCover.SetActive (false);
	}
}
