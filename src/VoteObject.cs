/*
 * Fills and handles one row of the vote scroller. Setup stores the entry and its row index, then
 * fills either the employee panel or the sales panel according to the trip destination, hiding the
 * other. Both fill paths end with CheckPicked, which shows the two ticks when this row matches the
 * picked id held by voteCampaignWhite. PressThis reports this row as the pick, and the pointer and
 * drag handlers push horizontal velocity into scrollRect from pointer movement.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using EnhancedUI.EnhancedScroller;

public class VoteObject : EnhancedScrollerCellView {
	
	public ScrollRect scrollRect;
	public VoteControlle controller;
	public VoteCampaignWhite voteCampaignWhite;
	public RectTransform[] tick;

	public ImageTextLinker2D Char_ITL;
	public ImageTextLinker2D Sales_ITL;

	private UserTripping theVote;

	/// <summary>
	/// Zero-based row index; CheckPicked compares it with the picked id minus one.
	/// </summary>
	private int dataIndex;

	private bool isMoved;
	private Vector3 lastPos;
	private bool firstFrame= true;

	void OnDestroy(){
		controller = null;
		voteCampaignWhite = null;
		theVote = null;

	}

	public void Setup(int _dataIndex,UserTripping _theVote){
		theVote = _theVote;
		dataIndex = _dataIndex;
		if (theVote.getUserTripDestination () == (int)UserTrippingDestination.EMPLOYEE_TRIP) {
			dataInput_Char (_theVote);
		} else if (theVote.getUserTripDestination () == (int)UserTrippingDestination.SALES_TRIP) {
			dataInput_Sales (_theVote);
		}
	}

	public void CheckPicked(){
		// Picked ids count from one, so id 3 ticks row 2.
		if(dataIndex == voteCampaignWhite.CheckPickedId()-1){
			tick [0].gameObject.SetActive (true);
			tick [1].gameObject.SetActive (true);
		}else{
			tick [0].gameObject.SetActive (false);
			tick [1].gameObject.SetActive (false);
		}
	}

	private void dataInput_Char(UserTripping _theVote){

		Sales_ITL.gameObject.SetActive (false);
		Char_ITL.gameObject.SetActive (true);

		Char_ITL.PutText (0, GameText.getInstance().GetWhiteHouseName(_theVote.getUserTripPageIndex()));

		// The duration is divided by 60 and truncated into language entry 100249, so 150 gives 2.
		Char_ITL.PutText (1,GameText.getInstance().langMap[100249].Replace("<Value>",((int)(_theVote.getUserTripDuration()/60f)).ToString()));


		UserEmployee usEmployee = StaticHelper.GetUserProfile ().getUserEmployeeMap () [_theVote.getUserTripEmployeeIndex ()];
		UserEmployee vsEmployee = StaticHelper.GetUserProfile ().getUserEmployeeMap () [_theVote.getUserTripEmployeeIndex2 ()];
		// Rarity above 1 picks a character sprite by employee index minus 1; otherwise the face id
		// minus 1 picks a minion sprite. The second employee follows the same rule in sprite slot
		// 1.
		if (usEmployee.getEmployeeRarity ()>1) {
			SpriteChooser sc = SpriteChooserHelper.GetInstance ().getSC (SpriteChooserID.characterStandSC);
			Char_ITL.ChangeSpriteWithSize(0,sc.GetSprite (_theVote.getUserTripEmployeeIndex ()-1));

		} else {
			SpriteChooser sc = SpriteChooserHelper.GetInstance ().getSC (SpriteChooserID.minionStand);
			Char_ITL.ChangeSpriteWithSize(0,sc.GetSprite (usEmployee.getEmployeeCommonFaceId ()-1));
		}
		if (vsEmployee.getEmployeeRarity()>1) {
			SpriteChooser sc = SpriteChooserHelper.GetInstance ().getSC (SpriteChooserID.characterStandSC);
			Char_ITL.ChangeSpriteWithSize(1,sc.GetSprite (_theVote.getUserTripEmployeeIndex2 ()-1));
		} else {
			SpriteChooser sc = SpriteChooserHelper.GetInstance ().getSC (SpriteChooserID.minionStand);
			Char_ITL.ChangeSpriteWithSize(1,sc.GetSprite (vsEmployee.getEmployeeCommonFaceId ()-1));
		}

		// Each reward is shown only when above zero: coin uses text 2 and extra 0, friend points
		// text 3 and extra 1, opened slots text 4 and extra 2.
		if (_theVote.getUserTripCoinReward () > 0) {
			Char_ITL.PutText (2, "x" + _theVote.getUserTripCoinReward ().ToString ());
			Char_ITL.ExtraActive (0, true);
		} else {
			Char_ITL.ExtraActive (0, false);
		}
			
		if (_theVote.getUserTripFriendPtReward () > 0) {
			Char_ITL.PutText (3, "x" + _theVote.getUserTripFriendPtReward().ToString ());
			Char_ITL.ExtraActive (1, true);
		} else {
			Char_ITL.ExtraActive (1, false);
		}

		if (_theVote.getUserTripOpenedSlot () > 0) {
			Char_ITL.PutText (4, _theVote.getUserTripOpenedSlot ().ToString ());
			Char_ITL.ExtraActive (2, true);
		} else {
			Char_ITL.ExtraActive (2, false);
		}

		CheckPicked ();
	}

	private void dataInput_Sales(UserTripping _theVote){

		Char_ITL.gameObject.SetActive (false);
		Sales_ITL.gameObject.SetActive (true);

		Sales_ITL.PutText (0, GameText.getInstance().GetWhiteHouseName(_theVote.getUserTripPageIndex()));
		Sales_ITL.PutText (1,GameText.getInstance().langMap[100249].Replace("<Value>",((int)(_theVote.getUserTripDuration()/60f)).ToString()));


		// Item keys 1 to 3 fill sprite slots 0 to 2 and text slots 5 to 7, so key 2 goes to sprite
		// 1 and text 6.
		for(int i=1; i<=3;i++){
			GameItem gameitem = _theVote.getUserTripItemMap()[i];
			Sales_ITL.ChangeSpriteWithSize(i-1,AssemblyCSharp.ShopItemUtils.LoadItemSprites(gameitem.getItemMapId(),gameitem.getItemTabId()));
			Sales_ITL.PutText(4+i,"x"+gameitem.getItemMaxPurchase().ToString());
		}

		if (_theVote.getUserTripCoinReward () > 0) {
			Sales_ITL.PutText (2, "x" + _theVote.getUserTripCoinReward ().ToString ());
			Sales_ITL.ExtraActive (0, true);
		} else {
			Sales_ITL.ExtraActive (0, false);
		}

		if (_theVote.getUserTripFriendPtReward () > 0) {
			Sales_ITL.PutText (3, "x" + _theVote.getUserTripFriendPtReward().ToString ());
			Sales_ITL.ExtraActive (1, true);
		} else {
			Sales_ITL.ExtraActive (1, false);
		}

		if (_theVote.getUserTripOpenedSlot () > 0) {
			Sales_ITL.PutText (4, _theVote.getUserTripOpenedSlot ().ToString ());
			Sales_ITL.ExtraActive (2, true);
		} else {
			Sales_ITL.ExtraActive (2, false);
		}

		CheckPicked ();
	}

	public void PressThis(){
		// The index stored here is what CheckPicked later reads back through CheckPickedId.
		voteCampaignWhite.PickId (dataIndex);
	}

	public void OnPointerDown(){
		isMoved = false;
		// Resets the drag state so the next OnDrag is treated as the first frame.
		firstFrame = true;
	}

	public void OnDrag(){

		isMoved = true;
		if (firstFrame) {
			firstFrame = false;
			lastPos = Input.mousePosition;

			// A scroll that has run past either end is pulled back just inside, to 0.99 or 0.01.
			if (scrollRect.horizontalNormalizedPosition > 1f) {
				scrollRect.horizontalNormalizedPosition = 0.99f;
			} else if (scrollRect.horizontalNormalizedPosition < 0f) {
				scrollRect.horizontalNormalizedPosition = 0.01f;
			}

		}else{
			Vector3 currentTouch = Input.mousePosition;
			// Moving 20 pixels on a 1000-pixel-wide screen gives 20, which is set as an x velocity
			// of 500.
			float horizontalVelocity =  ((currentTouch.x - lastPos.x)/Screen.width)*1000f;
			scrollRect.velocity = new Vector2(horizontalVelocity*25, 0);
			lastPos = Input.mousePosition;
		}

	}


}
