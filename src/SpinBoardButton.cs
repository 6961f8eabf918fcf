/*
 * Shows either a countdown or a ready badge on the spin button. After game start, OnReady reads
 * user setting 1280: an id of 0 means waiting, with the value holding the next spin time as an OLE
 * Automation date, and any other id means ready. Update counts down and marks the setting ready at
 * zero. OpenSpin only opens the spin screen when no time remains.
 */
using AssemblyCSharp;
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


public class SpinBoardButton : MonoBehaviour,IReadyListener {

	private static SpinBoardButton instance;
	public Text timerCounter;
	public GameObject CanSpinNoti;
	public GameObject Timer;
	private float gameObject_PosY;
	/// <summary>
	/// The value is -1 until OnReady runs; OpenSpin treats that like 0 and opens.
	/// </summary>
	private float Counter = -1;
	public static SpinBoardButton GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}

	void Start(){
		Counter = -1;
		gameObject_PosY = gameObject.transform.localPosition.y;
		GameStartUpManager.GetInstance ().SubscribeStartGame (this);
	}

	public void OnReady(){
        if((int)StaticHelper.getUserSettingMapItem(1280).getItemId() == 0){
            Debug.Log("NextSpinTime");
            DateTime now = UnbiasedTime.Instance.Now();
            DateTime Spin_NextTime =  DateTime.FromOADate((double)StaticHelper.getUserSettingMapItem(1280).getItemValue());
            Debug.Log("Now : " + now);
            Debug.Log("next : " + Spin_NextTime);
            Counter =  (float)(Spin_NextTime - now).TotalSeconds;
            Debug.Log("Counter : " + Counter);
            Timer.SetActive(true);
            CanSpinNoti.SetActive(false);
        }else{
            Debug.Log("SpinReady");
            Counter = 0;
            SpinReady();
        }

        // A next spin time that has already passed gives a negative count, which counts as ready
        // at once.
        if(Counter < 0){
            Debug.Log ("SpinReady Counter < 0");
            SpinReady ();
        }
	}

	private void SpinReady(){
        Timer.SetActive(false);
        CanSpinNoti.SetActive(true);
        ShakeButton();
	}
	public void OpenSpin(){
		if (Counter > 0) {
			StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100153]);
		} else {
			if (LeanTween.isTweening (this.gameObject)) {
				LeanTween.cancel (this.gameObject);
			}
			if (IsInvoking ("ShakeButton")) {
				CancelInvoke ("ShakeButton");
			}
			TheMenuScript.GetInstance ().UiCenter ("IBank");
		}
	}
	void Update () {
		if(Counter > 0){
            // Counts down in real time, one second of countdown per real second.
            Counter -= Time.deltaTime;
            if(Counter <= 0){
                Counter = 0;
                // Setting the id to 1 lets OnReady take the ready branch next time without
                // comparing times.
                StaticHelper.GetUserProfile().getUserSettingMap()[1280].setItemId((ObscuredInt)1);
                SpinReady();
            }
            timerCounter.text = FormatUtils.TimeInMinHour(Counter);
		}
	}

	private void ShakeButton(){
		// Cancelling first stops a new loop from stacking on a running one. The button dips 13,
		// rises to 7, dips 13 and returns, then repeats after 0.6 s.
		if (LeanTween.isTweening (this.gameObject)) {
			LeanTween.cancel (this.gameObject);
		}
		LeanTween.moveLocalY (this.gameObject, gameObject_PosY - 13, 0.2f).setOnComplete(()=>{
			LeanTween.moveLocalY (this.gameObject, gameObject_PosY - 7, 0.2f).setOnComplete(()=>{
				LeanTween.moveLocalY (this.gameObject, gameObject_PosY - 13, 0.2f).setOnComplete(()=>{
					LeanTween.moveLocalY (this.gameObject, gameObject_PosY, 0.2f).setOnComplete(()=>{
						Invoke("ShakeButton",0.6f);
					});
				});
			});
		});
	}
}
