/*
 * Keeps one shared catalog of 40 decoration items and resolves each item to a prefab held by
 * EntranceScript. initDatabase stores a callback, fills the catalog with fixed values keyed by
 * item id, then calls that callback, so GetDecoMap returns an empty dictionary until initDatabase
 * has run. A map id from 1 to 6 chooses which EntranceScript array is used. GetDecoObj indexes
 * that array by item id for map 1, and by the user's stored purchase value for the other maps.
 * GetDecoMaxNum reports how many entries the latter maps allow.
 */
using UnityEngine;
using System.Collections.Generic;

using DataObject;

/// <summary>
/// Every method reads the static instance's dictionary. The public constructor still allows extra
/// instances, each with its own dictionary that stays empty until its own initDatabase call.
/// </summary>
public class BuildingDatabase {

	/// <summary>
	/// Takes no arguments and returns nothing. It is invoked exactly once per initItemList run,
	/// after all entries have been added.
	/// </summary>
	public delegate void DispatchCallback();
	
	// Reference
	private DispatchCallback callBack;
	
	// Member Data
	private Dictionary<int , GameItem> decorationMap = 
		new Dictionary<int, GameItem>();
	
	//-------------------------------------------------------------------------
	
	public BuildingDatabase ()
	{		
	}
	
	//-------------------------------------------------------------------------

	private static BuildingDatabase instance = new BuildingDatabase();
	/// <summary>
	/// The instance is created by the static field initializer before first use, so this never
	/// returns null. It returns the same object on every call.
	/// </summary>
	public static BuildingDatabase getInstance() 
	{
		return instance;
	}
	
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	public Dictionary<int , GameItem> GetDecoMap()
	{
		// Returns the dictionary the class itself fills, so entries a caller adds or removes
		// change the catalog every other caller sees. Keys equal item ids, from 1 to 40 after
		// initialization.
		return decorationMap;
	}
	
	
	/// <summary>
	/// Map ids 1 to 6 select six different EntranceScript arrays. Any other id, such as 0 or 7,
	/// falls through to the same array as map 1.
	/// </summary>
	public GameObject[] GetDecoObjArray( int mapID )
	{
		GameObject[] goArray;
		// The case numbers here must match those in GetDecoObj and GetDecoMaxNum, because all
		// three treat a map id as the same category.
		switch( mapID )
		{
			// 시설물 등록
			case 1:
			   goArray = EntranceScript.GetInstance().GetOtherItemArray();			
			   break;
			
			// 화분 등록
			case 2:				
			   goArray = EntranceScript.GetInstance().GetTreeArray();			
			   break;
			// 책상등록
			case 3:				
			   goArray = EntranceScript.GetInstance().GetChairArray();			
			   break;	
				   
			// 파라솔등록
			case 4:				
			   goArray = EntranceScript.GetInstance().GetBeachUmbrellaArray();			
			   break;
			
			// ㅂㅏ닥 등록
			case 5:				
			   goArray = EntranceScript.GetInstance().GetBeachPadArray();			
			   break;
			
			// 간판등록
			case 6:				
			   goArray = EntranceScript.GetInstance().GetDoorSignArray();			
			   break;
			
			default:				
			   goArray = EntranceScript.GetInstance().GetOtherItemArray();			
			   break;
		}
		return goArray;
	}
		
