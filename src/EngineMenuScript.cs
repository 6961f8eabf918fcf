/*
 * Slides a menu panel down from 2000 units above into place over 0.4 seconds, and slides it back
 * up before destroying it. Each of its two button handlers starts an action and then calls Exit.
 */
using UnityEngine;

public class EngineMenuScript : MonoBehaviour {

	public RectTransform Movable;

	public void Setup(){
	}

	public void Opening() {
		this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance ().UICamera;
		this.GetComponent<Canvas>().overrideSorting = true;
		this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (0f,0f,0f);
		Movable.anchoredPosition3D = new Vector3 (0f,  2000f,  0f);
		LeanTween.moveY(Movable,0f,0.4f).setEase(LeanTweenType.easeOutCubic);
	}

	public void Closings() {
		LeanTween.moveY(Movable,  2000f,0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
			GameObject.Destroy(this.gameObject);
		});
	}

	public void Exit() {
		PopUpBoxScript.KillEngineMenu();
	}

	//Button Click

	public void MoveFloor() {
		SmallUIScript.GetInstance().SetFloorMovement();
		Exit();
	}

	public void AddFloor() {
		PopUpBoxScript.CallNewFloorBox();
		Exit();
	}
}
