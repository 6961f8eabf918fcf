/*
 * Singleton panel that starts hidden, is shown and hidden by OpenBox and Quit, and forwards
 * draw-box IDs to TheMenuScript.
 */
using UnityEngine;

public class DrawCardObject : MonoBehaviour {
	public GameObject showObject;
	private static DrawCardObject Instance;
	public static DrawCardObject GetInstance () {
		return Instance;
	}
	void Awake () {
		Instance = this;
		showObject.SetActive (false);
	}

	public void OpenBox () {
		showObject.SetActive (true);
	}

	public void Quit () {
		showObject.SetActive (false);
	}

	public void OpenDrawBox (int ID) {
		TheMenuScript.GetInstance ().OpenDrawBox_new (ID);
	}
}
