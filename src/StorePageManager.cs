/*
 * A store screen that slides up from below and shows the user's coin and gem totals. It sends
 * in-app purchase requests and trades gems for coins at three fixed rates. One live instance is
 * kept in a static field and can be reached through GetInstance.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
public class StorePageManager : MonoBehaviour
{
    public RectTransform Movable;
    public GameObject[] GemsButtons;
    public GameObject[] CashButtons;
    public SelfTextCountingLabel coinLabel;
    public SelfTextCountingLabel gemLabel;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null while no store page
    /// exists.
    /// </summary>
    private static StorePageManager instance;
    private void Start()
    {
        this.RefreshLabels();
    }
    private void Awake()
    {
        StorePageManager.instance = this;
    }
    private void OnDestroy()
    {
        StorePageManager.instance = null;
    }
    public static StorePageManager GetInstance()
    {
        return StorePageManager.instance;
    }
    public void RefreshLabels()
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        // The labels count up from zero to the profile's totals on every refresh.
        this.coinLabel.AssignValueFromZero(userProfile.getUserCoins());
        this.gemLabel.AssignValueFromZero(userProfile.getUserDiamond());
    }
    public void MoveToCenter()
    {
        SmallUIScript.GetInstance().OutButton();
        SmallUIScript.GetInstance().OutLowerMenu();
        // The page is placed 2000 units below the centre and eases up to 0 over 0.6 s; the shared
        // buttons and lower menu are moved out first.
        this.Movable.anchoredPosition = new Vector2(0f, -2000f);
        LeanTween.moveY(this.Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic);
    }
    public void ClosePage()
    {
        // The menus come back only after the slide-out finishes, and only when the tower is not in
        // single-floor view; the exit sound plays at once.
        LeanTween.moveY(this.Movable, -2000f, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate
        {
            TheMenuScript.GetInstance().UiCenter("None");
            if (!TowerFloorScript.GetInstance().GetIsSingleFloor())
            {
                SmallUIScript.GetInstance().InButton();
                SmallUIScript.GetInstance().InLowerMenu();
            }
        });
        SoundFXManager.GetInstance().PlayPopExit();
    }
    public void PurchaseGems(int GemsPackageID)
    {
        // The gem package ID is used directly as the GemsButtons index; the labels refresh as soon
        // as the request call returns.
        InAppPurchaseManager.GetInstance().InAppPurchaseRequest(GemsPackageID, this.GemsButtons[GemsPackageID]);
        this.RefreshLabels();
    }
    public void PurchaseMoney(int MoneyPackageID)
    {
        // Cash package IDs are mapped to buttons by their last digit: ID 12 uses CashButtons[2].
        InAppPurchaseManager.GetInstance().InAppPurchaseRequest(MoneyPackageID, this.CashButtons[MoneyPackageID % 10]);
        this.RefreshLabels();
    }
    public void GemsToMoney(int CashPackageID)
    {
        // Three tiers: 50 gems give 10,000 coins, 450 give 100,000, and 3800 give 1,000,000. The
        // balance is checked before the confirm box opens, and gems are taken only when the user
        // confirms. Any other ID does nothing.
        switch (CashPackageID)
        {
            case 0:
                if (StaticHelper.GetUserProfile().getUserDiamond() < 50.0)
                {
                    StaticHelper.ShowPopUpMessage("Gems not enough");
                }
                else
                {
                    PopUpBoxScript.CallConfirmBox_Dia("Get coins by gems", delegate
                    {
                        StaticHelper.addUserProfileValue_Gem(-50.0);
                        // Coins are sent out as 10 icons from the pressed button.
                        IconEmitter.GetInstance().Edmit_Coin_2D(this.CashButtons[CashPackageID], 10000.0, 10, 0.4f, 1f, false);
                    }, delegate
                    {
                    }, "50");
                }
                break;
            case 1:
                if (StaticHelper.GetUserProfile().getUserDiamond() < 450.0)
                {
                    StaticHelper.ShowPopUpMessage("Gems not enough");
                }
                else
                {
                    PopUpBoxScript.CallConfirmBox_Dia("Get coins by gems", delegate
                    {
                        StaticHelper.addUserProfileValue_Gem(-450.0);
                        IconEmitter.GetInstance().Edmit_Coin_2D(this.CashButtons[CashPackageID], 100000.0, 10, 0.4f, 1f, false);
                    }, delegate
                    {
                    }, "450");
                }
                break;
            case 2:
                if (StaticHelper.GetUserProfile().getUserDiamond() < 3800.0)
                {
                    StaticHelper.ShowPopUpMessage("Gems not enough");
                }
                else
                {
                    PopUpBoxScript.CallConfirmBox_Dia("Get coins by gems", delegate
                    {
                        StaticHelper.addUserProfileValue_Gem(-3800.0);
                        IconEmitter.GetInstance().Edmit_Coin_2D(this.CashButtons[CashPackageID], 1000000.0, 10, 0.4f, 1f, false);
                    }, delegate
                    {
                    }, "3800");
                }
                break;
        }
    }
}
