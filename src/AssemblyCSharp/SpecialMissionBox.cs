/*
 * Drives a pop-up for one special mission: Setup loads the event's picture, text and saved trip
 * record, and Open animates the box in and then fills it from that record. Filling either resets
 * the box for a fresh mission or restores the managers already sent. Up to three employees fill
 * slots through a staff picker that hands each pick to FinishSelectManager, and their summed CP
 * sets a success percentage shown live. StartMission stamps start and end times and drives a
 * one-second countdown that also updates a bar elsewhere on screen, and FinishMission rolls
 * against the rate and frees the employees. Working floor -200 marks a pick not yet sent and -201
 * one on the mission, and CheckAssignEmployee releases only the former on exit, destroy or quit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp{
	public class SpecialMissionBox : MonoBehaviour {
		//UI
		public RectTransform background;
		public CanvasGroup movable;

		//Header
		public Image eventPicture;
		public Text title;

		//FrontPart
		public Text timeLabel_Start;

		public Text timeLabel_Doing;
		//endFrontPart

		//Content
		public SpeechTyper eventDesc;

		//Stick
		public Text coinLabel;
		public Text friendPtsLabel;

		//Manager
		public RectTransform assignManager1;
		public RectTransform assignManager2;
		public RectTransform assignManager3;


		public Image manager1;
		public Image manager2;
		public Image manager3;

		public SelfTextCountingLabel cp1;
		public SelfTextCountingLabel cp2;
		public SelfTextCountingLabel cp3;

		//Attr
		public SelfTextCountingLabel requiredCP;
		public Text mName1;
		public Text mName2;
		public Text mName3;

		public Text lv1;
		public Text lv2;
		public Text lv3;

		public Text wait1;
		public Text wait2;
		public Text wait3;

		public Text slot2Cost;
		public Text slot3Cost;

		public SelfTextCountingLabel successText;

		public CanvasGroup LoadingPart;
		public Image LoadingBar;


		//Character Icon
		Sprite[] bodyAction1;
		/// <summary>
		/// Walk-animation frames for each slot, loaded by SetCharacter; each pointer is the index
		/// of the next frame KeepWalking shows.
		/// </summary>
		int iconPointer1 = 0;
		Sprite[] bodyAction2;
		int iconPointer2 = 0;
		Sprite[] bodyAction3;
		int iconPointer3 = 0;

		//Footer
		public GameObject startButton, purchaseFinishButton, completeButton;

		public GameObject AssignButton1;
		public GameObject AssignButton2;
		public GameObject AssignButton3;

		public RectTransform manager1Part;
		public RectTransform manager2Part;
		public RectTransform manager3Part;

		public RectTransform slot2CostPart;
		public RectTransform slot3CostPart;

		/// <summary>
		/// Event id given to Setup, used to pick the event's text entries.
		/// </summary>
		private ObscuredInt cacheEventId = 0;

		//Cache Data
		private DataObject.UserTripping cacheData;

		//Cache Manager
		private DataObject.UserEmployee mData1;
		private DataObject.UserEmployee mData2;
		private DataObject.UserEmployee mData3;
		/// <summary>
		/// Slot (1 to 3) recorded by AssignManager and read by FinishSelectManager to decide which
		/// field receives the picked employee.
		/// </summary>
		private ObscuredInt currentManagerId = 0;

		private SwapStaffPageManager swapManager;

		/// <summary>
		/// Room record set to level 1 in Awake and passed as the room to every CP calculation and
		/// to the staff picker.
		/// </summary>
		private DataObject.UserShopRoom dummyRoomData = new DataObject.UserShopRoom();

		private static SpecialMissionBox instance;
		/// <summary>
		/// Returns the box that last ran Awake, or null once OnDestroy has run.
		/// </summary>
		public static SpecialMissionBox GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			instance = this;
			dummyRoomData.setUserShopRoomLevel(1);
		}

		/// <summary>
		/// Must run before Open, because DataInput reads cacheData. Text keys are offsets from the
		/// event id: event 3 reads description 92003 and title 93003.
		/// </summary>
		public void Setup(int eventId)
		{  
			Sprite eventSprite = Resources.Load<Sprite> ("Events/EventPicture_" + eventId.ToString ());
			this.eventPicture.sprite = eventSprite;

			this.cacheEventId = eventId;
			eventDesc.TypeSpeech(GameText.getInstance().langMap[(int)cacheEventId + 92000], 0.8f);
			title.text = GameText.getInstance().langMap[(int)cacheEventId + 93000];

			SoundFXManager.GetInstance().PlaySpeechDialog ();

			DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
			cacheData = userProfile.getUserMissionMap ()[eventId];
		}

		public void Open()
		{
			movable.gameObject.SetActive (true);

			LeanTween.alpha(background, 0.7f, 0.4f).setFrom (0);
			LeanTween.move(movable.GetComponent<RectTransform> (), Vector3.zero, 0.4f);
			// DataInput waits for the fade to end, so the labels fill only once the box is fully
			// visible.
			LeanTween.alphaCanvas (movable, 1f, 0.4f).setFrom (0).setOnComplete (() => {
				LeanTween.alpha (eventPicture.rectTransform, 1f, 0.5f).setFrom (0);
				DataInput();
			});
		}


		private void DataInput()
		{
			// requiredCP shows the assigned total followed by this suffix, for example "120/200".
			requiredCP.postFix = "/" +cacheData.getUserTripRequiredCP ().ToString ();
			coinLabel.text = cacheData.getUserTripCoinReward ().ToString ();
			friendPtsLabel.text = cacheData.getUserTripFriendPtReward ().ToString ();
			timeLabel_Start.text = FormatUtils.TimeInMin ((int)cacheData.getUserTripDuration ());
			timeLabel_Doing.text = FormatUtils.TimeInMin ((int)cacheData.getUserTripDuration ());
			RefreshAddSlotCost();

			// A back-end time of zero or less means no mission has been started, so the UI resets.
			// Otherwise the stored employee IDs are looked up to restore the running mission's
			// slots.
			if (cacheData.getUserTripBackEndTime() <= 0) {
				RunNewFlow ();
			} else {
				if (cacheData.getUserTripEmployeeIndex () > 0) {
					// Index 0 means the slot was empty. StartMission writes employee IDs here, so
					// the map is looked up by ID.
					mData1 = StaticHelper.GetUserProfile ().getUserEmployeeMap () [cacheData.getUserTripEmployeeIndex ()];
				}

				if (cacheData.getUserTripEmployeeIndex2 () > 0) {
					mData2 = StaticHelper.GetUserProfile ().getUserEmployeeMap () [cacheData.getUserTripEmployeeIndex2 ()];
				}

				if (cacheData.getUserTripEmployeeIndex3 () > 0) {
					mData3 = StaticHelper.GetUserProfile ().getUserEmployeeMap () [cacheData.getUserTripEmployeeIndex3 ()];
				}

				RecalulateRate ();
				RefreshManagerData ();
				RefreshAddSlotCost ();

			}

		}
		/// <summary>
		/// Price of the next slot from the opened count: 0 gives 50, 1 gives 100, and anything else
		/// keeps the starting 50. Both cost labels show the same price.
		/// </summary>
		private void RefreshAddSlotCost()
		{
			ObscuredInt totalCost = 50;

			if (cacheData.getUserTripOpenedSlot () == 0) {
				totalCost = 50;
			}
			if (cacheData.getUserTripOpenedSlot () == 1) {
				totalCost = 100;
			}

			slot2Cost.text = totalCost.ToString ();
			slot3Cost.text = totalCost.ToString ();
		}
		/// <summary>
		/// Resets to the pre-start state: only the start button shows, the extra slots are closed
		/// and then reopened per the opened count, and the manager views are hidden with wait
		/// notices shown. CP and success are set to zero.
		/// </summary>
		public void RunNewFlow()
		{

			startButton.SetActive (true);
			purchaseFinishButton.SetActive (false);
			completeButton.SetActive (false);

			// Closing both first means a slot that has not been bought shows its purchase part,
			// even if an earlier flow had opened it.
			CloseSlot (manager2Part, slot2CostPart);
			CloseSlot (manager3Part, slot3CostPart);


			if (cacheData.getUserTripOpenedSlot() >= 2) {
				OpenSlot (manager3Part, slot3CostPart);
			}
			if (cacheData.getUserTripOpenedSlot () >= 1) {
				OpenSlot (manager2Part, slot2CostPart);
			}
			manager1Part.gameObject.SetActive (true);

			AssignButton1.SetActive (true);
			AssignButton2.SetActive (true);
			AssignButton3.SetActive (true);

			CleanManager (assignManager1, manager1, wait1.rectTransform, mName1, lv1);			
			CleanManager (assignManager2, manager2, wait2.rectTransform, mName2, lv2);
			CleanManager (assignManager3, manager3, wait3.rectTransform, mName3, lv3);
			requiredCP.AssignValue (0);
			requiredCP.AssignColor (Color.red);
			successText.postFix = "%";
			successText.AssignValue (0);
		}

		/// <summary>
		/// Shows a slot's manager area and hides its purchase part; CloseSlot does the reverse.
		/// </summary>
		private void OpenSlot(RectTransform managerPart, RectTransform slotOpenPart)
		{
			managerPart.gameObject.SetActive (true);
			slotOpenPart.gameObject.SetActive (false);
		}

		private void CloseSlot(RectTransform managerPart, RectTransform slotOpenPart)
		{
			managerPart.gameObject.SetActive (false);
			slotOpenPart.gameObject.SetActive (true);

		}
		
		
		/// <summary>
		/// Only the assigned view and the wait notice are toggled; the image, name and level labels
		/// are left as they are.
		/// </summary>
		private void CleanManager(RectTransform assignedManager,Image managerImage, RectTransform waitNotice, Text name, Text lvLabel)
		{
			assignedManager.gameObject.SetActive (false);
			waitNotice.gameObject.SetActive (true);
		}
		
		/// <summary>
		/// Moves each picked employee from floor -200 and state 1 to floor -201 and state 2, and
		/// writes their IDs into the trip record. The start and end times are stored so DataInput
		/// can restore the mission later; the end time is the start plus the trip duration in
		/// seconds.
		/// </summary>
		public void StartMission()
		{
			if (mData1 != null) {
				mData1.setEmployeeWorkingFloor (-201);
				mData1.setEmployeeWorkingState (2);
				cacheData.setUserTripEmployeeIndex(mData1.getEmployeeID());
			}

			if (mData2 != null) {
				mData2.setEmployeeWorkingFloor (-201);
				mData2.setEmployeeWorkingState (2);
				cacheData.setUserTripEmployeeIndex2(mData2.getEmployeeID());
			}

			if (mData3 != null) {
				mData3.setEmployeeWorkingFloor (-201);
				mData3.setEmployeeWorkingState (2);
				cacheData.setUserTripEmployeeIndex3(mData3.getEmployeeID());
			}

			AssignButton1.SetActive (false);
			AssignButton2.SetActive (false);
			AssignButton3.SetActive (false);

			// The same UnbiasedTime clock is read again by CountDown1S to measure what is left.
			DateTime startTime = UnbiasedTime.Instance.Now ();
			DateTime backEndTime = startTime.AddSeconds ((int)cacheData.getUserTripDuration ());

			cacheData.setUserTripStartTime (StaticHelper.getTimeInJavaLong (startTime));
			cacheData.setUserTripBackEndTime (StaticHelper.getTimeInJavaLong(backEndTime));

			NotificationCaller.GetInstance().SetNoti_Police((int)cacheData.getUserTripDuration());

			startButton.SetActive(false);

			purchaseFinishButton.SetActive(true);
			completeButton.SetActive(false);
			SetCharacter();

			// The first countdown tick comes one second later, and CountDown1S schedules each
			// following tick itself.
			Invoke ("CountDown1S", 1f);
		}

		/// <summary>
		/// Loads front-facing walk frames for each filled slot and restarts the KeepWalking loop.
		/// Cancelling first stops two loops from running at once.
		/// </summary>
		void SetCharacter()
		{
			if (mData1 != null) {
				bodyAction1 = MovingCharHelper.GetInstance().GetChacterMove_BodyFront(mData1);
				iconPointer1 = 0;
			}

			if (mData2 != null) {
				bodyAction2 = MovingCharHelper.GetInstance().GetChacterMove_BodyFront(mData2);
				iconPointer2 = 0;
			}

			if (mData3 != null) {
				bodyAction3 = MovingCharHelper.GetInstance().GetChacterMove_BodyFront(mData3);
				iconPointer3 = 0;
			}
			
			CancelInvoke ("KeepWalking");
			KeepWalking ();
		}
		/// <summary>
		/// Advances each filled slot one frame every 0.15 s. After the last frame the pointer wraps
		/// to 1, so frame 0 shows only on the first tick: with 4 frames the order is 0,1,2,3,1,2,3.
		/// </summary>
		void KeepWalking()
		{
			if (mData1 != null) {
				manager1.sprite = bodyAction1 [iconPointer1];
				manager1.SetNativeSize();
				iconPointer1++;
				iconPointer1 = iconPointer1 >= bodyAction1.Length ? 1 : iconPointer1;
			}

			if (mData2 != null) {
				manager2.sprite = bodyAction2 [iconPointer2];
				manager2.SetNativeSize ();
				iconPointer2++;
				iconPointer2 = iconPointer2 >= bodyAction2.Length ? 1 : iconPointer2;
			}

			if (mData3 != null) {
				manager3.sprite = bodyAction3 [iconPointer3];
				manager3.SetNativeSize ();
				iconPointer3++;
				iconPointer3 = iconPointer3 >= bodyAction3.Length ? 1 : iconPointer3;
			}

			Invoke ("KeepWalking", 0.15f);
		}
		
		/// <summary>
		/// Plays a loading bar: it fades in over 0.5 s, grows over 2 s and fades out over 0.3 s.
		/// Only after that is the outcome rolled and the slots reset.
		/// </summary>
		public void FinishMission()
		{
			LoadingPart.gameObject.SetActive (true);
			LeanTween.scaleX (LoadingBar.gameObject, 0, 0);
			LeanTween.alphaCanvas (LoadingPart, 1, 0.5f).setOnComplete (() => {
				LeanTween.scaleX (LoadingBar.gameObject, 1, 2).setOnComplete (() => { 
					LeanTween.alphaCanvas(LoadingPart, 0f, 0.3f).setOnComplete(()=>{
						EntranceScript.GetInstance().Police_CountObj.SetActive(false);
						EntranceScript.GetInstance().Police_Complete.SetActive(false);
						LoadingPart.gameObject.SetActive (false);
					
						// The rate is taken before the employees are cleared below, because
						// clearing them would drop the total CP to zero.
						double rate = RecalulateRate ();
					
						System.Random rd = new System.Random();
						// The roll lies in [0,100). With a 65% rate, a roll of 64.9 passes and
						// 65.1 fails.
						double roll = rd.NextDouble() * 100;
					
						bool isFinish = roll <= rate;

						// Each employee goes back to floor 0 and state 0, and its slot is emptied.
						if (mData1 !=null)
						{
							mData1.setEmployeeWorkingState (0);
							mData1.setEmployeeWorkingFloor(0);
							mData1 = null;
						}
						if (mData2 !=null)
						{
							mData2.setEmployeeWorkingState (0);
							mData2.setEmployeeWorkingFloor(0);
							mData2 = null;
						}
						if (mData3 !=null)
						{
							mData3.setEmployeeWorkingState (0);
							mData3.setEmployeeWorkingFloor(0);
							mData3 = null;
						}
						
						
						

						// With every slot now empty, RefreshManagerData changes nothing and
						// RecalulateRate writes a CP total of zero.
						RunNewFlow();
						RefreshManagerData ();
						RecalulateRate ();
					});
				});				
			});			
			
		}
		
		/// <summary>
		/// Records which slot is being filled and opens the staff picker. The picker prefab is
		/// created only once, parented beside this box with its offsets zeroed so it stretches over
		/// the same area, and reused on later calls. The pop sound plays only when it is created.
		/// </summary>
		public void AssignManager(int slotId)
		{
			//Assign from staff management
			currentManagerId = slotId;

			if (swapManager == null) 
			{
				GameObject swapObject = Instantiate (Resources.Load ("Melranor/SwapStaffPage_Pf")) as GameObject;
				swapObject.transform.parent = this.transform.parent;
				swapObject.transform.localScale = Vector3.one;
				swapObject.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
				swapObject.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
				swapObject.transform.localPosition = new Vector3 (0, 0, 0);
				swapManager = swapObject.GetComponent<SwapStaffPageManager> ();
				SoundFXManager.GetInstance ().PlayPopBright ();
			} 
			
			swapManager.SetUp (dummyRoomData, null, EmployeeAssignMode.SubMission, 1);
		}
		/// <summary>
		/// Marks the employee as picked but not sent (floor -200, state 1), which
		/// CheckAssignEmployee looks for if the box closes before StartMission. The employee is
		/// stored in the slot named by currentManagerId; an id outside 1 to 3 marks the employee
		/// without storing it.
		/// </summary>
		public void FinishSelectManager(DataObject.UserEmployee ue)
		{
			ue.setEmployeeWorkingFloor (-200);
			ue.setEmployeeWorkingState (1);
			
			if (currentManagerId == 1 ) {
				mData1 = ue;
			}
			
			if (currentManagerId == 2) {
				mData2 = ue;
			}
			
			if (currentManagerId == 3) {
				mData3 = ue;
			}
			RefreshManagerData ();
			RecalulateRate ();

			
		}
		
		/// <summary>
		/// Fills the view of each non-empty slot, and leaves empty slots untouched. The sprite
		/// index is the employee ID minus one, so ID 1 uses sprite 0.
		/// </summary>
		private void RefreshManagerData()
		{
			if (mData1 != null) {
				assignManager1.gameObject.SetActive (true);
				manager1.sprite = SpriteChooserHelper.GetInstance ().characterStandSC.GetSprite ((int)mData1.getEmployeeID () - 1);
				lv1.text = "Lv." + mData1.getEmployeeLevel ();
				mName1.text = GameText.getInstance ().GetEmployeeName ((int)mData1.getEmployeeID ());
				cp1.AssignValue (FormulaUtils.CalculateCPValue (this.dummyRoomData, mData1));

				AssignButton1.SetActive (true);
				wait1.gameObject.SetActive (false);
			}

			if (mData2 != null) {
				assignManager2.gameObject.SetActive (true);
				manager2.sprite = SpriteChooserHelper.GetInstance().characterStandSC.GetSprite((int)mData2.getEmployeeID() - 1);
				lv2.text = "Lv." + mData2.getEmployeeLevel();
				mName2.text = GameText.getInstance().GetEmployeeName((int)mData2.getEmployeeID());
				cp2.AssignValue (FormulaUtils.CalculateCPValue (this.dummyRoomData, mData2));

				AssignButton2.SetActive (true);
				wait2.gameObject.SetActive (false);
			}

			if (mData3 != null) {
				assignManager3.gameObject.SetActive (true);
				manager3.sprite = SpriteChooserHelper.GetInstance().characterStandSC.GetSprite((int)mData3.getEmployeeID() - 1);
				lv3.text = "Lv." + mData3.getEmployeeLevel();
				mName3.text = GameText.getInstance().GetEmployeeName((int)mData3.getEmployeeID());
				cp3.AssignValue (FormulaUtils.CalculateCPValue (this.dummyRoomData, mData3));

				AssignButton3.SetActive (true);
				wait3.gameObject.SetActive (false);
			}
		}
		
		/// <summary>
		/// Sums the CP of the filled slots, shows it, and turns it into a success percentage. Below
		/// the requirement the rate is 0 and the total turns red. Otherwise rate = 100 × (total −
		/// required) / required + 40, capped at 100: with 200 required, a total of 250 gives 65,
		/// 200 gives 40, and 400 gives 140, capped to 100.
		/// </summary>
		private ObscuredDouble RecalulateRate()
		{
			ObscuredDouble totalCP = 0;
			ObscuredDouble successRate = 0;

			if (mData1 != null) {
				totalCP = (double)totalCP + (double)FormulaUtils.CalculateCPValue (this.dummyRoomData, mData1);
			}
			
			if (mData2 != null) {
				totalCP = (double)totalCP + (double)FormulaUtils.CalculateCPValue (this.dummyRoomData, mData2);
			}
			
			if (mData3 != null) {
				totalCP = (double)totalCP + (double)FormulaUtils.CalculateCPValue (this.dummyRoomData, mData3);
			}
			
			requiredCP.AssignValue (totalCP);

			double requireValue = (double)cacheData.getUserTripRequiredCP ();

			if (requireValue > (double)totalCP) {
				successText.AssignValue(0);
				requiredCP.AssignColor (Color.red);
			} else {
				requiredCP.AssignColor (Color.white);
				successRate = 100 * ((double)totalCP - (double)cacheData.getUserTripRequiredCP ()) / (double)cacheData.getUserTripRequiredCP () + 40;

				if( (double)successRate > 100 ){
					successRate = 100;
				}

				// The label shows the rate cut to an int, while the returned value keeps the
				// fraction.
				successText.AssignValue((int)(double)successRate);
			}
			
			return successRate;
		}


		/// <summary>
		/// Buys the next extra slot: 50 for the second, 100 for the third, and nothing once two are
		/// open. With too few friend points it shows a message and stops. Otherwise the opened
		/// count goes up by one and the matching slot is shown.
		/// </summary>
		public void OpenSlot()
		{
			ObscuredInt totalCost = 50;
			
			if (cacheData.getUserTripOpenedSlot () == 0) {
				totalCost = 50;
			}
			if (cacheData.getUserTripOpenedSlot () == 1) {
				totalCost = 100;
			}
			
			if (cacheData.getUserTripOpenedSlot () > 1) {
				return;
			}
			
			DataObject.UserProfile userData = StaticHelper.GetUserProfile ();
			
			if (userData.getUserFriendPts () < totalCost) {
				StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[91006]);
				SoundFXManager.GetInstance ().PlayPopUpCute ();
				return;
			}
			
			
			SoundFXManager.GetInstance ().PlaySpendCoinToPurchase ();
			
			string notice = GameText.getInstance().langMap[91007];
			// The <PLACE> marker in the notice text is replaced by the event title.
			notice = notice.Replace("<PLACE>",title.text);
			StaticHelper.ShowPopUpMessage (notice);
			
			cacheData.setUserTripOpenedSlot (cacheData.getUserTripOpenedSlot () + 1);
			
			// After the increment, a count of 2 opens slot three and a count of 1 opens slot two.
			if (cacheData.getUserTripOpenedSlot () >= 2) {
				OpenSlot (manager3Part, slot3CostPart);
			}
			if (cacheData.getUserTripOpenedSlot () == 1) {
				OpenSlot (manager2Part, slot2CostPart);			
			}

			RefreshAddSlotCost ();
		}

		
		/// <summary>
		/// Releases unsent picks and cancels any running tweens on the panel so they don't fight
		/// the fade-out. The box is removed once the background fade finishes.
		/// </summary>
		public void Exit()
		{
			CheckAssignEmployee();

			SoundFXManager.GetInstance ().PlayMenuExitLoad ();

			LeanTween.cancel (movable.gameObject);
			LeanTween.cancel (background.gameObject);


			LeanTween.alphaCanvas (movable, 0f, 0.4f);
			LeanTween.alpha (background, 0f, 0.4f).setOnComplete (() => {
				PopUpBoxScript.KillSpecialMission();
				movable.gameObject.SetActive(false);
			});
		}

		/// <summary>
		/// Releases unsent picks, then clears the static instance and the cached references.
		/// </summary>
		void OnDestroy()
		{
			CheckAssignEmployee();
			instance = null;
			mData1 = null;
			mData2 = null;
			mData3 = null;
			eventPicture.sprite = null;
			cacheData = null;
		}
		/// <summary>
		/// Covers quitting with the box open, so picked-but-unsent employees are not left marked.
		/// </summary>
		void OnApplicationQuit()
		{
			CheckAssignEmployee ();
		}
		/// <summary>
		/// Resets only employees at floor -200 (picked, not started). Those at -201 are on a
		/// running mission and keep their state.
		/// </summary>
		void CheckAssignEmployee()
		{
			if (mData1 != null) {
				if(mData1.getEmployeeWorkingFloor() == -200){
					mData1.setEmployeeWorkingFloor (0);
					mData1.setEmployeeWorkingState (0);
				}
			}
			
			if (mData2 != null) {
				if (mData2.getEmployeeWorkingFloor () == -200) {
					mData2.setEmployeeWorkingFloor (0);
					mData2.setEmployeeWorkingState (0);
				}            
			}
			
			
			if (mData3 != null) {
				if (mData3.getEmployeeWorkingFloor () == -200) {
					mData3.setEmployeeWorkingFloor (0);
					mData3.setEmployeeWorkingState (0);
				}
			}

		}
		/// <summary>
		/// One countdown tick. Progress is elapsed time over total duration, capped at 1, and it
		/// scales the shared bar up to 16× in x: 150 s into a 600 s trip gives 0.25 and a width
		/// scale of 4. Time left is floored at zero for the labels.
		/// </summary>
		void CountDown1S(){
			
			EntranceScript.GetInstance().Police_CountObj.SetActive(true);
			EntranceScript.GetInstance().Police_Complete.SetActive(false);
			
			DateTime now = UnbiasedTime.Instance.Now ();
			DateTime backTime = StaticHelper.getTimeFromJavaLong (cacheData.getUserTripBackEndTime ());
			
			DateTime startTime = StaticHelper.getTimeFromJavaLong (cacheData.getUserTripStartTime ());
			TimeSpan diff = backTime - now;
			
			double timeLeft = diff.TotalSeconds;
			
			if (timeLeft < 0)
				timeLeft = 0;
			
			float rate = Mathf.Min(1, (float) ((now - startTime).TotalSeconds / (backTime - startTime).TotalSeconds) );
			
			EntranceScript.GetInstance().Police_Bar.transform.localScale = new Vector3( 16* rate , 0.7f , 1);
			EntranceScript.GetInstance().Police_CountLabel.text = FormatUtils.TimeInMin(timeLeft);
			
			timeLabel_Doing.text = FormatUtils.TimeInMin(timeLeft);
			
			// Once the end time has passed, the tick and walk loops stop, the shared indicator
			// switches to complete, the assign buttons hide and only the complete button remains.
			// Otherwise the next tick is scheduled.
			if ((backTime - now).TotalSeconds <= 0) {
				
				CancelInvoke ("CountDown1S");
				CancelInvoke ("KeepWalking");

				

				EntranceScript.GetInstance().Police_CountObj.SetActive(false);
				EntranceScript.GetInstance().Police_Complete.SetActive(true);
				
				RefreshManagerData();
				AssignButton1.SetActive (false);
				AssignButton2.SetActive (false);
				AssignButton3.SetActive (false);
				
				
				startButton.SetActive(false);
				purchaseFinishButton.SetActive(false);
				completeButton.SetActive(true);
			} else {
				Invoke ("CountDown1S", 1f);
			}
		}
	}
}
