/*
 * Shows up to three hiring candidates on a tower floor as small characters that wander between
 * fixed points, and lets the player zoom in and open a hire page for one of them. SetPool fills
 * three pools with level-0 employees of chosen rarities. The RefreshChar methods draw from those
 * pools, keep each pick in waitingChar slots 0–2 and write it to the profile's HR map under keys
 * 1–3. OnReady runs after game start: it refreshes from the saved HR map, loads walk frames in
 * SetupChar and starts two loops per valid slot, an action loop that swaps frames every 0.2 s and
 * a move loop that tweens the character between two walk points. InCamera, OutCamera, ClickStaff
 * and ToUnclickStaff pan and zoom the shared map camera, and isClicked records whether the closer
 * staff view is in use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Singleton component reached through getInstance; it subscribes itself to the start-up manager in
/// Start and gets OnReady back.
/// </summary>
public class FloorHRScript : MonoBehaviour, IReadyListener {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so getInstance returns null before this object wakes
    /// and after it is destroyed.
    /// </summary>
    private static FloorHRScript instance;

    public SpriteChooser AllCharSC;
    public SpriteChooser MinionSC;
 
	public ImageTextLinker2D Char_ITL;
	/// <summary>
	/// Candidate per slot; a null entry or an employee ID of 0 both count as an empty slot for
	/// display and animation.
	/// </summary>
	private UserEmployee[] waitingChar = new UserEmployee[3];
	
	/// <summary>
	/// Front-facing walk frames keyed by slot index, rebuilt by SetupChar only for slots holding a
	/// valid candidate; index 0 is the standing frame.
	/// </summary>
	private Dictionary<int, Sprite[]> sprite_dic = new Dictionary<int, Sprite[]>();
	/// <summary>
	/// Rear-facing frames with the same keys, shown while a character walks upward.
	/// </summary>
	private Dictionary<int, Sprite[]> sprite_dic_back = new Dictionary<int, Sprite[]>();
	
	/// <summary>
	/// Per-slot animation state: each slot's move loop writes it and its action loop reads it to
	/// choose a frame and mirroring.
	/// </summary>
	private bool[] isFront = new bool[3] { false, false, false };
	private bool[] isFaceLeft = new bool[3] { false, false, false };
	private bool[] isMoving = new bool[3] { false, false, false };
	/// <summary>
	/// Frame cursor for the action loop; it wraps to 1, never 0, so frame 0 stays the idle pose.
	/// </summary>
	private int[] walkCount = new int[3];
	
	/// <summary>
	/// Toggles between 0 and 1 to alternate which of the slot's two walk points is the next target.
	/// </summary>
	private int[] nowPos = new int[3] { 0, 0, 0 };
	
	public GameObject All;
	public Button BigButton;
	
	/// <summary>
	/// Needs at least six entries: slot 0 walks between 0 and 1, slot 1 between 2 and 3, slot 2
	/// between 4 and 5.
	/// </summary>
	public RectTransform[] walkPoint;
	
	/// <summary>
	/// True while the closer staff view set by ClickStaff is active; SetupChar checks it to
	/// retarget an open hire page.
	/// </summary>
	private bool isClicked = false;
	
	/// <summary>
	/// Filled by SetPool and drawn from by RefreshChar00, 01 and 02 in turn; one employee can sit
	/// in more than one list when two wanted rarities are equal.
	/// </summary>
	List<UserEmployee> rare1Pool = new List<UserEmployee>();
	List<UserEmployee> rare2Pool = new List<UserEmployee>();
	List<UserEmployee> rare3Pool = new List<UserEmployee>();
	
	private static Action amq;
	
	/// <summary>
	/// LeanTween ids of each slot's latest move tween, kept so AllCancel and AllStart can stop
	/// them.
	/// </summary>
	int[] TweenKey = new int[3];

	void Awake() {
		instance = this;
		MelsatixUtils.AllChildAddSO_3D(this.transform, 5000);
	}
	
	public static FloorHRScript getInstance() {
		return instance;
	}
	
	void Start() {
        // Registers for OnReady, which does the first refresh and starts the animations.
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
        // Fetches the sprite choosers again after 0.2 s, in addition to the call OnReady makes.
        Invoke("SetSC", 0.2f);
	}

    public void OnReady()
    {
        SetSC();
        // Passing false keeps the candidates already saved in the HR map, unless RefreshAll's
        // first-run check forces a new draw.
        RefreshAll(false);
        // Must follow the refresh, since SetupChar loads frames for whatever waitingChar holds at
        // that moment.
        SetupChar();
        Char_ITL.ExtraActive(0, false);
        Char_ITL.ExtraActive(1, false);
        Char_ITL.ExtraActive(2, false);
    }

    void OnDestroy()
    {
        AllCharSC = null;
        MinionSC = null;
        waitingChar[0] = null;
        waitingChar[1] = null;
        waitingChar[2] = null;
        instance = null;
    }
	
	public void Setup()
	{
		SetSC();
		InCamera();
	}
	
	public void SetSC()
	{
		// Stand sprites, used for rarity above 1, are indexed by employee ID minus 1; minion
		// sprites are indexed by face id minus 1.
		AllCharSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
		MinionSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand);
	}
	
	public void Exit()
	{
		OutCamera();
		
		Char_ITL.ExtraActive(0, false);
		Char_ITL.ExtraActive(1, false);
		Char_ITL.ExtraActive(2, false);
	}
	
	public void SetTutor(int id)
	{
		
	}
	
	public void InCamera()
	{
		// Shows the floor's own content and hides the large button that opens it; OutCamera
		// reverses both.
		All.gameObject.SetActive(true);
		BigButton.gameObject.SetActive(false);
		
		SmallUIScript.GetInstance().OutButton();
		SmallUIScript.GetInstance().OutLowerMenu();
		
		// Tower scrolling is off while zoomed in and comes back only when OutCamera's zoom tween
		// completes.
		TowerFloorScript.GetInstance().SetScrollController(false);
		
		// The camera target is this floor's position with z fixed at -10; subtracting -0.79999995
		// raises y by about 0.8, so a floor at y = 20 puts the camera near y = 20.8.
		Vector3 nextPos = this.gameObject.transform.position;
		nextPos.z = -10f;
        nextPos.y -= -0.79999995f;
		
		// Highlights are cleared again once the half-second pan ends.
		LeanTween.move(AutoMapMover.GetInstance().gameObject, nextPos, 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(
            () => {
				Char_ITL.ExtraActive(0, false);
				Char_ITL.ExtraActive(1, false);
				Char_ITL.ExtraActive(2, false);
        }
		);
		
        // Tweens the camera's orthographic size from its current value to 6.5 over 0.5 s through
        // cameraAdjusting; a smaller size shows a smaller area, so the view closes in.
        LeanTween.value(AutoMapMover.GetInstance().gameObject,
                        new Action<float>(AutoMapMover.GetInstance().cameraAdjusting),
                        AutoMapMover.GetInstance().mainCamera.orthographicSize, 6.5f, 0.5f).setEase(LeanTweenType.easeInCubic);
	}
	
	public void OutCamera()
	{
		// Stops every walk and frame loop before the floor content is hidden.
		AllCancel();
		
		All.gameObject.SetActive(false);
		BigButton.gameObject.SetActive(true);

		// While GetTutorNum returns 1 or 2, the small UI button and the lower menu are left as
		// they are.
		if(TowerFloorScript.GetInstance().GetTutorNum() != 1 && TowerFloorScript.GetInstance().GetTutorNum() != 2)
		{
			SmallUIScript.GetInstance().InButton();
            SmallUIScript.GetInstance().HideLowerMenu();
		}
		
		// Pans the camera back to (0, 0, -10) while the next tween zooms out to size 16.
		LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(0f, 0f, -10f), 0.5f).setEase(LeanTweenType.easeInCubic);
		
        LeanTween.value(AutoMapMover.GetInstance().gameObject,
                        new Action<float>(AutoMapMover.GetInstance().cameraAdjusting),
                        AutoMapMover.GetInstance().mainCamera.orthographicSize, 16f, 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(

			() => { TowerFloorScript.GetInstance().SetScrollController(true);
					// Runs only after the zoom-out, so scrolling and drag tracking resume with the
					// camera at rest.
					UIDragDetector.GetInstance().ResetDragPos(); }

        );
	}
	
	public void OutLowerMode()
	{
		// Returns from the staff view to the InCamera framing without touching the hire page or
		// the highlights.
		isClicked = false;
		
		Vector3 nextPos = this.gameObject.transform.position;
		nextPos.z = -10f;
        nextPos.y -= -0.79999995f;
		
		LeanTween.move(AutoMapMover.GetInstance().gameObject, nextPos, 0.5f).setEase(LeanTweenType.easeInCubic);
	}
	
	public void ClickStaff(int i)
	{
		// When GetTutorNum returns 6, clicks are ignored; when it returns 1 or 2, only slot 0 can
		// be clicked, and only while the staff view is closed.
		if(TowerFloorScript.GetInstance().GetTutorNum() == 6)
			return;
		if(TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
		{
			if(i == 2 || i == 1 || isClicked)
				return;
		}
		
		// The camera drops 2.7 below the floor only on the first click; a click on another staff
		// while in this view only switches the hire page and the highlight.
		if(!isClicked)
		{
			Vector3 nextPos = this.gameObject.transform.position;
			nextPos.z = -10f;
			nextPos.y -= 2.7f;
			
			LeanTween.move(AutoMapMover.GetInstance().gameObject, nextPos, 0.5f).setEase(LeanTweenType.easeInCubic);
			
			isClicked = true;
		}
		
		// Expects i to be 0, 1 or 2; waitingChar[i] is passed on even when that slot is empty.
		PopUpBoxScript.ChangeHirePage(waitingChar[i], i);
		PickChar(i);
	}

	/// <summary>
	/// Same camera framing as InCamera and OutLowerMode; clearing isClicked lets the next
	/// ClickStaff lower the camera again.
	/// </summary>
	public void ToUnclickStaff()
	{
		Vector3 nextPos = this.gameObject.transform.position;
		nextPos.z = -10f;
        nextPos.y -= -0.79999995f;
		
		LeanTween.move(AutoMapMover.GetInstance().gameObject, nextPos, 0.5f).setEase(LeanTweenType.easeInCubic);
		
		isClicked = false;
	}
	
	public void TouchTheShop()
	{
		Setup();
	}

	/// <summary>
	/// Slot id n maps to HR map key n + 1; any other id clears nothing but still turns all
	/// highlights off.
	/// </summary>
	public void RemoveOne(int id)
	{   
		UserProfile current = StaticHelper.GetUserProfile();
		
		if(id == 0)
        {
			current.getUserHRMap()[1] = null;
			waitingChar[0] = null;
			// Only hides the slot's character; its loops keep being rescheduled until AllCancel or
			// SetupChar stops them.
			Char_ITL.RectItem[0].gameObject.SetActive(false);
        }
		else if(id == 1)
        {
			current.getUserHRMap()[2] = null;
			waitingChar[1] = null;
			Char_ITL.RectItem[1].gameObject.SetActive(false);
        }
		else if(id == 2)
        {
			current.getUserHRMap()[3] = null;
			waitingChar[2] = null;
			Char_ITL.RectItem[2].gameObject.SetActive(false);
		}
		
		Char_ITL.ExtraActive(0, false);
		Char_ITL.ExtraActive(1, false);
		Char_ITL.ExtraActive(2, false);
	}
		
	public void RemoveNone() {
		Char_ITL.ExtraActive(0, false);
		Char_ITL.ExtraActive(1, false);
		Char_ITL.ExtraActive(2, false);
	}

	/// <summary>
	/// Counts only non-null slots, so a slot holding an employee with ID 0 is still counted.
	/// </summary>
	public int GetCurrentWaiting() {
		int zzz = 0;
		
		if(this.waitingChar[0] != null)
			zzz++;
		if(this.waitingChar[1] != null)
			zzz++;
		if(this.waitingChar[2] != null)
			zzz++;
		
		return zzz;
	}
	
	/// <summary>
	/// Each pool is rebuilt from scratch; the three standardList entries are the rarities wanted
	/// for slots 0, 1 and 2.
	/// </summary>
	public void SetPool(int poolId)
	{
		rare1Pool.Clear();
		rare2Pool.Clear();
		rare3Pool.Clear();
		
		UserProfile current = StaticHelper.GetUserProfile();
		
		int[] standardList = new int[3];
		
		// Example: poolId 2 asks for rarities 1, 2 and 3, while poolId 0 asks for 1, 1 and 2, so
		// every level-0 rarity-1 employee lands in both rare1Pool and rare2Pool. Any other id
		// leaves all three entries at 0.
		if(poolId == 0)
		{
			standardList[0] = 1;
			standardList[1] = 1;
			standardList[2] = 2;
		}
		else if(poolId == 1)
		{
			standardList[0] = 1;
			standardList[1] = 2;
			standardList[2] = 2;
		}
		else if(poolId == 2)
		{
			standardList[0] = 1;
			standardList[1] = 2;
			standardList[2] = 3;
		}
		else if(poolId == 3)
		{
			standardList[0] = 2;
			standardList[1] = 2;
			standardList[2] = 3;
		}
		else if(poolId == 99)
		{
			// Unless some employee has rarity -99, rare2Pool and rare3Pool stay empty and a fresh
			// draw leaves slots 1 and 2 empty.
			standardList[0] = 1;
			standardList[1] = -99;
			standardList[2] = -99;
		}

		// Only level-0 employees qualify, and each one is tested against all three rarities
		// independently.
		foreach(UserEmployee ue in current.getUserEmployeeMap().Values) {
			if(ue.getEmployeeRarity() == standardList[0] && ue.getEmployeeLevel() == 0) {
				rare1Pool.Add(ue);
			}
			if(ue.getEmployeeRarity() == standardList[1] && ue.getEmployeeLevel() == 0) {
				rare2Pool.Add(ue);
			}
			if(ue.getEmployeeRarity() == standardList[2] && ue.getEmployeeLevel() == 0) {
				rare3Pool.Add(ue);
			}
		}
	}
	
	public void RefreshAll(bool resetChar) {
        UserProfile current = StaticHelper.GetUserProfile();

		// While setting 4500 holds 0, the pools take the poolId 99 rarities, the setting is set to
		// 1 and saved, and a fresh draw is forced; after that save this branch is skipped.
		if(current.getUserSettingMap()[4500].getItemValue() == 0) {
			this.SetPool(99);
			current.getUserSettingMap()[4500].setItemValue(1);
			StaticHelper.UpdateUserProfile(current);
			resetChar = true;
		}

		// Slots refresh in the order 0, 1, 2, and each fresh draw compares against the other
		// slots' current contents, so later slots see the new earlier picks and earlier slots see
		// the old later ones.
		if(resetChar) {
			RefreshChar00(current.getUserHRMap()[1], true);
			RefreshChar01(current.getUserHRMap()[2], true);
			RefreshChar02(current.getUserHRMap()[3], true);
		}
		else {
			RefreshChar00(current.getUserHRMap()[1], false);
			RefreshChar01(current.getUserHRMap()[2], false);
			RefreshChar02(current.getUserHRMap()[3], false);
		}
	}

	private bool CheckIfRefreshPool() {
		return true;
	}

	public void RefreshChar00(UserEmployee currentUE, bool needFresh) {
        int no = 0;

		Debug.Log ("rare1Pool = " + rare1Pool.Count + "  rare2Pool = " + rare2Pool.Count + "  rare3Pool = " + rare3Pool.Count);
		
		// Clearing first means an empty pool or a saved null leaves the slot empty.
		waitingChar[no] = null;
		
		if(needFresh) {   //要讓我換
			if(rare1Pool.Count > 0) {
				waitingChar[no] = rare1Pool[UnityEngine.Random.Range(0, rare1Pool.Count)];
			}
			else {
				waitingChar[no] = null;
			}
			
			// Rerolls while the pick shares an employee ID with slot 1 or slot 2; with a single
			// entry in the pool the duplicate is kept instead of looping.
			if(waitingChar[no] != null && waitingChar[no+1] != null) {
				while(waitingChar[no].getEmployeeID() == waitingChar[no+1].getEmployeeID() && rare1Pool.Count > 1) {
					waitingChar[no] = rare1Pool[UnityEngine.Random.Range(0, rare1Pool.Count)];
				}
			}
			if(waitingChar[no] != null && waitingChar[no+2] != null) {
				while(waitingChar[no].getEmployeeID() == waitingChar[no+2].getEmployeeID() && rare1Pool.Count > 1) {
					waitingChar[no] = rare1Pool[UnityEngine.Random.Range(0, rare1Pool.Count)];
				}
			}
			
			if(waitingChar[no] != null) {
				currentUE = new UserEmployee();
                currentUE.copyFrom(waitingChar[no]);
				Debug.Log ("currentUE = " + (currentUE.getEmployeeID() - 1));
			}
			else {
				Debug.Log ("YY");
				currentUE = null;
			}
		}
		else { //用存檔值就行
			// Without needFresh, the saved HR map entry is shown as it is, including null.
			waitingChar[no] = currentUE;
		}

		// An employee with ID 0 is handled like an empty slot and its rect is hidden.
		if(waitingChar[no] != null && waitingChar[no].getEmployeeID() != 0) {
			if (!Char_ITL.RectItem [no].gameObject.activeSelf) {
				Char_ITL.RectItem [no].gameObject.SetActive (true);
			}
			// Example: rarity 3 with employee ID 7 shows stand sprite 6; rarity 1 with face id 4
			// shows minion sprite 3, and face id 0 is clamped to minion sprite 0.
			if (waitingChar [no].getEmployeeRarity () > 1) {
				Char_ITL.ChangeSpriteWithSize (no, AllCharSC.GetSprite ((int)waitingChar [no].getEmployeeID () - 1));
			} else {
				int cid = (int)waitingChar [no].getEmployeeCommonFaceId () - 1;
				if (cid < 0) {
					cid = 0;
				}
				Char_ITL.ChangeSpriteWithSize (no, MinionSC.GetSprite(cid));
			}
			Char_ITL.PutText (no, GameText.getInstance ().GetEmployeeName ((int)waitingChar [no].getEmployeeID ()));
			// The rarity value also sets how many child markers are active on the image.
			Char_ITL.ImageItem [no].GetComponent<ChildRedirector> ().SetNumActive ((int)waitingChar [no].getEmployeeRarity ());
			
			// Writes the shown candidate back under HR map key 1; when the slot ends up empty,
			// this line is skipped and the key keeps its previous value.
			StaticHelper.GetUserProfile ().getUserHRMap () [1] = waitingChar [no];
		} 
		else {
			Char_ITL.RectItem[no].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same flow as RefreshChar00 for slot 1: it draws from rare2Pool, avoids the IDs in slots 0
	/// and 2, and saves under HR map key 2.
	/// </summary>
	public void RefreshChar01(UserEmployee currentUE, bool needFresh) {
        int no = 1;
		
		waitingChar[no] = null;
		
		if(needFresh) {   //要讓我換
			if(rare2Pool.Count > 0) {
				waitingChar[no] = rare2Pool[UnityEngine.Random.Range(0, rare2Pool.Count)];
			}
			else {
				waitingChar[no] = null;
			}
			
			if(waitingChar[no] != null && waitingChar[no-1] != null) {
				while(waitingChar[no].getEmployeeID() == waitingChar[no-1].getEmployeeID() && rare2Pool.Count > 1) {
					waitingChar[no] = rare2Pool[UnityEngine.Random.Range(0, rare2Pool.Count)];
				}
			}
			if(waitingChar[no] != null && waitingChar[no+1] != null) {
				while(waitingChar[no].getEmployeeID() == waitingChar[no+1].getEmployeeID() && rare2Pool.Count > 1) {
					waitingChar[no] = rare2Pool[UnityEngine.Random.Range(0, rare2Pool.Count)];
				}
			}
			
			if(waitingChar[no] != null) {
				currentUE = new UserEmployee();
				currentUE.copyFrom(waitingChar[no]);
			}
			else {
				currentUE = null;
			}
		}
		else { //用存檔值就行
			waitingChar[no] = currentUE;
		}

		if(waitingChar[no] != null && waitingChar[no].getEmployeeID() != 0) {
			if (!Char_ITL.RectItem [no].gameObject.activeSelf) {
				Char_ITL.RectItem [no].gameObject.SetActive (true);
			}
			if (waitingChar [no].getEmployeeRarity () > 1) {
				Char_ITL.ChangeSpriteWithSize (no, AllCharSC.GetSprite ((int)waitingChar [no].getEmployeeID () - 1));
			} else {
				int cid = (int)waitingChar [no].getEmployeeCommonFaceId () - 1;
				if (cid < 0) {
					cid = 0;
				}
				Char_ITL.ChangeSpriteWithSize (no, MinionSC.GetSprite(cid));
			}
			Char_ITL.PutText (no, GameText.getInstance ().GetEmployeeName ((int)waitingChar [no].getEmployeeID ()));
			Char_ITL.ImageItem [no].GetComponent<ChildRedirector> ().SetNumActive ((int)waitingChar [no].getEmployeeRarity ());
			
			StaticHelper.GetUserProfile ().getUserHRMap () [2] = waitingChar [no];
		} 
		else {
			Char_ITL.RectItem[no].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same flow for slot 2: it draws from rare3Pool, avoids slots 0 and 1, and saves under HR map
	/// key 3.
	/// </summary>
	public void RefreshChar02(UserEmployee currentUE, bool needFresh) {
        int no = 2;
		
		waitingChar[no] = null;
		
		if(needFresh) {   //要讓我換
			if(rare3Pool.Count > 0) {
				waitingChar[no] = rare3Pool[UnityEngine.Random.Range(0, rare3Pool.Count)];
			}
			else {
				waitingChar[no] = null;
			}
			
			if(waitingChar[no] != null && waitingChar[no-2] != null) {
				while(waitingChar[no].getEmployeeID() == waitingChar[no-2].getEmployeeID() && rare3Pool.Count > 1) {
					waitingChar[no] = rare3Pool[UnityEngine.Random.Range(0, rare3Pool.Count)];
				}
			}
			if(waitingChar[no] != null && waitingChar[no-1] != null) {
				while(waitingChar[no].getEmployeeID() == waitingChar[no-1].getEmployeeID() && rare3Pool.Count > 1) {
					waitingChar[no] = rare3Pool[UnityEngine.Random.Range(0, rare3Pool.Count)];
				}
			}
			
			if(waitingChar[no] != null) {
				currentUE = new UserEmployee();
				currentUE.copyFrom(waitingChar[no]);
			}
			else {
				currentUE = null;
			}
		}
		else { //用存檔值就行
			waitingChar[no] = currentUE;
		}

		if(waitingChar[no] != null && waitingChar[no].getEmployeeID() != 0) {
			if (!Char_ITL.RectItem [no].gameObject.activeSelf) {
				Char_ITL.RectItem [no].gameObject.SetActive (true);
			}
			if (waitingChar [no].getEmployeeRarity () > 1) {
				Char_ITL.ChangeSpriteWithSize (no, AllCharSC.GetSprite ((int)waitingChar [no].getEmployeeID () - 1));
			} else {
				int cid = (int)waitingChar [no].getEmployeeCommonFaceId () - 1;
				if (cid < 0) {
					cid = 0;
				}
				Char_ITL.ChangeSpriteWithSize(no, MinionSC.GetSprite(cid));
			}
			Char_ITL.PutText (no, GameText.getInstance ().GetEmployeeName ((int)waitingChar [no].getEmployeeID ()));
			Char_ITL.ImageItem [no].GetComponent<ChildRedirector> ().SetNumActive ((int)waitingChar [no].getEmployeeRarity ());
			
			StaticHelper.GetUserProfile ().getUserHRMap () [3] = waitingChar [no];
		} 
		else {
			Char_ITL.RectItem[no].gameObject.SetActive(false);
		}
	}

	
	/// <summary>
	/// Rebuilds both frame tables from Resources, then cancels and restarts the per-slot loops; it
	/// has to run after waitingChar is final, and any later change to the candidates needs another
	/// call before AllStart.
	/// </summary>
	public void SetupChar() {
		sprite_dic.Clear();
		sprite_dic_back.Clear();
	
		for(int i = 0; i < 3; i++) {
			if(waitingChar[i] == null || waitingChar[i].getEmployeeID() == 0) {
				continue;
			}
			
        	Debug.Log("_id ==== " + waitingChar[i].getEmployeeID());
			
			
			// Rarity 1 uses the minion folder chosen by face id instead of the staff folder chosen
			// by employee ID.
			string fileRoute = "Melsatix/CharImage/Staff_" + waitingChar[i].getEmployeeID().ToString();
			
			if(waitingChar[i].getEmployeeRarity() == 1) {
				fileRoute = "Melsatix/MinionImage/minion_" + waitingChar[i].getEmployeeCommonFaceId().ToString();
			}
			
			// On iPhone builds, or when isIOSCharMode is set, employee ID 1 takes its frames from
			// a fixed minion folder.
			if(Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
            {
				if(waitingChar[i].getEmployeeID() == 1)
					fileRoute = "Melsatix/MinionImage/minion_14";
            }
			
			// The folder must hold at least six WalkFront sprites, since indices up to 5 are
			// rewritten unconditionally below.
			object[] someWalkFront = Resources.LoadAll<Sprite>(fileRoute + "/WalkFront");
			
			Sprite[] walkFrontList = new Sprite[someWalkFront.Length];
			
			for(int a = 0; a < someWalkFront.Length ; a++) {
				walkFrontList[a] = (Sprite)someWalkFront[a];
			}
			
			//走路動畫
			//前腳2接3、收腳3接4、反覆
			walkFrontList[2] = (Sprite)someWalkFront[0];
			walkFrontList[3] = (Sprite)someWalkFront[2];
			walkFrontList[4] = (Sprite)someWalkFront[3];
			walkFrontList[5] = (Sprite)someWalkFront[0];
            // With seven source frames f0–f6, the front sequence becomes f0, f1, f0, f2, f3, f0,
            // f5, leaving f4 and f6 unused.
            if (walkFrontList.Length > 6) {
                walkFrontList[6] = (Sprite)someWalkFront[5];
            }
			
			// The same six-sprite minimum applies to WalkRear.
			object[] someWalkRear = Resources.LoadAll<Sprite>(fileRoute + "/WalkRear");
			
			Sprite[] walkRearList = new Sprite[someWalkRear.Length];
			
			for(int a = 0; a < someWalkRear.Length ; a++) {
				walkRearList[a] = (Sprite)someWalkRear[a];
			}
			//左腳前，右腳後再換
			walkRearList[0] = (Sprite)someWalkRear[3];
			walkRearList[1] = (Sprite)someWalkRear[0];
			//右腳前，左腳後
			walkRearList[2] = (Sprite)someWalkRear[4];
			walkRearList[3] = (Sprite)someWalkRear[1];
			//前後腳都收好
			walkRearList[4] = (Sprite)someWalkRear[2];
			//前後腳都放下
			walkRearList[5] = (Sprite)someWalkRear[5];
            // The rear list takes a seventh frame only when the rear folder has one.
            if (walkRearList.Length > 6) {
                walkRearList[6] = (Sprite)someWalkRear[3];
            }

			// With seven rear frames r0–r6, the rear table reads r3, r0, r4, r1, r2, r5, r3.
			// Dictionary.Add would throw on a repeated slot key, which the Clear calls at the top
			// rule out.
			sprite_dic.Add(i, walkFrontList);
			sprite_dic_back.Add(i, walkRearList);
		}
		
		// Stops the loops from any earlier call, so each slot runs only one action loop and one
		// move loop.
		AllCancel();
		
		if(waitingChar[0] != null && waitingChar[0].getEmployeeID() != 0) {
			// Starts the 0.2 s frame loop and the first walk at once.
			char00_action();
			char00_move();
		}
		else {
			// With the staff view open and this slot empty, the hire page switches to the first
			// valid other slot, or closes when none is left.
			if(isClicked)
			{
				if(waitingChar[1] != null && waitingChar[1].getEmployeeID() != 0)
					PopUpBoxScript.ChangeHirePage(waitingChar[1], 1);
				else if(waitingChar[2] != null && waitingChar[2].getEmployeeID() != 0)
					PopUpBoxScript.ChangeHirePage(waitingChar[2], 2);
				else
					PopUpBoxScript.ChangeHirePageExit();
			}
		}
		
		if(waitingChar[1] != null && waitingChar[1].getEmployeeID() != 0) {
			char01_action();
			char01_move();
		}
		else {
			if(isClicked)
			{
				if(waitingChar[0] != null && waitingChar[0].getEmployeeID() != 0)
					PopUpBoxScript.ChangeHirePage(waitingChar[0], 0);
				else if(waitingChar[2] != null && waitingChar[2].getEmployeeID() != 0)
					PopUpBoxScript.ChangeHirePage(waitingChar[2], 2);
				else
					PopUpBoxScript.ChangeHirePageExit();
			}
		}
		
		if(waitingChar[2] != null && waitingChar[2].getEmployeeID() != 0) {
			char02_action();
			char02_move();
		}
		else {
			if(isClicked)
			{
				if(waitingChar[0] != null && waitingChar[0].getEmployeeID() != 0)
					PopUpBoxScript.ChangeHirePage(waitingChar[0], 0);
				else if(waitingChar[1] != null && waitingChar[1].getEmployeeID() != 0)
					PopUpBoxScript.ChangeHirePage(waitingChar[1], 1);
				else
					PopUpBoxScript.ChangeHirePageExit();
			}
		}
	}
	
	/// <summary>
	/// Only slot ID keeps its highlight; during GetTutorNum 1 or 2 the tutorial is advanced first.
	/// </summary>
	public void PickChar(int ID)
	{
		if(TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
		{
			LateTutorScript.GetInstance().OnClick();
		}
		
		for(int i = 0; i < 3; i++)
		{
			if(i == ID)
				Char_ITL.ExtraActive(i, true);
			else
				Char_ITL.ExtraActive(i, false);
		}
	}
	
	/// <summary>
	/// Stops each tween id stored in TweenKey and each pending Invoke of the six loop methods; the
	/// loops stay stopped until SetupChar or AllStart runs.
	/// </summary>
	private void AllCancel()
	{
		for(int i = 0; i < 3; i++)
		{
			if(LeanTween.isTweening(TweenKey[i]))
			{
				LeanTween.cancel(TweenKey[i]);
			}
		}
		
		if(IsInvoking("char00_action"))
			CancelInvoke("char00_action");
		if(IsInvoking("char00_move"))
			CancelInvoke("char00_move");
		
		if(IsInvoking("char01_action"))
			CancelInvoke("char01_action");
		if(IsInvoking("char01_move"))
			CancelInvoke("char01_move");
		
		if(IsInvoking("char02_action"))
			CancelInvoke("char02_action");
		if(IsInvoking("char02_move"))
			CancelInvoke("char02_move");
	}
	
	/// <summary>
	/// Restarts each valid slot's loops from scratch; it reads sprite_dic, so SetupChar must
	/// already have built frames for the current candidates.
	/// </summary>
	public void AllStart()
	{
		for(int i = 0; i < 3; i++)
		{
			if(LeanTween.isTweening(TweenKey[i]))
			{
				LeanTween.cancel(TweenKey[i]);
			}
		}
		
		if(IsInvoking("char00_action"))
			CancelInvoke("char00_action");
		if(IsInvoking("char00_move"))
			CancelInvoke("char00_move");
		if(waitingChar[0] != null && waitingChar[0].getEmployeeID() != 0) {
			char00_action();
			char00_move();
		}
		
		if(IsInvoking("char01_action"))
			CancelInvoke("char01_action");
		if(IsInvoking("char01_move"))
			CancelInvoke("char01_move");
		if(waitingChar[1] != null && waitingChar[1].getEmployeeID() != 0) {
			char01_action();
			char01_move();
		}
		
		if(IsInvoking("char02_action"))
			CancelInvoke("char02_action");
		if(IsInvoking("char02_move"))
			CancelInvoke("char02_move");
		if(waitingChar[2] != null && waitingChar[2].getEmployeeID() != 0) {
			char02_action();
			char02_move();
		}
	}

    public UserEmployee GetTheEmployee(int pickID)
    {
        // No range check: a pickID outside 0 to 2 throws IndexOutOfRangeException.
        return waitingChar[pickID];
    }
	
	/// <summary>
	/// Walk step for slot 0: it picks the other walk point, sets facing, tweens there, then
	/// reschedules itself.
	/// </summary>
	private void char00_move() {
        int ID = 0;

		Vector3 nextVector3 = walkPoint[0].anchoredPosition3D;
		
		// nowPos 0 sends the character to walkPoint[0] and flips to 1, so successive calls
		// alternate between the two points.
		if(nowPos[ID] == 0) {
			nextVector3 = walkPoint[0].anchoredPosition3D;
			nowPos[ID] = 1;
		}
		else {
			nextVector3 = walkPoint[1].anchoredPosition3D;
			nowPos[ID] = 0;
		}
		
		// Direction is judged from the image's local position against the target's anchored
		// position.
		Vector3 cltp = (Vector3)Char_ITL.ImageItem[ID].transform.localPosition;
		
		isMoving[ID] = true;
		
		// Moving right clears isFaceLeft; moving up sets isFront false, so the action loop shows
		// rear frames.
		if(nextVector3.x > cltp.x)
			isFaceLeft[ID] = false;
		else
			isFaceLeft[ID] = true;
		
		if(nextVector3.y > cltp.y)
			isFront[ID] = false;
		else
			isFront[ID] = true;
		
		// Duration is 0.08 s per unit of straight-line distance: dx 30 and dy 40 give 50 units and
		// a 4 s walk, and a target at the current spot gives a zero-length tween.
		float distance = Mathf.Pow(Mathf.Abs(nextVector3.x - cltp.x), 2) + Mathf.Pow(Mathf.Abs(nextVector3.y - cltp.y), 2);
		distance = Mathf.Sqrt(distance);
		
		distance *= 0.08f;
		
		// The id is stored so AllCancel can stop the walk; on completion the character idles for 1
		// to 5 s before the next step.
		TweenKey[ID] = LeanTween.move(Char_ITL.RectItem[ID], nextVector3, distance).setOnComplete(() => {
			isMoving[ID] = false;
			Invoke("char00_move", UnityEngine.Random.Range(1f, 5f));
		}).id;
	}
	
	/// <summary>
	/// Frame loop for slot 0: it mirrors the sprite by facing, picks a frame from the state
	/// char00_move writes, and reschedules itself every 0.2 s.
	/// </summary>
	private void char00_action() {
        int no = 0;

		if(isFaceLeft[no]) {
			// A negative x scale mirrors the image; 0.8 and 0.5 are the sizes used for the rect
			// and the name text.
			Char_ITL.RectItem[no].localScale = (Vector2)new Vector2(-0.8f, 0.8f);
			Char_ITL.TextItems[no].transform.localScale = (Vector2)new Vector2(-0.5f, 0.5f);
		}
		else {
			Char_ITL.RectItem[no].localScale = (Vector2)new Vector2(0.8f, 0.8f);
			Char_ITL.TextItems[no].transform.localScale = (Vector2)new Vector2(0.5f, 0.5f);
		}
		
		if(isFront[no]) {
			if(isMoving[no]) {
				// A forward walk plays sprite_dic frames from 1 onward; standing uses frame 0 in
				// either direction.
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic[no][walkCount[no]]);
			}
			else {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic[no][0]);
			}
		}
		else {
			if(isMoving[no]) {
				// The modulo keeps the cursor inside the rear table when it is shorter than the
				// front one.
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic_back[no][walkCount[no] % sprite_dic_back[no].Length]);
			}
			else {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic_back[no][0]);
			}
		}
		walkCount[no]++;
		
		// Wraps at the front table length: with seven front frames the cursor runs from 1 to 6 and
		// back to 1.
		walkCount[no] = (walkCount[no] >= sprite_dic[no].Length) ? 1 : walkCount[no];
		
		Invoke("char00_action", 0.2f);
	}
	
	
	
	/// <summary>
	/// Same walk step for slot 1, alternating between walkPoint[2] and walkPoint[3].
	/// </summary>
	private void char01_move() {
        int ID = 1;

		Vector3 nextVector3 = walkPoint[2].anchoredPosition3D;
		
		if(nowPos[ID] == 0) {
			nextVector3 = walkPoint[2].anchoredPosition3D;
			nowPos[ID] = 1;
		}
		else {
			nextVector3 = walkPoint[3].anchoredPosition3D;
			nowPos[ID] = 0;
		}
		
		Vector3 cltp = (Vector3)Char_ITL.ImageItem[ID].transform.localPosition;
		
		isMoving[ID] = true;
		
		if(nextVector3.x > cltp.x)
			isFaceLeft[ID] = false;
		else
			isFaceLeft[ID] = true;
		
		if(nextVector3.y > cltp.y)
			isFront[ID] = false;
		else
			isFront[ID] = true;
		
		float distance = Mathf.Pow(Mathf.Abs(nextVector3.x - cltp.x), 2) + Mathf.Pow(Mathf.Abs(nextVector3.y - cltp.y), 2);
		distance = Mathf.Sqrt(distance);
		
		distance *= 0.08f;
		
		TweenKey[ID] = LeanTween.move(Char_ITL.RectItem[ID], nextVector3, distance).setOnComplete(() => {
			isMoving[ID] = false;
			Invoke("char01_move", UnityEngine.Random.Range(1f, 5f));
		}).id;
	}
	
	/// <summary>
	/// Same frame loop for slot 1, reading sprite_dic[1] and sprite_dic_back[1].
	/// </summary>
	private void char01_action() {
        int no = 1;

		if(isFaceLeft[no]) {
			Char_ITL.RectItem[no].localScale = (Vector2)new Vector2(-0.8f, 0.8f);
			Char_ITL.TextItems[no].transform.localScale = (Vector2)new Vector2(-0.5f, 0.5f);
		}
		else {
			Char_ITL.RectItem[no].localScale = (Vector2)new Vector2(0.8f, 0.8f);
			Char_ITL.TextItems[no].transform.localScale = (Vector2)new Vector2(0.5f, 0.5f);
		}
		
		if(isFront[no]) {
			if(isMoving[no]) {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic[no][walkCount[no]]);
			}
			else {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic[no][0]);
			}
		}
		else {
			if(isMoving[no]) {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic_back[no][walkCount[no] % sprite_dic_back[no].Length]);
			}
			else {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic_back[no][0]);
			}
		}
		walkCount[no]++;
		
		walkCount[no] = (walkCount[no] >= sprite_dic[no].Length) ? 1 : walkCount[no];
		
		Invoke("char01_action", 0.2f);
	}
	
	
	
	/// <summary>
	/// Same walk step for slot 2, alternating between walkPoint[4] and walkPoint[5].
	/// </summary>
	private void char02_move() {
        int ID = 2;

        Vector3 nextVector3 = walkPoint[4].anchoredPosition3D;
		
		if(nowPos[ID] == 0) {
			nextVector3 = walkPoint[4].anchoredPosition3D;
			nowPos[ID] = 1;
		}
		else {
			nextVector3 = walkPoint[5].anchoredPosition3D;
			nowPos[ID] = 0;
		}
		
		Vector3 cltp = (Vector3)Char_ITL.ImageItem[ID].transform.localPosition;
		
		isMoving[ID] = true;
		
		if(nextVector3.x > cltp.x)
			isFaceLeft[ID] = false;
		else
			isFaceLeft[ID] = true;
		
		if(nextVector3.y > cltp.y)
			isFront[ID] = false;
		else
			isFront[ID] = true;
		
		float distance = Mathf.Pow(Mathf.Abs(nextVector3.x - cltp.x), 2) + Mathf.Pow(Mathf.Abs(nextVector3.y - cltp.y), 2);
		distance = Mathf.Sqrt(distance);
		
		distance *= 0.08f;
		
		TweenKey[ID] = LeanTween.move(Char_ITL.RectItem[ID], nextVector3, distance).setOnComplete(() => {
			isMoving[ID] = false;
			Invoke("char02_move", UnityEngine.Random.Range(1f, 5f));
		}).id;
	}
	
	/// <summary>
	/// Same frame loop for slot 2; it needs SetupChar to have built sprite_dic[2] and
	/// sprite_dic_back[2] before it starts.
	/// </summary>
	private void char02_action() {
        int no = 2;

		if(isFaceLeft[no]) {
			Char_ITL.RectItem[no].localScale = (Vector2)new Vector2(-0.8f, 0.8f);
			Char_ITL.TextItems[no].transform.localScale = (Vector2)new Vector2(-0.5f, 0.5f);
		}
		else {
			Char_ITL.RectItem[no].localScale = (Vector2)new Vector2(0.8f, 0.8f);
			Char_ITL.TextItems[no].transform.localScale = (Vector2)new Vector2(0.5f, 0.5f);
		}
		
		if(isFront[no]) {
			if(isMoving[no]) {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic[no][walkCount[no]]);
			}
			else {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic[no][0]);
			}
		}
		else {
			if(isMoving[no]) {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic_back[no][walkCount[no] % sprite_dic_back[no].Length]);
			}
			else {
				Char_ITL.ChangeSpriteWithSize(no, sprite_dic_back[no][0]);
			}
		}
		walkCount[no]++;
		
		// Same wrap as slot 0: the cursor returns to 1 at the front table length, keeping frame 0
		// for standing.
		walkCount[no] = (walkCount[no] >= sprite_dic[no].Length) ? 1 : walkCount[no];
		
		Invoke("char02_action", 0.2f);
	}
}
