using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class ReplyObject : EnhancedScrollerCellView {
	
	//////////////// VARIABLES ///////////
	public FriendGiftReplyScript friendGiftReplyScript;
	public ScrollRect scrollRect;
	public ReplyController controller;
	public ImageTextLinker2D ITL;
	FB_AppRequest fb_ar;
	int dataIndex;
	
	//////////////// STANDARD METHODS ///////////

	public ReplyObject()
	{
	}
	
	/// Setup is called from the controller
	public void Setup(int _dataIndex, FB_AppRequest _fb_ar)
	{
		dataIndex = _dataIndex;
		fb_ar = _fb_ar;
		dataInput (fb_ar);
	}
	private void dataInput(FB_AppRequest _fb_ar)
	{
		ITL.PutText (0, _fb_ar.FromName);
	}
	
	//////////////// PLUG CONTROLLERS IN HERE ///////////
	public void ReGift()
	// Return this gift to the sender
	{
			friendGiftReplyScript.SendBack (dataIndex);
	}
}
