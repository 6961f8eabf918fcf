/*
 * A panel that slides in from above and, when asked, opens a storage upgrade box at one of two
 * tiers and removes itself.
 */
using UnityEngine;

public class StorageFullNoti : MonoBehaviour {
	public GameObject Movable;
	public StorageFullNoti(){
	}
	bool isGoII = false;
	/// <summary>
	/// Chooses the tier 2 upgrade box for GoLevelUp; otherwise it opens tier 1.
	/// </summary>
	public void SetGoII(){
		isGoII = true;
	}
	public void Open(){
		// Starts 2000 units above and eases down to 0 over 0.5 s.
		Movable.transform.localPosition = new Vector3 (0.0f, 2000.0f, 0.0f);
		LeanTween.moveLocalY (Movable, 0.0f, 0.5f).setEase (LeanTweenType.easeOutCubic);
	}
	public void Exit(){
		LeanTween.moveLocalY (Movable, 2000.0f, 0.5f).setEase (LeanTweenType.easeInCubic);
		Object.Destroy (base.gameObject);
	}
	public void GoLevelUp(){
		if (!isGoII) {
			PopUpBoxScript.CallUpgradeBox_storage (1);
		} else {
			PopUpBoxScript.CallUpgradeBox_storage (2);
		}
		Exit ();
	}
}
