/*
 * Keeps static handles to popup instances so that each kind of popup exists at most once. Each
 * Call method loads its prefab from Resources, instantiates it and parents it under the object
 * named BigUI, but only while its static slot is null. A call made while the popup already exists
 * does nothing, and its arguments are dropped. The matching Kill method destroys the instance and
 * clears the slot, so the next Call creates a fresh one.
 */
using UnityEngine;

public class PopUpBoardScript : MonoBehaviour {

	public static GameObject HeroDieBox;
	public static GameObject HeroReiveBox;
	public static GameObject NoticeBox;
	public static GameObject OfflineRewardBox;
	public static GameObject RebornBox;
	public static GameObject QuestStarBox;
	public static GameObject PopDiamondBox;
	public static GameObject Theater;
	public static GameObject FileAdDraw;
	public static GameObject welcomePack;
	public static GameObject SuperBossInfo;
    public static GameObject PopShopMenu;
	public static GameObject DIFFBOX;

	private static bool welcomePageChecked = false;
	public static GameObject DiamondPopUp = null;
	public static void CallDiamondPopUp(){
		if (DiamondPopUp == null) {
			DiamondPopUp = Instantiate(Resources.Load("MelsatixPrefab/BuyStone")) as GameObject;
			DiamondPopUp.transform.parent = GameObject.Find ("BigUI").transform;
		}
	}
	/// <summary>
	/// Destroy takes effect at the end of the frame, but the slot is cleared at once, so a Call
	/// later in the same frame creates a new instance.
	/// </summary>
	public static void KillDiamondPopUp(){
		if (DiamondPopUp != null) {
			Destroy(DiamondPopUp);
			DiamondPopUp = null;
		}
	}



	public static void KillNoticeBox(){
		if (NoticeBox != null) {
			Destroy (NoticeBox);
			NoticeBox = null;
		}
	}

	/// <summary>
	/// All four notice overloads share the NoticeBox slot, so a yes/no box cannot open while a
	/// plain notice is showing, and the reverse.
	/// </summary>
	public static void CallNoticeBox(string _topic, string _content, NoticeBoxScript.DispatchCallback _dc){
		if (NoticeBox == null) {
			NoticeBox = Instantiate( Resources.Load ("MelsatixPrefab/NoticeBox")) as GameObject;
			NoticeBox.GetComponent<NoticeBoxScript> ().Setup (_topic, _content, _dc);
			NoticeBox.transform.parent = GameObject.Find ("BigUI").transform;
		}
	}
	public static void CallNoticeBox(string _topic, string _content, NoticeBoxScript.DispatchCallback _dc, string _btnTxt){
		if (NoticeBox == null) {
			NoticeBox = Instantiate( Resources.Load ("MelsatixPrefab/NoticeBox")) as GameObject;
			NoticeBox.GetComponent<NoticeBoxScript> ().Setup (_topic, _content, _dc, _btnTxt);
			NoticeBox.transform.parent = GameObject.Find ("BigUI").transform;
		}
	}
	public static void CallYesNoBox(string _topic, string _content, NoticeBoxScript.DispatchCallback _YesAction, NoticeBoxScript.DispatchCallback _NoAction){
		if (NoticeBox == null) {
			NoticeBox = Instantiate( Resources.Load ("MelsatixPrefab/NoticeBox")) as GameObject;
			NoticeBox.GetComponent<NoticeBoxScript> ().Setup (_topic, _content, _YesAction, _NoAction);
			NoticeBox.transform.parent = GameObject.Find ("BigUI").transform;
		}
	}
	public static void CallTwoWordBox(string _topic, string _content, NoticeBoxScript.DispatchCallback _YesAction, string _YesText, NoticeBoxScript.DispatchCallback _NoAction, string _NoText){
		if (NoticeBox == null) {
			NoticeBox = Instantiate( Resources.Load ("MelsatixPrefab/NoticeBox")) as GameObject;
			NoticeBox.GetComponent<NoticeBoxScript> ().Setup (_topic, _content, _YesAction, _YesText, _NoAction, _NoText);
			NoticeBox.transform.parent = GameObject.Find ("BigUI").transform;
		}
	}

	/// <summary>
	/// diff is passed unchanged to PopDiamondScript.Setup.
	/// </summary>
	public static void CallPopDiamondBox(int diff){
		if (PopDiamondBox == null) {
			PopDiamondBox = Instantiate (Resources.Load ("MelsatixPrefab/PopDiamondBox")) as GameObject;
			PopDiamondBox.transform.parent = GameObject.Find ("BigUI").transform;
			PopDiamondBox.GetComponent<PopDiamondScript> ().Setup(diff);
			CheckFont ();
		}
	}
	public static void KillPopDiamondBox(){
		if (PopDiamondBox != null) {
			Destroy (PopDiamondBox);
			PopDiamondBox = null;
		}
	}

	public static void KillTheater(){
		if (Theater != null) {
			Destroy (Theater);
			Theater = null;
		}
	}

	/// <summary>
	/// Mode 0 opens on the item page and any other value on the diamond page. Opening starts the
	/// entry animation before the page is set up.
	/// </summary>
	public static void CallPopShop(int mode){
		if (PopShopMenu == null) {
			PopShopMenu = Instantiate (Resources.Load ("MelsatixPrefab/PopShopMenu")) as GameObject;
			PopShopMenu.transform.parent = GameObject.Find ("BigUI").transform;
			PopShopMenu.GetComponent<PopShopScript> ().Opening ();
			if (mode == 0) {
				PopShopMenu.GetComponent<PopShopScript> ().Setup_Item ();
			} else {
				PopShopMenu.GetComponent<PopShopScript> ().Setup_Diamond ();
			}
			CheckFont ();
		}
	}

	/// <summary>
	/// PopShopScript.Exit calls this after its closing tweens finish; calling it directly skips the
	/// exit animation.
	/// </summary>
	public static void KillPopShop(){
		if (PopShopMenu != null) {
			Destroy (PopShopMenu);
			PopShopMenu = null;
		}
	}

	private static void CheckFont(){
	}
}
