/*
 * Builds a storage popup from the user profile. It lists construction items (setting keys
 * 1000–1011) and motivation items (keys 1100–1107), and shows the level and total item count.
 * Setup must run setupList before dataInput, because dataInput reads the lists and the toolSum
 * that setupList fills. Awake registers the instance, attaches the canvas to the shared UI camera,
 * and centers it. Opening and Closing slide the Movable panel in from 1000 units above and back
 * out. Closing destroys the object when the tween completes.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StorageBoxScript : MonoBehaviour {
    /// <summary>
    /// Holds the most recent instance; Awake overwrites it whenever another copy is created.
    /// </summary>
    private static StorageBoxScript Instance;

    public RectTransform Movable;
    public TextInputter TI;
    public GameObject item_pf;
    public Transform Construction, Motivation;
    public SpriteChooser SC_cons, SC_mot;
    public GameObject empty_cons, empty_mot;

    List<DataObject.UserSetting> Con_item = new List<DataObject.UserSetting>();
    List<DataObject.UserSetting> Mot_item = new List<DataObject.UserSetting>();

    List<GameObject> Con_list = new List<GameObject>();
    List<GameObject> Mot_list = new List<GameObject>();

    public static StorageBoxScript GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// The sum of every item value in both groups, with each value truncated to int, shown as the
    /// count against the level cap.
    /// </summary>
    private int toolSum;

    void Awake()
    {
        Instance = this;
        var myCanvas = GetComponent<Canvas>();

        myCanvas.worldCamera = BigUIScript.GetInstance().UICamera;

        GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
        GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        myCanvas.overrideSorting = true;
    }

    public void Setup()
    {
        // The order matters: setupList fills the lists and toolSum, dataInput draws from them, and
        // Opening animates the result in.
        setupList();
        dataInput();
        Opening();
    }

    public void Opening()
    {
        GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        // Starts the panel 1000 units up so the 0.4 s ease-out tween slides it down into view.
        Movable.anchoredPosition3D = new Vector3(0, 1000, 0);
        LeanTween.moveY(Movable, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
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
        BigUIScript.GetInstance().UiCenter("None");
    }

    void setupList()
    {
        toolSum = 0;
        DataObject.UserProfile profile = StaticHelper.GetUserProfile();

        for (int i = 0; i < 12; i++)
        {
            // Each key must exist in the profile map. Construction items take the 12 consecutive
            // keys from 1000.
            DataObject.UserSetting item = profile.getUserSettingMap()[1000 + i];
            toolSum += (int)item.getItemValue();
            Con_item.Add(item);
        }

        for (int i = 0; i < 8; i++)
        {
            DataObject.UserSetting item = profile.getUserSettingMap()[1100 + i];
            toolSum += (int)item.getItemValue();
            Mot_item.Add(item);
        }
    }

    void dataInput()
    {
        DataObject.UserProfile profile = StaticHelper.GetUserProfile();
        TI.PutText(0, "Lv." + profile.getUserProjectInventoryLevel().ToString() + " " + GameText.getInstance().langMap[100052]);
        TI.PutText(1, GameText.getInstance().langMap[100053] + " " + toolSum.ToString() + "/" + AssemblyCSharp.FormulaUtils.GetInventoryCapByLevel(profile.getUserProjectInventoryLevel()));
        // The template is activated only so that its clones start active, and it is switched off
        // again at the end.
        item_pf.SetActive(true);

        bool isExisted = false;
        int clickIndex = 0;

        // One slot is created for each item index, but only items with a value above zero fill
        // slots, packed into consecutive slots through clickIndex so the grid has no gaps. The
        // sprite still comes from the item's original index i.
        for (int i = 0; i < Con_item.Count; i++)
        {
            if (i >= Con_list.Count)
            {
                GameObject go = Instantiate(item_pf);
                go.transform.SetParent(Construction);

                RectTransform comp = go.GetComponent<RectTransform>();
                // The grid has four columns, 160 apart, with rows 150 lower each. For example, i =
                // 5 gives x = 1 × 160 − 250 = −90 and y = 1 × −150 + 300 = 150.
                comp.anchoredPosition3D = new Vector3(i % 4 * 160 - 250, i / 4 * -150 + 300, 0);
                go.transform.localScale = Vector2.one;

                Con_list.Add(go);
            }

            if (Con_item[i].getItemValue() > 0)
            {
                Con_list[clickIndex].SetActive(true);
                setItemObject(Con_list[clickIndex], Con_item[i], SC_cons.GetSprite(i));
                isExisted = true;
                clickIndex = clickIndex + 1;
            }
        }

        if (isExisted)
        {
            empty_cons.SetActive(false);
            // Slots beyond the filled ones stay pooled but hidden. The empty placeholder shows
            // only when no construction item has a positive value.
            for (int i = clickIndex; i < Con_list.Count; i++) { Con_list[i].SetActive(false); }
        }
        else
        {
            for (int i = clickIndex; i < Con_list.Count; i++) { Con_list[i].SetActive(false); }
            empty_cons.SetActive(true);
        }

        isExisted = false;
        clickIndex = 0;

        for (int i = 0; i < Mot_item.Count; i++)
        {
            if (i >= Mot_list.Count)
            {
                GameObject go = Instantiate(item_pf);
                go.transform.SetParent(Motivation);

                RectTransform comp = go.GetComponent<RectTransform>();
                // The same grid as the construction group, but starting 20 units higher, at y =
                // 320.
                comp.anchoredPosition3D = new Vector3(i % 4 * 160 - 250, i / 4 * -150 + 320, 0);
                go.transform.localScale = Vector2.one;

                Mot_list.Add(go);
            }

            if (Mot_item[i].getItemValue() > 0)
            {
                Mot_list[clickIndex].SetActive(true);
                setItemObject(Mot_list[clickIndex], Mot_item[i], SC_mot.GetSprite(i));
                isExisted = true;
                clickIndex = clickIndex + 1;
            }
        }

        if (isExisted)
        {
            empty_mot.SetActive(false);
            for (int i = clickIndex; i < Mot_list.Count; i++) { Mot_list[i].SetActive(false); }
        }
        else
        {
            for (int i = clickIndex; i < Mot_list.Count; i++) { Mot_list[i].SetActive(false); }
            empty_mot.SetActive(true);
        }

        item_pf.SetActive(false);
    }

    void setItemObject(GameObject _go, DataObject.UserSetting _us, Sprite _s)
    {
        ChildRedirector child = _go.GetComponent<ChildRedirector>();
        child.GetObject(0).GetComponent<Image>().sprite = _s;
        child.GetObject(0).GetComponent<Image>().SetNativeSize();
        // Child 0 is the icon, resized to the sprite's native size; child 1 shows the count
        // truncated to int.
        child.GetObject(1).GetComponent<TextMeshProUGUI>().text = "x " + ((int)_us.getItemValue()).ToString();
    }

    public void Upgrade()
    {
        PopUpBoxScript.CallUpgradeBox_storage(1);
    }
}
