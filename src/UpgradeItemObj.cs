/*
 * Displays one recyclable cell in the scrolling list of office upgrade items.
 * UpgradeObjectController calls Setup with the data index, the item and its icon. Setup fills the
 * texts and shows either the level-locked view or the buy/unlocked view. UnlockItem marks the
 * cached item unlocked, sends stars toward the office experience bar and tells the upgrade office
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using DataObject;
using AssemblyCSharp;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class UpgradeItemObj : EnhancedScrollerCellView
{
    public Image ItemIcon;
    public Image abilityIcon;
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI XPText;
    public TextMeshProUGUI abilityText;
    public TextMeshProUGUI upgradeCost;
    public TextMeshProUGUI OfficeLockText;
    public GameObject UnlockButton;
    public GameObject UnlockedText;
    public GameObject UnlockedMask;
    public GameObject OfficeLevelLockMask;

    public ScrollRect scrollRect;
    public UpgradeObjectController controller;
    private UserUpgradeItem cacheItem;
    private int dataIndex;

    public void Setup(int _dataIndex, UserUpgradeItem _uui, Sprite sp)
    {
        dataIndex = _dataIndex;
        cacheItem = _uui;

        // Ability types start at 1, while sprite indices start at 0.
        abilityIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AbilityIconSC).GetSprite((int)cacheItem.getUpgradeItemAbilityType() - 1);

        ItemIcon.sprite = sp;
        itemName.text = cacheItem.getUpgradeItemName();
        XPText.text = "+" + cacheItem.getUpgradeItemXP();
        abilityText.text = "+" + cacheItem.getUpgradeItemAbilityPlus() + "%";
        upgradeCost.text = "$" + cacheItem.getUpgradeItemCost();
        // Below the unlock level, only the locked text and office-lock mask show, and the unlock
        // button is hidden.
        if ((int)StaticHelper.GetUserProfile().getUserLv() < (double)(cacheItem.getUpgradeItemUnlockLevel()))
        {
            UnlockedText.GetComponent<TextMeshProUGUI>().text = "Unlock on Level " + cacheItem.getUpgradeItemUnlockLevel();
            UnlockedText.SetActive(true);
            UnlockButton.SetActive(false);
            UnlockedMask.SetActive(false);
            OfficeLevelLockMask.SetActive(true);
            // The item's unlock office level is cast to OfficeName, and the enum member's name is
            // shown.
            OfficeLockText.text = "Please move to \n" + ((OfficeName)(int)(double)(cacheItem.getUpgradeItemUnlockOfficeLevel())).ToString();
        }
        else
        {
            UnlockedText.GetComponent<TextMeshProUGUI>().text = "Unlocked";
            // One unlocked flag drives all three objects: text and mask appear, and the button
            // hides, once the item is unlocked.
            UnlockedText.SetActive(cacheItem.getUpgradeItemUnlocked());
            UnlockButton.SetActive(!cacheItem.getUpgradeItemUnlocked());
            UnlockedMask.SetActive(cacheItem.getUpgradeItemUnlocked());
            OfficeLevelLockMask.SetActive(false);
        }
    }

    public void UnlockItem()
    {
        // The emitter goes from the unlock button to the experience bar, taking the item's XP as
        // an integer and the value 3.
        IconEmitter.GetInstance().Edmit_Star_A_TO_B(UnlockButton.GetComponent<RectTransform>(), UpgradeOfficeManager.GetInstance().GetExpBarRect(), (int)(double)cacheItem.getUpgradeItemXP(), 3);
        cacheItem.setUpgradeItemUnlocked(true);
        UpgradeOfficeManager.GetInstance().ItemUnlocked();
    }
}
