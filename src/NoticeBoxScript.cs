/*
 * Fills and drives a popup notice with a title, body text and either one centred confirm button or
 * a confirm/cancel pair. The three-argument Setup is the base: the two-button and ad variants call
 * it first, then re-enable the cancel button it hid and spread both buttons to x = 140 and x =
 * -140. Custom button captions are written 0.1 seconds later through StaticHelper.DispatchAfter.
 * Confirm and Cancel run the stored callback, then close the box through
 * PopUpBoardScript.KillNoticeBox and play a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeBoxScript : MonoBehaviour {

	public Text Topic;
	public Text Content;
	public Text confirm_txt;
    public Text ItemValue;


	public Image diamondIcon;
    public Image coinIcon;
    public Image elementBoxIcon;
	
	/// <summary>
	/// Signature shared by both stored callbacks: no arguments and no result.
	/// </summary>
	public delegate void DispatchCallback();

	public GameObject confirm_Btn;
	public GameObject cancel_Btn;

	/// <summary>
	/// Assigned by every Setup overload and may be null, in which case Confirm only closes the box
	/// and plays its sound.
	/// </summary>
	private DispatchCallback callback;
	/// <summary>
	/// Only the two-button overloads and SetupForAds assign this.
	/// </summary>
	private DispatchCallback cancelCallback;
	
	void Awake(){
	}

	public void Setup(string _topic,string _content,DispatchCallback _YesDc, DispatchCallback _NoDc){
		// The base call hides the cancel button and centres confirm, so the lines below must run
		// after it to undo that.
		Setup (_topic, _content, _YesDc);
		cancelCallback = _NoDc;

		confirm_Btn.SetActive (true);
		cancel_Btn.SetActive (true);

		// Keeps the button's current y and only moves x, so the vertical layout comes from the
		// prefab.
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(140f, confirm_Btn.GetComponent<RectTransform>().localPosition.y,0f);
		// Reads confirm's y rather than its own, so both buttons sit on one row.
		cancel_Btn.GetComponent<RectTransform>().localPosition = new Vector3(-140f, confirm_Btn.GetComponent<RectTransform>().localPosition.y,0f);
	}

	public void Setup(string _topic,string _content,DispatchCallback _YesDc,string _YesBtnTxt, DispatchCallback _NoDc,string _NoBtnTxt){
		Setup (_topic, _content, _YesDc);
		cancelCallback = _NoDc;
		
		confirm_Btn.SetActive (true);
		cancel_Btn.SetActive (true);
		
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(140f, confirm_Btn.GetComponent<RectTransform>().localPosition.y,0f);
		cancel_Btn.GetComponent<RectTransform>().localPosition = new Vector3(-140f, confirm_Btn.GetComponent<RectTransform>().localPosition.y,0f);

		// Captions are written after 0.1 s rather than at once; the lambda captures both strings
		// and looks up each button's child named Text.
		StaticHelper.DispatchAfter (this,()=>{
			confirm_Btn.transform.Find("Text").GetComponent<Text>().text = _YesBtnTxt; 
			cancel_Btn.transform.Find("Text").GetComponent<Text>().text = _NoBtnTxt;
		},0.1f);

	}

    /// <summary>
    /// Two-button box plus a prize line: ItemValue shows prizeString, and prizeId picks one icon (1
    /// coin, 2 diamond, 3 element box). Any other id leaves all three icons hidden.
    /// </summary>
    public void SetupForAds(string _topic, string _content, string prizeString, int prizeId, DispatchCallback _YesDc, DispatchCallback _NoDc)
    {
        Setup(_topic, _content, _YesDc);
        cancelCallback = _NoDc;

        confirm_Btn.SetActive(true);
        cancel_Btn.SetActive(true);

        confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(140f, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0f);
        cancel_Btn.GetComponent<RectTransform>().localPosition = new Vector3(-140f, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0f);

        // Icons are cleared first so a reused box does not keep the icon from an earlier prize.
        this.HideAllIcon();
        this.ItemValue.text = prizeString;

        if (prizeId == 1)
        {
            coinIcon.gameObject.SetActive(true);
        }
        else if (prizeId == 2)
        {
            diamondIcon.gameObject.SetActive(true);
        }
        else if (prizeId == 3)
        {
            elementBoxIcon.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Base single-button form: fills both texts, stores the confirm callback, hides cancel and
	/// moves confirm to x = 0 at its current y.
	/// </summary>
	public void Setup(string _topic,string _content,DispatchCallback _dc){
		Topic.text = _topic;
		Content.text = _content;
		callback = _dc;
		
		cancel_Btn.SetActive (false);
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(0f, confirm_Btn.GetComponent<RectTransform>().localPosition.y,0f);
	}

	/// <summary>
	/// Repeats the base steps itself rather than calling them, then sets the confirm caption after
	/// 0.1 s.
	/// </summary>
	public void Setup(string _topic,string _content,DispatchCallback _dc,string _btnTxt){
		Topic.text = _topic;
		Content.text = _content;
		callback = _dc;
		
		cancel_Btn.SetActive (false);
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(0f, confirm_Btn.GetComponent<RectTransform>().localPosition.y,0f);

		StaticHelper.DispatchAfter (this, ()=>{
			confirm_Btn.transform.Find("Text").GetComponent<Text>().text = _btnTxt;
		},0.1f);
	
	}

	/// <summary>
	/// The callback runs before KillNoticeBox, so code inside it still sees the box open; if it
	/// throws, the close and the sound are skipped.
	/// </summary>
	public void Confirm(){
		if (callback != null) {
						callback ();
				}

		PopUpBoardScript.KillNoticeBox ();

		SoundFXManager.GetInstance().PlayCollectItemOrMenu();
	}

	/// <summary>
	/// Same order as Confirm, using the cancel callback and the cancel sound.
	/// </summary>
	public void Cancel(){
		if (cancelCallback != null) {
						cancelCallback ();
				}

		PopUpBoardScript.KillNoticeBox ();

		SoundFXManager.GetInstance().PlayCancelButton();
	}

    /// <summary>
    /// Each icon is skipped if its inspector slot is left unassigned.
    /// </summary>
    private void HideAllIcon()
    {
        if (this.diamondIcon != null)
        {
            diamondIcon.gameObject.SetActive(false);
        }

        if (this.coinIcon != null)
        {
            coinIcon.gameObject.SetActive(false);
        }

        if (this.elementBoxIcon != null)
        {
            elementBoxIcon.gameObject.SetActive(false);
        }

    }
}
