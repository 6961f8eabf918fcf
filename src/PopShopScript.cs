/*
 * Runs the shop popup: its opening and closing animations and the switch between the diamond page
 * and the item page. Each page is set up on its first visit through Setup_Diamond or Setup_Item,
 * which also set a done flag. Later visits through ChangePage only toggle the two page roots and
 * their movable panels. The diamond page hands its product list to PopShopDiaController and passes
 * the purchase manager on to it. A separate four-column product grid is built by onBoardProducts
 * and setupUpProduct from this class's own eight-entry catalogue.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;


public class PopShopScript : MonoBehaviour {


	public RectTransform Movable;
	public RectTransform HalfBlack;

	public InAppPurchaseManager inAppManager;

	private const string DIAMOND_PAGE = "Diamond";
	private const string ITEM_PAGE = "Item";

	public Transform ProductBoard;
	private List<GameObject> Product_list = new List<GameObject>();

	public PopShopDiaController popShopDiaController;
	public GameObject Diamond_movable;
	public GameObject Item_movable;
	public GameObject Product_prefab;

	/// <summary>
	/// Keyed by product id 1 to 8, with the same prices and stats as the catalogue in
	/// PopShopDiaController.
	/// </summary>
	private Dictionary<int, DataObject.GameCharacter> Diamond_list = new Dictionary<int, DataObject.GameCharacter>();

	public GameObject shop;
	public GameObject item;

	/// <summary>
	/// Set by the Setup methods so that ChangePage does not repeat a page's setup.
	/// </summary>
	private bool isDiamondDone = false;
	private bool isItemDone = false;

	private string currentPage;

	void Start(){
	}

	public void Setup_Diamond(){
		currentPage = DIAMOND_PAGE;
		Diamond_movable.SetActive (true);
		Item_movable.SetActive (false);

		// The controller needs the purchase manager before it reloads its scroller.
		popShopDiaController.Setup (inAppManager);
		shop.SetActive (true);
		item.SetActive (false);

		isDiamondDone = true;
	}
	public void Setup_Item(){
		currentPage = ITEM_PAGE;
		Item_movable.SetActive (true);
		Diamond_movable.SetActive (false);

		shop.SetActive (false);
		item.SetActive (true);

		isItemDone = true;
	}

	public void Opening(){
		// Fades the dim backdrop from 0 to about two-thirds opacity over 0.3 s, after a 0.06 s
		// delay.
		LeanTween.alpha (HalfBlack, 0.6666667f, 0.3f).setDelay (0.06f).setFrom (0f);

		// The panel starts 600 units above its rest position and drops to zero with an elastic
		// overshoot over 0.8 s.
		Movable.anchoredPosition3D = new Vector3 (0, 600, 0);
		LeanTween.move (Movable, Vector3.zero, 0.8f).setEase (LeanTweenType.easeOutElastic);
	}

	void OnDestroy(){
		inAppManager = null;
	}

	public void ChangePage(string PageName){
		if (PageName == DIAMOND_PAGE) {
			if (!isDiamondDone) {
				Setup_Diamond ();
			} else {
				Item_movable.SetActive (false);
				Diamond_movable.SetActive (true);
				shop.SetActive (true);
				item.SetActive (false);
			}
		} if (PageName == ITEM_PAGE) {
			if (!isItemDone) {
				Setup_Item ();
			} else {
				Item_movable.SetActive (true);
				Diamond_movable.SetActive (false);
				shop.SetActive(false);
				item.SetActive(true);
			}
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}

	public void Exit(){
		SoundFXManager.GetInstance().PlayPopExit();
		LeanTween.alpha (HalfBlack, 0f, 0.4f);
		LeanTween.move (Movable, new Vector3 (0, 1000, 0), 0.5f).setEase (LeanTweenType.easeInCubic);
		// The destroy waits 0.55 s, just longer than the 0.5 s slide and the 0.4 s fade, so the
		// popup is not removed mid-animation.
		StaticHelper.DispatchAfter (this, ()=>{
			PopUpBoardScript.KillPopShop();
		},0.55f);
	}

	private void onBoardProducts(){
		
		Product_prefab.SetActive (true);

		// Products are built only on the first call; later calls leave the existing grid as it is.
		if (Product_list.Count == 0) {
			for (int i = 0; i < Diamond_list.Count; i++) {
				GameObject NewProduct = Instantiate (Product_prefab);
				NewProduct.transform.parent = ProductBoard;
				NewProduct.GetComponent<RectTransform> ().localScale = Vector3.one;
				// Four columns 240 apart, at x = -360, -120, 120 and 360; rows step down by 300
				// from y = 175. Item i = 4 therefore lands at (-360, -125).
				NewProduct.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (
					(i % 4) * 240 - 360,
					175 - ((int)(i / 4f)) * 300,  
					1
				);
				// Dictionary keys start at 1, hence i + 1.
				setupUpProduct (i + 1, NewProduct);

				Product_list.Add (NewProduct);
			}
		}

		Product_prefab.SetActive (false);
	}

	private void setupUpProduct(int index, GameObject _go ){

		ChildRedirector cr = _go.GetComponent<ChildRedirector>();
		TextInputter ti = _go.GetComponent<TextInputter>();

		DataObject.GameCharacter gamC = Diamond_list[index];

		cr.GetObject (0).GetComponent<SpriteChooser> ().ChangeSprite (index - 1);

		// Product 8 shows no amount and hides child object 1.
		if(index == 8){
			ti.PutText (0, "");
			ti.PutText (1, "$ " + GameText.getInstance().Dummy);
			cr.GetObject (1).SetActive (false);
		}else{
			ti.PutText (1, "$ "+gamC.getBaseCost());

			ti.PutText (0, gamC.getHp() + GameText.getInstance().Dummy);

			cr.GetObject (1).SetActive (true);
			ti.PutText (2, "+"+gamC.getAttack()+"%");
		}
	}

	private void createProducts(){
		Diamond_list.Clear();
		DataObject.GameCharacter tempGC = new DataObject.GameCharacter();

		tempGC.setCharacterId (1);
		tempGC.setBaseCost (0.99);
		tempGC.setHp(80);
		tempGC.setAttack (1);
		tempGC.setCharacterDisplayName (tempGC.getHp () + " " + GameText.getInstance ().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

		tempGC = new DataObject.GameCharacter();
		tempGC.setCharacterId (2);
		tempGC.setBaseCost (1.99);
		tempGC.setHp(200);
		tempGC.setAttack (24);
		tempGC.setCharacterDisplayName (tempGC.getHp () + " " + GameText.getInstance ().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

		tempGC = new DataObject.GameCharacter();
		tempGC.setCharacterId (3);
		tempGC.setBaseCost (4.99);
		tempGC.setHp(550);
		tempGC.setAttack (48);
		tempGC.setCharacterDisplayName (tempGC.getHp () + " " + GameText.getInstance ().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

		tempGC = new DataObject.GameCharacter();
		tempGC.setCharacterId (4);
		tempGC.setBaseCost (9.99);
		tempGC.setHp(1300);
		tempGC.setAttack (61);
		tempGC.setCharacterDisplayName (tempGC.getHp () + " " + GameText.getInstance ().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

		tempGC = new DataObject.GameCharacter();
		tempGC.setCharacterId (5);
		tempGC.setBaseCost (19.99);
		tempGC.setHp(3000);
		tempGC.setAttack (86);
		tempGC.setCharacterDisplayName (tempGC.getHp () + " " + GameText.getInstance ().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

		tempGC = new DataObject.GameCharacter();
		tempGC.setCharacterId (6);
		tempGC.setBaseCost (39.99);
		tempGC.setHp(7000);
		tempGC.setAttack (110);
		tempGC.setCharacterDisplayName (tempGC.getHp () + " " + GameText.getInstance ().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

		tempGC = new DataObject.GameCharacter();
		tempGC.setCharacterId (7);
		tempGC.setBaseCost (98.99);
		tempGC.setHp(18000);
		tempGC.setAttack (125);
		tempGC.setCharacterDisplayName (tempGC.getHp () + " " + GameText.getInstance ().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

		tempGC = new DataObject.GameCharacter();
		tempGC.setCharacterId (8);
		tempGC.setCharacterDisplayName (GameText.getInstance().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

	}
}
