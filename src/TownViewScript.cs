/*
 * Shows the town panel and routes zone presses to the upgrade box. Opening and Closing toggle
 * ShowObj, PressTownZone fills the upgrade box for a zone and slides it to 0, and ExitTown hands
 * control back to BigUIScript.
 */
using UnityEngine;
using DataObject;
using AssemblyCSharp;
using UnityEngine.UI;

public class TownViewScript : MonoBehaviour 
{

	private static TownViewScript Instance;

	public	static	TownViewScript	GetInstance()
	{
		return Instance;
	}

	void Awake()
	{
		
		Instance = this;  //Initialize Instance
	}

	public GameObject UpgradeBox;

	public RectTransform TownView;
	public GameObject[] Zone;
	public CanvasGroup thisCanvasGroup;
	public GameObject ShowObj;

	public void Opening()
	{
		ShowObj.SetActive (true);

		LeanTween.moveLocalY(ShowObj , 0 , 1f);

		// Set right after the tween starts, so the panel appears at zero at once.
		ShowObj.transform.localPosition = Vector3.zero;
	}

	public void PressTownZone(int ButtonID)
	{
		UpgradeBox.GetComponent<TownViewUpgradeBox> ().Setup (ButtonID);
		LeanTween.moveLocalY (UpgradeBox, 0, 0.5f);


	}

	public void ExitTown()
	{
		BigUIScript.GetInstance ().UiCenter ("TownView");
	}

	public void Closing()
	{
		LeanTween.moveLocalY(ShowObj , 5000 , 1f);
		// Deactivated as the tween starts, so the panel disappears without a visible slide.
		ShowObj.SetActive (false);

	}


}
