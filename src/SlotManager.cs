/*
 * Slides a slot panel up from 3000 units below to its place over 0.8 s while the small UI buttons
 * and lower menu are hidden. Exit slides it back down, destroys it and brings the buttons and menu
 * back.
 */
using AssemblyCSharp;
using UnityEngine;
public class SlotManager : MonoBehaviour {

	public void OpenSlot(){
		this.gameObject.transform.localPosition = new Vector3 (0,-3000,0);
		SmallUIScript.GetInstance ().OutButton ();
		SmallUIScript.GetInstance ().OutLowerMenu ();
		LeanTween.moveLocalY (this.gameObject, 0, 0.8f).setEase (LeanTweenType.easeOutCubic);
	}

	public void Exit(){
		
		LeanTween.moveLocalY(this.gameObject,-3000,0.8f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
			Destroy(this.gameObject);
			SmallUIScript.GetInstance ().InButton ();
			SmallUIScript.GetInstance().InLowerMenu();
		});
		
	}
}
