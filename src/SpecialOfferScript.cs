/*
 * Shows a timed special offer popup. Start keeps the gift box animation replaying every 0.8 s and
 * hides the panel, and Setup pops the panel in and sets the end time. Update refreshes the
 * remaining time once a second. The purchase button sends request 9 to InAppPurchaseManager, and
 * the page closes itself when user setting 804 reaches 1.
 */
using AssemblyCSharp;
using UnityEngine;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class SpecialOfferScript : MonoBehaviour,IUserSettingListener {
	
	public Animation GiftBox_Rotate;
	public RectTransform Movable;
	public GameObject PurchaseButton;
    public GameObject superBack;

	public Text TimeText;
	private double remainSeconds;
	private float count;
	private DateTime nowTime;
	private DateTime offerEndTime;
	void Start ()
	{
		GiftBox_Rotate.Stop();
		KeepRotate();
		Movable.transform.localScale = Vector3.zero;
		Invoke ("Setup",0.5f);
        superBack.SetActive(false);
	}

	public void Setup(DateTime _offerEndTime){
		superBack.SetActive(true);

		// The scale overshoots to 1.1, settles to 0.95 and then to 1, over 0.55 s in all.
		LeanTween.scale(Movable, new Vector3(1.1f, 1.1f, 1.1f), 0.3f).setEase(LeanTweenType.linear).setOnComplete(()=>{
			LeanTween.scale(Movable, new Vector3(0.95f, 0.95f, 0.95f), 0.15f).setEase(LeanTweenType.linear).setOnComplete(()=>{
				LeanTween.scale(Movable, Vector3.one, 0.1f).setEase(LeanTweenType.linear);
			});
		});
		offerEndTime = _offerEndTime;
        nowTime = StaticHelper.getTimeNow();
        remainSeconds = (offerEndTime - nowTime).TotalSeconds;

        TimeText.text = FormatUtils.TimeInMinHour(remainSeconds);
	}

	void KeepRotate(){
		GiftBox_Rotate.Play();
		Invoke("KeepRotate",0.8f);
	}

	public void PurchasePack(){
		InAppPurchaseManager.GetInstance().InAppPurchaseRequest(9,PurchaseButton);
	}

	public void UserSettingUpdated () {
		if ((double)StaticHelper.getUserSettingMapItem ((ObscuredInt)804).getItemValue () >= 1.0d) {
			ClosePage ();
		}
	}

	public void ClosePage(){
        superBack.SetActive(false);
		LeanTween.scale(Movable, Vector3.zero, 0.2f).setEase(LeanTweenType.linear).setOnComplete(()=>{Destroy(this.gameObject);});
	}

	void Update () {
		count += Time.deltaTime;
        if(count >= 1.0f){
            nowTime = StaticHelper.getTimeNow();

            remainSeconds = (offerEndTime - nowTime).TotalSeconds;

            TimeText.text = FormatUtils.TimeInMinHour(remainSeconds);
            // Resetting to 0 instead of subtracting 1 drops any overshoot, so refreshes drift
            // slightly later than whole seconds.
            count = 0;
        }
	}
}
