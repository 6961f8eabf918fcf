/*
 * Second storage popup that counts stock from fixed setting keys plus employee items, and lets the
 * player sell one employee item. dataInput builds the "used/capacity" label, the level text and
 * the bar from calTotal and the user setting map. Setup also hides the sell menu and calls
 * storageController.SetupII. OpenSellMenu finds the item and remembers its key, and dataInput_item
 * fills the sell panel. ConfirmSell credits friend points by rarity, removes the item and
 * refreshes the view through Setup_liteII. Opening, Exit and Closing animate the panel the same
 * way as NewStorageScript.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class NewStorageScriptII : MonoBehaviour
{
    public RectTransform Movable;
    public StorageController storageController;
    public ImageTextLinker2D ITL;
    public RectTransform background;

    //Sell Menu
    public RectTransform SellMenu;
	public RectTransform Movable_sell;
    public RectTransform black_sell;
    public ImageTextLinker2D ITL_sell;

	public RectTransform storageBar;

    /// <summary>
    /// Key in the employee item map of the item chosen by OpenSellMenu; ConfirmSell removes this
    /// key.
    /// </summary>
    private int sellingKey;
    /// <summary>
    /// Item pending sale. Null means there is nothing to sell, and ConfirmSell clears it after each
    /// sale.
    /// </summary>
    private GameItem sellItem;

    private Color color_Leg = new Color(1, 0.2509804f, 0.2509804f);
    private Color color_Epic = new Color(0.72156864f, 0.38039216f, 0.90588236f);
    private Color color_Rare = new Color(1, 0.7647059f, 0);
    private Color color_Common = Color.white;
    /// <summary>
    /// Friend-point sale price indexed directly by item rarity, so rarity must be 0 to 4 when it is
    /// looked up. ConfirmSell pays only for rarities 1 to 4.
    /// </summary>
    private int[] sellPrices = new int[5] { 0, 20, 30, 50, 80 };

    public void Setup()
    {
        SellMenu.gameObject.SetActive(false);
        dataInput();
        storageController.SetupII();
    }

    public void Setup_lite()
    {
        dataInput();
    }

    public void Setup_liteII()
    {
        dataInput();
        storageController.SetupII();
    }

    public void Opening()
    {
        GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        Movable.anchoredPosition3D = new Vector3(0, 3000, 0);

        LeanTween.move(Movable, Vector3.zero, 0.4f);
        LeanTween.alpha(background, 0.4f, 0.4f).setFrom(0);
        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    public void Closing()
    {
        LeanTween.moveY(Movable, 1000, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    public void Exit()
    {
        SoundFXManager.GetInstance().PlayPopExit();
        LeanTween.move(Movable, new Vector3(0, 3000, 0), 0.4f);
        LeanTween.alpha(background, 0, 0.45f).setOnComplete(() =>
        {
            PopUpBoxScript.KillNewStorageII();
        });
    }

    private void dataInput()
    {
        UserProfile _userProfile = StaticHelper.GetUserProfile();

        int _originalInventory = calTotal();
        // The capacity in this label and in the full check is the value stored under setting key
        // 7000, while the bar below divides by getUserMaxInventory.
        string _result = _originalInventory.ToString() + "/" + (int)(double)_userProfile.getUserSettingMap()[7000].getItemValue();

        // Bar fill is clamped to 0..1; for example, 45 items over 60 gives 0.75.
        storageBar.localScale = new Vector3(Mathf.Max(0, Mathf.Min(1, _originalInventory / (float)(double)_userProfile.getUserMaxInventory())), 1, 1);
        ITL.PutText(0, _result);
        ITL.PutText(1, "Lv. " + ((int)(double)_userProfile.getUserSettingMap()[7001].getItemValue()).ToString());

        //滿了
        if (_originalInventory > (int)(double)_userProfile.getUserSettingMap()[7000].getItemValue())
        {
            ITL.TextColor(0, Color.red);
        }
        else {
            ITL.TextColor(0, Color.white);
        }
    }

    private int calTotal()
    {
        UserProfile _userProfile = StaticHelper.GetUserProfile();
        int _originalInventory = 0;

        // Adds the twelve settings keyed 1000 through 1011, each truncated to int, then adds one
        // per employee item. Settings totalling 40 plus 3 employee items give 43.
        for (int i = 1000; i <= 1011; i += 1)
        {
            _originalInventory += (int)(double)_userProfile.getUserSettingMap()[i].getItemValue();
        }

        _originalInventory += _userProfile.getUserEmployeeItemMap().Count;
        return _originalInventory;
    }

    public void Upgrade()
    {
        PopUpBoxScript.CallUpgradeBox_storage(2);
    }

    public void OpenSellMenu(int type_Id)
    {
		UserProfile _userProfile = StaticHelper.GetUserProfile();

		// Takes the first employee item whose item id equals type_Id. If none matches, sellingKey
		// and sellItem keep their earlier values.
		foreach (var item in _userProfile.getUserEmployeeItemMap())
		{
            if ((int)item.Value.getItemId() == type_Id)
            {
                sellingKey = (int)item.Key;
                sellItem = item.Value;
				break;
			}
		}
        dataInput_item(sellItem);

        SellMenu.gameObject.SetActive(true);
        black_sell.gameObject.SetActive(true);
        // Starts from zero scale so the panel pops open over 0.4 s.
        Movable_sell.localScale = new Vector3(0, 0, 1);
		LeanTween.scale(Movable_sell, Vector3.one, 0.4f).setEase(LeanTweenType.easeOutCubic);
	}

    public void ConfirmSell()
    {
        // Stops repeated taps: after a sale, sellItem stays null until OpenSellMenu picks another
        // item.
        if (sellItem == null)
        {
            return;
        }
        // Rarities 1 to 4 credit 20, 30, 50 or 80 friend points. Any other rarity credits nothing,
        // but the item is still removed below.
        if ((int)sellItem.getItemRarity() == 1)
        {
            StaticHelper.addUserProfileValue_FriendPt((double)sellPrices[1]);
        }
        else if ((int)sellItem.getItemRarity() == 2)
        {
            StaticHelper.addUserProfileValue_FriendPt((double)sellPrices[2]);
        }
        else if ((int)sellItem.getItemRarity() == 3)
        {
            StaticHelper.addUserProfileValue_FriendPt((double)sellPrices[3]);
        }
        else if ((int)sellItem.getItemRarity() == 4)
        {
            StaticHelper.addUserProfileValue_FriendPt((double)sellPrices[4]);
        }

        UserProfile _userProfile = StaticHelper.GetUserProfile();
        _userProfile.getUserEmployeeItemMap().Remove(sellingKey);
        sellItem = null;

        // Recounts and re-runs the storage controller so the sold item is gone before the menu
        // shrinks away.
        Setup_liteII();
        LeanTween.scale(Movable_sell, Vector3.zero, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            SellMenu.gameObject.SetActive(false);
            black_sell.gameObject.SetActive(false);
        });
    }

    public void CancelSell()
    {
        LeanTween.scale(Movable_sell, Vector3.zero, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            SellMenu.gameObject.SetActive(false);
            black_sell.gameObject.SetActive(false);
        });
    }

    private void dataInput_item(GameItem _gi)
    {
        ImageTextLinker2D _itl = ITL_sell;

        _itl.RectActive(6, true);
        _itl.RectActive(5, true);
        _itl.PutText_Outline(0, GameText.getInstance().GetAccessoryName((int)_gi.getItemId()));
        // The price text reads the same sellPrices entry, so the shown price matches what
        // ConfirmSell pays for rarities 1 to 4.
        _itl.PutText(6, GameText.getInstance().langMap[100258] + " " + sellPrices[(int)_gi.getItemRarity()].ToString());

        SpriteChooser _SC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC);
        // Icon sprites are indexed from item id 1001, so id 1005 picks sprite 4.
        _itl.ChangeSpriteWithSize(0, _SC.GetSprite((int)_gi.getItemId() - 1000 - 1));

        // Tints sprite 1 by rarity: 1 common, 2 rare, 3 epic, 4 legendary. Any other rarity leaves
        // the tint as it was.
        if ((int)_gi.getItemRarity() == 1)
        {
            _itl.ColorSprite(1, color_Common);
        }
        else if ((int)_gi.getItemRarity() == 2)
        {
            _itl.ColorSprite(1, color_Rare);
        }
        else if ((int)_gi.getItemRarity() == 3)
        {
            _itl.ColorSprite(1, color_Epic);
        }
        else if ((int)_gi.getItemRarity() == 4)
        {
            _itl.ColorSprite(1, color_Leg);
        }

        // Each of the four stats shows its row only when its value is positive. Row rects 0 to 3
        // pair with outlined text slots 1 to 4, because slot 0 holds the name.
        int _fluc = (int)_gi.getItemCharismaValue();
        if (_fluc > 0)
        {
            _itl.RectActive(0, true);
            _itl.PutText_Outline(1, "+" + _fluc.ToString());
        }
        else {
            _itl.RectActive(0, false);
        }

        _fluc = (int)_gi.getItemFameValue();
        if (_fluc > 0)
        {
            _itl.RectActive(1, true);
            _itl.PutText_Outline(2, "+" + _fluc.ToString());
        }
        else
        {
            _itl.RectActive(1, false);
        }

        _fluc = (int)_gi.getItemSpeedValue();
        if (_fluc > 0)
        {
            _itl.RectActive(2, true);
            _itl.PutText_Outline(3, "+" + _fluc.ToString());
        }
        else
        {
            _itl.RectActive(2, false);
        }

        _fluc = (int)_gi.getItemProfitValue();
        if (_fluc > 0)
        {
            _itl.RectActive(3, true);
            _itl.PutText_Outline(4, "+" + _fluc.ToString());
        }
        else
        {
            _itl.RectActive(3, false);
        }
    }

}
