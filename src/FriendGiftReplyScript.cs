/*
 * Shows a popup listing incoming gift requests and lets the player return a gift to each sender.
 * Setup asks FBbookManagerII for the requests, and GetRequest drops any in the Deleted state
 * before passing the list to ReplyController. ReplyController holds that same list object, so the
 * index of each row matches the dataIndex that SendBack receives. Opening slides the Movable panel
 * down from y 2000 into place, and Closing slides it back up and destroys the popup when the tween
 * completes.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendGiftReplyScript : MonoBehaviour {

	public ReplyController controller;
	public RectTransform Movable;
	bool isSending = false;
	List<FB_AppRequest> waitList = new List<FB_AppRequest>();

	public FriendGiftReplyScript()
	{
	}

	//////////////// STANDARD METHODS ///////////

	public void Setup()
	{
		if(FBbookManagerII.GetInstance() != null)
		{
			FBbookManagerII.GetInstance().RetriveGiftRequests_lite(new FBbookManagerII.DispatchCallback(GetRequest));
			isSending = false;
		}
		else
		{
			// When the manager is absent, BuildSocialMedia is called before the request is made on
			// a fresh GetInstance call.
			PopUpBoxScript.BuildSocialMedia();
			FBbookManagerII.GetInstance().RetriveGiftRequests_lite(new FBbookManagerII.DispatchCallback(GetRequest));
		}
	}
	public void GoToFacebookTower()
	{
		PopUpBoxScript.CallSocialMedia();
		Exit ();
	}
				
	public void Opening()
	{
		Movable.anchoredPosition = new Vector2 (0, 2000f);
		gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0f, -0f, 0f);
		GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
		GetComponent<Canvas> ().overrideSorting = true;
		LeanTween.moveY (Movable, 0, 0.4f).setEase (LeanTweenType.easeOutBack);
		SoundFXManager.GetInstance ().PlayPopUpCute ();
	}
	public void Closing()
	{
		LeanTween.moveY (Movable, 2000, 0.4f).setEase (LeanTweenType.easeOutBack).setOnComplete (() =>
		{	
			Destroy (gameObject);
		});
	}

	public void Exit()
	{
		SoundFXManager.GetInstance ().PlayPopExit ();
		PopUpBoxScript.KillFriendGiftReply ();
	}
	////////////// PLUG CONTROLLERS IN HERE ///////////

	public void GetRequest(List<FB_AppRequest> _waitList)
	{
		// The caller's list is filtered in place, not copied.
		waitList = _waitList;

		for(int i = 0; i < waitList.Count; i++)
		{
			if(waitList[i].State == FB_AppRequestState.Deleted)
			{
				// Stepping i back re-checks the slot that the next entry shifts into. For example,
				// with [Deleted, Deleted, Open], i=0 removes the first entry, drops to -1, then
				// returns to 0 to test the second.
				waitList.RemoveAt(i);
				i--;
			}
		}

		controller.Setup(waitList);
	}
	
	private void dataInput()
	{

	}
	public void Refresh()
	{
		if(FBbookManagerII.GetInstance() != null)
		{
			if(FBbookManagerII.GetInstance().GetIsAuntificated())
			{
				Setup();
			}
			else
			{
				FBbookManagerII.GetInstance().Login_fb();
			}
		}
	}
	public void SendBack(int dataIndex)
	{
		if(FBbookManagerII.GetInstance() != null)
		{
			List<string> recipitents = new List<string>();
			// dataIndex indexes waitList, the same list object the controller's cells were built
			// from.
			recipitents.Add(waitList[dataIndex].FromId);
			FBbookManagerII.GetInstance().SendItem_single(recipitents);
			waitList[dataIndex].Delete();
			// Rerunning on the same list filters it again and reloads the scroller, so the
			// remaining rows are given new indices.
			GetRequest(waitList);
			isSending = true;
		}
	}
}
