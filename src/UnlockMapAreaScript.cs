/*
 * Shows what it costs to unlock one map area and carries out the unlock. Setup builds a fixed cost
 * table keyed by area id and turns the chosen area's costs into coin and resource entries. Each
 * entry is shown on a reused row marked covered or short, with a gem price when short.
 * RefillSingle tops up a short row with gems and rebuilds the rows. Upgrade pays every entry,
 * flags the area in the user's setting map and closes the box; if anything is short, it opens a
 * missing-item box with the shortfall list instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockMapAreaScript : MonoBehaviour {


    /// <summary>
    /// The panel that Opening and Closing slide in and out vertically.
    /// </summary>
    public RectTransform Movable;
    public GameObject Item_pf;
    public TextInputter TI;
    public Transform ItemList;

    private int landId;
    /// <summary>
    /// Cost entries for the current area. ShopItemID 0 means coins; any other ID is a resource
    /// whose stock is at setting key 1000 + ID - 1.
    /// </summary>
    private List<UserShopItem> itemType = new List<UserShopItem>();
    private Dictionary<int, GameRoomUpgrade> Buy_Req = new Dictionary<int, GameRoomUpgrade>();

    private List<GameObject> item_list = new List<GameObject>();

    /// <summary>
    /// Entries found short by the last full checkEnoughItem pass; Upgrade hands them to the
    /// missing-item box.
    /// </summary>
    private List<UserShopItem> notEnoughCashes = new List<UserShopItem>();

    void OnDestroy()
    {
        itemType.Clear();
        Buy_Req.Clear();
        notEnoughCashes.Clear();
    }

    public void Setup(int _landId)
    {
        // Must come before dataInput, which looks up landId in the table. MakePurchaseData uses
        // Dictionary.Add, so a second Setup on the same object throws on duplicate keys.
        MakePurchaseData();
        landId = _landId;
        dataInput();
    }

    public void Opening()
    {
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        // The panel starts 2000 above and slides down in 0.4 s.
        Movable.anchoredPosition3D = new Vector3(0, 2000, 0);
        LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }

    public void Closing()
    {
        LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=> {
            // Destroyed only after the slide-up finishes, so the exit animation is seen.
            Object.Destroy(this.gameObject);
          
        });
    }
    public void Exit()
    {
        // During tutorial step 9 the box cannot be closed; only Upgrade moves on.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 9)
        {
            return;
        }
        PopUpBoxScript.KillUnlockMapArea();
        SoundFXManager.GetInstance().PlayPopExit();
    }

    bool checkEnoughItem()
    {
        bool flag = true;
        if (TowerFloorScript.GetInstance().GetTutorNum() == 3)
        {
            // Tutorial step 3 passes without checking and leaves notEnoughCashes as it was.
            return true;
        }
        // Cleared each pass so the list holds only what is short now.
        notEnoughCashes.Clear();
        UserProfile user = StaticHelper.GetUserProfile();
        for (int i = 0; i < itemType.Count; i++)
        {
            if (itemType[i].getShopItemID() == 0)
            {
                if (user.getUserCoins() < itemType[i].getShopItemCost())
                {
                    notEnoughCashes.Add(itemType[i]);
                    flag = false;
                }
            }
            else
            {
                // Example: resource ID 2 is read from setting key 1000 + 2 - 1 = 1001.
                Debug.Log("getShopItemCost = " + itemType[i].getShopItemCost() + " _res = " + user.getUserSettingMap()[(1000) + ((int)itemType[i].getShopItemID() - 1)].getItemValue());
                double _ItemCost = ((double)itemType[i].getShopItemCost());
                double _userCost = ((double)user.getUserSettingMap()[(1000) + ((int)itemType[i].getShopItemID() - 1)].getItemValue());
                if (_userCost < _ItemCost)
                {
                    notEnoughCashes.Add(itemType[i]);
                    flag = false;
                }

            }
        }
        return flag;

    }

    /// <summary>
    /// The same test as checkEnoughItem for one row, but with no tutorial bypass and no change to
    /// notEnoughCashes.
    /// </summary>
    bool checkSingleItem(int list_id)
    {
        bool flag = true;
        UserProfile user = StaticHelper.GetUserProfile();
        int i = list_id;
        if (itemType[i].getShopItemID() == 0)
        {
            if (user.getUserCoins() < itemType[i].getShopItemCost())
            {

                flag = false;
            }
        }
        else
        {

            double _ItemCost = ((double)itemType[i].getShopItemCost());
            double _userCost = ((double)user.getUserSettingMap()[(1000) + ((int)itemType[i].getShopItemID() - 1)].getItemValue());
            if (_userCost < _ItemCost)
            {

                flag = false;
            }

        }

        return flag;
    }

    int checkItemNeedGems(int list_id)
    {
        int _num = 999;
        UserProfile user = StaticHelper.GetUserProfile();
        int i = list_id;
        if (itemType[i].getShopItemID() == 0)
        {
            // The shortfall is divided by 100, truncated and increased by one. Example: cost 1000
            // with 250 coins gives 750 / 100 = 7.5, then 7 + 1 = 8 gems. An exact multiple still
            // adds one, so a 700 shortfall costs 8.
            _num = (int)((((double)itemType[i].getShopItemCost()) - user.getUserCoins()) / 100d) + 1;
        }
        else
        {

            double _ItemCost = ((double)itemType[i].getShopItemCost());
            double _userCost = ((double)user.getUserSettingMap()[(1000) + ((int)itemType[i].getShopItemID() - 1)].getItemValue());
            // Shortfall times 20, truncated: needing 2 with 1 held gives 20 gems. makeItem calls
            // this only for short rows.
            _num = (int)((_ItemCost - _userCost) * 20d);
        }
        return _num;
       
    }

    void consumeItem()
    {
        UserProfile user = StaticHelper.GetUserProfile();
        // Deducts the full cost of every entry; Upgrade calls this only after checkEnoughItem
        // returns true.
        for (int i = 0; i < itemType.Count; i++)
        {
            if (itemType[i].getShopItemID() == 0)
            {
                StaticHelper.addUserProfileValue_Coin (-1d * ((double)itemType[i].getShopItemCost()));

            }
            else
            {
                StaticHelper.addUserSettingMapValue ((1000) + ((int)itemType[i].getShopItemID() - 1), -1d * ((double)itemType[i].getShopItemCost()));

            }

        }
        // The profile is passed to UpdateUserProfile once, after all deductions.
        StaticHelper.UpdateUserProfile(user);
    }

    public void ConsumeAfterRefill(){
        // Checks again first, so if a refill still leaves something short, nothing happens.
        if (checkEnoughItem())
        {
            Upgrade();
        }
    }

    void dataInput()
    {
        TI.PutText(0, GameText.getInstance().langMap[100255] + " " + landId.ToString());
        // Rebuilt from scratch on every call, which lets RefillSingle call dataInput again to
        // refresh the rows.
        itemType.Clear();
        
        // landId must be a Buy_Req key, 1 to 11; any other id throws KeyNotFoundException.
        GameRoomUpgrade _roomData = Buy_Req[landId];
        if (_roomData.getReqCoin() != 0)
        {
            UserShopItem _usi = new UserShopItem();
            _usi.setShopItemID(0);
            _usi.setShopItemCost((double)(int)_roomData.getReqCoin());
            itemType.Add(_usi);
        }
        if (_roomData.getReqFdPt() != 0)
        {
            UserShopItem _usi = new UserShopItem();
            _usi.setShopItemCost((float)_roomData.getReqFdPt());
            itemType.Add(_usi);
        }
        if (_roomData.getReqRes1() != 0)
        {
            UserShopItem _usi = new UserShopItem();
            _usi.setShopItemID(_roomData.getReqRes1());
            _usi.setShopItemCost((float)_roomData.getReqRes1Value());
            itemType.Add(_usi);
        }
        if (_roomData.getReqRes2() != 0)
        {
            UserShopItem _usi = new UserShopItem();
            _usi.setShopItemID(_roomData.getReqRes2());
            _usi.setShopItemCost((float)_roomData.getReqRes2Value());
            itemType.Add(_usi);
        }
        if (_roomData.getReqRes3() != 0)
        {
            UserShopItem _usi = new UserShopItem();
            _usi.setShopItemID(_roomData.getReqRes3());
            _usi.setShopItemCost((float)_roomData.getReqRes3Value());
            itemType.Add(_usi);
        }

       
        makeItem();

    }
    

    void makeItem()
    {
       
        // The template is switched on while cloning so the clones start active, then off so the
        // template stays hidden.
        this.Item_pf.SetActive(true);
        // Four rows are made once and reused; any entry past the fourth gets no row.
        for (int i = 0; i < 4; i++)
        {
            if (i >= this.item_list.Count)
            {
                GameObject _START = Instantiate(this.Item_pf) as GameObject;

                _START.transform.SetParent(this.ItemList);
                _START.transform.localScale = Vector3.one;
                // Each row's name is its index, which RefillSingle converts back to find the
                // entry.
                _START.name = i.ToString();
                _START.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                item_list.Add(_START);


            }

        }

        this.Item_pf.SetActive(false);

        for (int i = 0; i < item_list.Count; i++)
        {
            if (i < itemType.Count)
            {
                item_list[i].SetActive(true);
                ImageTextLinker2D _nowItem = (ImageTextLinker2D)item_list[i].GetComponent("ImageTextLinker2D");
                if (itemType[i].getShopItemID() == 0)
                {
                    // Coins show as "$" plus the amount and resources as "x" plus the count, both
                    // truncated to whole numbers.
                    _nowItem.PutText(0,"$"+((int)((double)itemType[i].getShopItemCost())).ToString());
                }
                else
                {
                    _nowItem.PutText(0,"x"+((int)((double)itemType[i].getShopItemCost())).ToString());
                }
                SpriteChooser _icon = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.ConstructionTools);
                if(itemType[i].getShopItemID()<=0)
                {
                    // Coin entries use sprite index 0, their ID; resources use the
                    // ConstructionTools sprite at ID - 1.
                    _nowItem.ChangeSprite(0, (int)itemType[i].getShopItemID());
                }else{
                    _nowItem.ChangeSprite(0, _icon.GetSprite((int)itemType[i].getShopItemID() - 1));
                }
                _nowItem.ImageItem[0].GetComponent<Image>().SetNativeSize();

                // OnlyOneActive picks element 1 for a covered row and 0 for a short one; only
                // short rows get the gem price in text slot 1.
                if (checkSingleItem(i))
                {
                    _nowItem.OnlyOneActive(1);
                }
                else
                {
                    _nowItem.OnlyOneActive(0);
                    _nowItem.PutText(1, ((int)(checkItemNeedGems(i))).ToString());
                }



            }
            else
            {
                item_list[i].SetActive(false);
            }

        }
    }

    void fillItemWithGem(UserShopItem _usi)
    { 

        //1 diamond buy 100 coin
        //1 diamond buy 0.05 building material

        UserProfile user = StaticHelper.GetUserProfile();
        if (_usi.getShopItemID() == 0)
        {
            // Uses the same rounding as checkItemNeedGems and buys that many hundreds of coins, so
            // the player can end up to 100 coins over the cost. Example: a 750 shortfall buys 800
            // coins.
            int _howmanyDia = (int)((((double)_usi.getShopItemCost()) - user.getUserCoins()) / 100d) + 1;
            if (user.getUserDiamond() >= _howmanyDia)
            {
                StaticHelper.addUserProfileValue_Coin (_howmanyDia * 100);
                StaticHelper.addUserProfileValue_Gem (-_howmanyDia);
            }
            else
            {
                // Too few gems: nothing is bought and PopUpBoxScript.CallAnyToDiamond is called
                // instead.
                PopUpBoxScript.CallAnyToDiamond();

            }

        }
        else
        {
            

            double _ItemCost = ((double)_usi.getShopItemCost());
            double _userCost = ((double)user.getUserSettingMap()[(1000) + ((int)_usi.getShopItemID() - 1)].getItemValue());
            int _howmanyDia = (int)((_ItemCost - _userCost) * 20d);
            if (user.getUserDiamond() >= _howmanyDia)
            {
                // The material added is the full difference, the same amount the gems charged are
                // worked out from.
                StaticHelper.addUserSettingMapValue ((1000) + ((int)_usi.getShopItemID() - 1), (_ItemCost - _userCost));
                StaticHelper.addUserProfileValue_Gem(-_howmanyDia);
            }
            else
            {
                PopUpBoxScript.CallAnyToDiamond();
            }

        }
    }

    //for single item


    public void RefillSingle(GameObject _go)
    {
        // The row name comes from makeItem, so "2" selects itemType[2]; covered rows are ignored.
        int _id = System.Convert.ToInt32(_go.name);
        if (!checkSingleItem(_id))
        {

            fillItemWithGem(itemType[_id]);
            // Rebuilds the entries and rows so the new balances and gem prices show.
            dataInput();
        }
    }

	//for upgrade 
	public void Upgrade()
	{

		if (checkEnoughItem()) {
			// Costs are taken before the area flag is set.
			consumeItem();
			UserProfile user = StaticHelper.GetUserProfile ();
			// Area flags are at setting key 7201 + landId - 1; area 3 is key 7203, set to 1.
			user.getUserSettingMap ()[7201 + landId - 1].setItemValue (1);

			EmptyLandManager.GetInstance ().SetupArea ();
			EmptyLandManager.GetInstance ().PlayFinshOpenLand (landId);
			PopUpBoxScript.KillUnlockMapArea ();
            // Exit is blocked in tutorial step 9, so the unlock itself moves the tutorial on.
            if (TowerFloorScript.GetInstance().GetTutorNum() == 9)
            {
                LateTutorScript.GetInstance().OnClick();
            }
			SoundFXManager.GetInstance ().PlayRoomLevelUp ();
			EmptyLandManager.GetInstance ().SetTouchButton ();
		} else {

			// Passes the area title text, the shortfall list from the check just made, and this
			// box.
			PopUpBoxScript.CallMissingItemBox(TI.TextItems[0].GetComponent<Text>().text,notEnoughCashes,this);

		}

	}

    public void MakePurchaseData()
    {
        // Each area id maps to a coin cost plus up to three resource IDs with amounts. Area 1
        // costs 1 coin; areas 2 to 11 each cost 1000 coins plus resources.
        GameRoomUpgrade u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(1);
        u.setReqRes1Value(1);
        Buy_Req.Add(2, u);
        // u is replaced before each Add, so every key gets its own object.
        u = new GameRoomUpgrade();
        u.setReqCoin(1);
        Buy_Req.Add(1, u);
        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(1);
        u.setReqRes1Value(2);
        Buy_Req.Add(3, u);
        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(1);
        u.setReqRes1Value(2);
        u.setReqRes2(2);
        u.setReqRes2Value(1);
        Buy_Req.Add(4, u);
        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(1);
        u.setReqRes1Value(2);
        u.setReqRes2(2);
        u.setReqRes2Value(2);
        Buy_Req.Add(5, u);

        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(2);
        u.setReqRes1Value(2);
        u.setReqRes2(3);
        u.setReqRes2Value(1);
        Buy_Req.Add(6, u);

        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(2);
        u.setReqRes1Value(2);
        u.setReqRes2(3);
        u.setReqRes2Value(1);
        u.setReqRes3(4);
        u.setReqRes3Value(1);
        Buy_Req.Add(7, u);

        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(3);
        u.setReqRes1Value(2);
        u.setReqRes2(4);
        u.setReqRes2Value(1);
        u.setReqRes3(5);
        u.setReqRes3Value(1);
        Buy_Req.Add(8, u);

        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(4);
        u.setReqRes1Value(2);
        u.setReqRes2(5);
        u.setReqRes2Value(1);
        u.setReqRes3(6);
        u.setReqRes3Value(1);
        Buy_Req.Add(9, u);

        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(4);
        u.setReqRes1Value(2);
        u.setReqRes2(5);
        u.setReqRes2Value(2);
        u.setReqRes3(6);
        u.setReqRes3Value(1);
        Buy_Req.Add(10, u);

        u = new GameRoomUpgrade();
        u.setReqCoin(1000);
        u.setReqRes1(5);
        u.setReqRes1Value(2);
        u.setReqRes2(6);
        u.setReqRes2Value(1);
        u.setReqRes3(7);
        u.setReqRes3Value(1);
        Buy_Req.Add(11, u);



    }

	
}
