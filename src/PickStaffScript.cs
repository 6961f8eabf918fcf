/*
 * Popup for choosing one employee. Setup builds the grid and stores the callback, and
 * SetCantChoose blocks one id with a message. PickChar parses the tapped object's name as the
 * employee id and shows the message if that id is blocked. Otherwise it passes the id to the
 * callback and closes through PopUpBoxScript.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class PickStaffScript : EnhancedScrollerCellView
{
	/// <summary>
	/// Receives the chosen employee id.
	/// </summary>
	public delegate void DispatchCallback(int _i);

	public PickStaffController pickStaffController;
	public RectTransform Movable;

	string errorMess;
	PickStaffScript.DispatchCallback callback;
	
	/// <summary>
	/// -999 means no id is blocked until SetCantChoose runs.
	/// </summary>
	int problemId = -999;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void Setup (PickStaffScript.DispatchCallback _callBack)
	{
		pickStaffController.Setup ();
		callback = _callBack;
	}
	
	public void SetCantChoose (int _id, string _mess)
	{
		problemId = _id;
		errorMess = _mess;
	}
	
	public void Opening ()
	{
		this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		this.GetComponent<Canvas>().overrideSorting = true;
		gameObject.GetComponent <RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(0, 0, 0);
		
		Movable.anchoredPosition3D = new UnityEngine.Vector3(0, 2000, 0);
		LeanTween.moveY ( Movable, 0f, 0.4f).setEase( LeanTweenType.easeOutCubic);
	}
	
	public void Closings ()
	{
		LeanTween.moveY ( Movable, 2000f, 0.4f).setEase( LeanTweenType.easeInCubic).setOnComplete( () => 
		{
			GameObject.Destroy (gameObject);
		});
	}
	
	public void Exit ()
	{
		PopUpBoxScript.KillPickStaffPage();
	}
	
	public void PickChar (GameObject _go)
	{	
		int idToPut = Convert.ToInt32(_go.name);
		Debug.Log("ID  == " + idToPut);
		if(idToPut == problemId)
		{
			StaticHelper.ShowPopUpMessage(errorMess);
			return;
		}
		
		// The callback runs before Exit closes the page.
		callback(idToPut);
		
		Exit();
	}
}