	public GameObject GetDecoObj( GameItem _GI)
	{
		// This object is the return value only when the item's map id is outside 1 to 6. Every
		// listed case replaces it with a prefab from an EntranceScript array.
		GameObject _object = new GameObject();
		// Stays 0 when the user profile has no entry for this item, so maps 2 to 6 then fall back
		// to the first prefab of their array.
		int purchaseImage = 0;
		
		// The user decoration map is keyed by the same item id as the catalog. Its purchased value
		// is cast to int and later used directly as an array index.
		if ( StaticHelper.GetUserProfile().getUserDecorationMap().ContainsKey( _GI.getItemId()) )
		    purchaseImage = (int)StaticHelper.GetUserProfile().getUserDecorationMap()[_GI.getItemId()].getItemPurchased();
		
		// For a map id outside 1 to 6, no case matches and the empty object created above is
		// returned.
		switch((int)_GI.getItemMapId())
		{
			// 시설물 등록
			case 1:
			   // Map 1 ignores the purchase value and uses the item id minus one. Item 5 gives
			   // index 4, and item 40 gives index 39, so this array needs at least 40 entries for
			   // every map 1 item in the catalog.
			   _object = EntranceScript.GetInstance().GetOtherItemArray()[(int)_GI.getItemId()-1];			
			   break;
			
			// 화분 등록
			case 2:				
			   // The purchase value must be below this array's length, which is what GetDecoMaxNum
			   // returns for map 2. For example, a stored value of 2 selects the third tree
			   // prefab, and a value equal to the length throws IndexOutOfRangeException.
			   _object = EntranceScript.GetInstance().GetTreeArray()[purchaseImage];			
			   break;
			// 책상등록
			case 3:				
			   // Same rule as map 2: the purchase value indexes the chair array and must be
			   // smaller than its length.
			   _object = EntranceScript.GetInstance().GetChairArray()[purchaseImage];			
			   break;	
				   
			// 파라솔등록
			case 4:				
			   // Catalog item 3 uses this map and allows up to 12 purchases. Each purchase value
			   // picks the umbrella prefab at that position.
			   _object = EntranceScript.GetInstance().GetBeachUmbrellaArray()[purchaseImage];			
			   break;
			
			// ㅂㅏ닥 등록
			case 5:				
			   // Catalog item 4 uses this map. Its stored purchase value selects the pad prefab in
			   // the same way as the cases above.
			   _object = EntranceScript.GetInstance().GetBeachPadArray()[purchaseImage];			
			   break;
			
			// 간판등록
			case 6:				
			   // No catalog entry created in initItemList has map id 6, so this case is reached
			   // only for a GameItem whose map id was set elsewhere.
			   _object = EntranceScript.GetInstance().GetDoorSignArray()[purchaseImage];			
			   break;			
		}
		
		return _object;
	}
	
	/// <summary>
	/// Gives the number of choices for a map id, so the valid purchase-value indices for maps 2 to
	/// 6 run from 0 to the result minus one. An id outside 1 to 6 returns 0.
	/// </summary>
	public int GetDecoMaxNum( int MapID )
	{
		int maxNum = 0;
		switch( MapID )
		{
			// 시설물 등록
			case 1:
			   // Map 1 reports 1 regardless of the other item array's length, because GetDecoObj
			   // selects its prefab by item id rather than by a choice index.
			   maxNum = 1;			
			   break;
			
			// 화분 등록
			case 2:				
			   // Read from the live array on each call, so the count follows whatever
			   // EntranceScript currently holds.
			   maxNum = EntranceScript.GetInstance().GetTreeArray().Length;			
			   break;
			// 책상등록
			case 3:				
			   maxNum = EntranceScript.GetInstance().GetChairArray().Length;			
			   break;	
				   
			// 파라솔등록
			case 4:				
			   maxNum = EntranceScript.GetInstance().GetBeachUmbrellaArray().Length;			
			   break;
			
			// ㅂㅏ닥 등록
			case 5:				
			   maxNum = EntranceScript.GetInstance().GetBeachPadArray().Length;			
			   break;
			
			// 간판등록
			case 6:				
			   maxNum = EntranceScript.GetInstance().GetDoorSignArray().Length;			
			   break;			
		}
		
		return maxNum;
	}
	
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	public void initDatabase( MonoBehaviour mono, DispatchCallback _callBack  )
	{
		// Stored before filling the catalog because initItemList invokes it as its last step.
		callBack = _callBack;
		// Runs synchronously, so the callback has already fired by the time initDatabase returns.
		initItemList();
	}
	
