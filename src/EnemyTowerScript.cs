/*
 * Shows another player's tower in place of the local one. Opening covers the scene with a mask,
 * resets the camera and UI, and schedules Setup two seconds later. Setup builds generated room
 * data, creates one floor object per room plus a roof, and sets isOpen so Update keeps only floors
 * near the camera filled in. Closing restores the camera and masks the scene, then Away and Out
 * put the local tower and UI back and destroy this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AssemblyCSharp;
using DataObject;


public class EnemyTowerScript : MonoBehaviour {
	/// <summary>
	/// How many floors above and below the camera's floor stay set up; floors further away are
	/// hidden.
	/// </summary>
	private const int maxRange = 4;

	public GameObject 	Floor_pf;
	List<SingleFloorScript> floor = new List<SingleFloorScript>();
	public Transform 	BigBlackMask;
	UserProfile 		enemyProfile;
	List<UserShopRoom> shop_list = new List<UserShopRoom>();
	bool isOpen = false;
	int towerHeight = 2;

	/// <summary>
	/// Set in Awake and cleared in Out, so GetInstance returns null once the view has closed.
	/// </summary>
	static EnemyTowerScript Instance = null;

	public static EnemyTowerScript GetInstance(){
		return Instance;
	}
	void Awake(){
		Instance = this;
		Opening ();
	}


	void Update () {
		if (isOpen) {
			freshOutlookII ();
		}
	}
	public void Opening(){
		BigBlackMask.gameObject.SetActive (true);
		AutoMapMover.GetInstance ().mainCamera.orthographicSize = 18;
		AutoMapMover.GetInstance ().transform.position = new Vector3(0,0,-10);
		UIDragDetector.GetInstance ().ResetDragPos ();
		SmallUIScript.GetInstance ().OutButton ();
		SmallUIScript.GetInstance ().lowerPart.gameObject.SetActive (false);

		// The two-second delay lets PreSetup set the enemy profile and height before Setup reads
		// towerHeight; without that call, towerHeight stays 2.
		Invoke("Setup",2);
	}
	public void PreSetup(UserProfile _up){
		enemyProfile = _up;
		// The office level becomes the number of rooms fakeData generates.
		towerHeight = (int)_up.getUserOfficeLv ();
	}
	public void Setup(){
		fakeData ();

		makeTower ();
		
		EntranceScript.GetInstance ().SetEnemyGround (false);

		TowerFloorScript.GetInstance ().SetFloorAppear (false);
		SmallUIScript.GetInstance ().InBackEnemyBtn ();
		BigBlackMask.gameObject.SetActive (false);
		isOpen = true;
		// When the tutorial is at step 4, opening this view advances it.
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 4) {
			LateTutorScript.GetInstance ().OnClick();
		}
	}
	public void Closing(){
		SmallUIScript.GetInstance ().OutBackEnemyBtn ();
		AutoMapMover.GetInstance ().mainCamera.orthographicSize = 18f;
		AutoMapMover.GetInstance().transform.position = new Vector3(0,0,-10);
		UIDragDetector.GetInstance ().ResetDragPos ();
		BigBlackMask.gameObject.SetActive (true);
		// Both run after the same delay. Away restores the local tower's floors and ground, and
		// Out restores the lower UI and clears Instance.
		Invoke("Away",2);
		Invoke("Out",2);
	}
	public void Away(){
		Destroy (gameObject);
		TowerFloorScript.GetInstance ().SetFloorAppear (true);
		EntranceScript.GetInstance ().SetEnemyGround (true);
		TowerFloorScript.GetInstance ().SetFloorHieght ();
	}
	public void Out(){
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 4) {
			LateTutorScript.GetInstance ().OnClick();
		}
		SmallUIScript.GetInstance ().lowerPart.gameObject.SetActive (true);

		SmallUIScript.GetInstance ().InButton ();
		Instance = null;
		Destroy (gameObject);
	}
	public List<UserShopRoom> GetShop(){
		return shop_list;
	}
	void makeTower(){
		// Creates shop_list.Count + 1 floors, and the last one becomes the roof. Floor c sits at y
		// = 5.6·c, so with two rooms the floors are at 0, 5.6 and 11.2.
		for (int c = 0; c < shop_list.Count+1; c++) {
			GameObject fl = Instantiate (Floor_pf) as GameObject;
			fl.transform.parent = gameObject.transform;
			fl.transform.localPosition = new Vector3(0,5.6f*(c+1)-5.6f,0);
			floor.Add(fl.GetComponent<SingleFloorScript> ());
		}

		AutoMapMover.GetInstance ().SetWholeBuildingEdge (shop_list.Count);
		freshOutlookc ();
	}
	void freshOutlookc(){
		// Camera y divided by the floor height, truncated. For y = 20, cal is 3, so floors 0 to 7
		// are set up.
		int cal = (int)(AutoMapMover.GetInstance ().gameObject.transform.position.y/5.6f);
		for (int z = 0; z < shop_list.Count+1; z++) {
			if(z >= (cal-maxRange) && z <= (cal+maxRange)){
				if(z==shop_list.Count){
					floor[z].Setup_Roof(z);
					continue;
				}else{
					floor[z].Setup_Enemy(z,(int)shop_list[z].getUserShopRoomID(),shop_list[z]);
				}
			}else{
				if(floor[z].getIsDisplaying()){
					floor[z].CannotSee();
					
				}
				continue;
			}
		}
	}
	/// <summary>
	/// Runs every frame while open. It only sets up floors that are in range and not already
	/// displaying, so a visible floor is not rebuilt on each frame.
	/// </summary>
	void freshOutlookII(){
		int cal = (int)(AutoMapMover.GetInstance ().gameObject.transform.position.y/5.6f);
		for (int c = 0; c < shop_list.Count+1; c++) {
			if(c >= (cal-maxRange) && c <= (cal+maxRange)){
				if(!floor[c].getIsDisplaying()){
					if(c==shop_list.Count){
						floor[c].Setup_Roof(c);
						continue;
					}else{
						floor[c].Setup_Enemy(c,(int)shop_list[c].getUserShopRoomID(),shop_list[c]);
						continue;
					}
				}
			}else{
				if(floor[c].getIsDisplaying()){
					floor[c].CannotSee();
				}
				continue;
			}
		}
	}
	/// <summary>
	/// Builds rooms 1 to towerHeight at level 5, each with items 1 to 5 from database room i. Each
	/// room also gets a copy of the local user's employee i, with stock 9999999 and stocking item
	/// 1.
	/// </summary>
	void fakeData(){

		UserShopRoom usr = new UserShopRoom ();
		UserProfile up = StaticHelper.GetUserProfile ();
		for (int i = 1; i <= towerHeight; i++) {
			usr = new UserShopRoom ();
			usr.setUserShopRoomID ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)i);
			usr.setUserShopRoomLevel ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)5);
			for (int k = 1; k <= 5; k++) {
				usr.getUserShopRoomItemMap().Add((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)k,ShopRoomDatabase.getInstance().GetShopRoomMap()[i].getUserShopRoomItemMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)k]);
			}
			
			UserEmployee e = new UserEmployee();
			e.copyFrom (up.getUserEmployeeMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)i]);
			e.setEmployeeStock((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)9999999);
			e.setEmployeeStockItemId(usr.getUserShopRoomItemMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1].getShopItemID());
			usr.getUserShopRoomEmployeeMap().Add((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1,e);
		
			shop_list.Add(usr);
		}
	}
}
