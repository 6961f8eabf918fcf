/*
 * Runs a dropping popup in two modes. ShowUnlockPopUp announces a feature reached at a level with
 * the info section. ShowUnlockPopUp_Purchase offers a paid unlock with a coin or gem price and
 * yes/no callbacks. Both modes hide every item image, show the one at ID minus one, and drop the
 * panel from y 1500 with a small bounce. Confirm checks and deducts the price before running the
 * yes callback. Cancel runs the no callback, and every exit path goes through ExitPopup, which
 * slides the panel up and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockPopUp : MonoBehaviour
{
    public Text DescText;
    public Text UnlockLevelText;
    public Text UnlockAtText;
    public Text Unlock_ValueText;
    public Text ComingSoon;
    public RectTransform Movable;
    public RectTransform background;
    public GameObject[] unlockItems;
    public RectTransform LevelImage;

    public GameObject ButtonPart;
    public GameObject InfoPart;
    public Image Unlock_Currency;
    public RectTransform Star;

    private ObscuredInt currentFloor = 0;
    /// <summary>
    /// Set only by the purchase mode. Confirm and Cancel invoke them directly, so those buttons
    /// rely on ShowUnlockPopUp_Purchase having run first.
    /// </summary>
    ConfirmBoxScript.DispatchCallback Yes_Action;
    ConfirmBoxScript.DispatchCallback No_Action;
    double UnlockValue;
    ResourceType UnlockCurrencyType;

    public void ShowUnlockPopUp(int ID, int unlockLevel)
    {
        SoundFXManager.GetInstance().PlayPopBright();
        this.DescText.text = GameText.getInstance().GetMainUnlockName(ID);
        this.DescText.color = Color.yellow;
        this.UnlockLevelText.text = string.Empty + unlockLevel;
        this.currentFloor = unlockLevel;
        for (int i = 0; i < unlockItems.Length; i++)
        {
            this.unlockItems[i].SetActive(false);
        }
        // IDs start at 1, so ID 1 shows element 0.
        this.unlockItems[ID - 1].SetActive(true);
        this.LevelImage.gameObject.SetActive(true);
        this.InfoPart.SetActive(true);
        this.ButtonPart.SetActive(false);
        this.Movable.anchoredPosition = new Vector2(0f, 1500f);
        // Bounce sequence chained by completion callbacks: down to -20 over 0.6 s, up to 20 over
        // 0.2 s, then settle at 0 over 0.1 s.
        LeanTween.move(this.Movable, new Vector2(0f, -20f), 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            LeanTween.move(this.Movable, new Vector2(0f, 20f), 0.2f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
            {
                LeanTween.move(this.Movable, new Vector2(0f, 0f), 0.1f).setEase(LeanTweenType.easeOutCubic);
            });
        });
        // ID 15 at any level, or ID 17 at level 54, swaps the star and "unlock at" text for the
        // coming-soon label.
        if (ID == 15)
        {
            this.Star.gameObject.SetActive(false);
            this.UnlockAtText.gameObject.SetActive(false);
            this.ComingSoon.gameObject.SetActive(true);
        }
        else if (ID == 17 && unlockLevel == 54)
        {
            this.Star.gameObject.SetActive(false);
            this.UnlockAtText.gameObject.SetActive(false);
            this.ComingSoon.gameObject.SetActive(true);
        }
        else
        {
            this.Star.gameObject.SetActive(true);
            this.UnlockAtText.gameObject.SetActive(true);
            this.ComingSoon.gameObject.SetActive(false);
        }

        // Only this mode fades the background, from alpha 0 to 0.5.
        LeanTween.alpha(background, 0.5f, 0.4f).setFrom(0f);
    }

    public void ShowUnlockPopUp_Purchase(string content, int ID, double _UnlockValue, ResourceType _rt, ConfirmBoxScript.DispatchCallback _yes_Act, ConfirmBoxScript.DispatchCallback _no_Act)
    {

        // Only Coins (sprite 3) and Gems (sprite 2) change the currency icon; any other type keeps
        // whatever sprite was shown before.
        switch (_rt)
        {
            case ResourceType.Coins:
                this.Unlock_Currency.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.StarSC).GetSprite(3);
                Unlock_Currency.SetNativeSize();
                break;
            case ResourceType.Gems:
                this.Unlock_Currency.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.StarSC).GetSprite(2);
                Unlock_Currency.SetNativeSize();
                break;
        }
        this.UnlockCurrencyType = _rt;
        UnlockValue = _UnlockValue;
        this.Unlock_ValueText.text = FormatUtils.FormatLongCostNoSign(_UnlockValue);
        this.Yes_Action = _yes_Act;
        this.No_Action = _no_Act;
        this.DescText.text = content;
        this.DescText.color = Color.white;
        SoundFXManager.GetInstance().PlayPopBright();

        for (int i = 0; i < unlockItems.Length; i++)
        {
            this.unlockItems[i].SetActive(false);
        }
        this.unlockItems[ID - 1].SetActive(true);
        this.LevelImage.gameObject.SetActive(false);
        this.InfoPart.SetActive(false);
        this.ButtonPart.SetActive(true);
        this.Movable.anchoredPosition = new Vector2(0f, 1500f);
        LeanTween.move(this.Movable, new Vector2(0f, -20f), 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            LeanTween.move(this.Movable, new Vector2(0f, 20f), 0.2f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
            {
                LeanTween.move(this.Movable, new Vector2(0f, 0f), 0.1f).setEase(LeanTweenType.easeOutCubic);
            });
        });
    }

    public void Confirm()
    {
        // Checks funds in the chosen currency only. When funds are short, it shows text 80004 for
        // coins or 100134 for gems and returns with the popup still open, so the user can cancel
        // or try again.
        if ((double)StaticHelper.GetUserProfile().getUserCoins() < UnlockValue && UnlockCurrencyType == ResourceType.Coins)
        {
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[80004]);
            SoundFXManager.GetInstance().PlaySmallClick();
            return;
        }
        else if ((double)StaticHelper.GetUserProfile().getUserDiamond() < UnlockValue && UnlockCurrencyType == ResourceType.Gems)
        {
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100134]);
            SoundFXManager.GetInstance().PlaySmallClick();
            return;
        }

        if (UnlockCurrencyType == ResourceType.Coins)
        {
            // The price is multiplied by -1 so the add helper deducts it.
            StaticHelper.addUserProfileValue_Coin((double)(-1) * UnlockValue, true);
        }
        else if (UnlockCurrencyType == ResourceType.Gems)
        {
            StaticHelper.addUserProfileValue_Gem((double)(-1) * UnlockValue, true);
        }

        // The yes callback runs only after payment, and then the popup closes.
        Yes_Action();
        this.ExitPopup();
    }

    public void Cancel()
    {
        No_Action();
        this.ExitPopup();
    }

    /// <summary>
    /// Closes without running the no callback.
    /// </summary>
    public void CancelII()
    {
        this.ExitPopup();
    }

    /// <summary>
    /// Deactivation waits for the 0.4 s background fade to complete, so the slide-out and the fade
    /// both finish on screen.
    /// </summary>
    public void ExitPopup()
    {
        SoundFXManager.GetInstance().PlayPopExit();
        LeanTween.move(this.Movable, new Vector2(0f, 1500f), 0.4f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.alpha(background, 0f, 0.4f).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
