/*
 * Loads every shop item sprite at Awake into a two-level map from room id to item id to sprite,
 * reading both ids from the sprite names. Lookups return a white fallback sprite when an item is
 * missing, a whole room's map, or the part of a room up to an item id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopItemImageScript : MonoBehaviour {
	public Sprite superWhite;

	private Sprite[] Sprite_List;
	private static ShopItemImageScript Instance;
	private Dictionary<int, Dictionary<int, Sprite>> sprite_Library = new Dictionary<int, Dictionary<int, Sprite>>();

	public static ShopItemImageScript GetInstance(){
		return Instance;
	}

	void Awake(){
		Instance = this;
		GroupSprite ();
	}

	public Sprite GetSprite ( int _roomID , int _shopItemID) {
		if( sprite_Library.ContainsKey(_roomID) && sprite_Library[_roomID].ContainsKey(_shopItemID)){
			return sprite_Library [_roomID] [_shopItemID];
		}
		return superWhite;
	}

	public Dictionary<int, Sprite> GetWholeSpriteDic(int _roomID){
		// Returns the stored dictionary itself, not a copy. An unknown room throws
		// KeyNotFoundException.
		return sprite_Library[_roomID];
	}

	/// <summary>
	/// Copies the entries whose item id is at most _toId. An unknown room throws here as well.
	/// </summary>
	public Dictionary<int, Sprite> GetPartSpriteDic( int _roomID , int _toId){
		Dictionary<int, Sprite> dic = new Dictionary<int, Sprite>();
		foreach(KeyValuePair<int, Sprite> _sprite  in sprite_Library[_roomID]){
			if(_sprite.Key <= _toId){
				dic.Add(_sprite.Key, _sprite.Value);
			}
		}
		return dic;
	}

	public void GroupSprite(){
		List<UnityEngine.Object[]> sceneryObjects = new List<UnityEngine.Object[]>();
		UnityEngine.Object[] arraySpriteList = Resources.LoadAll<Sprite>( "Melsatix/Image/ShopItem/shopItem1");
		sceneryObjects.Add(arraySpriteList);

		foreach(var pics in sceneryObjects){
			for(int i = 0 ; i < pics.Length ; i++){
				// Names are split on '_', so a sprite named a_2_7 goes to room 2, item 7. A name
				// with fewer parts or non-numeric parts throws.
				int _roomID = Convert.ToInt32( pics[i].name.Split('_')[1] );
				int _itemID = Convert.ToInt32( pics[i].name.Split('_')[2] );
				if( sprite_Library.ContainsKey( _roomID ) ){
					if( !sprite_Library[_roomID].ContainsKey(_itemID) ){
						sprite_Library[_roomID].Add(_itemID, (Sprite) pics[i]);
					}else{
						// On a duplicate, the first sprite is kept and the clash is logged.
						Debug.LogError("Repeating ShopItem Sprite ID, roomID = "+ _roomID+" , itemId = "+_itemID);
					}
				}else{
					Dictionary<int, Sprite> tempDic = new Dictionary<int, Sprite>();
					tempDic.Add( _itemID , (Sprite) pics[i] );
					sprite_Library.Add( _roomID , tempDic);
				}
			}

		}
	}

}