	/// <summary>
	/// Adds ids 1 to 40 in order, each with the dictionary key equal to its item id. Every entry
	/// has unlock level 1. Items 1 to 29 are on tab 1 and items 30 to 40 on tab 2.
	/// </summary>
	private void initItemList()
	{
		// Item 1 is the only catalog entry for map 2. It is priced at 10 with a single purchase
		// allowed.
		GameItem gameItem = new GameItem();
		gameItem.setItemId( 1 );
		gameItem.setItemMapId( 2 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 4 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 10 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		// Dictionary.Add throws ArgumentException for an existing key. A second initItemList run
		// on the same instance therefore stops here, before the callback is called.
		decorationMap.Add( 1, gameItem ); 
				
		// Item 2 is the only entry for map 3, priced at 30.
		gameItem = new GameItem();
		gameItem.setItemId( 2 );
		gameItem.setItemMapId( 3 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 4 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 30 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 2, gameItem ); 
		
		// Item 3 uses map 4 and allows up to 12 purchases, the highest limit in the catalog.
		gameItem = new GameItem();
		gameItem.setItemId( 3 );
		gameItem.setItemMapId( 4 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 4 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 50 );
		gameItem.setItemMaxPurchase( 12 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 3, gameItem ); 
		
		// Item 4 uses map 5 and has effect 5, where most entries have effect 1. Its price is 100.
		gameItem = new GameItem();
		gameItem.setItemId( 4 );
		gameItem.setItemMapId( 5 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 4 );
		gameItem.setItemEffect( 5 );
		gameItem.setItemSalePrice( 100 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 4, gameItem ); 
		
		// Item 5 is the first map 1 entry, so GetDecoObj resolves it to index 4 of the other item
		// array. Its type is 10 and its effect is -1, unlike every other entry.
		gameItem = new GameItem();
		gameItem.setItemId( 5 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 10 );
		gameItem.setItemEffect( -1 );
		gameItem.setItemSalePrice( 120 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 5, gameItem ); 
		
		// Item 6 is on map 1 with type 4 and allows up to 5 purchases. Its price is 130.
		gameItem = new GameItem();
		gameItem.setItemId( 6 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 4 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 130 );
		gameItem.setItemMaxPurchase( 5 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 6, gameItem ); 
		
		// Items 7 to 29 all use map 1, tab 1, replace type 0, type 8, effect 1, price 200 and a
		// limit of one purchase. Only their ids differ.
		gameItem = new GameItem();
		gameItem.setItemId( 7 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 7, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 8 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 8, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 9 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 9, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 10 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 10, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 11 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 11, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 12 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 12, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 13 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 13, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 14 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 14, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 15 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 15, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 16 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 16, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 17 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 17, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 18 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 18, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 19 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 19, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 20 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 20, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 21 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 21, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 22 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 22, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 23 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 23, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 24 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 24, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 25 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 25, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 26 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 26, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 27 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 27, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 28 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 28, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 29 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 1 );
		gameItem.setItemReplaceType( 0 );
		gameItem.setItemType( 8 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 29, gameItem ); 
		
		// Items 30 to 40 move to tab 2 and use replace types 1 to 5, each grouped with a fixed
		// type. Items 30 and 31 use replace type 1 with type 5.
		gameItem = new GameItem();
		gameItem.setItemId( 30 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 1 );
		gameItem.setItemType( 5 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 30, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 31 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 1 );
		gameItem.setItemType( 5 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 31, gameItem ); 

		// Items 32 and 33 use replace type 2 with type 6.
		gameItem = new GameItem();
		gameItem.setItemId( 32 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 2 );
		gameItem.setItemType( 6 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 32, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 33 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 2 );
		gameItem.setItemType( 6 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 33, gameItem ); 
		
		// Item 34 is the only entry with replace type 3, paired with type 7.
		gameItem = new GameItem();
		gameItem.setItemId( 34 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 3 );
		gameItem.setItemType( 7 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 34, gameItem ); 
		
		// Items 35 to 37 use replace type 4 with type 1.
		gameItem = new GameItem();
		gameItem.setItemId( 35 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 4 );
		gameItem.setItemType( 1 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 35, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 36 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 4 );
		gameItem.setItemType( 1 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 36, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 37 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 4 );
		gameItem.setItemType( 1 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 37, gameItem ); 
		
		// Items 38 to 40 use replace type 5. Like items 30 and 31, they have type 5.
		gameItem = new GameItem();
		gameItem.setItemId( 38 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 5 );
		gameItem.setItemType( 5 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 38, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 39 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 5 );
		gameItem.setItemType( 5 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 39, gameItem ); 
		
		gameItem = new GameItem();
		gameItem.setItemId( 40 );
		gameItem.setItemMapId( 1 );
		gameItem.setItemTabId( 2 );
		gameItem.setItemReplaceType( 5 );
		gameItem.setItemType( 5 );
		gameItem.setItemEffect( 1 );
		gameItem.setItemSalePrice( 200 );
		gameItem.setItemMaxPurchase( 1 );
		gameItem.setItemUnlockLv( 1 );
		decorationMap.Add( 40, gameItem ); 
		
		// Runs only after all 40 entries are present, so the callback can read the full catalog
		// through GetDecoMap. If initDatabase was passed a null callback, this line throws
		// NullReferenceException.
		callBack();
	}
}
