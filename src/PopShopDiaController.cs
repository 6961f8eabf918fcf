/*
 * Feeds a fixed catalogue of eight priced products into an EnhancedScroller as rows of three.
 * Awake builds the catalogue, keyed by ids 1 to 8, and works out the row count. Setup must then be
 * called with the purchase manager: it makes this object the scroller's delegate and reloads the
 * scroller. The scroller then asks GetNumberOfCells for the row count and GetCellView for each
 * row, which slices the catalogue and hands the slice and the manager to a recycled
 * PopShopDiaObject cell.
 */
using UnityEngine;
using System.Collections.Generic;

using EnhancedUI;
using EnhancedUI.EnhancedScroller;

using System;

public class PopShopDiaController : MonoBehaviour, IEnhancedScrollerDelegate
{

	public EnhancedScroller myScroller;
	public PopShopDiaObject ListObject_pf;

	private InAppPurchaseManager inAppManager;
	/// <summary>
	/// Keyed by product id starting at 1; GetCellView depends on the keys running from 1 with no
	/// gaps.
	/// </summary>
	private Dictionary<int, DataObject.GameCharacter> Diamond_list = new Dictionary<int, DataObject.GameCharacter>();

	/// <summary>
	/// Number of scroller rows, recomputed by calListSize from the catalogue size.
	/// </summary>
	private int listSize = 1;

	void Awake(){
		init ();
	}


	void Start ()
	{
	}

	void test ()
	{
		Invoke ("Setup", 1f);
	}

	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		return listSize;
	}

	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		// Every row takes the prefab's own height, so all rows are the same size.
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		PopShopDiaObject cellView = scroller.GetCellView (ListObject_pf) as PopShopDiaObject;

		List<DataObject.GameCharacter> tempList = new List<DataObject.GameCharacter>();

		int numberInRow = 3;
		int listSize = 3;

		// The last row may be partial. With eight products, row 2 starts at 6, and 6 + 3 >= 8, so
		// it holds 8 - 6 = 2 items.
		if(dataIndex * numberInRow + numberInRow >= Diamond_list.Count){
			numberInRow = Diamond_list.Count - dataIndex * numberInRow;
		}

		for(int i = 0; i < numberInRow; i++){
			// Keys are 1-based, so row 1, slot 0 reads key 1 * 3 + 0 + 1 = 4.
			tempList.Add( Diamond_list[ dataIndex * listSize + i + 1] );
		}

		cellView.Setup (dataIndex, tempList, inAppManager);
		return cellView;
	}

	private void init(){
		createProducts ();
		calListSize ();
	}

	public void Setup(InAppPurchaseManager iam){
		inAppManager = iam;

		myScroller.Delegate = this;
		myScroller.ReloadData();

		// Parks the template prefab at x = 1000 so the original stays out of view while its copies
		// serve as cells.
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1000, 0);
	}

	void calListSize ()
	{

		// Rounds up to whole rows: 8 / 3 truncates to 2, and the remainder of 2 adds a third row.
		listSize = (int)(Diamond_list.Count / 3f);

		if(Diamond_list.Count % 3 != 0){
			listSize++;
		}
	}

	void createProducts(){
		// Cleared first so a repeated call rebuilds the catalogue instead of throwing on duplicate
		// keys.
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
		// Entry 8 gets only an id and a display name; its cost, hp and attack keep whatever values
		// GameCharacter starts with.
		tempGC.setCharacterId (8);
		tempGC.setCharacterDisplayName (GameText.getInstance().Dummy);
		Diamond_list.Add (tempGC.getCharacterId(), tempGC);

	}

}
