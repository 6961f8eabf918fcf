/*
 * Shows short stacked text notices at the bottom. Each call clones the text template, grows it in
 * from zero width and places it one slot above the previous notice. The panel hides and the stack
 * resets 2.5 s after the latest call.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
public class BottomNotice : MonoBehaviour {
	private static BottomNotice Instance;
	public Text NoticeText;
	public ParticleSystem Show_PE;
	public GameObject ShowObject;
	public GameObject TextObject;
	private int concurrentLabel;

	public static BottomNotice GetInstance () {
		return Instance;
	}

	void Awake () {
		Instance = this;
	}

	public void ShowBottomNotice (string ToShowNotice = "Testing") {
		ShowObject.SetActive (true);
		GameObject temp = Instantiate (TextObject);
		temp.transform.localScale = new Vector3 (0, 1, 1);
		// Each notice shown raises the next by 50 units, so the third within one window lands at
		// -444 + 2 × 50 = -344.
		temp.transform.localPosition = new Vector3 (0f, -444f + concurrentLabel * 50f, 0f);
		temp.GetComponent<TextInputter> ().PutText (0, ToShowNotice);
		ShowMessage (temp);
		if (IsInvoking ("Quit")) {
			CancelInvoke ("Quit");
		}
		Invoke ("Quit", 2.5f);
	}

	void ShowMessage (GameObject textObj) {
		if (IsInvoking ("ShowMessage")) {
			CancelInvoke ("ShowMessage");
		}
		textObj.SetActive (true);
		LeanTween.scaleX (textObj, 1f, 0.4f).setEase (LeanTweenType.linear);
		concurrentLabel++;
	}

	public void Quit () {
		ShowObject.SetActive (false);
		concurrentLabel = 0;
	}
}
