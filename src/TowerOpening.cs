using UnityEngine;

public class TowerOpening : MonoBehaviour {

	public RectTransform TheMask; //The mask image
	static TowerOpening instance; //Instance for reference

	public TowerOpening ()
	{
	}

	//TO get back instance
	public static TowerOpening GetInstance(){
		return instance;
	}

	// Use this for activation
	void Awake () {
		instance = this;
		Setup ();
	}

	//Instance reset
	void OnDestroy ()
	{
		// Clears the static reference so GetInstance never hands back a destroyed object.
		instance = null;
	}

	// Use this to reset object
	public void Setup () {

		// Re-shows the mask so the opening screen covers the game again before any fade.
		if (!TheMask.gameObject.activeSelf)
			TheMask.gameObject.SetActive (true);

	}

	//Clear Screen to go into main game
	public void OpenTheGame () {
		if (!TheMask.gameObject.activeSelf)
			TheMask.gameObject.SetActive (true);

		// Fades the mask to transparent white over 0.6s, then destroys this whole object, so
		// GetInstance returns null afterwards.
		LeanTween.color (TheMask, new Color(1,1,1,0), 0.6f).setEase (LeanTweenType.easeOutCubic).setOnComplete (()=>{
			Destroy(gameObject);
		}); 
	}
}
