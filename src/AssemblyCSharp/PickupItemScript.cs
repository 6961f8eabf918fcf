/*
 * Shows a pickup item. AssignItem stores the id and uses it as an index into arrayItems for both
 * the resting and pop sprites, so the id must be within the array's bounds.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace AssemblyCSharp
{
	public class PickupItemScript : MonoBehaviour {

		public SpriteRenderer itemSprite;	// 拾う前アイテム
		public SpriteRenderer popItemSprite;// ポップアイテム
		public Sprite[] arrayItems;
		
		ObscuredInt itemId = 0;
		ObscuredInt gradeId = 0;

		public void AssignItem(ObscuredInt item)
		{
			itemId = item;
			this.itemSprite.sprite = this.arrayItems[itemId];
			popItemSprite.sprite = this.arrayItems[itemId];
		}
	}
}
