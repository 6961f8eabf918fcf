/*
 * Drives the room-upgrade popup for one tower floor. Setup caches the floor and its room data,
 * fills the room panel and the five shop-item rows, shows the chip balance, and slides the panel
 * in. UpgradeRoom and UpgradeItem each check the friend-chip balance against a cost, deduct it,
 * change the room or item in the user profile's room map, and then redraw through the same two
 * fill methods. The room map is keyed by floorNum + 1, and each room's item map is keyed 1 to 5.
 * Tutorial step 3 changes behaviour in several places: Exit and UpgradeItem are blocked, and
 * UpgradeRoom skips its cost check and advances the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class RoomUpgradeBoxScript : MonoBehaviour {
	public RectTransform _rect;
    public RectTransform Movable;

    public ImageTextLinker2D ITL;
	public ImageTextLinker2D[] shopItem;
    public ParticleSystem[] splash;

    public Material The_Mat;
    public AssemblyCSharp.SelfCountingLabel_Text chipIndicator;

    private ObscuredInt floorNum;
	private DataObject.UserShopRoom casheShop;

	void Awake () {
        PreSet();
	}
	
	public void Setup(int _floorNum, DataObject.UserShopRoom _usr){
		floorNum = _floorNum;
		casheShop = _usr;
        dataInput (_usr);
        dataInput_shopItem(_usr);
        chipIndicator.AssignValue(StaticHelper.GetUserProfile().getUserFriendPts());
        Opening();
		
	}

    /// <summary>
    /// The outer rect is snapped on screen, while the inner Movable starts 2000 units up and eases
    /// down to 0 over 0.4 s.
    /// </summary>
    public void Opening()
    {
        _rect.anchoredPosition3D = new Vector3(0, 0, 0);
        Movable.anchoredPosition = new Vector3(0, 2000, 0);
        LeanTween.moveY(Movable, 0, 0.4f).setEase(LeanTweenType.easeOutCirc);
        SoundFXManager.GetInstance().PlaySmallClick();
    }

    /// <summary>
    /// The outer rect is moved off screen only after the slide-out finishes, so the exit animation
    /// stays visible.
    /// </summary>
    public void Closing()
    {
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeInCirc).setOnComplete(delegate
        {
            _rect.anchoredPosition3D = new Vector3(0, 2000, 0);
        });
        SoundFXManager.GetInstance().PlayPopExit();
    }

	/// <summary>
	/// Closing is refused while the tutorial is on step 3, which keeps the player in this popup.
	/// </summary>
	public void Exit(){

		if (TowerFloorScript.GetInstance ().GetTutorNum () == 3) {
			return;
		} else {
			Closing ();
		}
        
    }

    /// <summary>
    /// On Android and in the editors, each item icon gets its own copy of the material. SetFloat on
    /// "_Saturation" then greys one item without touching the shared asset or the other icons.
    /// </summary>
    public void PreSet()
    {
        for (int i = 0; i < 5; i++)
        {
            var Uin = shopItem[i];
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                Uin.ImageItem[1].GetComponent<Image>().material = Instantiate(The_Mat);
            }
        }
    }

	/// <summary>
	/// Each value line shows the current figure plus the gain from one more level. Visitors gain
	/// 20%, truncated, so 52 visitors shows "(+10)". Profit is previewed by copying the room,
	/// raising the copy's level, and running the unit-profit formula on it, which leaves the real
	/// room untouched.
	/// </summary>
	private void dataInput(DataObject.UserShopRoom _usr){
		ITL.PutText (0, GameText.getInstance ().GetRoomName ((int)_usr.getUserShopRoomID ()));
        int income = _usr.getUserShopRoomVisitor();
        int incomeUpgrade = (int)(income * 0.2);
        ITL.PutText(2, income.ToString().colorWord(Color.white) + "(+" + incomeUpgrade.ToString() + ")");
        income = (int)(double)_usr.getUserShopRoomUnitProfit();
        DataObject.UserShopRoom Temp_USR = new DataObject.UserShopRoom();
        Temp_USR.copyFrom(_usr);
        Temp_USR.setUserShopRoomLevel(Temp_USR.getUserShopRoomLevel() + 1);
        incomeUpgrade = (int)(double)FormulaUtils.AssignUnitProfitToRoom(Temp_USR) - income;
        ITL.PutText(3, (income.ToString() + "% ").colorWord(Color.white) + "(+" + incomeUpgrade.ToString() + "%)");
        ITL.PutText(4, (int)(double)FormulaUtils.CalculateShopRoomUpgradeChips(_usr));

        // During tutorial step 3 the chip cost is replaced by a text from the language map,
        // matching UpgradeRoom, which skips the chip check in that step.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 3)
        {
            ITL.PutText(4, GameText.getInstance().langMap[410001]);
        }

        // At level 8 or above, the upgrade area is hidden and only plain current values are shown,
        // without the "(+…)" previews.
        if ((int)_usr.getUserShopRoomLevel()>=8){
			ITL.RectActive (0, false);
            ITL.PutText(2, _usr.getUserShopRoomVisitor().ToString().colorWord(Color.white));
            ITL.PutText(3, income.ToString().colorWord(Color.white));
            ITL.PutText (1, GameText.getInstance ().langMap [81008]);
		}else{
			ITL.RectActive (0, true);
			ITL.PutText(1 ,
				GameText.getInstance ().langMap [100151]+_usr.getUserShopRoomLevel());
				
		}
	}

	/// <summary>
	/// Row i shows item i + 1. An item is unlocked when the room's unlock count reaches it: with an
	/// unlock count of 3, rows 1 to 3 are enabled at full colour and rows 4 and 5 are disabled and
	/// desaturated (-1).
	/// </summary>
	private void dataInput_shopItem(DataObject.UserShopRoom _usr){
		for (int i = 0; i < 5; i++) {
			//set them by each item icons
			var Uin = shopItem[i];
            //unique setting for lighting, disable current button when it is opening mode
            DataObject.UserShopItem item = _usr.getUserShopRoomItemMap()[i + 1];
            if (_usr.getUserShopRoomUnlockItem() >= i + 1)
            {
                // On iPhone the material is cleared for unlocked items, and a fresh copy is made
                // only when an item must be greyed.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    //for optimizing
                    Uin.ImageItem[1].GetComponent<Image>().material = null;
                }
                Uin.RectItem[0].GetComponent<LinkRect2D>().EnableButton_WithColor();
                Uin.ImageItem[1].GetComponent<Image>().material.SetFloat("_Saturation", 0);

            }
            else
            {
                //for optimizing
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Uin.ImageItem[1].GetComponent<Image>().material = Instantiate(The_Mat);
                }

                Uin.RectItem[0].GetComponent<LinkRect2D>().DisableButton_WithColor();
                Uin.ImageItem[1].GetComponent<Image>().material.SetFloat("_Saturation", -1);
            }

            //put text for all
            Uin.PutText (1, GameText.getInstance ().GetShopItemName((int)_usr.getUserShopRoomID(), i+1));
            //指派所有圖片
            Uin.ChangeSpriteWithSize(0, ShopItemUtils.LoadItemSprites((int)_usr.getUserShopRoomID(), i + 1));
            Uin.ChangeSpriteWithSize(1, ShopItemUtils.LoadItemSprites((int)_usr.getUserShopRoomID(), i + 1));

			// Level 10 is the cap: no upgrade cost or upgrade area is shown, only the current
			// price rounded to one decimal.
			if ((int)item.getShopItemLevel () >= 10) {
				Uin.PutText(2 , "Max Lv");
				Uin.PutText (3, "-");
				Uin.RectActive (1, false);
                double temp1 = System.Math.Round((double)item.getShopItemSalesPrice(), 1);
                Uin.PutText(0, ("$" + temp1.ToString()).colorWord(Color.white));
            }else{
				Uin.PutText(2 , "Lv."+item.getShopItemLevel());
                // The upgrade cost grows linearly with level, with a floor of 1. A base cost of 20
                // costs 20 at levels 0 and 1, and 60 at level 3. UpgradeItem uses the same
                // expression.
                Uin.PutText(3, FormatUtils.FormatNoDecimal((double)item.getShopItemUpgradeCost() * System.Math.Max(1, (int)item.getShopItemLevel())));
				Uin.RectActive (1, true);
                double temp1 = System.Math.Round((double)item.getShopItemSalesPrice(), 1);
                double temp2 = System.Math.Round((double)FormulaUtils.ShopitemSalesGrowth(_usr, item) - temp1, 1);
                Uin.PutText(0, ("$" + temp1.ToString()).colorWord(Color.white) + "(+$" + temp2.ToString() + ")");
			}
           
        }
	}

	public void UpgradeRoom(){
		var _up = StaticHelper.GetUserProfile ();
		var shopMap = _up.getUserShopRoomMap ();

		// The chip check is skipped in tutorial step 3; the chips are still subtracted below, and
		// addUserProfileValue_FriendPt keeps the balance at 0 or more.
		if (TowerFloorScript.GetInstance().GetTutorNum()!=3 &&(double)_up.getUserFriendPts () < (double)FormulaUtils.CalculateShopRoomUpgradeChips(shopMap [(int)floorNum + 1]))
       {
            PopUpBoxScript.CallAnyToFriendChips();
            SoundFXManager.GetInstance().PlaySmallClick();
            return;
	    }
		// The cost is computed on the room's current level, so it must be deducted before the
		// level is raised below.
		StaticHelper.addUserProfileValue_FriendPt(0d-(double)FormulaUtils.CalculateShopRoomUpgradeChips(shopMap [(int)floorNum + 1]));

		//count once
		shopMap [(int)floorNum + 1].setUserShopRoomLevel (shopMap [(int)floorNum + 1].getUserShopRoomLevel () + 1);
		shopMap [(int)floorNum + 1].setUserShopRoomUnitProfit (
			FormulaUtils.AssignUnitProfitToRoom (
				shopMap [(int)floorNum + 1]
			)
		);

		//countTwice
		shopMap [(int)floorNum + 1].setUserShopRoomVisitor (
			(int)(double)FormulaUtils.ShopVisitorGrowth (
                    shopMap [(int)floorNum + 1]
			)
		);

		// The popup is redrawn from the updated room before it closes. The floor list, the floor's
		// shop and the zoom UI are then refreshed so they read the new level.
		casheShop = shopMap [(int)floorNum + 1];
		dataInput (casheShop);
		dataInput_shopItem (casheShop);

        Closing ();
		TowerFloorScript.GetInstance ().RefreshList ();
		TowerFloorScript.GetInstance ().GetFloorObject ((int)floorNum).RefreshShop ();
		TowerFloorScript.GetInstance ().GetFloorObject ((int)floorNum).FlashOutFlash ();
        ZoomUIScript.GetInstance().CheckCanUpgradeRoom();

        RoomUpgradeInfo.GetInstance ().PlayLevelUp (false,(int)floorNum,casheShop, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.roomSignSC).GetSprite((int)casheShop.getUserShopRoomID() - 1));
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 3) {
			LateTutorScript.GetInstance ().OnClick ();
		}

        // Recomputes the profile's total visitor count after this room's visitor figure has
        // changed, then shows the reduced chip balance.
        FormulaUtils.RefreshTotalVisitorToProfile();
        chipIndicator.AssignValue(StaticHelper.GetUserProfile().getUserFriendPts());

    }

    /// <summary>
    /// id is the item key, from 1 to 5. It also selects splash[id - 1], so the splash array is in
    /// row order.
    /// </summary>
    public void UpgradeItem(int id)
    {
		if (TowerFloorScript.GetInstance().GetTutorNum() == 3){
            return;
        }
        var _up = StaticHelper.GetUserProfile();
        var usr = _up.getUserShopRoomMap()[(int)floorNum + 1];
        var shopMap = usr.getUserShopRoomItemMap();
        var shopItem = shopMap[id];

        if ((double)_up.getUserFriendPts() < (double)shopItem.getShopItemUpgradeCost() * System.Math.Max(1, (int)shopItem.getShopItemLevel()))
        {
            PopUpBoxScript.CallAnyToFriendChips();
            SoundFXManager.GetInstance().PlaySmallClick();
            return;
        }
        StaticHelper.addUserProfileValue_FriendPt(0d-(double)shopItem.getShopItemUpgradeCost() * System.Math.Max(1, (int)shopItem.getShopItemLevel()));

        // The sales price is recomputed from the growth formula after the level is raised, so the
        // new price reflects the new level.
        shopItem.setShopItemLevel (shopItem.getShopItemLevel () + 1);   
		shopItem.setShopItemSalesPrice (FormulaUtils.ShopitemSalesGrowth(usr,shopItem));

        splash[id-1].Play();

		//refresh showings
		casheShop = usr;
		dataInput (casheShop);
		dataInput_shopItem (casheShop);

        ZoomUIScript.GetInstance().RefreshItemPrices();
        chipIndicator.AssignValue(StaticHelper.GetUserProfile().getUserFriendPts());
    }
}
