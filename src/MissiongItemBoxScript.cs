/*
 * Shows a pop-up listing the shop items a player lacks and lets them pay for the shortfall with
 * gems. Each Setup overload stores the missing list and one caller box, fills the rows through
 * dataInput, then slides the panel in with Opening. Upgrade compares the player's diamonds with
 * the gem price from calAllGems, spends them through fillItemWithGem, tells the stored caller to
 * retry, then calls Exit. An entry with shop ID 0 is measured against the player's coins; any
 * other ID is measured against user setting entry 1000 + ID - 1, so ID 3 reads entry 1002.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;


using DataObject; 
using AssemblyCSharp; 
using System.Collections.Generic;

public class MissiongItemBoxScript : MonoBehaviour {

	public void Setup(string _Name ,List<UserShopItem> _missList ,PopUpgradeBoxScript _pubs)
	{
		missingList = _missList ;
		popUpgradeBoxScript = _pubs;
		dataInput(_Name);
        Opening();
	}

    public void Setup(string _Name, List<UserShopItem> _missList, NewFloorBoxScript _pubs)
    {
        missingList = _missList;
        newFloorBoxScript = _pubs;
        dataInput(_Name);
        Opening();
    }

    public void Setup(string _Name, List<UserShopItem> _missList, UnlockMapAreaScript _pubs)
    {
        missingList = _missList;
        unlockMapAreaScript = _pubs;
        dataInput(_Name);
        Opening();
    }

    public void Opening()
	{
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
		// Parks the inner panel 2000 units up, then eases it down to 0 over 0.4 s with a slight
		// overshoot.
		Movable.anchoredPosition3D = new Vector3(0,2000,0);
		LeanTween.moveY(Movable, 0 , 0.4f).setEase(LeanTweenType.easeOutBack);
	} 

	public void Closing()
	{
		// Reverses the opening slide and destroys the whole pop-up only when the tween completes.
		LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete( () => {Destroy(this.gameObject);} );  
	}

    public void Exit()
    {
        PopUpBoxScript.KillMissingItemBox();
    }

    /// <summary>
    /// Returns the amount still lacking for one entry. Example: a coin entry costing 130 with 50
    /// coins gives 80; an item costing 5 with 2 in its setting entry gives 3.
    /// </summary>
    private int CalItemDiff(int list_id)
    {
        int diff = 999;
        UserProfile UP = StaticHelper.GetUserProfile();
        int item_id = list_id;

		if((int)missingList[item_id].getShopItemID() == 0) 
		{
			diff = (int)((double)missingList[item_id].getShopItemCost() - UP.getUserCoins());	
		}
		else
		{
			double preValue = (double)missingList[item_id].getShopItemCost();
			double scopeValue = UP.getUserSettingMap()[1000 + (int)missingList[item_id].getShopItemID() - 1].getItemValue();
			diff = (int)(preValue - scopeValue);
		}

        return diff;
    }

    /// <summary>
    /// Prices the whole shortfall in gems. Coins convert at 20 per gem, rounded up, and other items
    /// cost 20 gems per missing unit. Example: coin cost 135 with 50 coins leaves 85, so 85 / 20 =
    /// 4, plus 1 for the remainder, gives 5 gems; an item costing 5 with 2 held adds 3 * 20 = 60.
    /// </summary>
    private int calAllGems()
    {
        int result = 0;

        UserProfile UP = StaticHelper.GetUserProfile();

        for(int iteemID = 0 ;  iteemID < missingList.Count ; iteemID++)
        {
			if((int)missingList[iteemID].getShopItemID() == 0)    
            {
				result += (int)(((double)missingList[iteemID].getShopItemCost() - UP.getUserCoins()) / 20);
				if((((double)missingList[iteemID].getShopItemCost() - UP.getUserCoins()) % 20) > 0)
				{
					result ++;
				}
            }
			else
			{
				double preValue = (double)missingList[iteemID].getShopItemCost();
				double scopeValue = UP.getUserSettingMap()[1000 + (int)missingList[iteemID].getShopItemID() - 1].getItemValue();
				result += (int)((preValue - scopeValue) * 20);
			}
        }

        return result;
    }

    /// <summary>
    /// Applies the same conversion as calAllGems, so the gems removed match the price shown. Coins
    /// are bought in whole 20-coin lots, so 5 gems give 100 coins when 85 were lacking. Each other
    /// item receives exactly its missing amount.
    /// </summary>
    private void fillItemWithGem()
    {
        UserProfile UP = StaticHelper.GetUserProfile();
        for (int iteemID = 0; iteemID < missingList.Count; iteemID++)
        {
			if((int)missingList[iteemID].getShopItemID() == 0)
            {
				double preValue = (double)missingList[iteemID].getShopItemCost();
				double scopeValue = UP.getUserCoins();
				int diffDiamond = (int)((preValue- scopeValue) / 20);
				if(((preValue - scopeValue) % 20) > 0)
				{
					diffDiamond ++;
				}

				StaticHelper.addUserProfileValue_Coin(diffDiamond * 20 );
				StaticHelper.addUserProfileValue_Gem(0 - diffDiamond);
            }
			else
			{
				double preValue = (double)missingList[iteemID].getShopItemCost();
				double scopeValue = UP.getUserSettingMap()[1000 + (int)missingList[iteemID].getShopItemID() - 1].getItemValue();
				int consume = (int)((preValue - scopeValue) * 20);
				StaticHelper.addUserSettingMapValue(1000 + (int)missingList[iteemID].getShopItemID() - 1 , (preValue - scopeValue));
				StaticHelper.addUserProfileValue_Gem(0 - consume);
			}
        }
    }

	public void dataInput(string _Name)
	{
		TI.PutText(0 ,_Name);
		TI.PutText(1 ,calAllGems().ToString());

		// The template is switched on only while cloning so that clones start active. It is then
		// switched back off so the template itself stays hidden.
		Item_pf.SetActive(true);
		// Grows the pool to four rows once and later calls reuse them. Only the first
		// item_list.Count missing entries get a row; the rest of the rows are hidden.
		for(int i = 0; i < 4 ; i ++)
		{
			if(i >= item_list.Count)
			{
				GameObject _gameOj = Instantiate(Item_pf); 
				_gameOj.transform.SetParent(ItemList);
				_gameOj.transform.localScale = Vector3.one;
				_gameOj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
				item_list.Add(_gameOj);
            }
		}
		Item_pf.SetActive(false);

		for (int i = 0; i < item_list.Count; i ++) 
		{
			if(i < missingList.Count)
			{
				item_list[i].SetActive(true);
				ImageTextLinker2D tempITL = item_list[i].GetComponent<ImageTextLinker2D>();
				if((int)missingList[i].getShopItemID() == 0) 
				{
					tempITL.PutText(0 ,"$" + CalItemDiff(i).ToString() );
                }
                else
				{
					tempITL.PutText(0 , "x" + CalItemDiff(i).ToString());
				}
				tempITL.ChangeSprite(0, (int)missingList[i].getShopItemID());
	
				tempITL.ImageItem[0].GetComponent<Image>().SetNativeSize();
            }
			else
			{
				item_list[i].SetActive(false);
			}

        }
	}

	/// <summary>
	/// The comparison is strict, so having exactly the gem price opens the gem purchase flow
	/// instead.
	/// </summary>
	public void Upgrade()
	{
		if	(StaticHelper.GetUserProfile().getUserDiamond() > calAllGems())
		{
			fillItemWithGem();
			if(popUpgradeBoxScript != null)
			{
				popUpgradeBoxScript.ConsumeAfterRefill();
			}
            else if(unlockMapAreaScript != null)
            {
                unlockMapAreaScript.ConsumeAfterRefill();
            }
            Exit();
		}
		else
		{
			PopUpBoxScript.CallAnyToDiamond();
		}
    }

	public RectTransform Movable;
	public TextInputter TI;
	public Transform ItemList;
	public GameObject Item_pf;

	/// <summary>
	/// Set by Setup. Every calculation indexes it, so Setup must run before dataInput or Upgrade.
	/// </summary>
	List<UserShopItem> missingList;
	PopUpgradeBoxScript popUpgradeBoxScript;
    NewFloorBoxScript newFloorBoxScript;
    UnlockMapAreaScript unlockMapAreaScript;

	List<GameObject> item_list = new List<GameObject> ();
}
