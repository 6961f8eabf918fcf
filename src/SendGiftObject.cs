/*
 * Recycled list cell showing a friend's name and profile picture, with a tick that marks the
 * friend as selected. Setup rebinds the cell after leaving the previous user's image event, so a
 * late image cannot land on the new user's row.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class SendGiftObject : EnhancedScrollerCellView {

	public ScrollRect scrollRect;	
	public SendGiftController controller;	
	public FBbookManager fBbookManager;
	public TextInputter TI;
	public Image Icon;
	public GameObject tick;

	FB_UserInfo userInfo;
	int dataIndex;
	bool isSelected = true;

	public void Setup(int _dataIndex,FB_UserInfo _userInfo){
		if (userInfo != null) userInfo.OnProfileImageLoaded -= OnProfileImageLoaded;
		dataIndex = _dataIndex;
		userInfo = _userInfo;
		dataInput (_userInfo);
	}

	void dataInput(FB_UserInfo _userInfo){
		// Every rebind starts the cell as selected.
		tick.SetActive (true);
		isSelected = true;
		TI.PutText (0, _userInfo.Name);
		// A cached square image is used at once; otherwise the cell waits for the normal-size
		// image to load.
		if (_userInfo.GetProfileImage (FB_ProfileImageSize.square) != null) {
			Texture2D texture = _userInfo.GetProfileImage(FB_ProfileImageSize.square);
			Icon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
		else{
			_userInfo.OnProfileImageLoaded += OnProfileImageLoaded;
			_userInfo.LoadProfileImage(FB_ProfileImageSize.normal);
		}
	}

	/// <summary>
	/// Unsubscribes itself, so each load sets the sprite once.
	/// </summary>
	void OnProfileImageLoaded (FB_UserInfo _info) {
		_info.OnProfileImageLoaded -= OnProfileImageLoaded;
		Texture2D texture = _info.GetProfileImage(FB_ProfileImageSize.normal);
		Icon.GetComponent<Image> ().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	void OnDestroy() {
		if (userInfo != null) userInfo.OnProfileImageLoaded -= OnProfileImageLoaded;
	}

	public void OnRelease() {
		// A tap deselects only while GetTargetListCount() is below 10; selecting is always
		// allowed.
		if (isSelected) {
			if (fBbookManager.GetTargetListCount () < 10) {
				tick.SetActive (false);
				isSelected = false;
				fBbookManager.DeSelectFriend (userInfo.Id);
			}
		}
		else if (!isSelected) {
			tick.SetActive (true);
			isSelected = true;
			fBbookManager.SelectFriend(userInfo.Id);
		}
	}
}
