/*
 * Drives one reward-box slot in a list of boxes. Setup chooses a path by index: slot 0 is the
 * timed box, and the others show a static rarity label. The timed box reads an end time from the
 * user settings and compares it with UnbiasedTime's clock. Before that time, a self-rescheduling
 * timer refreshes the countdown and the gem cost. After it, the box switches to the openable state
 * and plays a repeating bounce animation. dataInput and dataInputII each cancel both pending
 * Invoke loops before choosing which of the None, Opening or CanOpen panels is active, so
 * switching a slot never leaves a stale loop running.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class RewardBoxObject : MonoBehaviour {
	public TextInputter TI;
	public Image Icon;
	public SpriteChooser Icon_sc;
    public SpriteChooser[] bg;
    public GameObject bbg;
	public GameObject CanOpen;
	public GameObject Opening;
	public GameObject None;

	/// <summary>
	/// Mirrors which of the three state panels is active. Nothing in this class reads or writes it
	/// after initialisation; the panels' activeSelf flags carry the real state.
	/// </summary>
	private string status = "None";//"Opening"/"CanOpen"/"None"
	private int dataIndex;
	private DataObject.UserPresent userPresent;
	private int dic_id;

	/// <summary>
	/// Gem price to finish the current wait, refreshed by timer and shown in the confirm box of
	/// skipWithDiamond.
	/// </summary>
	private ObscuredDouble cost = 0;
	private bool isSelected;

    /// <summary>
    /// Slot 0 always takes the timed path; any other index is treated as a plain rarity box.
    /// </summary>
    public void Setup(int _dataIndex){
		dataIndex = _dataIndex;
		if (_dataIndex == 0) {
			dataInputII (_dataIndex);
		} else {
			dataInput (_dataIndex);
		}
	}

    /// <summary>
    /// Puts the box into its idle look: sprite 0 on every background, the None panel shown, and
    /// both Invoke loops stopped. c[_dataIndex] picks the rarity colour, so _dataIndex must be 1 to
    /// 3 here; index 2, for example, shows rarity 3 in yellow.
    /// </summary>
    public void dataInput(int _dataIndex)
    {
        Icon_sc.ChangeSpriteWithSize_2D(_dataIndex);
        Color[] c = new Color[4];
        c[1] = Color.cyan;
        c[2] = Color.yellow;
        c[3] = Color.magenta;
        TI.PutText(4, GameText.getInstance().GetBoxRarity(_dataIndex + 1).colorWord(c[_dataIndex]));
        int type = 1;
        switch (type)
        {
            case 1:
                TI.PutText(2, 10);
                break;
            case 2:
                TI.PutText(2, 30);
                break;
            case 3:
                TI.PutText(2, 80);
                break;
            default:
                break;
        }

        bg[0].ChangeSprite(0);
        bg[1].ChangeSprite(0);
        bg[2].ChangeSprite(0);
        if (IsInvoking("timer"))
        {
            CancelInvoke("timer");
        }
        if (IsInvoking("markAnimate"))
        {
            CancelInvoke("markAnimate");
        }
        bbg.SetActive(false);
        if (!None.activeSelf)
        {
            None.SetActive(true);
        }
        if (CanOpen.activeSelf)
        {
            CanOpen.SetActive(false);
        }
        if (Opening.activeSelf)
        {
            Opening.SetActive(false);
        }
    }

	/// <summary>
	/// Cancelling first matters because timer calls back into this method once the wait has passed;
	/// without it a second timer or animation loop would pile up.
	/// </summary>
	public void dataInputII(int _dataIndex){
		var _up = StaticHelper.GetUserProfile ();
		// The setting value is stored as an OLE Automation date (days as a double), which
		// FromOADate turns back into a DateTime.
		DateTime endTime = DateTime.FromOADate ((double)_up.getUserSettingMap () [1282].getItemValue ());
		DateTime now = UnbiasedTime.Instance.Now ();

		if (IsInvoking ("timer")) {
			CancelInvoke ("timer");
		}
		if (IsInvoking ("markAnimate")) {
			CancelInvoke ("markAnimate");
		}

		// Past the end time the box is ready: sprite 2, CanOpen shown, and the bounce loop
		// started.
		if (now > endTime) {
            bg[0].ChangeSprite(2);
            bg[1].ChangeSprite(2);
            bg[2].ChangeSprite(2);
            bbg.SetActive(false);
            if (!CanOpen.activeSelf)
            {
                CanOpen.SetActive(true);
            }
            if (None.activeSelf)
            {
                None.SetActive(false);
            }
            if (Opening.activeSelf)
            {
                Opening.SetActive(false);
            }
            markAnimate();
        } else {
            bg[0].ChangeSprite(1);
            bg[1].ChangeSprite(1);
            bg[2].ChangeSprite(1);
            bbg.SetActive(true);
            if (!Opening.activeSelf)
            {
                Opening.SetActive(true);
            }
            if (None.activeSelf)
            {
                None.SetActive(false);
            }
            if (CanOpen.activeSelf)
            {
                CanOpen.SetActive(false);
            }

            // Still waiting: shows the remaining time once, then timer takes over the periodic
            // refresh.
            TimeSpan timeDiff = endTime - now;
            TI.PutText(1, timeDiff, 1);
            timer ();
		}

	}

	/// <summary>
	/// Selection overrides the background with sprite 3. Deselecting restores whatever dataInputII
	/// or dataInput would have chosen, re-reading the end time for slot 0 so the ready or waiting
	/// look matches the clock right now.
	/// </summary>
	public void setIsSelected(bool _b){
		isSelected = _b;
		if (isSelected) {
			bg [0].ChangeSprite (3);
            bg[1].ChangeSprite(3);
            bg[2].ChangeSprite(3);
            bbg.SetActive(false);
        } else if (dataIndex==0){
			var _up = StaticHelper.GetUserProfile ();
			DateTime endTime = DateTime.FromOADate ((double)_up.getUserSettingMap () [1282].getItemValue ());
			DateTime now = UnbiasedTime.Instance.Now ();
			if (now > endTime) {
                bg[0].ChangeSprite(2);
                bg[1].ChangeSprite(2);
                bg[2].ChangeSprite(2);
                bbg.SetActive(false);
            } else {
                bg[0].ChangeSprite(1);
                bg[1].ChangeSprite(1);
                bg[2].ChangeSprite(1);
                bbg.SetActive(true);
            }
			
		} else {
			bg [0].ChangeSprite (0);
            bg[1].ChangeSprite(0);
            bg[2].ChangeSprite(0);
            bbg.SetActive(false);
        }
	}

	/// <summary>
	/// Runs about every 9.8 s through Invoke. The gem cost is one gem per 10 seconds left,
	/// truncated: 300 s remaining costs 30, and 9 s costs 0.
	/// </summary>
	public void timer(){
		var _up = StaticHelper.GetUserProfile ();
		DateTime endTime = DateTime.FromOADate ((double)_up.getUserSettingMap () [1282].getItemValue ());
		DateTime now = UnbiasedTime.Instance.Now ();

		//record the money need gems to end
		TimeSpan timeDiff = endTime - now;
		TI.PutText (1, timeDiff, 1);
		TI.PutText (2, (int)(timeDiff.TotalSeconds * 0.1));
		cost = (int)(timeDiff.TotalSeconds * 0.1);
		// The next tick is scheduled before the expiry check. When time has run out, dataInputII
		// cancels that tick and switches the slot to its ready state.
		Invoke ("timer",9.8f);
		if (timeDiff.TotalSeconds < 0) {
			dataInputII (dataIndex);
		}

	}

	/// <summary>
	/// Returns true as soon as any present in the profile has a finish time still in the future;
	/// with no presents it returns false.
	/// </summary>
	private bool checkOtherBoxOpening(){
		var _up = StaticHelper.GetUserProfile ();
		DateTime now = UnbiasedTime.Instance.Now ();
		foreach (DataObject.UserPresent up in _up.getUserPresentMap().Values)
		{
			DateTime endTime = StaticHelper.getTimeFromJavaLong(up.getUserPresentFinishTime());
			if (now < endTime) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts the wait for the present keyed by dic_id: the start is now, and the finish is now
	/// plus its total time in whole seconds. The profile is then written back.
	/// </summary>
	private void startOpening(){
		var _up = StaticHelper.GetUserProfile ();
		DateTime now = UnbiasedTime.Instance.Now ();
		DataObject.UserPresent up = _up.getUserPresentMap () [dic_id];
		up.setUserPresentStartTime (StaticHelper.getTimeInJavaLong (now));
		up.setUserPresentFinishTime (
			StaticHelper.getTimeInJavaLong (
				now+new TimeSpan(0,0,(int)(double)up.getUserPresentTotalTime())
			)
		);
		userPresent = up;
		StaticHelper.UpdateUserProfile (_up);
	}

	/// <summary>
	/// Sets both start and finish to now, so any end-time check immediately sees the present as
	/// finished.
	/// </summary>
	private void skipWait(){
		var _up = StaticHelper.GetUserProfile ();
		DateTime now = UnbiasedTime.Instance.Now ();
		DataObject.UserPresent up = _up.getUserPresentMap () [dic_id];
		up.setUserPresentStartTime (StaticHelper.getTimeInJavaLong (now));
		up.setUserPresentFinishTime (StaticHelper.getTimeInJavaLong (now));
		userPresent = up;
		StaticHelper.UpdateUserProfile (_up);
	}

	/// <summary>
	/// Asks for confirmation with the current cost. skipWait runs only if the user's diamond count
	/// covers that cost when the dialog is confirmed; cancelling does nothing.
	/// </summary>
	private void skipWithDiamond(){
		var _up = StaticHelper.GetUserProfile ();
		PopUpBoxScript.CallConfirmBox_Dia (GameText.getInstance ().langMap [100033],
			delegate {
				//for those skip gem
				if ((double)cost <= (double)_up.getUserDiamond ()) {
					skipWait ();
				}
			},
			delegate {

			},cost.ToString()
		);
	}

	public int GetBoxType(){
		return dataIndex;
	}

    //mark
    static ConfirmBoxScript.DispatchCallback ava;
    /// <summary>
    /// One bounce cycle: squash and drop, stretch and rise, then settle. Each step takes 0.3 s, and
    /// the steps start at 0, 0.31 and 0.62 s. The loop then re-schedules itself after 2.4 s, so the
    /// icon rests about 1.5 s between bounces.
    /// </summary>
    private void markAnimate()
    {
		float _t = 0.3f;
		LeanTween.moveY (Icon.rectTransform, -0.05f, _t).setEase (LeanTweenType.easeOutCirc);
		LeanTween.scale (Icon.rectTransform, new Vector3 (1.5f, 0.6f, 1f), _t).setEase (LeanTweenType.easeOutCirc);
		LeanTween.moveY (Icon.rectTransform, 0.05f, _t).setEase (LeanTweenType.easeOutCirc).setDelay(_t+0.01f);
		LeanTween.scale (Icon.rectTransform, new Vector3 (0.6f, 1.5f, 1f), _t).setEase (LeanTweenType.easeOutCirc).setDelay(_t+0.01f);
		LeanTween.moveY (Icon.rectTransform, 0.0f, _t).setEase (LeanTweenType.easeOutCirc).setDelay((_t+0.01f)*2);
		LeanTween.scale (Icon.rectTransform, new Vector3 (1f, 1f, 1f), _t).setEase (LeanTweenType.easeOutCirc).setDelay((_t+0.01f)*2);
		Invoke ("markAnimate", _t * 8);
	}

    /// <summary>
    /// Opens the gift-box popup for this slot and highlights it; the popup receives this object so
    /// it can act on the slot.
    /// </summary>
    public void OnClick()
    {
        PopUpBoxScript.CallGiftBoxOpener(dataIndex, this);
        setIsSelected(true);
    }

}
