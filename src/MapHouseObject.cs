/*
 * Shows one house entry in a horizontally scrolling list and turns touches on it into either a
 * build request or a scroll. Setup fills the icon, names and cost labels from a room record, and
 * locks the cell when the visitor check falls short. Pointer down, drag and up set the isMoved
 * flag and fade a dark overlay in or out. Press acts only when no drag happened since the last
 * pointer down, and drags push the ScrollRect's velocity directly.
 */
using UnityEngine;
using AssemblyCSharp;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

public class MapHouseObject : EnhancedScrollerCellView {
	public ScrollRect scrollRect;
	public MapHouseController controller;
	public ImageTextLinker2D ITL;
	public RectTransform BlackBlock;
	public Text requireVisitorLabel;
	public Text requireMoneyLabel;
	public GameObject block;

	public Image coreIcon;
	public Button clickable;

	/// <summary>
	/// Index handed back to the controller's BuildThis when the cell is pressed.
	/// </summary>
	int dataIndex;

	DataObject.UserShopRoom casheRoom;


	/// <summary>
	/// Id of the current overlay tween, kept so a new fade can cancel one still running.
	/// </summary>
	private int LeanId;
	#region Virtual Functions
	//------------------------------------------------------------------------------
	// Virtual Functions
	//------------------------------------------------------------------------------
	private bool firstFrame = true;
	/// <summary>
	/// Set by any drag since the last pointer down, and makes Press do nothing.
	/// </summary>
	private bool isMoved = false;
	private Vector3 lastPos;

	void OnDestroy() {
		casheRoom = null;
	}
	#endregion

	public void Setup(int _dataIndex, DataObject.UserShopRoom _usr)
	{
		// Clears any overlay left from an earlier use of this cell before it is filled again.
		BlackBlock.GetComponent<Image> ().color = new Color (0, 0, 0, 0);
		
		dataIndex = _dataIndex;
		casheRoom = _usr;
		dataInput (_usr);

		DataObject.UserProfile tempUP = StaticHelper.GetUserProfile ();

		// The cell is locked when CheckVisitor's result is below the room's required visitor
		// count: 40 against 50 locks it, 50 against 50 does not.
		bool isInside = StaticHelper.CheckVisitor() < _usr.getUserShopRoomVisitor ();
		BlockClick (isInside);
	}

	void BlockClick(bool isBlock)
	{
		block.gameObject.SetActive (isBlock);
		clickable.interactable = !isBlock;

		if (isBlock) {
			coreIcon.color = Color.gray;
		} else {
			coreIcon.color = Color.white;
		}
	}


	void dataInput(DataObject.UserShopRoom _usr)
	{
		SpriteChooser tempSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon);
		// Sprites are indexed from zero while room ids start at one, so room 1 uses sprite 0.
		ITL.ChangeSpriteWithSize (0, tempSC.GetSprite((int) _usr.getUserShopRoomID() - 1));


		ITL.PutText (0, GameText.getInstance().GetMapHouseName((int)_usr.getUserShopRoomID()));
		ITL.PutText (1, "What a " + GameText.getInstance().GetMapHouseName((int)_usr.getUserShopRoomID()));


		// Reads casheRoom, so it relies on Setup assigning it before calling dataInput.
		requireVisitorLabel.text = casheRoom.getUserShopRoomVisitor().ToString ();
		requireMoneyLabel.text =  FormatUtils.FormatCostNoSign_Mid((int) casheRoom.getUserShopRoomUpgradeCost());
	}

	void blackTheButton()
	{
		if (LeanTween.isTweening (LeanId)) 
		{
			LeanTween.cancel (LeanId);
		}			

		// Fades the overlay from transparent to a fixed alpha over 0.3 s; whiteTheButton runs the
		// same fade in reverse.
		LeanId = LeanTween.alpha (BlackBlock, 0.27450980392f, 0.3f).setFrom(0).id;

	}

	void whiteTheButton()
	{
		if (LeanTween.isTweening (LeanId)) {
			LeanTween.cancel (LeanId);
		}			

		LeanId = LeanTween.alpha (BlackBlock, 0, 0.3f).setFrom(0.27450980392f).id;
	}

	public void Press()
	{
		if (isMoved)
			return;

		Debug.Log("dataIndex = "+dataIndex);

		controller.BuildThis (dataIndex);

		whiteTheButton ();
	}
	public void OnPointerDown()
	{
		isMoved = false;
		firstFrame = true;
		blackTheButton ();
	}
	public void OnPointerUp()
	{
		whiteTheButton ();
	}
	public void OnDrag()
	{
		isMoved = true;
		whiteTheButton ();

		if (firstFrame) {
			firstFrame = false;
			lastPos = Input.mousePosition;

			// On the first drag call, a position pushed past either end is pulled just inside the
			// 0 to 1 range.
			if (scrollRect.horizontalNormalizedPosition > 1)
			{
				scrollRect.horizontalNormalizedPosition = 0.99f;
			}
			else if (scrollRect.horizontalNormalizedPosition < 0)
			{
				scrollRect.horizontalNormalizedPosition = 0.01f;
			}
		} else {
			Vector3 currentPos = Input.mousePosition;
			float width = Screen.width;
			// Pointer movement since the last call as a share of screen width, times 1000: on a
			// 1080-pixel-wide screen a 54-pixel move gives 50, and a velocity of 1250.
			float tempX = (currentPos.x - lastPos.x) / width * 1000;

			scrollRect.velocity = new Vector2 (tempX * 25, 0);

			lastPos = Input.mousePosition;
		}
	}

	public void OnPressInfo()
	{
		BuildMapHouseScript.GetInstance().ShowHotelDetail (casheRoom);
	}
}
