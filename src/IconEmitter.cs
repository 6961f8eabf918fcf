/*
 * Credits a reward to the user profile and plays its pickup: a particle burst at the source, plus
 * pooled icons that each hop to a jittered point and then curve into a target counter. The public
 * Edmit_ methods only pick the source, the target index and the resource kind. World-space sources
 * are first projected onto Marker, and every path ends in the private Edmit_CurveFly overloads.
 * When each icon lands, the target gets a scale punch, and half a second later GameStartUpManager
 * is sent the profile's new total.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class IconEmitter:MonoBehaviour
{
	/// <summary>
	/// Indexed by the same int that picks the resource kind, so each slot has to hold the counter
	/// for that kind.
	/// </summary>
	public GameObject[] Target;
	public GameObject[] TargetIcon;

	public GameObject Icon_pf;
	public Transform PfParent;
	public RectTransform Marker;
	public ParticleSystem PICK_PE;

	private Camera MainCamera;
	private int pointer = 0;

	/// <summary>
	/// Never changed here, so the randomized control points below are always used.
	/// </summary>
	private bool isRand = true;

	/// <summary>
	/// Size of the icon ring. Pointer keeps counting up and pointer % 40 picks the slot, so the
	/// pool never holds more than 40 icons and the 41st request reuses slot 0.
	/// </summary>
	private int DEFAULT_LIMIT = 40;
	private List<GameObject> ItemList = new List<GameObject> ();

	private Vector3 targetObj_To_Scale = new Vector3 (1.1f, 1.1f, 1.1f);

	private static IconEmitter instance;

	//////====== ///////

	public static IconEmitter GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		MainCamera = AutoMapMover.GetInstance ().GetComponent<Camera> ();
	}


	/// <summary>
	/// Projects the world position through the map camera into a 750×1334 space centred on zero.
	/// E.g. the screen centre gives (0, 0) and the right edge gives x = 375. Marker is moved there
	/// and launches with target index 0.
	/// </summary>
	public void Edmit_Star(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Vector3 _p = MainCamera.WorldToScreenPoint (theObject.transform.position);
		float positionX = _p.x / Screen.width * 750 - 375;
		float positionY = _p.y / Screen.height * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3 (positionX, positionY, 0);
		Edmit_CurveFly (Marker, val, numberOfStar, 0, duration, delayFactor, countPunch);
	}
	public void Edmit_Star_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(),val,numberOfStar,0,duration,delayFactor,countPunch);
	}

	public void Edmit_Star_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject,val,numberOfStar,0,duration,delayFactor,countPunch);
	}
		
	public void Edmit_Star_A_TO_B(RectTransform FromAPos, RectTransform ToBPos, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(FromAPos.gameObject,val,numberOfStar,ToBPos.gameObject,0,duration,delayFactor,countPunch);
	}

	public void Edmit_Coin(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Vector3 _p = MainCamera.WorldToScreenPoint (theObject.transform.position);
		float positionX = _p.x / Screen.width * 750 - 375;
		float positionY = _p.y / Screen.height * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3 (positionX, positionY, 0);
		Edmit_CurveFly(Marker,val,numberOfCoin,1,duration,delayFactor,countPunch);
	}
	public void Edmit_Coin_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(),val,numberOfCoin,1,duration,delayFactor,countPunch);
	}
		
	public void Edmit_Coin_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject,val,numberOfCoin,1,duration,delayFactor,countPunch);
	}


	/// <summary>
	/// Flies coins from Target[1] to the given object, passing a delay factor of 0, so all icons
	/// start together and the second leg follows at once.
	/// </summary>
	public void Edmit_Coin_ToObj(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 0f, bool countPunch = false){//射到目標物
		Edmit_CurveFly (Target [1], val, numberOfCoin, theObject,1, duration, 0f, countPunch);
	}


	public void Edmit_Diamond(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfDiamond, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲

		Vector3 _p = MainCamera.WorldToScreenPoint (fromeTheObject.transform.position);
		float positionX = _p.x / Screen.width * 750 - 375;
		float positionY = _p.y / Screen.height * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3 (positionX, positionY, 0);
		Edmit_CurveFly (Marker, val, numberOfDiamond, 2, duration, delayFactor, countPunch);
		// The diamond sound plays at launch, not when the icons land.
		SoundFXManager.GetInstance ().PlayCollectDiamond ();
	}

	public void Edmit_Diamond_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfDiamond, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(),val,numberOfDiamond,2,duration,delayFactor,countPunch);
	}

	public void Edmit_Diamond_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfDiamond, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject,val,numberOfDiamond,2,duration,delayFactor,countPunch);
	}

	public void Edmit_FdPoint(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲

		Vector3 _p = MainCamera.WorldToScreenPoint (fromeTheObject.transform.position);
		float positionX = _p.x / Screen.width * 750 - 375;
		float positionY = _p.y / Screen.height * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3 (positionX, positionY, 0);
		Edmit_CurveFly (Marker, val, numberOfFriendPt, 3, duration, delayFactor, countPunch);
	}

	public void Edmit_FdPoint_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject,val,numberOfFriendPt,3,duration,delayFactor,countPunch);
	}
	public void Edmit_FdPoint_A_TO_B(RectTransform FromAPos, RectTransform ToBPos, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(FromAPos.gameObject,val,numberOfFriendPt,ToBPos.gameObject,3,duration,delayFactor,countPunch);
	}

	/// <summary>
	/// statusNum is used directly as both the target index and the resource kind.
	/// </summary>
	public void Edmit_Status(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStatus,int statusNum, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲

		Vector3 _p = MainCamera.WorldToScreenPoint (theObject.transform.position);
		float positionX = _p.x / Screen.width * 750 - 375;
		float positionY = _p.y / Screen.height * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3 (positionX, positionY, 0);
		Edmit_CurveFly(Marker,val,numberOfStatus,statusNum,duration,delayFactor,countPunch);
	}

	public void Edmit_Status_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStatus,int statusNum, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(),val,numberOfStatus,statusNum,duration,delayFactor,countPunch);
	}
	public void Edmit_Status_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfStatus,int statusNum, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){//射出砲
		Edmit_CurveFly(theObject,val,numberOfStatus,statusNum,duration,delayFactor,countPunch);
	}

	/// <summary>
	/// Turns a RectTransform launch point into the general overload, aiming at
	/// Target[targetNumber].
	/// </summary>
	private void Edmit_CurveFly(RectTransform pos, ObscuredDouble val, ObscuredInt numberOfObj,int targetNumber, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){
		Edmit_CurveFly (pos.gameObject, val, numberOfObj, Target[targetNumber], targetNumber, duration, delayFactor, countPunch);
	}
	private void Edmit_CurveFly(GameObject fromObj, ObscuredDouble val, ObscuredInt numberOfObj, GameObject targetObj,int targetNumber, float duration = 0.4f, float delayFactor = 1, bool countPunch = false){

		// The reward is credited up front, before any icon moves. Indices without a case credit
		// nothing here but still animate.
		switch ((ResourceType)targetNumber) {
		case ResourceType.Coins:
			StaticHelper.addUserProfileValue_Coin (val, false);
			break;
		case ResourceType.Gems:
			StaticHelper.addUserProfileValue_Gem (val, false);
			break;
		case ResourceType.FriendPt:
			StaticHelper.addUserProfileValue_FriendPt (val, false);
			break;
		case ResourceType.Star:
			StaticHelper.addUserProfileValue_Exp (val, false);
			break;
		}

		// Stop then Play restarts the burst at the source even if it is still playing; the
		// callback hides it a second later.
		PICK_PE.transform.position = fromObj.transform.position;
		PICK_PE.gameObject.SetActive (true);
		PICK_PE.Stop();
		PICK_PE.Play();

		StaticHelper.DispatchAfter (this, () => {
			PICK_PE.Stop();
			PICK_PE.gameObject.SetActive (false);
		}, 1.0f);

		// With zero icons nothing flies, but the reward is still credited and the burst still
		// plays.
		for (int o = 0; o < (int)numberOfObj; o++) {

			////// 檢查物件池 ///////
			////// 檢查物件池 ///////

			GameObject _go;

			// E.g. pointer 45 gives index 5; the list already has 40 entries, so ItemList[5] is
			// reused. While fewer exist, index equals the count, and a new icon is created and
			// added.
			int index = pointer % DEFAULT_LIMIT;
			if (ItemList.Count < index + 1) {
				_go = GameObject.Instantiate (Icon_pf);
				_go.transform.parent = PfParent;
				_go.transform.localScale = Vector3.one;
				ItemList.Add (_go);
			} else {
				_go = ItemList [index];
			}

			if(!countPunch){
				// Each icon shows an even share truncated to an int, e.g. a val of 100 over 3
				// icons shows 33. With countPunch the label instead counts up from zero to 33.33.
				_go.GetComponentInChildren<Text>(true).text = (int)((double)val/(int)numberOfObj)+"";
			}else{
				_go.GetComponentInChildren<SelfCountingLabel_Text>(true).AssignValueFromZero((ObscuredDouble)((double)val/(int)numberOfObj),true,true);
			}
			_go.GetComponent<SpriteChooser>().ChangeSprite(targetNumber);

			// The icon is moved to y 3000 before it is shown; its world position is set to the
			// source further down, before the first tween.
			_go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,3000,0);

			_go.SetActive(true);

			////// 檢查物件池完畢///////
			////// 檢查物件池完畢 ///////


			Vector3 temp = fromObj.transform.position+new Vector3 (Random.Range(-0.7f,0.8f), Random.Range(-0.7f,0.8f), 0f); ;
			// temp is the source jittered by -0.7 to 0.8 world units in x and y, and the icon
			// first hops there.
			Vector3 _test_01 = temp + Vector3.zero;
			Vector3 _test_03 = targetObj.transform.position;
			float A1 = 2;
			float A2 = 7;
			float A3 = 4;
			float A4 = 8;
			// A1 is an int from -10 to 9 and A3 lies within 2 of it, so the curve can bow to
			// either side, even past the start in x. A2 = 2 and A4 = 8 put the control points at
			// 20% and 80% of the rise.
			if (isRand) {
				A1 = Random.Range (-10, 10);
				A2 = 2;
				A3 = A1 + Random.Range (-2, 3);
				A4 = 8;
			}
			// Each control point is start + (end − start) × A / 10 per axis and keeps the start's
			// z. E.g. start (0,0), end (10,20), A1 5 and A3 6 give (5,4) and (6,16).
			Vector3 _test_02 = new Vector3 (_test_01.x + (_test_03.x - _test_01.x) / 10 * A1, _test_01.y + (_test_03.y - _test_01.y) / 10 * A2,_test_01.z );
			Vector3 _test_04 = new Vector3 (_test_01.x + (_test_03.x - _test_01.x) / 10 *A3 , _test_01.y + (_test_03.y -_test_01.y) / 10 * A4,_test_01.z );

			Vector3 _test_05 = targetObj.transform.position;
			Vector3[] path = { temp, _test_02, _test_04, _test_05 };
			Vector3 originset=  targetObj.transform.localScale;
			_go.transform.position = fromObj.transform.position +Vector3.zero;
			ResourceType toUpgrade = (ResourceType)targetNumber;
			// First leg is a 0.3 s hop to temp, staggered by 0.1 × o × delayFactor, so with factor
			// 1 the third icon waits 0.2 s. The curve then starts after a further 0.3 ×
			// delayFactor.
			LeanTween.move(_go, temp, 0.3f).setDelay (0.1f * o * delayFactor).setEase (LeanTweenType.easeOutQuad).setOnComplete (()=>{

				LeanTween.move (_go, path, duration).setDelay (0.3f * delayFactor).setEase (LeanTweenType.easeInQuad).setOnComplete (()=>{

					// The icon is hidden but stays in ItemList for later reuse.
					_go.SetActive (false);

					// Skipping the punch while the target is still tweening stops a stream of
					// arrivals from restarting it each time. When it runs, the target shrinks from
					// 1.1 back to 1 over 0.3 s.
					if (!LeanTween.isTweening (targetObj.gameObject)) {
						targetObj.transform.localScale = Vector3.one;
						targetObj_To_Scale = new Vector3 (1.1f, 1.1f,1.1f);
						LeanTween.scale (targetObj.gameObject, Vector3.one, 0.30f).setFrom(targetObj_To_Scale);
					}
					// Index 1 is the index the coin emitters use, so only coins play the counting
					// sound.
					if (targetNumber == 1) {
						SoundFXManager.GetInstance ().PlayCountCashSound ();
					}

					// The totals sent are read from the profile at that moment, and it already
					// holds the whole reward credited at launch.
					LeanTween.delayedCall (0.5f, () => {
						switch (toUpgrade) {
						case ResourceType.Coins:
							GameStartUpManager.GetInstance ().UpdateResourceListeners (toUpgrade, StaticHelper.GetUserProfile ().getUserCoins ());
							break;
						case ResourceType.Gems:
							GameStartUpManager.GetInstance ().UpdateResourceListeners (toUpgrade, StaticHelper.GetUserProfile ().getUserDiamond ());
							break;
						case ResourceType.FriendPt:
							GameStartUpManager.GetInstance ().UpdateResourceListeners (toUpgrade, StaticHelper.GetUserProfile ().getUserFriendPts ());
							break;
						case ResourceType.Star:
							GameStartUpManager.GetInstance ().UpdateResourceListeners (toUpgrade, (ObscuredDouble)(double)StaticHelper.GetUserProfile ().getUserExp ());
							break;
						}
					});


				}).setOrientToPath (false);


			});
			pointer++;
		}
	}
}
