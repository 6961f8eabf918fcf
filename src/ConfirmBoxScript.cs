/*
 * Runs a pop-up confirmation dialog. Awake plays the scale and fade-in and sets the default
 * localized button labels. One of the Setup methods then sets the message, the callbacks, which
 * buttons and currency icons are visible, and the label text. Confirm or Cancel takes its stored
 * callback, clears both callbacks, calls the one it took, and fades the dialog out. When the fade
 * ends, PopUpBoxScript.KillconfirmBox removes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmBoxScript : MonoBehaviour {

    
    public Text Content;
    public Text confirm_txt;
    public Text cancel_txt;

    public RectTransform confirm_Btn;
    public RectTransform cancel_Btn;

    public RectTransform movable;
    public RectTransform background;

	public SpriteChooser coinImage;
	public SpriteChooser coinImage2;

    public GameObject exit;
    public delegate void DispatchCallback();
    /// <summary>
    /// Every Setup sets callback, but only the yes/no variants set cancelCallback.
    /// </summary>
    private DispatchCallback callback;
    private DispatchCallback cancelCallback;

    void Awake()
    {
        SetCamera();

        LeanTween.scale(movable, new Vector2(1f, 1f), 0.4f).setFrom(Vector3.zero);
        LeanTween.alpha(background, 0.5f, 0.4f).setFrom(0f);

		// These are default labels. Setup methods that take label strings write over them later.
		confirm_txt.text = GameText.getInstance ().langMap [100019];
		cancel_txt.text = GameText.getInstance ().langMap [100095];

    }
    void SetCamera()
    {
        // The canvas draws through the shared UI camera. overrideSorting lets it use its own
        // sorting order, and each Setup method applies it again.
        this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        this.GetComponent<Canvas>().overrideSorting = true;
    }

    public void Setup_YesNo(string _content, DispatchCallback _YesDc, DispatchCallback _NoDc,string _confirm,string _cancel)
    {
        // The labels are set before delegating, because the three-argument overload does not touch
        // the button texts.
        confirm_txt.text = _confirm;
        cancel_txt.text = _cancel;
        Setup_YesNo(_content, _YesDc, _NoDc);
        this.GetComponent<Canvas>().overrideSorting = true;
    }
    public void Setup_YesNo(string _content, DispatchCallback _YesDc, DispatchCallback _NoDc)
    {

		coinImage.gameObject.SetActive (false);
		coinImage2.gameObject.SetActive (false);
        exit.gameObject.SetActive(false);
        callback = _YesDc;
        cancelCallback = _NoDc;
        Content.text = _content;

        confirm_Btn.gameObject.SetActive(true);
        cancel_Btn.gameObject.SetActive(true);

        confirm_Btn.anchoredPosition3D = new Vector3(-133f, confirm_Btn.anchoredPosition3D.y, 0);
        // Cancel takes confirm's y, so both buttons sit on one row, placed symmetrically at x −133
        // and 133.
        cancel_Btn.anchoredPosition3D = new Vector3(133f, confirm_Btn.anchoredPosition3D.y, 0);

        GetComponent<Canvas>().overrideSorting = true;

        SoundFXManager.GetInstance().PlayPopUpCute();
    }

	public void Setup(string _content, DispatchCallback _dc,string _btnTxt)
    {
        confirm_txt.text = _btnTxt;
        Setup(_content, _dc);
        GetComponent<Canvas>().overrideSorting = true;
    }

    



	public void Setup(string _content,DispatchCallback _dc)
    {
		coinImage.gameObject.SetActive (false);
		coinImage2.gameObject.SetActive (false);
        exit.gameObject.SetActive(false);
        Content.text = _content;
        callback = _dc;
        cancel_Btn.gameObject.SetActive(false);
        // With only one button, confirm is centred at x 0 and cancel is hidden.
        confirm_Btn.anchoredPosition3D = new Vector3(0, confirm_Btn.anchoredPosition3D.y, 0);
        GetComponent<Canvas>().overrideSorting = true;
    }
	public void Setup_Coin(string _content, DispatchCallback _YesDc, DispatchCallback _NoDc,string coinNum){
		Setup_YesNo (_content,_YesDc,_NoDc);
		// This runs after Setup_YesNo because that method hides both icon images, which would undo
		// this icon.
		coinImage.ChangeSpriteWithSize_2D (0);
		coinImage.gameObject.SetActive (true);
		// The amount shown replaces the confirm label.
		confirm_txt.text = coinNum;
		GetComponent<Canvas>().overrideSorting = true;
	}

	public void Setup_Dia(string _content, DispatchCallback _YesDc, DispatchCallback _NoDc,string diaNum){
		Setup_YesNo (_content,_YesDc,_NoDc);
		coinImage.ChangeSpriteWithSize_2D (1);
		coinImage.gameObject.SetActive (true);
		confirm_txt.text = diaNum;
		GetComponent<Canvas>().overrideSorting = true;
	}

	public void Setup_Dia_Cancel(string _content, DispatchCallback _YesDc, DispatchCallback _NoDc,string diaNum,string _cancel){
		Setup_YesNo (_content,_YesDc,_NoDc);
		coinImage.ChangeSpriteWithSize_2D (1);
		coinImage.gameObject.SetActive (true);
		confirm_txt.text = diaNum;
		cancel_txt.text = _cancel;
		GetComponent<Canvas>().overrideSorting = true;
	}

	public void Setup_Dia_Frd(string _content, DispatchCallback _YesDc, DispatchCallback _NoDc,string diaNum,string frdNum){
		Setup_YesNo (_content,_YesDc,_NoDc);
		coinImage.ChangeSpriteWithSize_2D (1);
		coinImage.gameObject.SetActive (true);
		coinImage2.ChangeSpriteWithSize_2D (2);
		coinImage2.gameObject.SetActive (true);
		confirm_txt.text = diaNum;
		cancel_txt.text = frdNum;
        // Setup_Dia_Frd is the only setup here that shows exit. Every other path hides it through
        // Setup_YesNo, Setup or its own code.
        exit.gameObject.SetActive(true);
		GetComponent<Canvas>().overrideSorting = true;
	}

	public void Setup_Frd(string _content, DispatchCallback _YesDc, DispatchCallback _NoDc,string frdNum){
		Setup_YesNo (_content,_YesDc,_NoDc);
		coinImage.ChangeSpriteWithSize_2D (2);
		coinImage.gameObject.SetActive (true);
		coinImage2.gameObject.SetActive (false);
		confirm_txt.text = frdNum;
        exit.gameObject.SetActive(false);
        GetComponent<Canvas>().overrideSorting = true;
	}
    public void Confirm()
    {
        // Both callbacks are cleared before the call, so a second tap during the 0.3 s fade-out
        // finds nothing to run. The callback runs before the fade begins.
        DispatchCallback cb = callback;
        callback = null;
        cancelCallback = null;
        if (cb != null)
        {
            cb();
        }
        FadeOutAndExit();
    }

    public void Cancel()
    {
        // While the tutorial step is 2, Cancel does nothing and the dialog stays open.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
        {
            return;
        }
        DispatchCallback cb = cancelCallback;
        cancelCallback = null;
        callback = null;
        if (cb != null)
        {
            cb();
        }
        FadeOutAndExit();
    }

    public void Exit()
    {
        // Removes the dialog without running either callback, so it can also serve the exit button
        // directly.
        PopUpBoxScript.KillconfirmBox();
    }

    public void FadeOutAndExit()
    {
        LeanTween.alpha(background, 0f, 0.3f);
        // The dialog is removed only when the 0.3 s shrink completes.
        LeanTween.scale(movable, new Vector2(0f, 0f), 0.3f).setOnComplete(() =>
         {
             Exit();
         });
    }
}
