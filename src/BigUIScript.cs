/*
 * Switches the game's full-screen pages by string key: UiCenter closes the page named in
 * CurrrentUI and, unless that closing was the request, opens the requested page and records its
 * key. Some pages are scene singletons that are only told to open or close. The storage box, build
 * room box and decoration list are prefabs loaded from Resources, kept in a field while open and
 * dropped on close. The class also exposes a static instance, keeps a money total and forwards a
 * few button clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class BigUIScript : MonoBehaviour {

	private const float intervalPerSec = 10f;
	public Camera UICamera;
	public Camera UICamera_OnParticle;
	public RectTransform MiddleCanvas_Transform;
	public Transform Canvas_Main;
	public Transform Canvas_RightSide_button;
	public Transform Canvas_OnParticle;
	public RectTransform referenceEmitLeft;
	public RectTransform referenceEmitRight;

	private string CurrrentUI;
	//all ui Variable
	private SellingQueueScript sellingQueueScript;
	private StorageBoxScript storageBoxScript;
	private BuildRoomBoxScript buildRoomBoxScript;
	private UnlockDecorationManager decorationManager;

	private static BigUIScript Instance;
	private double money = 0;
	public Text _tt;

	private float deltaTime = 0;
	private bool isStopClock = false;

	// ============== 外接資料
	public static BigUIScript GetInstance(){
		return Instance;
	}

	void Awake(){
		Instance = this;
		Init();
	}

	/// <summary>
	/// The total lives only in this object and is shown with a "z" suffix, e.g. adding 10 then 2.5
	/// displays 12.5z.
	/// </summary>
	public void MakeMoney(double _m){
		money += _m;
		_tt.text = money.ToString()+"z";
	}

	void Init(){
	}

	void Setup(){
	}

	void Opening(){
	}

	void Closing(){
	}


	public void ClickGemOrCash(){
		PopUpBoxScript.KickGiftBox();
		EntranceScript.GetInstance().ClickIAP();
	}
	public void ClickChips(){
		PopUpBoxScript.KickGiftBox();
		EntranceScript.GetInstance().ClickFriendChips();
	}

	public Camera GetCamera(){
		return UICamera;
	}

	public Transform GetCanvas_Main(){
		return Canvas_Main;
	}



	/// <summary>
	/// Works as a toggle: asking for the open page closes it and leaves CurrrentUI at "None", and
	/// asking for another page closes the current one and builds the new one. E.g. with
	/// "StorageBox" open, UiCenter("BuildBox") destroys the storage box, KillPage returns false,
	/// and BuildPage opens the build box.
	/// </summary>
	public void UiCenter(string targetUI){

		if(KillPage(targetUI)){
			//do nothing
		}else{
			BuildPage(targetUI);
		}


	}

	/// <summary>
	/// Returns true only when the request is served by closing: the target equals the open page, or
	/// the menu is open and "Urgent" is asked for. The click sound plays whenever the current key
	/// is not "None".
	/// </summary>
	private bool KillPage(string targetUI){

		bool returnValue = false;

		if(CurrrentUI!="None"){
			SoundFXManager.GetInstance().PlayMenuClick();
		}

		switch(CurrrentUI){
		case "None":
			break;
		case "Dummy":
			DestroyDummy();
			if(targetUI=="Dummy"){
				returnValue = true;
				CurrrentUI = "None";
			}
			break;
		case "TheMenu": 
			// Leaving the menu for "Urgent" keeps the black layer in, and nothing is built
			// afterwards because this case returns true.
			if(targetUI=="Urgent"){
				DestroyTheMenu2();
			}else{
				DestroyTheMenu();
			}
			if(targetUI=="TheMenu"|| targetUI == "Urgent"){
				returnValue = true;
				CurrrentUI = "None";
			}
			break;
		case "SellQueue":
			DestroySellQueue();
			if(targetUI=="SellQueue"){
				returnValue = true;
				CurrrentUI = "None";
			}
			break;
		case "StorageBox":
			DestroyStorageBox();
			if(targetUI=="StorageBox"){
				returnValue = true;
				CurrrentUI = "None";
			}
			break;
		case "BuildBox":
			DestroyBuildRoomBox();
			if(targetUI=="BuildBox"){
				returnValue = true;
				CurrrentUI = "None";
			}
			break;
		case "TownView": 
			DestroyTheTown();
			if(targetUI=="TownView"){
				returnValue = true;
				CurrrentUI = "None";
			}
			break;
		case "DecorateList":
			DestroyTheDecorateList ();
			if (targetUI == "DecorateList") {
				returnValue = true;
				CurrrentUI = "None";
			}
			break;
		}

		return returnValue;
	}

	private void BuildPage(string targetUI){

		if (targetUI == "None") {
			TopHintBar.GetInstance().gameObject.SetActive(false);
		} else {
			TopHintBar.GetInstance().gameObject.SetActive(true);
		}

		switch(targetUI){
		// Closing to "None" from another page lands here. E.g. from "SellQueue", KillPage destroys
		// the queue and returns false, then this branch records "None" and plays the exit sound.
		case "None":
			CurrrentUI = "None";
			SoundFXManager.GetInstance().PlayMenuExitLoad();
			break;
		case "Dummy":
			BuildDummy();
			CurrrentUI = "Dummy";
			break;
		case "TheMenu":
			BuildTheMenu();
			CurrrentUI = "TheMenu";
			break;
		case "SellQueue":
			BuildSellQueue();
			CurrrentUI = "SellQueue";
			break;
		case "StorageBox":
			BuildStorageBox();
			CurrrentUI = "StorageBox";
			break;
		case "BuildBox":
			BuildBuildRoomBox();
			CurrrentUI = "BuildBox";
			break;
		case "TownView":
			BuildTheTown();
			CurrrentUI = "TownView";
			break;
		case "DecorateList":
			BuildTheDecorateList ();
			CurrrentUI = "DecorateList";
			break;
		}
	}

	//-------   邏輯開始  --------
	//Dummy

	private void BuildDummy(){
	}
	private void DestroyDummy(){
	}


	//TownView
	private void BuildTheTown(){
		// The town and the menu share one sequence: side buttons out, black layer in, 3D objects
		// out, then the page opens. Their destroy methods run the opposite calls.
		SmallUIScript.GetInstance().OutButton();
		SmallUIScript.GetInstance().InBlack();
		SmallUIScript.GetInstance().Out3DObject();
		TownViewScript.GetInstance().Opening();

	}
	private void DestroyTheTown(){
		SmallUIScript.GetInstance().InButton();
		SmallUIScript.GetInstance().OutBlack();
		SmallUIScript.GetInstance().In3DObject();
		TownViewScript.GetInstance().Closing();

	}



	//TheMenu
	private void BuildTheMenu(){
		SmallUIScript.GetInstance().OutButton();
		SmallUIScript.GetInstance().InBlack();
		SmallUIScript.GetInstance().Out3DObject();
		TheMenuScript.GetInstance().Opening();
	}
	private void DestroyTheMenu(){
		SmallUIScript.GetInstance().InButton();
		SmallUIScript.GetInstance().OutBlack();
		SmallUIScript.GetInstance().In3DObject();
		TheMenuScript.GetInstance().Closing();
	}
	/// <summary>
	/// Same as DestroyTheMenu except that OutBlack is not called, so the black layer stays up.
	/// </summary>
	private void DestroyTheMenu2(){
		Debug.Log("222");

		SmallUIScript.GetInstance().InButton();
		SmallUIScript.GetInstance().In3DObject();
		TheMenuScript.GetInstance().Closing();
	}

	//SellQueue
	private void BuildSellQueue(){
		//直接叫出來
		SellingQueueScript.GetInstance().Opening();
	}
	/// <summary>
	/// The sell queue is a scene singleton, so it is only opened and closed, never instantiated.
	/// </summary>
	private void DestroySellQueue(){
		SellingQueueScript.GetInstance().Closing();
	}



	//StorageBox
	private void BuildStorageBox(){ 
		// The null check stops repeated builds from spawning a second box; DestroyStorageBox
		// clears the field so the next build loads a new one.
		if(storageBoxScript==null){
			GameObject _gg =  GameObject.Instantiate(Resources.Load("Melsatix/StorageBox")) as GameObject;
			// SetParent keeps the world transform, so the offsets are zeroed to put the edges on
			// the anchors and the local scale is reset to one.
			_gg.transform.SetParent(Canvas_Main);
			_gg.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			_gg.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			_gg.transform.localScale = Vector3.one;
			storageBoxScript = _gg.GetComponent<StorageBoxScript>();
			storageBoxScript.Setup();
			// The side buttons are hidden only when a box is actually created, and shown again
			// only when one is actually closed.
			SmallUIScript.GetInstance().OutButton();
		}
	}
	private void DestroyStorageBox(){

		if(storageBoxScript!=null){
			storageBoxScript.Closing();
			storageBoxScript = null;
			SmallUIScript.GetInstance().InButton();
		}
	}

	//BuildRoom
	private void BuildBuildRoomBox(){

		if(buildRoomBoxScript == null){
			GameObject _gg =  GameObject.Instantiate(Resources.Load("Melsatix/BuildRoomBox")) as GameObject;
			_gg.transform.SetParent(Canvas_Main);
			_gg.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			_gg.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			_gg.transform.localScale = Vector3.one;
			buildRoomBoxScript = _gg.GetComponent<BuildRoomBoxScript>();
			buildRoomBoxScript.Setup();
			buildRoomBoxScript.Opening();
		}
	}
	/// <summary>
	/// Passes the floor to the build room box only while it is open; otherwise the call does
	/// nothing.
	/// </summary>
	public void ConnectBuildRoomBox(SingleFloorScript _sfs){
		if(buildRoomBoxScript!=null){
			buildRoomBoxScript.SetRecall(_sfs);
		}
	}
	private void DestroyBuildRoomBox(){
		if(buildRoomBoxScript!=null){
			buildRoomBoxScript.Closing();
			buildRoomBoxScript = null;
		}
	}

	//DecorateList
	private void BuildTheDecorateList(){

		if(decorationManager == null){
			// Built like the storage box, but its local position is also zeroed, and it is set up
			// with 1 and opened here.
			GameObject _gg =  GameObject.Instantiate(Resources.Load("Melranor/UnlockDecorationManager")) as GameObject;
			_gg.transform.SetParent(Canvas_Main);
			_gg.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			_gg.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            _gg.transform.localPosition = Vector3.zero;
			_gg.transform.localScale = Vector3.one;
			decorationManager = _gg.GetComponent<UnlockDecorationManager>();
			decorationManager.Setup(1);
			decorationManager.Open();
		}
	}
	private void DestroyTheDecorateList(){
		if(decorationManager != null){
			decorationManager.Close();
			decorationManager = null;

		}
	}

	void Update(){
	}

	public void StopTheClock(bool isLock){
		isStopClock = isLock;
	}
	void ResetHR(){
	}
}
