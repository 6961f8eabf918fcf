/*
 * Slide-in panel that lets the player pick which of a shop room's three items an employee should
 * restock. Awake registers the object as the static Instance, parks the panel 1000 units down and
 * hides the template row. RestockItem fills the panel through Setup, remembers the employee id and
 * slides the panel up. A row's choice comes back through SelectItemToRestock, which forwards the
 * item and employee to ZoomUIScript and slides the panel away.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class ZoomUI_ItemList : MonoBehaviour {

	/// <summary>
	/// Set by the last Awake to run; GetInstance returns null before that.
	/// </summary>
	private static ZoomUI_ItemList Instance;


	public ZoomUI_StockItemObject stockObject;
	private Dictionary<int,ZoomUI_StockItemObject> stockObjectMap = new Dictionary<int, ZoomUI_StockItemObject>();


	public Image employeeIcon;
	public Text EmployeeNameText;
	public Text EmployeeLevelText;
	public Text EmployeeAbilityText;
	public Text CoinPreText;
	public Text TimePreText;
	public Text CostPreText;

	private UserShopRoom cacheShopRoom;
	private UserEmployee cacheEmployee;
	private double cacheEmployeeAbility;

	/// <summary>
	/// Set by RestockItem and read by SelectItemToRestock, so RestockItem must run first.
	/// </summary>
	private int cacheToRestockEmployeeID;

	public static ZoomUI_ItemList GetInstance(){
		return Instance;
	}

	void Awake(){
		LeanTween.moveLocalY (this.gameObject, -1000f, 0f);
		Instance = this;
		stockObject.gameObject.SetActive (false);
	}

	public void Exit(){
		LeanTween.moveLocalY (this.gameObject, -1000f, 0.35f).setEase (LeanTweenType.easeInCubic);
	}

	public void Setup(UserShopRoom _usr,int employeeID){
		cacheShopRoom = _usr;
		cacheEmployee = cacheShopRoom.getUserShopRoomEmployeeMap()[employeeID];


		// Rarity above 1 picks from the character sheet by employee id minus 1; otherwise the
		// minion sheet is used by face id minus 1. For example, a rare employee with id 5 shows
		// sprite 4.
		if ((int)cacheEmployee.getEmployeeRarity() > 1)
		{
			employeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC).GetSprite((int)cacheEmployee.getEmployeeID() - 1);
		}
		else
		{
			employeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite((int)cacheEmployee.getEmployeeCommonFaceId() - 1);

		}

		    // On iPhone or in iOS char mode, employee id 1 is overridden with minion sprite 13,
		    // after the choice above.
		    if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
		{
			if ((int)cacheEmployee.getEmployeeID() == 1)
			{
				employeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(13);
			}
		}

		// Rows are cloned once, keyed 1 to 3, and reused on later calls. Each row sits 110 units
		// below the previous one, so the y values are 205, 95 and -15.
		if (stockObjectMap.Count == 0) {
			for (int i = 1; i <= 3; i++) {
				ZoomUI_StockItemObject clone = Instantiate(stockObject);
				clone.gameObject.SetActive (true);
				clone.transform.parent = stockObject.transform.parent;
				clone.GetComponent<RectTransform>().offsetMax = stockObject.GetComponent<RectTransform>().offsetMax;
				clone.GetComponent<RectTransform>().offsetMin = stockObject.GetComponent<RectTransform>().offsetMin;
				clone.transform.localScale = Vector3.one;
				clone.transform.localPosition = new Vector3( 0f, 205f - ((i-1) * 110f),0f);


				stockObjectMap.Add(i,clone);
			}
		}

		// Every call refreshes all three rows for the current room, keyed by item ids 1 to 3.
		for (int i = 1; i <= 3; i++) {
			ZoomUI_StockItemObject temp = stockObjectMap[i];
			temp.Setup(_usr,i);
		}

		// One ability value feeds all three labels, with the time label scaled by 1.5: a value of
		// 10 gives +10%, -15% and -10%.
		CoinPreText.text = "+"+((int)cacheEmployeeAbility) +"%";

		TimePreText.text = "-"+((int)(cacheEmployeeAbility * 1.5f)) +"%";

		CostPreText.text = "-"+((int)cacheEmployeeAbility) +"%";
	}

	public void RestockItem(int employeeID,UserShopRoom _usr){
		Setup (_usr, employeeID);
		cacheToRestockEmployeeID = employeeID;
		LeanTween.moveLocalY (this.gameObject, 0f, 0.35f).setEase (LeanTweenType.easeOutCubic);
		ZoomUIScript.GetInstance ().CheckIcon ();
	}

	public void SelectItemToRestock(int itemID = 1){
		ZoomUIScript.GetInstance ().SelectItemToRestock(itemID,cacheToRestockEmployeeID);
		ZoomUIScript.GetInstance ().CheckIcon ();
		Exit ();
	}


}
