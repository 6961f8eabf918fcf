/*
 * Floats a "+value" icon up from a world object and then credits that value. Edmit_Status projects
 * the object's position onto a 750 by 1334 canvas space through Marker and calls Edmit_Fly.
 * Edmit_Fly takes an icon from a 20-slot pool, tweens it upward, hands off to IconEmitter and, 0.6
 * s later, adds the value through LowMenuScript. Edmit_Status needs Start to have fetched the
 * camera first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StatusEdmitter : MonoBehaviour {

	/// <summary>
	/// Icon prefab.
	/// </summary>
	public GameObject Icon_pf;

	/// <summary>
	/// Icon emitter parent.
	/// </summary>
	public Transform PfParent;
	/// <summary>
	/// Marker.
	/// </summary>
	public RectTransform Marker;

	/// <summary>
	/// The main camera.
	/// </summary>
	private Camera MainCamera;

	/// <summary>
	/// The instance.
	/// </summary>
	private static StatusEdmitter instance = null;

	List<GameObject> ItemList = new List<GameObject>();
	int pointer;
	int DEFAULT_LIMIT = 20;
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static StatusEdmitter GetInstance(){
		return instance;
	}

	/// <Summary>
	/// Single instance generation
	/// </Summary>
	void Awake(){
		instance = this;
	}

	void Start(){
		MainCamera = AutoMapMover.GetInstance ().GetComponent<Camera> ();
	}

	public void Edmit_Status(GameObject theObject, int queueNumber,ObscuredDouble val, int statusNum){
		//Get Status of the object
		Vector3 _opt = MainCamera.WorldToScreenPoint (theObject.transform.position);
		// The screen point is scaled to the reference width and shifted so the centre is zero: x
		// 540 on a 1080-wide screen gives 0.5 × 750 − 375 = 0.
		float x = ((_opt.x / Screen.width) * 750) - (375);
		float y = ((_opt.y / Screen.height) * 1334) - (667);
		Marker.anchoredPosition3D = new Vector3 (x, y, 0);
		Edmit_Fly (Marker, queueNumber, val, statusNum);
	}

	public void Edmit_Fly(RectTransform pos,int queueNumber, ObscuredDouble val, int targetNumber){

		GameObject _go;
		// Ring index into the pool: the 24th call (pointer 23) gets slot 3.
		int num = pointer % DEFAULT_LIMIT;
		// pointer grows by one per call, so slots are created in order until twenty exist; after
		// that the oldest slot is reused.
		if (ItemList.Count < num + 1) {
			_go = Instantiate (Icon_pf);
			_go.transform.parent = PfParent;
			_go.transform.localScale = Vector3.one;
			ItemList.Add (_go);
		} else _go = ItemList[num];

		ChildRedirector _cr = _go.GetComponent<ChildRedirector> ();
		_cr.GetObject (0).SetActive (true);
		_cr.GetObject (0).GetComponent<SpriteChooser> ().ChangeSprite (targetNumber - 3);
		_cr.GetObject (1).GetComponent<Text> ().text = "+" + val.ToString () + "z";
		_cr.GetObject (0).GetComponent<Image> ().color = new Color (1, 1, 1, 0.3f);
		_cr.GetObject (1).GetComponent<Text> ().color = new Color (1, 1, 1, 0.3f);
		LeanTween.alpha (_cr.GetObject (0).GetComponent<RectTransform> (), 1, 0.4f).setEase (LeanTweenType.easeOutCubic);
		LeanTween.textColor (_cr.GetObject (1).GetComponent<RectTransform> (), new Color (1, 1, 1, 1), 0.4f).setEase (LeanTweenType.easeOutCubic).setOnUpdate (_cr.GetObject (1).GetComponent<OutLineAlpha> ().Coloring);

		RectTransform _go_rt = _go.GetComponent<RectTransform> ();
		_go_rt.anchoredPosition3D = pos.anchoredPosition3D + Vector3.zero;
		// The integer overloads of Random.Range exclude the maximum, so the icon drifts −20 to 20
		// sideways and 100 to 199 upward.
		float __x = Random.Range (-20, 21);
		float __y = Random.Range (100, 200);
		// After the rise, the image hides and IconEmitter takes over from this position. The text
		// fades out over 0.3 s, and then the object is deactivated.
		LeanTween.move (_go_rt, _go_rt.anchoredPosition3D + new Vector3 (__x, __y, 0), 0.4f).setEase (LeanTweenType.easeOutCubic).setOnComplete (() => {
			_cr.GetObject (0).SetActive (false);
			IconEmitter.GetInstance ().Edmit_Status_2D (_go_rt, val, 1, targetNumber, 0.4f, 1, false);
			LeanTween.textColor (_cr.GetObject (1).GetComponent<RectTransform> (), new Color (1, 1, 1, 0), 0.3f).setEase (LeanTweenType.easeOutCubic).setOnUpdate (_cr.GetObject (1).GetComponent<OutLineAlpha> ().Coloring).setOnComplete (() => {
				_go.SetActive (false);
			});

			StaticHelper.DispatchAfter (this, () => {
				LowMenuScript.GetInstance ().AddProjectValue (queueNumber, targetNumber, val);
			}, 0.6f);
			
		});
		_go.SetActive (true);
		pointer++;
	}
}
