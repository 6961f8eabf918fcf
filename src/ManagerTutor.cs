/*
 * Shows a small hint button when the player's state matches one of three checks. Each resource
 * update runs CheckUserProgress unless a hint is already showing or a check is running. The first
 * check that matches sets cacheMode: 1 for a shop room type the player has not built but can
 * unlock and afford, 2 for a room with an employee whose working state is 0, and 3 for a player
 * below level 10 with at least 50 friend points. ShowTutor lights the matching icon and adds this
 * object to the right-side button stack. ShowBigTutor passes the mode to ManagerTutor_Big and
 * resets for the next check.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ManagerTutor : MonoBehaviour,IResourceListener {
	public GameObject showObject;
	public GameObject[] showIcon;

	/// <summary>
	/// While true, resource updates start no new check; ShowTutor sets it and ShowBigTutor clears
	/// it.
	/// </summary>
	private bool showing = false;
	private bool checking = false;
	/// <summary>
	/// -1 means no hint found yet; 1, 2 and 3 are the modes, and they double as the index into
	/// showIcon.
	/// </summary>
	private int cacheMode = -1;


	void OnGUI() {
	}


	// Use this for initialization
	void Start () {
		showObject.SetActive(false);
		GameStartUpManager.GetInstance().SubscribeResourceUpdate(this);
	}

	/// <summary>
	/// The arguments are not used; any resource change is only a trigger to check again.
	/// </summary>
	public void UpdateResourcesLabel(ResourceType toUpdateType, ObscuredDouble updateCoins) {
		if( !showing && !checking ) {
			CheckUserProgress();
		}
	}


	private void CheckUserProgress() {
		checking = true;
		if( cacheMode == -1 && StaticHelper.GetUserProfile().getUserLv() < 100 ) {

		}

		if( cacheMode == -1 ) {
			System.Collections.Generic.Dictionary<int,DataObject.UserShopRoom> shopDic = ShopRoomDatabase.getInstance().GetShopRoomMap();
			// Assumes room IDs run 1..Count; with 4 entries it tests IDs 1 to 4.
			for( int i = 1; i <= shopDic.Count; i ++ ) {
				// Mode 1 needs all three: no owned room with this ID, office level at least the
				// unlock level, and coins at least the upgrade cost.
				if( calSameRoom(i) < 1 && StaticHelper.GetUserProfile().getUserOfficeLv() >= shopDic[i].getUserShopRoomUnlockLevel() && 
				   StaticHelper.GetUserProfile().getUserCoins() >= shopDic[i].getUserShopRoomUpgradeCost() ) {
					cacheMode = 1;
					break;
				}
			}
		}

		if( cacheMode == -1 ) {
			// Rooms are read as keys 1..Count and employee slots as 1..3; empty slots are skipped
			// through ContainsKey.
			for( int i = 1; i <= StaticHelper.GetUserProfile().getUserShopRoomMap().Count; i ++ ) {
				for( int j = 1; j <= 3; j ++ ) {
					if( StaticHelper.GetUserProfile().getUserShopRoomMap()[i].getUserShopRoomEmployeeMap().ContainsKey(j) && 
					   StaticHelper.GetUserProfile().getUserShopRoomMap()[i].getUserShopRoomEmployeeMap()[j].getEmployeeWorkingState() == 0 ) {
						cacheMode = 2;
						break;
					}
				}
			}
		}

		if( cacheMode == -1 && StaticHelper.GetUserProfile().getUserLv() < 10 && StaticHelper.GetUserProfile().getUserFriendPts() >= 50 ) {
			cacheMode = 3;
		}

		// Icon index equals the mode, so showIcon[0] is never lit here.
		if( cacheMode != -1 ) {
			for( int i = 0; i < showIcon.Length; i ++ ) {
				showIcon[i].SetActive( i == cacheMode );
			}
			ShowTutor();
		}

		checking = false;
	}
	
	/// <summary>
	/// Counts the owned rooms whose room ID equals id; CheckUserProgress only cares whether it is
	/// zero.
	/// </summary>
	private int calSameRoom(int id) {
		int count = 0; 	
		DataObject.UserProfile tempUserProfile = StaticHelper.GetUserProfile();
		foreach( DataObject.UserShopRoom userRoom in tempUserProfile.getUserShopRoomMap().Values ) {
			if( userRoom.getUserShopRoomID() == id ) {
				count = count + 1;
			}
		}
		return count;
	}

	private void ShowTutor() {
		showing = true;
		showObject.SetActive( true );
		// OpenNewButton ignores this object if it is already in the stack.
		RightSideButtonManager.GetInstance().OpenNewButton(gameObject);
		for( int i = 0; i < showIcon.Length; i ++ ) {
			showIcon[i].SetActive( i == cacheMode );
		}
	}

	public void ShowBigTutor() {
		// Must run before cacheMode is reset, because the big dialog reads the mode as its text
		// and action ID.
		ManagerTutor_Big.GetInstance().ShowBigManager(cacheMode);
		showing = false;
		cacheMode = -1;
		showObject.SetActive(false);
		RightSideButtonManager.GetInstance().CloseButton(gameObject);
	}
}
