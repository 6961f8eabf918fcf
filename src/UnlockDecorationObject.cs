/*
 * Shows one decoration row in the shop list and drives the scene object it points to. The manager
 * calls Setup on each reused row to read the user's purchased and in-use values for the item, turn
 * on exactly one of four state overlays, and fill the texts and icon. PressIcon selects the row in
 * the manager, pans the map toward the item's scene object and makes that object blink until
 * StopFlashing or NotSelect. The pressing flag makes a selected row select itself again at the end
 * of Setup, so a selection survives a refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockDecorationObject : MonoBehaviour
{
    public GameObject FinishObj;
    public GameObject UnableObj;
    public GameObject NormalObj;
    public GameObject UsingObj;
    public Text NameText;
    public Text LimitText;
    public Text CostText;
    public Image itemIcon;

    private int tabID;
    private GameItem cacheGI;
    private bool canKick;
    private int isUsingAmount;
    /// <summary>
    /// The scene object this row flashes. Setup resets it to null, so StopFlashing and
    /// ShowObjectAndNoFlash do nothing until the row is pressed again.
    /// </summary>
    private GameObject pointObject;
    /// <summary>
    /// Set by PressIcon and cleared only by NotSelect; CheckIsPressing reads it.
    /// </summary>
    private bool pressing;

    public void Setup(GameItem _gi, int TabID)
    {
        pointObject = null;
        this.cacheGI = _gi;
        this.FinishObj.SetActive(false);
        this.UnableObj.SetActive(false);
        this.NormalObj.SetActive(false);
        this.UsingObj.SetActive(false);
        this.NameText.text = GameText.getInstance().GetDecoName(_gi.getItemId());
        int num = 0;
        isUsingAmount = 0;
        if (StaticHelper.GetUserProfile().getUserDecorationMap().ContainsKey(_gi.getItemId()))
        {
            num = (int)StaticHelper.GetUserProfile().getUserDecorationMap()[_gi.getItemId()].getItemPurchased();
            isUsingAmount = (int)StaticHelper.GetUserProfile().getUserDecorationMap()[_gi.getItemId()].getItemIsUsing();
        }
        // Shows owned over maximum for the item's group, such as "1/3"; an item the user does not
        // own shows 0.
        this.LimitText.text = string.Concat(new object[]
        {
                num,
                "/",
                BuildingDatabase.getInstance().GetDecoMaxNum((int)_gi.getItemMapId())
        });
        this.CostText.text = string.Empty + _gi.getItemSalePrice();
        // The icon is taken from the entrance's item array at decoration ID minus one.
        this.itemIcon.sprite = EntranceScript.GetInstance().GetOtherItemArray()[_gi.getItemId() - 1].GetComponent<SpriteRenderer>().sprite;
        itemIcon.SetNativeSize();
        // Scales the native-size icon to fit a 205 by 162 box while keeping its aspect ratio. For
        // example, a 410 by 162 icon gives min(0.5, 1.0) = 0.5 and ends up 205 by 81.
        float n = 205f / itemIcon.GetComponent<RectTransform>().sizeDelta.x;
        n = Mathf.Min(n, 162f / itemIcon.GetComponent<RectTransform>().sizeDelta.y);
        itemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(itemIcon.GetComponent<RectTransform>().sizeDelta.x * n, itemIcon.GetComponent<RectTransform>().sizeDelta.y * n);

        // Precedence runs level lock, then in use, then maxed out, then normal, so a maxed item
        // that is in use shows the in-use overlay.
        if ((int)StaticHelper.GetUserProfile().getUserLv() < (int)_gi.getItemUnlockLv())
        {
            this.UnableObj.SetActive(true);
        }
        else if (isUsingAmount >= 1)
        {
            this.UsingObj.SetActive(true);
        }
        else if (num >= BuildingDatabase.getInstance().GetDecoMaxNum((int)_gi.getItemMapId()))
        {
            this.FinishObj.SetActive(true);
        }
        else
        {
            this.NormalObj.SetActive(true);
        }
        // The price turns red when the user's coins are below it.
        if ((double)StaticHelper.GetUserProfile().getUserCoins() < (double)_gi.getItemSalePrice())
        {
            this.CostText.color = Color.red;
        }
        else
        {
            this.CostText.color = Color.white;
        }
        this.CheckIsPressing();
    }

    public void CheckIsPressing()
    {
        if (pressing)
        {
            this.PressIcon();
        }
    }

    /// <summary>
    /// Items with replace type 0 are ignored. Others are only selected in the manager, with no
    /// camera move or flashing.
    /// </summary>
    public void PressIcon_ForUse()
    {
        if ((int)cacheGI.getItemReplaceType() == 0)
        {
            return;
        }
        UnlockDecorationManager.GetInstance().IconSelected(cacheGI);
    }

    public void PressIcon()
    {
        SoundFXManager.GetInstance().PlayPopUpCute();
        UnlockDecorationManager.GetInstance().IconSelected(cacheGI);
        this.pointObject = BuildingDatabase.getInstance().GetDecoObj(this.cacheGI);
        // The camera target is 2 units left of the object at z -10, and the map mover tweens there
        // over 0.45 s.
        Vector3 mapPos = new Vector3(this.pointObject.transform.position.x - 2f, this.pointObject.transform.position.y, -10f);
        LeanTween.move(AutoMapMover.GetInstance().gameObject, mapPos, 0.45f);
        this.pointObject.SetActive(true);
        this.SelfFlash();
        this.pressing = true;
    }

    /// <summary>
    /// Flips alpha between 0 and 1 because the target is |a - 1|, so 1 goes to 0 and 0 goes to 1.
    /// Each 0.45 s tween restarts itself on completion until StopFlashing cancels it.
    /// </summary>
    private void SelfFlash()
    {
        if (this.pointObject != null)
        {
            LeanTween.color(this.pointObject, new Color(1f, 1f, 1f, Mathf.Abs(this.pointObject.GetComponent<SpriteRenderer>().color.a - 1f)), 0.45f).setOnComplete(() =>
            {
                this.SelfFlash();
            });
        }
    }

    /// <summary>
    /// Leaves the object invisible and inactive. The manager calls ShowObjectAndNoFlash right after
    /// this to restore it at full alpha.
    /// </summary>
    public void StopFlashing()
    {
        if (this.pointObject != null)
        {
            if (LeanTween.isTweening(this.pointObject))
            {
                LeanTween.cancel(this.pointObject);
            }
            LeanTween.alpha(this.pointObject, 0f, 0f);
            this.pointObject.SetActive(false);
        }
    }

    public void ShowObjectAndNoFlash()
    {
        if (this.pointObject != null)
        {
            LeanTween.alpha(this.pointObject, 1f, 0f);
            this.pointObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clearing pressing first stops the next Setup from pressing the row again.
    /// </summary>
    public void NotSelect()
    {
        this.pressing = false;
        this.StopFlashing();
    }

    void OnDestroy()
    {
        cacheGI = null;
    }
}
