/*
 * One item row on a trip page. setup shows the item's icon, rarity colour and sell price, and
 * hides the sell button. OpenSell reveals the button, and SellItem passes the cached item back to
 * the owning page's SellItem.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using AssemblyCSharp;

public class TrippingItemObject : MonoBehaviour 
{

	public Image ItemIcon;
	public Image ItemRarity;
	public Text sellPrice;
	public GameObject SellButton;

	TrippingPageObject cacheHeadObject;
	GameItem cacheGI;

	public void setup(GameItem _gi , TrippingPageObject _HeadObject, UserEmployee _ue)
	{
		cacheGI = _gi;
		cacheHeadObject = _HeadObject;

		ItemIcon.sprite = SpriteChooserHelper.GetInstance ().getSC (SpriteChooserID.AccessoryIconSC).GetSprite ((int)_gi.getItemId () - 1001);
		ItemIcon.SetNativeSize ();


		// Rarity 1 is white, 2 orange (1, 0.39, 0), 3 magenta and 4 red. Any other rarity leaves
		// the current colour.
		switch ((int)_gi.getItemRarity()) 
		{
		case 1: 
			ItemRarity.color = Color.white;
			break;
		
		case 2: 
			ItemRarity.color = new Color (1, 0.39215687f, 0, 1);
			break;
		
		case 3: 
			ItemRarity.color = new Color (1, 0, 1, 1);
			break;

		case 4: 
			ItemRarity.color = Color.red;
			break;
		}


		sellPrice.text = "" + FormulaUtils.CalGetEmployeeItemSellPrice (_gi);

		SellButton.SetActive (false);

	}

	public void SellItem()
	{
		
		cacheHeadObject.SellItem (cacheGI);

	}

	public void OpenSell()
	{
		SellButton.SetActive (true);
	}

	public GameObject GetItemIcon_CloneObj()
	{
		// The copy is parented under the icon at zero offset and unit scale.
		GameObject cloneObj = GameObject.Instantiate(ItemIcon.gameObject);
		cloneObj.transform.SetParent(ItemIcon.transform);
		cloneObj.transform.localPosition = Vector3.zero;
		cloneObj.transform.localScale = Vector3.one;
		return cloneObj;
	}
}
