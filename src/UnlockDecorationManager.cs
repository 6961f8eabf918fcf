/*
 * Runs a decoration shop panel and keeps the scene's decoration objects in step with the user's
 * saved decoration records. Setup picks the catalogue items of one tab and renumbers them from 1,
 * then starts the LoadObject coroutine, which grows or shrinks the pool of cloned list rows to
 * that count before Setup_2 fills each row and calls OnReady to resync the scene. A row reports a
 * tap through IconSelected, which stores the chosen item in cacheGI. BuyDeco and UseDeco then act
 * on that stored item, change the user's decoration map and rerun Setup after a short delay to
 * refresh every row. A call to Open while rows are loading is held back and replayed once loading
 * ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class UnlockDecorationManager : MonoBehaviour, IReadyListener
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null before this panel wakes
    /// or after it is destroyed.
    /// </summary>
    private static UnlockDecorationManager Instance;

    public GameObject ShowObject;
    public RectTransform ScrollList;
    public UnlockDecorationObject cloneObject;
    public Text NameText;
    public Text CostText;
    public Text DescText;
    public GameObject BuyBox;
    public GameObject BuyButton;
    public GameObject UseButton;
    public ParticleSystem Buy_PE;

    /// <summary>
    /// The tab last passed to Setup. Tab 1 always offers Buy and shows scene objects by purchased
    /// count; other tabs switch between Buy and Use and show one object by its in-use flag.
    /// </summary>
    private int tabID;
    private bool isLoading;
    /// <summary>
    /// Set when Open is called during loading; Setup_2 checks it and calls Open again once the rows
    /// are ready.
    /// </summary>
    private bool isWaitingOpen;
    /// <summary>
    /// Row views keyed 1..n, where key i shows decorationItemMap[i]. Rows are reused across Setup
    /// calls, so only the difference in count is created or destroyed.
    /// </summary>
    private Dictionary<int, UnlockDecorationObject> ObjectMap = new Dictionary<int, UnlockDecorationObject>();
    private Dictionary<int, GameItem> decorationItemMap = new Dictionary<int, GameItem>();
    /// <summary>
    /// Item chosen by the last IconSelected call; BuyDeco and UseDeco both read it, and Close
    /// resets it to null.
    /// </summary>
    private GameItem cacheGI;
    private bool isUsing;
    private bool isBuying;

    public static UnlockDecorationManager GetInstance()
    {
        return UnlockDecorationManager.Instance;
    }

    void Awake()
    {
        UnlockDecorationManager.Instance = this;
    }

    /// <summary>
    /// Walks decoration IDs from 1 to the catalogue count and changes only IDs that appear in the
    /// user's decoration map, leaving unowned ones as they are. Tab 1 items either reveal part of
    /// their own object group or one object in group 1. Items on other tabs show their group 1
    /// object opaque when in use, and hide it fully transparent otherwise.
    /// </summary>
    public void OnReady()
    {
        Dictionary<int, GameItem> DecoMap = BuildingDatabase.getInstance().GetDecoMap();
        // Catalogue keys are expected to run without gaps from 1 to Count, because DecoMap[i] is
        // looked up directly.
        for (int i = 1; i <= DecoMap.Count; i++)
        {
            if (StaticHelper.GetUserProfile().getUserDecorationMap().ContainsKey(i))
            {
                if ((int)DecoMap[i].getItemTabId() == 1)
                {
                    if ((int)DecoMap[i].getItemMapId() != 1)
                    {
                        GameObject[] array = BuildingDatabase.getInstance().GetDecoObjArray((int)DecoMap[i].getItemMapId());
                        for (int j = 0; j < array.Length; j++)
                        {
                            // Element j is shown while j does not exceed the purchased count. For
                            // example, purchased 1 shows elements 0 and 1 and hides the rest.
                            array[j].SetActive(j <= (int)StaticHelper.GetUserProfile().getUserDecorationMap()[i].getItemPurchased());
                            // A zero-duration color tween sets the color at once, giving full
                            // alpha even to elements left transparent by earlier flashing.
                            LeanTween.color(array[j], new Color(1f, 1f, 1f, 1f), 0f);
                        }
                    }
                    else
                    {
                        // Group 1 is indexed by decoration ID minus one, so ID 5 uses element 4.
                        BuildingDatabase.getInstance().GetDecoObjArray(1)[i - 1].SetActive(true);
                        LeanTween.color(BuildingDatabase.getInstance().GetDecoObjArray(1)[i - 1], new Color(1f, 1f, 1f, 1f), 0f);
                    }
                }
                else if ((int)StaticHelper.GetUserProfile().getUserDecorationMap()[i].getItemIsUsing() >= 1)
                {
                    BuildingDatabase.getInstance().GetDecoObjArray(1)[i - 1].SetActive(true);
                    LeanTween.color(BuildingDatabase.getInstance().GetDecoObjArray(1)[i - 1], new Color(1f, 1f, 1f, 1f), 0f);
                }
                else
                {
                    BuildingDatabase.getInstance().GetDecoObjArray(1)[i - 1].SetActive(false);
                    LeanTween.color(BuildingDatabase.getInstance().GetDecoObjArray(1)[i - 1], new Color(1f, 1f, 1f, 0f), 0f);
                }
            }
        }
    }

    /// <summary>
    /// If rows are still loading, this only records the request. Otherwise it moves the lower menu
    /// out and slides the panel in from x -500 to 0 over 0.4 s.
    /// </summary>
    public void Open()
    {
        if (this.isLoading)
        {
            this.isWaitingOpen = true;
            return;
        }
        SmallUIScript.GetInstance().OutLowerMenu();
        this.ShowObject.transform.localPosition = new Vector3(-500f, 0f, 0f);
        this.ShowObject.SetActive(true);
        LeanTween.moveLocalX(this.ShowObject, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
        this.isWaitingOpen = false;
    }

    /// <summary>
    /// Rebuilds decorationItemMap on every call so the previous tab's entries are dropped. Matches
    /// are numbered by insertion order; for example, catalogue IDs 3, 7 and 9 on this tab become
    /// keys 1, 2 and 3. The info box stays hidden until a row is selected.
    /// </summary>
    public void Setup(int _tabID = 1)
    {
        tabID = _tabID;
        BuyBox.SetActive(false);
        this.decorationItemMap = new Dictionary<int, GameItem>();
        for (int i = 1; i <= BuildingDatabase.getInstance().GetDecoMap().Count; i++)
        {
            if ((int)BuildingDatabase.getInstance().GetDecoMap()[i].getItemTabId() == _tabID)
            {
                this.decorationItemMap.Add(this.decorationItemMap.Count + 1, BuildingDatabase.getInstance().GetDecoMap()[i]);
            }
        }
        this.StartCoroutine(this.LoadObject());
    }

    /// <summary>
    /// Adjusts the row pool one row per 0.005 s wait while the shared loading spinner turns.
    /// isLoading holds back Open until Setup_2 runs at the end.
    /// </summary>
    private IEnumerator LoadObject()
    {
        UniversialLoadingScript.GetInstance().StartRotate();
        this.isLoading = true;
        if (this.ObjectMap.Count > this.decorationItemMap.Count)
        {
            // The count is captured first because ObjectMap shrinks while rows are removed.
            int oldCount = this.ObjectMap.Count;
            for (int i = this.decorationItemMap.Count + 1; i <= oldCount; i++)
            {
                UnlockDecorationObject _udo = this.ObjectMap[i];
                // Deselecting before Destroy cancels the row's flashing tween and hides its scene
                // object, so no object is left half-faded.
                _udo.NotSelect();
                UnityEngine.Object.Destroy(_udo.gameObject);
                this.ObjectMap.Remove(i);
                yield return new WaitForSeconds(0.005f);
            }
        }
        else if (this.ObjectMap.Count < this.decorationItemMap.Count)
        {
            int oldCount = this.ObjectMap.Count;
            for (int i = oldCount + 1; i <= this.decorationItemMap.Count; i++)
            {
                UnlockDecorationObject temp = UnityEngine.Object.Instantiate<UnlockDecorationObject>(this.cloneObject);
                temp.transform.parent = this.cloneObject.transform.parent;
                temp.transform.localScale = Vector3.one;
                // Rows sit 200 units apart starting at y -95; row 3 lands at -495.
                temp.transform.localPosition = new Vector3(100f, -95f - (float)(i - 1) * 200f, 0f);
                this.ObjectMap.Add(i, temp);
                yield return new WaitForSeconds(0.005f);
            }
        }
        UniversialLoadingScript.GetInstance().StopRotate();
        this.isLoading = false;
        this.Setup_2();
    }

    private void Setup_2()
    {
        // Content height is 55 plus 200 per row, matching the row spacing; 4 rows give 855.
        ScrollList.sizeDelta = new Vector2(this.ScrollList.sizeDelta.x, 55f + (float)this.decorationItemMap.Count * 200f);
        for (int i = 1; i <= decorationItemMap.Count; i++)
        {
            this.ObjectMap[i].Setup(decorationItemMap[i], tabID);
            this.ObjectMap[i].gameObject.SetActive(true);
        }

        // Resyncs the scene objects after a purchase or a change of the in-use item.
        this.OnReady();
        if (this.isWaitingOpen)
        {
            this.Open();
        }
    }

    /// <summary>
    /// Clears the selection on every row first, then fills the info box. A null item hides both
    /// buttons but still shows the box, which is why Close hides BuyBox afterwards. Tab 1 always
    /// offers Buy; other tabs offer Buy until the item is owned and Use after that.
    /// </summary>
    public void IconSelected(GameItem _gi)
    {
        cacheGI = _gi;
        foreach (UnlockDecorationObject value in this.ObjectMap.Values)
        {
            value.NotSelect();
        }
        this.BuyButton.SetActive(false);
        this.UseButton.SetActive(false);
        if (_gi != null)
        {
            this.NameText.text = GameText.getInstance().GetDecoName(_gi.getItemId());
            this.CostText.text = string.Empty + (int)_gi.getItemSalePrice();
            // The "<NUM>" placeholder in the effect text is replaced by the item's effect value as
            // an integer.
            this.DescText.text = GameText.getInstance().GetDecoEffect(_gi.getItemType()).Replace("<NUM>", string.Empty + (int)_gi.getItemEffect());
            if (tabID == 1)
            {
                this.BuyButton.SetActive(true);
            }
            else if (!StaticHelper.GetUserProfile().getUserDecorationMap().ContainsKey(_gi.getItemId()))
            {
                this.BuyButton.SetActive(true);
            }
            else
            {
                this.UseButton.SetActive(true);
            }
        }
        this.BuyBox.SetActive(true);
    }

    public void Exit()
    {
        BigUIScript.GetInstance().UiCenter("None");
    }

    /// <summary>
    /// Slides the panel out over 0.3 s and destroys this whole object 0.5 s later, after the slide
    /// finishes; OnDestroy then clears Instance.
    /// </summary>
    public void Close()
    {
        IconSelected(null);
        BuyBox.SetActive(false);
        LeanTween.moveLocalX(this.ShowObject, -500f, 0.3f).setEase(LeanTweenType.easeInCubic);
        SmallUIScript.GetInstance().HideLowerMenu();
        UnityEngine.Object.Destroy(base.gameObject, 0.5f);
    }

    /// <summary>
    /// Equips cacheGI, whose ID must already be a key in the user's decoration map because the
    /// record is looked up by indexer. All rows stop flashing and show their objects steadily. A
    /// copy of the item's scene object grows while fading out as a burst effect. The panel
    /// refreshes after 0.3 s.
    /// </summary>
    public void UseDeco()
    {
        if (this.isUsing)
        {
            return;
        }
        this.Buy_PE.Stop();
        this.Buy_PE.Play();
        SoundFXManager.GetInstance().PlayFinishFloor();
        foreach (UnlockDecorationObject value in this.ObjectMap.Values)
        {
            value.StopFlashing();
            value.ShowObjectAndNoFlash();
        }
        GameObject decoObj = BuildingDatabase.getInstance().GetDecoObj(cacheGI);
        GameObject effectItem = UnityEngine.Object.Instantiate<GameObject>(decoObj);
        effectItem.transform.parent = decoObj.transform.parent;
        effectItem.transform.localPosition = decoObj.transform.localPosition;
        effectItem.transform.localScale = decoObj.transform.localScale;
        // X and Y grow to 7 times the original scale, while Z is set to 10 outright.
        LeanTween.scale(effectItem, new Vector3(decoObj.transform.localScale.x * 7f, decoObj.transform.localScale.y * 7f, 10f), 0.5f);
        LeanTween.alpha(effectItem, 0f, 0.5f).setOnComplete(() =>
        {
            UnityEngine.Object.Destroy(effectItem);
        });

        // At most one decoration per replace type stays in use. For example, if another type-2
        // item is in use, it is set to 0 before the chosen type-2 item is set to 1.
        foreach (GameItem solar in StaticHelper.GetUserProfile().getUserDecorationMap().Values)
        {
            if ((int)solar.getItemReplaceType() == (int)this.cacheGI.getItemReplaceType() && (int)solar.getItemIsUsing() >= 1)
            {
                solar.setItemIsUsing(0);
            }
        }
        StaticHelper.GetUserProfile().getUserDecorationMap()[cacheGI.getItemId()].setItemIsUsing(1);
        LeanTween.delayedCall(0.3f, () =>
        {
            isUsing = false;
            Setup(tabID);
        });
    }

    /// <summary>
    /// isBuying ignores repeat taps until the delayed refresh or the hand-off to UseDeco. If the
    /// price is above the user's coins, the coin popup opens and nothing is charged. Otherwise the
    /// price is deducted, effects and a named message are shown, and the ownership record is
    /// created or its purchased count is raised by one.
    /// </summary>
    public void BuyDeco()
    {
        if (this.isBuying)
        {
            return;
        }
        this.isBuying = true;
        if ((double)this.cacheGI.getItemSalePrice() > (double)StaticHelper.GetUserProfile().getUserCoins())
        {
            PopUpBoxScript.CallAnyToCoind(this.cacheGI.getItemSalePrice());
            this.isBuying = false;
            return;
        }
        // The price is negated so the shared coin helper subtracts it.
        StaticHelper.addUserProfileValue_Coin(0 - (double)this.cacheGI.getItemSalePrice());
        this.Buy_PE.Stop();
        this.Buy_PE.Play();
        SoundFXManager.GetInstance().PlayFinishFloor();
        foreach (UnlockDecorationObject value in this.ObjectMap.Values)
        {
            value.StopFlashing();
            value.ShowObjectAndNoFlash();
        }
        StaticHelper.ShowPopUpMessage(GameText.getInstance().GetDecoName(cacheGI.getItemId()) + " " + GameText.getInstance().langMap[100190]);
        GameObject decoObj = BuildingDatabase.getInstance().GetDecoObj(cacheGI);
        GameObject effectItem = UnityEngine.Object.Instantiate<GameObject>(decoObj);
        effectItem.transform.parent = decoObj.transform.parent;
        effectItem.transform.localPosition = decoObj.transform.localPosition;
        effectItem.transform.localScale = decoObj.transform.localScale;
        LeanTween.scale(effectItem, new Vector3(decoObj.transform.localScale.x * 7f, decoObj.transform.localScale.y * 7f, 10f), 0.5f);
        LeanTween.alpha(effectItem, 0f, 0.5f).setOnComplete(() =>
        {
            UnityEngine.Object.Destroy(effectItem);
        });

        if (!StaticHelper.GetUserProfile().getUserDecorationMap().ContainsKey(cacheGI.getItemId()))
        {
            GameItem temp = new GameItem();
            // A new GameItem is filled from the catalogue entry, so the user's record is a
            // separate object with a purchased count of 1.
            temp.copyFrom(cacheGI);
            temp.setItemPurchased(1);
            StaticHelper.GetUserProfile().getUserDecorationMap().Add(cacheGI.getItemId(), temp);
        }
        else
        {
            StaticHelper.GetUserProfile().getUserDecorationMap()[cacheGI.getItemId()].setItemPurchased((int)StaticHelper.GetUserProfile().getUserDecorationMap()[cacheGI.getItemId()].getItemPurchased() + 1);

        }
        // Items outside tab 1 are equipped straight after purchase. The record added above
        // satisfies UseDeco's lookup, and isBuying is cleared first because UseDeco's refresh
        // takes over.
        if ((int)cacheGI.getItemTabId() != 1)
        {
            isBuying = false;
            UseDeco();
        }
        else
        {
            LeanTween.delayedCall(0.7f, () =>
            {
                isBuying = false;
                Setup(tabID);
            });
        }
    }

    /// <summary>
    /// Clears the static Instance so later GetInstance calls do not reach a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        cacheGI = null;
        Instance = null;
    }
}
