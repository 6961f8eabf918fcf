/*
 * Menu panel that centres on open, destroys itself on close, and returns the menu to "None" on
 * exit.
 */
using UnityEngine;

public class UpgradeMenu : MonoBehaviour {

	public UpgradeListController controller;


	public void Setup(){

	}

	public void Exit(){
		TheMenuScript.GetInstance().UiCenter("None");
	}

	public void Opening(){
		// Anchors on the parent's centre with zero offset.
		gameObject.GetComponent<RectTransform>().anchorMax = new Vector2 (.5f, .5f);
		gameObject.GetComponent<RectTransform>().anchorMin = new Vector2 (.5f, .5f);
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
	}

	public void Closing(){
		Destroy (this.gameObject);
	}

}
