/*
 * Renders one scroller row of up to three product buttons and turns a tap into a purchase request.
 * Setup stores the row's products and the purchase manager. makeList then reuses or creates the
 * button objects, names each one by its slot index and fills in its text and icons. The input
 * handlers share drag state: upLevel_down resets it, OnDrag marks the gesture as a drag and
 * scrolls the view itself, and upLevel ignores the tap if a drag happened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class PopShopDiaObject : EnhancedScrollerCellView
{
	private List<DataObject.GameCharacter> casheList;
	public GameObject ObjectList;

	public Transform ListParent;
	public GameObject ItemObject_pf;

	private List<GameObject> ItemList = new List<GameObject>();

	private bool firstFrame = true;
	private int dataIndex;

	private InAppPurchaseManager inAppManager;
	private bool isDragged;
	private Vector3 lastPos;

	public void Setup ( int i, List <DataObject.GameCharacter> _gc, InAppPurchaseManager iam )
	{

        // Only z is zeroed; x and y are kept.
        gameObject.GetComponent<RectTransform> ().anchoredPosition3D =  new Vector3 (
			gameObject.GetComponent<RectTransform> ().anchoredPosition3D.x,
			gameObject.GetComponent<RectTransform> ().anchoredPosition3D.y,
			0
		);

		Debug.Log (_gc.Count);

		casheList = _gc;
		dataIndex = i;
		inAppManager = iam;

		makeList ();

	}

	public void upLevel(GameObject button){
		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		bool isGoodToGo = false;
        // The button's name is its slot index, set in makeList, so it must parse as an integer
        // even before the drag check.
        DataObject.GameCharacter gamC = casheList[Convert.ToInt32(button.name)];

		if(isDragged){
			return;
		}

		// Product 8 calls RecoverLastItem rather than sending a purchase request.
		if(gamC.getCharacterId() == 8){
			inAppManager.RecoverLastItem();
		}else{
			inAppManager.InAppPurchaseRequest (gamC.getCharacterId(), gameObject);
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
		return;
	}

	public void upLevel_down(){
		firstFrame = true;
		isDragged = false;
	}

	public void OnDrag(){
		if (firstFrame) {
			isDragged = true;
			firstFrame = false;
			lastPos = Input.mousePosition;
			// Pulls a position that has overshot the 0..1 range back just inside it before
			// velocity is applied.
			if (ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition > 1) {
				ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0.99f;
			} else if (ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition < 0) {
				ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0.01f;
			}
		} else {
			Vector3 tempVecPos = Input.mousePosition;
			// Scales the vertical pointer movement by screen height: on a 1500 px screen a 30 px
			// move gives 30 / 1500 * 750 = 15, which becomes a velocity of 750.
			float tempCalValuePos = (tempVecPos.y-lastPos.y) / Screen.height * 750f;

			ObjectList.GetComponent<ScrollRect> ().velocity = new Vector2 (0, tempCalValuePos * 50);
			lastPos = Input.mousePosition;
		}
	}
	private void makeList(){
		// The template is active only while cloning, so the copies start active.
		ItemObject_pf.SetActive (true);

		for(int i = 0; i < 3; i ++){
			if (casheList.Count > i) {
				if (ItemList.Count <= i) {
					GameObject NewItem = Instantiate (ItemObject_pf);
					NewItem.transform.parent = ListParent;
					// Assigning parent keeps the world transform, so the scale is reset to one
					// inside the new parent.
					NewItem.GetComponent<RectTransform> ().localScale = Vector3.one;
					ItemList.Add (NewItem);
				}
				ItemList [i].name = i.ToString ();
				// The three slots sit at x = -330, 0 and 330.
				ItemList [i].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (
					i * 330 - 330,
					0,  
					0
				);
				setupUpProduct (i, ItemList[i]);
			} else if (ItemList.Count > i) {
				// Unused slots are parked at x = 2000 rather than destroyed, so a later row with
				// more products can reuse them.
				ItemList [i].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (
					2000,
					0,  
					0
				);
			}
		}
		ItemObject_pf.SetActive (false);
	}

	private void setupUpProduct(int index, GameObject _go ){

		ChildRedirector cr = _go.GetComponent<ChildRedirector>();
		TextInputter ti = _go.GetComponent<TextInputter>();

        DataObject.GameCharacter gamC = casheList[index];

		// Sprites are indexed from 0 and ids from 1.
		cr.GetObject (0).GetComponent<SpriteChooser> ().ChangeSprite (gamC.getCharacterId() -1);

		if(gamC.getCharacterId() == 8){
			ti.PutText (0, GameText.getInstance().Dummy);
			ti.PutText (1, "");
			cr.GetObject (1).SetActive (false);
			cr.GetObject (2).SetActive (false);
            cr.GetObject(3).SetActive(false);
        }else{
			ti.PutText (1, "$ "+gamC.getBaseCost());

			ti.PutText (0, gamC.getHp().ToString() + " " + GameText.getInstance ().Dummy);

			cr.GetObject (1).SetActive (true);
			cr.GetObject (2).SetActive (true);
            cr.GetObject(3).SetActive(true);
            ti.PutText (2, "+" + gamC.getAttack()+"%");
            // Product 1 shows its price and hp but hides the same three child objects as product
            // 8.
            if (gamC.getCharacterId() == 1)
            {
                cr.GetObject(1).SetActive(false);
                cr.GetObject(2).SetActive(false);
                cr.GetObject(3).SetActive(false);
            }
        }
	}
}
