/*
 * One slot in a lower menu that shows an employee's shop state, with live refresh and gem/sell
 * actions. Setup is the single redraw entry: it cancels both Invoke timers, resets every stage
 * panel, then shows the no-manager, no-stock or preparing/selling stage according to the working
 * state. While preparing or selling it starts UpdatePrepareQTY or UpdateSellingQTY; each
 * reschedules itself every second and calls Setup again once the state changes. Finish_ByGem and
 * GoToSell change the cached employee and end by redrawing through Setup, while AssignEmployee and
 * RestockItem pass the slot id on to other UI.
 */
using UnityEngine;
using UnityEngine.UI;

using DataObject;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class ZoomUI_LowerMenuObjectScript : MonoBehaviour {

	public GameObject NonHiredPart;
	public GameObject HiredBGPart;

	public GameObject NoManegerStage;
	public GameObject NoStockStage;
	public GameObject PrepareingSellingStage;

	public Image employeeIcon;
	public Text AbilityText_Pop;
	public Text AbilityText_Spd;

	public Text StateText;
	public Text QtyText;
	public Text PrepareTime;

	public Text GemText;

	/// <summary>
	/// Index 0 is the item currently stocked; indices 1 to 4 mirror working-queue keys 1 to 4, so
	/// the array needs at least five entries.
	/// </summary>
	public Image[] ItemIcon;
	public GameObject progressBar;

	public GameObject[] ItemCoin;

	public GameObject GemButton;
	public GameObject SellButton;

	public GameObject Ability_Pop_ChatBox;
	public GameObject Ability_Spd_ChatBox;

	public Text priceItem;

	private UserShopRoom cacheShopRoom;
	private UserEmployee cacheUE;

	/// <summary>
	/// Slot id given to Setup and passed on to ZoomUIScript and the character follow mode.
	/// </summary>
	private int cacheButtonID;

	/// <summary>
	/// Counts selling ticks to drive the dots animation; it is only ever incremented.
	/// </summary>
	private int timeCount = 0;

	public void Setup(UserEmployee ue,int ButtonID){

		// Both timers are stopped first so repeated Setup calls do not stack timer chains.
		if (IsInvoking ("UpdatePrepareQTY")) {
			CancelInvoke("UpdatePrepareQTY");
		}

		if (IsInvoking ("UpdateSellingQTY")) {
			CancelInvoke("UpdateSellingQTY");
		}


		cacheUE = ue;
		cacheButtonID = ButtonID;

		NonHiredPart.SetActive (false);
		HiredBGPart.SetActive (true);

		NoStockStage.SetActive (false);
		PrepareingSellingStage.SetActive (false);


		NoManegerStage.SetActive (false);

		// A null employee means an empty slot: only the non-hired and no-manager panels show.
		if (cacheUE == null) {
			NonHiredPart.SetActive (true);
			HiredBGPart.SetActive (false);
			NoManegerStage.SetActive (true);
		} else {
			priceItem.text = FormatUtils.FormatCoins(cacheUE.getEmployeeSalesPrice());

			if ((int)ue.getEmployeeRarity() > 1)
			{
				employeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC).GetSprite((int)ue.getEmployeeID() - 1);
			}
			else
			{
				employeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite((int)ue.getEmployeeCommonFaceId() - 1);

			}

				if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
			{
				if ((int)ue.getEmployeeID() == 1)
				{
					employeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(13);
				}
			}

			employeeIcon.SetNativeSize ();

			// The room is looked up by the employee's working floor; item sprites and RestockItem
			// depend on it.
			cacheShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[cacheUE.getEmployeeWorkingFloor()];


			AbilityText_Pop.text = ""+ue.getEmployeeAbilityProfitability();
			AbilityText_Spd.text = ""+ue.getEmployeeAbilityCharisma();

			if ((int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.NO_STOCK) {
				NoStockStage.SetActive(true);
			} else if ((int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.PREPARING || 
			           (int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.PREPARE_FINISHED ||
			           (int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.SELLING) {

				PrepareingSellingStage.SetActive (true);

				// A stock item id of 0 or less means nothing is stocked, so the main icon is
				// hidden.
				if (((int)cacheUE.getEmployeeStockItemId()) > 0)
				{
					ItemIcon[0].gameObject.SetActive(true);
                    ItemIcon[0].sprite = ShopItemUtils.LoadItemSprites((int)cacheShopRoom.getUserShopRoomID(), (int)cacheUE.getEmployeeStockItemId());
				}
				else
				{
					ItemIcon[0].gameObject.SetActive(false);
				}

				// Queue keys are 1-based; a missing key hides its icon slot.
				for (int i = 1; i <= 4; i++)
				{
					if (cacheUE.getEmployeeWorkingQueue().ContainsKey(i))
					{
						UserShopItem temp = cacheUE.getEmployeeWorkingQueue()[i];
						ItemIcon[i].gameObject.SetActive(true);
                        ItemIcon[i].sprite = ShopItemUtils.LoadItemSprites((int)cacheShopRoom.getUserShopRoomID(), (int)temp.getShopItemID());
					}
					else
					{
						ItemIcon[i].gameObject.SetActive(false);
					}
				}

				// Stock is read as a double and truncated to an int for display.
				QtyText.text = GameText.getInstance().langMap[100174] + ": " + ((int)((double)cacheUE.getEmployeeStock()));
				if ((int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.PREPARING){

					if (IsInvoking("UpdatePrepareQTY"))
					{
						CancelInvoke("UpdatePrepareQTY");
					}

					GemButton.SetActive(true);
					SellButton.SetActive(false);

					// Runs once now so the panel fills immediately; after that it reschedules
					// itself.
					UpdatePrepareQTY();
				} else if ((int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.SELLING) {

					StateText.text = GameText.getInstance().langMap[100173];
					PrepareTime.text = string.Empty;

					if (IsInvoking("UpdateSellingQTY"))
					{
						CancelInvoke("UpdateSellingQTY");
						
					}
					
					GemButton.SetActive(true);
					SellButton.SetActive(false);
					UpdateSellingQTY();
				} else if ((int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.PREPARE_FINISHED) {
					
					// When preparation is finished, the gem button gives way to the sell button
					// and the bar shows full.
					StateText.text = GameText.getInstance().langMap[100176];
					PrepareTime.text = string.Empty;
					
					GemButton.SetActive(false);
					SellButton.SetActive(true);
					
					QtyText.text = GameText.getInstance().langMap[100174] + ": " + ((int)((double)cacheUE.getEmployeeStock()));
					progressBar.transform.localScale = Vector3.one;
				}
			}
		}
	}

	void UpdatePrepareQTY(){

		System.DateTime cur = UnbiasedTime.Instance.Now();
		// Remaining time is the end time from StaticHelper.getTimeFromJavaLong minus the current
		// UnbiasedTime.
		System.TimeSpan diff = StaticHelper.getTimeFromJavaLong (cacheUE.getEmployeeEndWorkingTime()) - cur;
		double timeToEnd = diff.TotalSeconds;
		PrepareTime.text = FormatUtils.TimeInMinHour (timeToEnd);

		QtyText.text = GameText.getInstance().langMap[100174] + ": " + ((int)((double)cacheUE.getEmployeeStock()));
		// Progress is 1 minus remaining ms over total working time: 30 s left of 120000 gives 1 -
		// 30000/120000 = 0.75.
		progressBar.transform.localScale = new Vector3 ((float)(1d - (timeToEnd * 1000d /(double)cacheUE.getEmployeeTotalWorkingTime())),1f,1f);

		StateText.text = GameText.getInstance().langMap[100172];
		// The dot count is stock mod 5, so between 0 and 4 dots.
		for (int i = 1; i <= ( ((int)((double)cacheUE.getEmployeeStock()))%5); i++)
		{
			StateText.text += ".";
		}

		// A state change made elsewhere ends this chain and redraws for the new state.
		if ((int)cacheUE.getEmployeeWorkingState() != (int)EmployeeWorkingState.PREPARING)
		{
			Setup (cacheUE, cacheButtonID);
			return;
		}

		// Rescheduled every second while PREPARING. CancelInvoke in Setup also stops the chain.
		Invoke ("UpdatePrepareQTY", 1f);
	}

	void UpdateSellingQTY(){
		timeCount ++;
		// Each tick lowers the stored end working time by 1.
		cacheUE.setEmployeeEndWorkingTime(cacheUE.getEmployeeEndWorkingTime() - 1);

		QtyText.text = GameText.getInstance().langMap[100174] + ": " + ((int)((double)cacheUE.getEmployeeStock()));

		// The bar shows the sold fraction, (max - stock) / max: a max of 120 and stock of 90 gives
		// 30/120 = 0.25.
		progressBar.transform.localScale = new Vector3 ((float)((cacheUE.getEmployeeMaxStock() - cacheUE.getEmployeeStock())/cacheUE.getEmployeeMaxStock()),1f,1f);

		StateText.text = GameText.getInstance().langMap[100173];
		// timeCount mod 6 gives between 0 and 5 dots.
		for (int i = 1; i <= (timeCount%6); i++)
		{
			StateText.text += ".";
		}

		if ((int)cacheUE.getEmployeeWorkingState() != (int)EmployeeWorkingState.SELLING)
		{
			Setup (cacheUE, cacheButtonID);
			return;
		}

		// Pulses the current item icon up to 1.1 and back, 0.4 s each way.
		LeanTween.scale (ItemIcon [0].gameObject, new Vector3(1.1f,1.1f,1.1f),0.4f).setOnComplete(()=>{
			LeanTween.scale (ItemIcon [0].gameObject, Vector3.one,0.4f);
			});

		Random.seed = System.DateTime.Now.Second;
		Invoke ("UpdateSellingQTY", 1f);
	}



	public void AssignEmployee(){
		ZoomUIScript.GetInstance().SwapManager(cacheButtonID);
	}

	public void RestockItem(){
		// Floor objects are 0-based and room indices 1-based, hence the minus 1.
		TowerFloorScript.GetInstance ().GetFloorObject ((int)cacheShopRoom.getUserShopRoomIndex() - 1).GetCharacterMan ().CallFollowCharMode (cacheButtonID);
	}

	/// <summary>
	/// Gem shortcut. While preparing, it jumps to PREPARE_FINISHED with stock 120 and zeroed times,
	/// and shows the floor's ready icon. While selling, it pays out the current batch and loads the
	/// next queued item. In any other state it only redraws.
	/// </summary>
	public void Finish_ByGem(){

		if ((int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.PREPARING)
		{
			cacheUE.setEmployeeStock(120);
			cacheUE.setEmployeeWorkingState((int)EmployeeWorkingState.PREPARE_FINISHED);
			cacheUE.setEmployeeEndWorkingTime(0);
			cacheUE.setEmployeeTotalWorkingTime(0);

			SmallUIScript.GetInstance().ActivateReadyFloorIcon((int)cacheUE.getEmployeeWorkingFloor());
		}
		else if ((int)cacheUE.getEmployeeWorkingState() == (int)EmployeeWorkingState.SELLING)
		{
			SoundFXManager.GetInstance().PlaySpendDiamondToPurchase();

			UserProfile up = StaticHelper.GetUserProfile();
			UserEmployee ue = cacheUE;


			//-- get money from selling--//
			if (ue.getEmployeeWorkingFloor() > 0 && up.getUserShopRoomMap().ContainsKey(ue.getEmployeeWorkingFloor())){
				
				UserShopItem tempItem = up.getUserShopRoomMap()[ue.getEmployeeWorkingFloor()].getUserShopRoomItemMap()[ue.getEmployeeStockItemId()];
				UserShopRoom tempShopRoom = up.getUserShopRoomMap()[ue.getEmployeeWorkingFloor()];
				
				// Adds the FormulaUtils profit for this item and employee to the room's money
				// pool, then has the floor recheck its money display.
				tempShopRoom.setUserShopRoomMoneyPool(tempShopRoom.getUserShopRoomMoneyPool()+FormulaUtils.CalculateAllProfitAllSellItem(tempShopRoom,tempItem ,ue));
				
				TowerFloorScript.GetInstance().GetFloorObject((int)ue.getEmployeeWorkingFloor()-1).CheckHaveMoney ();
				

				ue.setEmployeeWorkingState((int)EmployeeWorkingState.NO_STOCK);
				ue.setEmployeeStock(0);
			}
			
			//--fill new item to sell--//
			if (ue.getEmployeeWorkingQueue().Count > 0){
				
				ue.setEmployeeStockItemId (ue.getEmployeeWorkingQueue()[(int)1].getShopItemID());
				
				double newStock = FormulaUtils.CalculateStock(ue.getEmployeeWorkingQueue()[1],ue);
				
				ue.setEmployeeStock(newStock);
				ue.setEmployeeMaxStock(newStock);


                
                StaticHelper.WrapToDoubleStockGrowth(ue, (int)ue.getEmployeeStockItemId());
                ue.setEmployeeSalesPrice(ue.getEmployeeWorkingQueue()[(int)1].getShopItemSalesPrice());
				ue.setEmployeeWorkingState((int)EmployeeWorkingState.SELLING);

				int queueLength = ue.getEmployeeWorkingQueue().Count;

				// Shifts keys 2 to n down by one and removes key n; for example, {1:A, 2:B, 3:C}
				// becomes {1:B, 2:C}.
				if (queueLength>1){
					//-1 to all index of higher that 1

					for (int i = (int)2; i <= queueLength; i ++){
						ue.getEmployeeWorkingQueue()[i-1] = ue.getEmployeeWorkingQueue()[i];
					}

					if (ue.getEmployeeWorkingQueue().ContainsKey((int)queueLength)){
						ue.getEmployeeWorkingQueue().Remove((int)queueLength);
					}

				} else {
					ue.getEmployeeWorkingQueue().Clear();
				}

				// The profile is saved only on this path, where a queued item was loaded.
				StaticHelper.UpdateUserProfile(up);

			} else {
				// With an empty queue the employee ends in NO_STOCK, whether or not a payout
				// happened above.
				ue.setEmployeeWorkingState((int)EmployeeWorkingState.NO_STOCK);
			}
		}

		// Redraws for whatever state was reached, which also restarts the matching timer.
		Setup (cacheUE,cacheButtonID);
	}

	/// <summary>
	/// Starts selling a finished batch: sets SELLING, clears the floor's ready icon, opens the
	/// floor's shop, redraws, then lets ZoomUIScript recheck its icons.
	/// </summary>
	public void GoToSell(){
		cacheUE.setEmployeeWorkingState((int)EmployeeWorkingState.SELLING);
		SmallUIScript.GetInstance().DeactivateReadyFloorIcon((int)cacheUE.getEmployeeWorkingFloor());

		TowerFloorScript.GetInstance().GetFloorObject((int)cacheUE.getEmployeeWorkingFloor()-1).OpenShop();

		Setup (cacheUE,cacheButtonID);

		ZoomUIScript.GetInstance().CheckIcon();
	}

	/// <summary>
	/// Each press/release pair shows an ability chat box only while it is held.
	/// </summary>
	public void OnDragAbility_Pop(){
		Ability_Pop_ChatBox.SetActive (true);
	}

	public void ReleaseAbility_Pop(){
		Ability_Pop_ChatBox.SetActive (false);
	}

	public void OnDragAbility_Spd(){
		Ability_Spd_ChatBox.SetActive (true);
	}

	public void ReleaseAbility_Spd(){
		Ability_Spd_ChatBox.SetActive (false);
	}

}
