/*
 * Runs the upgrade page, which has an office tab and an avatar tab. A tab press or an unlock calls
 * Setup. Setup reads the current profile, shows the level name, employee cap and an experience
 * bar, and totals the bonuses of unlocked items from both item maps into four percentages. It then
 * hands the current tab's item map and sprite set to the UpgradeObjectController. inOfficePage
 * selects the tab and must be set before Setup runs. The instance registers itself in Awake for
 * GetInstance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using TMPro;
using AssemblyCSharp;

public class UpgradeOfficeManager : MonoBehaviour {

  private float expBar_ScaleY = 1f;
  public Image MainCharIcion;
  public TextMeshProUGUI UpgradeStarText, LeaderText, CharmText, StrategyText, CreateText;
  public TextMeshProUGUI SeedBusinessText, EmployeeAmountText, UpgradeTitle;
  public Image OfficeOn, OfficeOff, AvatarOn, AvatarOff;
  public GameObject UpgradeObject;
  public RectTransform scrollView;
  public RectTransform Movable;
  public Image expBar;
  public GameObject ExpObj;
  public SpriteChooser OfficeSC, AvatarSC;
  private bool inOfficePage = false;
  public UpgradeObjectController upgradeObjectController;
  private Dictionary<int, UpgradeItemObj> ItemMap = new Dictionary<int, UpgradeItemObj>();
  private Dictionary<ObscuredInt, UserUpgradeItem> cacheMap = new Dictionary<ObscuredInt, UserUpgradeItem>();
  private int LeaderCount, CharmCount, StrategyCount, CreateCount;
  private static UpgradeOfficeManager Instance;
  private static Action akf;

  public static UpgradeOfficeManager GetInstance() {
    return Instance;
  }

  void Awake () {
    Instance = this;
  }

  /// <summary>
  /// The panel starts 2000 units above and eases down to y 0 in 0.6 seconds; ClosePage reverses
  /// this.
  /// </summary>
  public void MoveToCenter () {
    Movable.anchoredPosition = new Vector2(0f, 2000f);
    LeanTween.moveY (Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutQuad);
  }

  public void SetupPage () {
    // Clearing the flag first keeps OfficeButtonPressed from returning early, so the office tab is
    // always rebuilt when the page opens.
    inOfficePage = false;
    OfficeButtonPressed ();
  }

  private void Setup () {
    UserProfile up = StaticHelper.GetUserProfile ();

    // A level below 1 is shown as level 1's OfficeName.
    SeedBusinessText.text = ((OfficeName)Mathf.Max (up.getUserLv (), 1)).ToString ();
    EmployeeAmountText.text = "" + up.getUserEmployeeCap ();
    string tempExpStr = AssemblyCSharp.FormulaUtils.ConvertUserExpToText (up);
    // The experience text must have the form "current/max". For example, "50/200" gives a bar
    // scale of 0.25, and values past max are held at 1.
    float currExp = float.Parse(tempExpStr.Split('/')[0]), maxExp = float.Parse(tempExpStr.Split('/')[1]);
    UpgradeStarText.text = tempExpStr;
    LeanTween.scaleX (expBar.gameObject, Mathf.Min(currExp / maxExp, 1f), 0.5f);

    int ItemMaxAmonnt = up.getUserOfficeItemMap ().Count;
    if (up.getUserAvatarItemMap ().Count > ItemMaxAmonnt) {
      ItemMaxAmonnt = up.getUserAvatarItemMap ().Count;
    }
    // The totals are reset so repeated Setup calls do not add onto earlier ones.
    LeaderCount = 0;
    CharmCount = 0;
    StrategyCount = 0;
    CreateCount = 0;
    cacheMap = null;
    cacheMap = new Dictionary<ObscuredInt, UserUpgradeItem >();
    // Items are read by keys 1 to Count, so a map keyed any other way throws KeyNotFoundException
    // or skips items.
    for (int i = 1; i <= up.getUserAvatarItemMap ().Count; i++) {
      UserUpgradeItem temp = new UserUpgradeItem();
      temp.copyFrom(up.getUserAvatarItemMap () [i]);        
      CountAbilityPlus(temp);
    }
    for (int i = 1; i <= up.getUserOfficeItemMap ().Count; i++) {
      UserUpgradeItem temp = new UserUpgradeItem();
      temp.copyFrom(up.getUserOfficeItemMap () [i]);
      CountAbilityPlus(temp);
    }
    // The bonus totals cover both maps, but only the current tab's map goes to the controller.
    if (!inOfficePage) {
      cacheMap = up.getUserAvatarItemMap ();
    }
    else {
      cacheMap = up.getUserOfficeItemMap ();
    }

    LeaderText.text = "+" + LeaderCount + "%";
    CharmText.text = "+" + CharmCount + "%";
    StrategyText.text = "+" + StrategyCount + "%";
    CreateText.text = "+" + CreateCount + "%";
    if(!inOfficePage) {
      upgradeObjectController.Setup(cacheMap, AvatarSC);
    }
    else {
      upgradeObjectController.Setup(cacheMap, OfficeSC);
    }

  }

  /// <summary>
  /// Only unlocked items count. Ability types 1 to 4 add to Leader, Charm, Create and Strategy in
  /// that order, and other types are ignored. Each bonus is truncated before summing, so two items
  /// of 2.7 add 4.
  /// </summary>
  private void CountAbilityPlus(UserUpgradeItem temp) {
    if (temp.getUpgradeItemUnlocked()) {
      switch ((int)temp.getUpgradeItemAbilityType ()) {
      case 1: 
        LeaderCount += (int)(double)temp.getUpgradeItemAbilityPlus ();
        break;
      case 2: 
        CharmCount += (int)(double)temp.getUpgradeItemAbilityPlus ();
        break;
      case 3: 
        CreateCount += (int)(double)temp.getUpgradeItemAbilityPlus();
        break;
      case 4: 
        StrategyCount += (int)(double)temp.getUpgradeItemAbilityPlus();
        break;
      }
    }
  }

  public void OfficeButtonPressed () {
    // Pressing the tab already shown does nothing, so the page is not rebuilt.
    if (inOfficePage) {
      return;
    }
    OfficeOn.gameObject.SetActive(true);
    OfficeOff.gameObject.SetActive(false);
    AvatarOn.gameObject.SetActive(false);
    AvatarOff.gameObject.SetActive(true);
    UpgradeTitle.text = "Office Upgrades";
    inOfficePage = true;
    Setup ();
  }

  public void AvatarButtonPressed () {
    if (!inOfficePage) {
      return;
    }
    OfficeOff.gameObject.SetActive(true);
    OfficeOn.gameObject.SetActive(false);
    AvatarOff.gameObject.SetActive(false);
    AvatarOn.gameObject.SetActive(true);
    UpgradeTitle.text = "Avatar Upgrades";
    inOfficePage = false;
    Setup ();
  }

  public void ItemUnlocked () {
    Setup ();
  }

  public RectTransform GetExpBarRect () {
    return ExpObj.GetComponent<RectTransform> ();
  }


  public void ClosePage() {
    LeanTween.moveY (Movable, 2000f, 0.6f).setEase(LeanTweenType.easeInQuad).setOnComplete (() => {
      // UiCenter is called only after the slide-out tween completes.
      TheMenuScript.GetInstance ().UiCenter ("Upgrade");
    });
  }

}
