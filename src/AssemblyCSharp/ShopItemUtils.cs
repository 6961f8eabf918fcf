using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Icons of the shop items, from the same sprite sheet ShopItemImageScript groups. A sprite's
	/// name reads prefix_room_item, e.g. "shopItem1_30_2" is item 2 of room 30.
	/// </summary>
	public class ShopItemUtils
	{
		private static Dictionary<int, Dictionary<int, Sprite>> itemSpriteMap;

		/// <summary>
		/// The sheet is loaded on the first call and kept. Returns null for an item with no sprite,
		/// which callers such as ConveyorManager check.
		/// </summary>
		public static Sprite LoadItemSprites(int roomId, int itemId)
		{
			if (itemSpriteMap == null) {
				itemSpriteMap = new Dictionary<int, Dictionary<int, Sprite>>();
				foreach (Sprite sprite in Resources.LoadAll<Sprite>("Melsatix/Image/ShopItem/shopItem1")) {
					string[] parts = sprite.name.Split('_');
					int room, item;
					if (parts.Length < 3 || !int.TryParse(parts[1], out room) || !int.TryParse(parts[2], out item)) {
						continue;
					}
					if (!itemSpriteMap.ContainsKey(room)) {
						itemSpriteMap.Add(room, new Dictionary<int, Sprite>());
					}
					if (!itemSpriteMap[room].ContainsKey(item)) {
						itemSpriteMap[room].Add(item, sprite);
					}
				}
			}
			if (itemSpriteMap.ContainsKey(roomId) && itemSpriteMap[roomId].ContainsKey(itemId)) {
				return itemSpriteMap[roomId][itemId];
			}
			return null;
		}
	}
}
