/*
 * Wraps the office position list in a popup. Setup forwards to the controller. Opening binds the
 * canvas to the UI camera and slides Movable from 2000 down to 0 over 0.4 s. Closings slides it
 * back up and destroys the panel, and Exit hands control to the menu with "None".
 */
using UnityEngine;
using UnityEngine.UI;

public class OfficePositionScript : MonoBehaviour 
{
	public RectTransform Movable;
	
	public OfficePosController officePosController;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void Setup ()
	{
		officePosController.Setup ();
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
		TheMenuScript.GetInstance().UiCenter("None");
	}
}
