/*
 * Singleton hint bar that fades a CanvasGroup in while a SpeechTyper types the message, then fades
 * the group out and hides its objects.
 */
using UnityEngine;
using TMPro;

public class TopHintBar : MonoBehaviour {

	public SpeechTyper hints;
	public GameObject background;
	private static TopHintBar instance;
	public CanvasGroup bar;

	public static TopHintBar GetInstance(){ return instance;}

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public void SwitchToLow(){
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -1166.5f);
	}
	public void SwitchToTop(){
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
	}

	public void FadeInAndShow(string content){
		// Cancelling running tweens first stops a pending FadeOut completion from deactivating the
		// bar after it is shown again.
		LeanTween.cancel (bar.gameObject);
		background.gameObject.SetActive (true);
		hints.gameObject.SetActive (true);
		LeanTween.alphaCanvas (bar, 1f, 0.3f);
		hints.TypeSpeech (content, 0.7f, null);
	}

	public void FadeOut(){
		LeanTween.alphaCanvas (bar, 0f, 0.6f).setOnComplete (() => {
			background.gameObject.SetActive (false);
			hints.gameObject.SetActive (false);
		});
	}
}
