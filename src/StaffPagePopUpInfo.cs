/*
 * Shows a popup with one employee's details: name, rarity, job type, experience bar, the four
 * ability bars, up to four skill icons, level bonus and title, plus an optional match or perfect
 * price badge. Setup must run first, because it caches the employee that SetCharacter,
 * UpgradeEmployee and OpenDes read, and it stores the confirm and cancel callbacks. ConfirmClick
 * runs the confirm callback and then, unless SetNoAutoExit was called, ExitOnPress. ExitOnPress
 * runs the cancel callback, clears both callbacks and shrinks the panel before hiding it.
 * SetCharacter starts a self-rescheduling Invoke loop that animates the employee sprite, and
 * OpenDes and CloseDes fade a skill description box in and out.
 */
using UnityEngine;
using DataObject;
using AssemblyCSharp;
using SmoothMoves;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
public class StaffPagePopUpInfo : MonoBehaviour
{
    public Text nameText;
    public Text skillName;
    public Text skillDesc;
    public Text BonusName;
    public Text levelText;
    public Text heartText;
    public Text expText;
    public Text rarityText;
    public Text typeText;

    public Image rank_Charisma;
    public Image rank_Speed;
    public Image rank_Fame;
    public Text pricePlusText;
    public Text upgradeCost;

    public Sprite[] rankIcons;

    public Image backgroundBG;
    public Button superCancelButton;
    public RectTransform movable;

    public GameObject SkillDesBox;

    /// <summary>
    /// Set by Setup and read later by SetCharacter, UpgradeEmployee and OpenDes, so those calls
    /// depend on Setup having run; cleared in OnDestroy.
    /// </summary>
    UserEmployee cacheEmployee;

    public GameObject[] RarityPart;
    public Image[] skillIcons;


    public GameObject ExpBar;
    public GameObject ExpBar_tail;
    public GameObject ExpArrowIcon;
    public ParticleSystem ExpBar_PE;
    float ExpArrowIcon_XScale;

    /// <summary>
    /// Current experience divided by needed experience, capped at 1, as computed in Setup;
    /// PlayExpPE only plays the particle effect when this is 1.
    /// </summary>
    float expRate;

    public Image EmployeeIcon;
    /// <summary>
    /// Animation frames for the employee icon, with iconPointer as the index of the frame
    /// KeepWalking shows next.
    /// </summary>
    Sprite[] bodyAction;
    int iconPointer;
    public RectTransform needOkButton;
    public RectTransform cancelButton;

    public RectTransform upgradeButton;

    public Image matchIcon;
    public Image perfectIcon;

    public ImageTextLinker2D ITL;

    /// <summary>
    /// Confirm and cancel callbacks, run by ConfirmClick and ExitOnPress and nulled after an exit
    /// so a later press cannot repeat them.
    /// </summary>
    Action followAction;
    Action cancelAction;


    public RectTransform superCancelPart_DESC;
    public CanvasGroup descBox;

    public Text pop_skillDesc;
    public Text pop_skillName;
    public Text pop_skillLv;


    public RectTransform managerAbilityBox;
    public Text managerDesc;
    public Text managerDescTitle;

    public Text staffTitle;

    /// <summary>
    /// Starts true and is only ever set false by SetNoAutoExit; nothing here sets it back, so it
    /// stays off for later Setup calls on the same instance.
    /// </summary>
    bool AutoExit = true;

    /// <summary>
    /// Short form with no description, background, super cancel, OK or cancel buttons, match badge
    /// or callbacks.
    /// </summary>
    public void Setup(UserEmployee ue)
    {
        Setup(ue, false, false, false, false, 0, null, null);
    }
    /// <summary>
    /// Drops the callbacks and the cached employee so this component holds no references to them
    /// once destroyed.
    /// </summary>
    void OnDestroy()
    {
        followAction = null;
        cancelAction = null;
        cacheEmployee = null;
    }

    /// <summary>
    /// Names the employee's two strongest abilities. The small offsets 0.1 to 0.4 keep equal
    /// abilities from colliding as keys, since SortedDictionary.Add throws on a duplicate key, and
    /// they rank a tie in favour of the ability added later. Values iterate in ascending key order,
    /// so the third entry is the second-highest ability and the fourth is the highest, which is
    /// placed in front. Example: profitability 3, fame 7, charisma 5, speed 7 give keys 3.1, 7.2,
    /// 5.3, 7.4 in the order 0, 2, 1, 3. The text becomes langMap[2003] + ", " + langMap[2001].
    /// </summary>
    void SetupDesc(UserEmployee ue)
    {
        managerDesc.gameObject.SetActive(true);
        managerDescTitle.gameObject.SetActive(true);

        SortedDictionary<double, int> ranking = new SortedDictionary<double, int>();
        ranking.Add((double)ue.getEmployeeAbilityProfitability() + 0.1d, 0);
        ranking.Add((double)ue.getEmployeeAbilityFame() + 0.2d, 1);
        ranking.Add((double)ue.getEmployeeAbilityCharisma() + 0.3d, 2);
        ranking.Add((double)ue.getEmployeeAbilitySpeed() + 0.4d, 3);

        int makePointer = 0;
        string finalReport = string.Empty;
        foreach (int pointer in ranking.Values)
        {
            if (makePointer == 2)
            {
                finalReport += GameText.getInstance().langMap[2000 + pointer];
            }
            else if (makePointer == 3)
            {
                finalReport = GameText.getInstance().langMap[2000 + pointer] + ", " + finalReport;
            }

            makePointer++;
        }
        managerDesc.text = finalReport;
    }

    /// <summary>
    /// Main setup. The flags choose the background, the super cancel button, OK and cancel versus
    /// upgrade buttons, and the badge; _follow and _cancelAction become the confirm and cancel
    /// callbacks.
    /// </summary>
    public void Setup(UserEmployee ue, bool isNewGame, bool needBG, bool needSuperCancel, bool _needOKButton, int matchId, Action _follow, Action _cancelAction, bool _upgradeButton = false)
    {
        if (isNewGame)
        {
            SetupDesc(ue);
        }

        // Tutorial states hide the super cancel, and a positive tutorial number also locks the
        // cancel button; otherwise the cancel button is re-enabled, because a previous Setup may
        // have locked it.
        if (TowerFloorScript.GetInstance().GetIsTutor())
        {
            needSuperCancel = false;
        }
        if (TowerFloorScript.GetInstance().GetTutorNum() > 0)
        {
            needSuperCancel = false;
            cancelButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            cancelButton.GetComponent<Button>().interactable = true;
        }

        followAction = _follow;
        cancelAction = _cancelAction;
        // Restores the panel's scale because ExitOnPress tweens it down to zero.
        movable.localScale = Vector3.one;
        SoundFXManager.GetInstance().PlayPopBright();
        if (needBG)
        {
            backgroundBG.gameObject.SetActive(true);
            LeanTween.alpha(this.backgroundBG.rectTransform, 0.6f, 0.4f).setFrom(0);
        }
        else
        {
            backgroundBG.gameObject.SetActive(false);
        }
        // Upgrade mode shows cancel and upgrade and hides OK; otherwise OK and cancel are shown or
        // hidden together according to _needOKButton.
        if (!_upgradeButton)
        {
            needOkButton.gameObject.SetActive(_needOKButton);
            cancelButton.gameObject.SetActive(_needOKButton);
            if (upgradeButton != null)
                upgradeButton.gameObject.SetActive(false);
        }
        else
        {
            cancelButton.gameObject.SetActive(true);
            if (upgradeButton != null)
                upgradeButton.gameObject.SetActive(true);
            needOkButton.gameObject.SetActive(false);
        }

        if (needSuperCancel)
        {
            superCancelButton.gameObject.SetActive(true);
        }
        else
        {
            superCancelButton.gameObject.SetActive(false);
        }

        cacheEmployee = ue;
        SetCharacter();
        for (int loop = 0; loop < RarityPart.Length; loop++)
        {
            RarityPart[loop].SetActive(false);
        }
        // RarityPart is indexed by rarity minus one, so rarity must lie between 1 and
        // RarityPart.Length; the switch below leaves rarityText unchanged for rarities outside 1
        // to 4.
        RarityPart[(int)ue.getEmployeeRarity() - 1].SetActive(true);
        nameText.text = GameText.getInstance().GetEmployeeName((int)ue.getEmployeeID());

        switch ((int)ue.getEmployeeRarity())
        {
            case 1:
                rarityText.text = "Common";
                rarityText.color = new Color(.88235f, .88235f, .88235f);
                break;
            case 2:
                rarityText.text = "Rare";
                rarityText.color = new Color(1f, .68235f, 0f);
                break;
            case 3:
                rarityText.text = "Epic";
                rarityText.color = new Color(1f, .34117f, 1f);
                break;
            case 4:
                rarityText.text = "Legend";
                rarityText.color = new Color(1f, 0f, 0f);
                break;
        }

        typeText.text = ((EmployeeJobType)(int)ue.getEmployeeJobType()).ToString();

        // The text has the form "current/needed" and both halves are parsed back. For example
        // "30/120" gives 0.25, and "150/120" gives 1.25, which is capped to 1.
        string txt = FormulaUtils.ConvertEmployeeExpToText(ue);

        float myExp = float.Parse(txt.Split('/')[0]);
        float needExp = float.Parse(txt.Split('/')[1]);
        expRate = Mathf.Min(myExp / needExp, 1f);
        expText.text = txt;

        // The promote cost is shown only below level 10, matching the level cap checked in
        // UpgradeEmployee; at 10 or above a text entry is shown instead.
        if (upgradeCost != null)
        {
            if ((int)ue.getEmployeeLevel() < 10)
                upgradeCost.text = Mathf.RoundToInt((float)FormulaUtils.GetEmployeePromoteCost(ue)).ToString();
            else
                upgradeCost.text = GameText.getInstance().langMap[81008];
        }

        // A full bar is tinted green and starts the particle effect; otherwise it is tinted white
        // and any running effect is stopped.
        if (expRate >= 1f)
        {
            ExpBar.GetComponent<Image>().color = new Color(0f, 1f, 0f, 0.7f);
            ExpBar_tail.GetComponent<Image>().color = new Color(0f, 1f, 0f, 0.7f);
            ExpArrowIcon.GetComponent<Image>().color = new Color(0f, 1f, 0f, 1f);
            PlayExpPE();
        }
        else
        {
            ExpBar.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.7f);
            ExpBar_tail.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.7f);
            ExpArrowIcon.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            ExpBar_PE.Stop();
        }



        //No match
        if (matchId == 0)
        {
            // matchId 0 hides both badges, 1 shows the match badge and 2 the perfect badge; any
            // other value leaves the badges as the previous Setup left them.
            this.matchIcon.gameObject.SetActive(false);
            perfectIcon.gameObject.SetActive(false);
        }
        //Match
        else if (matchId == 1)
        {
            this.matchIcon.gameObject.SetActive(true);
            perfectIcon.gameObject.SetActive(false);

            LeanTween.alpha(this.matchIcon.rectTransform, 1, 0.4f).setFrom(0);
            // The badge pops in over 0.4s, then the price label scales in over 0.3s, and only then
            // does it count up to profitability times 1.25. For example, profitability 8 counts up
            // to 10.
            LeanTween.scale(this.matchIcon.rectTransform, Vector3.one, 0.4f).setFrom(1.4f * Vector3.one).setOnComplete(
                () =>
                {
                    if (pricePlusText != null)
                    {
                        LeanTween.scale(this.pricePlusText.rectTransform, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
                        {
                            this.pricePlusText.GetComponent<SelfTextCountingLabel>().AssignValue((ObscuredDouble)(ue.getEmployeeAbilityProfitability() * 1.25d));
                        });
                    }
                    else
                    {
                        Debug.LogError("Melsatix : pricePlusText is missing");
                    }

                }
              );

            SoundFXManager.GetInstance().PlayCollectItemOrMenu();
        }
        //Perfect
        else if (matchId == 2)
        {
            this.matchIcon.gameObject.SetActive(false);
            perfectIcon.gameObject.SetActive(true);

            LeanTween.alpha(this.perfectIcon.rectTransform, 1, 0.4f).setFrom(0);
            LeanTween.scale(this.perfectIcon.rectTransform, Vector3.one, 0.4f).setFrom(1.4f * Vector3.one).setOnComplete(
                () =>
                {
                    if (pricePlusText != null)
                    {
                        LeanTween.scale(this.pricePlusText.rectTransform, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
                        {
                            // Perfect uses a 1.5 multiplier instead, so profitability 8 counts up
                            // to 12.
                            this.pricePlusText.GetComponent<SelfTextCountingLabel>().AssignValue((ObscuredDouble)(ue.getEmployeeAbilityProfitability() * 1.50d));
                        });
                    }
                    else
                    {
                        Debug.LogError("Melsatix : pricePlusText is missing");
                    }
                }
              );

            SoundFXManager.GetInstance().PlayCollectItemOrMenu();
        }

        // Abilities are divided by 10 to give fill amounts, so an ability of 7 fills 0.7 of its
        // bar; fills 0 to 3 are fame, profitability, speed and charisma.
        ITL.Fillamount(0, (float)(double)ue.getEmployeeAbilityFame() / 10f);
        ITL.Fillamount(1, (float)(double)ue.getEmployeeAbilityProfitability() / 10f);
        ITL.Fillamount(2, (float)(double)ue.getEmployeeAbilitySpeed() / 10f);
        ITL.Fillamount(3, (float)(double)ue.getEmployeeAbilityCharisma() / 10f);

        // Skill slots 1 to 4 map to ITL images 4 to 7 and texts 2 to 5. The combo type is a
        // 1-based sprite index and the subtype is shown as a Roman numeral. An empty slot hides
        // its icon and clears its text.
        if (ue.getEmployeeSkillMap().ContainsKey(1))
        {
            ITL.ImageActive(4, true);
            ITL.ChangeSpriteWithSize(4,
                 SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
                .GetSprite((int)ue.getEmployeeSkillMap()[1].getGameComboType() - 1));
            ITL.PutText(2, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[1].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(4, false);
            ITL.PutText(2, string.Empty);
        }

        if (ue.getEmployeeSkillMap().ContainsKey(2))
        {
            ITL.ImageActive(5, true);
            ITL.ChangeSpriteWithSize(5,
                 SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
                .GetSprite((int)ue.getEmployeeSkillMap()[2].getGameComboType() - 1));
            ITL.PutText(3, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[2].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(5, false);
            ITL.PutText(3, string.Empty);
        }

        if (ue.getEmployeeSkillMap().ContainsKey(3))
        {
            ITL.ImageActive(6, true);
            ITL.ChangeSpriteWithSize(6,
                 SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
                .GetSprite((int)ue.getEmployeeSkillMap()[3].getGameComboType() - 1));
            ITL.PutText(4, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[3].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(6, false);
            ITL.PutText(4, string.Empty);
        }

        if (ue.getEmployeeSkillMap().ContainsKey(4))
        {
            ITL.ImageActive(7, true);
            ITL.ChangeSpriteWithSize(7,
                 SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
                .GetSprite((int)ue.getEmployeeSkillMap()[4].getGameComboType() - 1));
            ITL.PutText(5, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[4].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(7, false);
            ITL.PutText(5, string.Empty);
        }

        // The level label uses text slot 1 only when it exists; a new game always shows Lv.1, and
        // otherwise the level is raised to at least 1.
        if (ITL.TextItems.Length > 1)
        {
            if (isNewGame)
                ITL.PutText(1, "Lv.1");
            else
            {
                int lvShow = Mathf.Max(1, (int)ue.getEmployeeLevel());
                ITL.PutText(1, "Lv." + lvShow);
            }
        }

        //Disabled
        ITL.ExtraActive(0, false);


        ITL.RectItem[0].anchoredPosition = new Vector2(-367, 271);




        if
            (BonusName != null)
        {
            // Each level above 1 adds 10 percent, so level 4 shows "(+30%)"; level 1 or below
            // shows nothing.
            if ((int)ue.getEmployeeLevel() > 1)
                BonusName.text = "(+" + ((((int)ue.getEmployeeLevel()) - 1) * 10).ToString() + "%)";
            else
                BonusName.text = string.Empty;
        }

        gameObject.SetActive(true);
        if (staffTitle != null)
        {
            staffTitle.gameObject.transform.localScale = Vector3.one;
            LeanTween.scale(staffTitle.gameObject, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutBack);
            // The title key is 142000 plus the level clamped to 1..10, so level 0 uses 142001 and
            // level 12 uses 142010.
            staffTitle.text = GameText.getInstance().langMap[142000 + Mathf.Min(Mathf.Max(1, (int)ue.getEmployeeLevel()), 10)];
        }
    }

    /// <summary>
    /// CancelInvoke stops a loop left over from an earlier Setup, so calling Setup again does not
    /// run two animation loops at once.
    /// </summary>
    void SetCharacter()
    {
        bodyAction = MovingCharHelper.GetInstance().GetChacterMove_BodyFront(cacheEmployee);
        iconPointer = 0;
        CancelInvoke("KeepWalking");
        KeepWalking();
    }

    /// <summary>
    /// Shows one frame and reschedules itself every 0.15s. Past the last frame it wraps to index 1,
    /// not 0, so frame 0 appears only on the first tick; with 4 frames the sequence is
    /// 0,1,2,3,1,2,3,1.
    /// </summary>
    void KeepWalking()
    {
        EmployeeIcon.sprite = bodyAction[iconPointer];
        EmployeeIcon.SetNativeSize();
        EmployeeIcon.transform.localScale = new Vector3(2.6f, 2.6f, 2.6f);
        iconPointer++;
        iconPointer = (iconPointer >= bodyAction.Length) ? 1 : iconPointer;
        Invoke("KeepWalking", 0.15f);
    }


    /// <summary>
    /// Three checks in order: the level cap of 10, the user's friend points against the promote
    /// cost, and experience against the needed amount. The first failure shows its message and
    /// stops; only when all three pass does the upgrade go to StaffPageManager.
    /// </summary>
    public void UpgradeEmployee()
    {

        if ((int)cacheEmployee.getEmployeeLevel() >= 10)
        {
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100257]);
            SoundFXManager.GetInstance().PlayPopUpCute();
            return;
        }


        if (StaticHelper.GetUserProfile().getUserFriendPts() < FormulaUtils.GetEmployeePromoteCost(cacheEmployee))
        {
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100204]);
            SoundFXManager.GetInstance().PlayPopUpCute();
            return;
        }

        if ((int)cacheEmployee.getEmployeeExp() < (int)FormulaUtils.GetEmployeeNeedExp(cacheEmployee))
        {
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100109]);
            SoundFXManager.GetInstance().PlayPopUpCute();
            return;
        }


        StaffPageManager.GetInstance().UpgradeEmployee(cacheEmployee);
    }

    public void ClosePage()
    {
        StaffPageManager.GetInstance().CloseInfo();
    }

    /// <summary>
    /// Public so the effect can be replayed, but it only plays when the bar is full.
    /// </summary>
    public void PlayExpPE()
    {
        if (expRate >= 1)
        {
            ExpBar_PE.Play();
            ExpIconScale();
        }
    }

    public void SetNoAutoExit()
    {
        AutoExit = false;
    }

    /// <summary>
    /// The confirm callback runs before the exit, so with AutoExit on, the cancel callback in
    /// ExitOnPress runs after it.
    /// </summary>
    public void ConfirmClick()
    {
        followAction();
        if (AutoExit)
        { ExitOnPress(); }
    }

    /// <summary>
    /// Does nothing while the tutorial flag is set, so the popup cannot be closed then. The cancel
    /// callback runs before both callbacks are cleared. The background tween is cancelled so a
    /// running fade-in cannot override the fade-out. The object is deactivated only after the 0.35s
    /// shrink finishes.
    /// </summary>
    public void ExitOnPress()
    {
        if (TowerFloorScript.GetInstance().GetIsTutor())
        {
            return;
        }

        SoundFXManager.GetInstance().PlayPopExit();
        needOkButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        if (cancelAction != null)
            cancelAction();
        followAction = null;
        cancelAction = null;

        LeanTween.cancel(backgroundBG.gameObject);
        LeanTween.alpha(this.backgroundBG.rectTransform, 0f, 0.3f);

        LeanTween.scale(movable, Vector3.zero, 0.35f).setOnComplete(
            () =>
            {
                gameObject.SetActive(false);
            });

        superCancelButton.gameObject.SetActive(false);

    }

    /// <summary>
    /// SkillId is a skill-map key. The box opens only when the entry exists, is non-null and has a
    /// nonzero combo id; the icon in image slot 8 is filled only when that slot exists and is set.
    /// </summary>
    public void OpenDes(int SkillId)
    {
        if (cacheEmployee.getEmployeeSkillMap().ContainsKey(SkillId))
        {
            SoundFXManager.GetInstance().PlayPopUpCute();
            GameCombo data = cacheEmployee.getEmployeeSkillMap()[SkillId];
            if (data != null)
            {
                if ((int)data.getGameComboId() != 0)
                {
                    SoundFXManager.GetInstance().PlayPopUpCute();
                    descBox.gameObject.SetActive(true);
                    pop_skillName.text = data.getGameComboName();
                    pop_skillDesc.text = data.getGameComboDesc();

                    if (SkillDesBox != null)
                        SkillDesBox.gameObject.SetActive(true);


                    LeanTween.alphaCanvas(descBox, 1, 0.4f).setFrom(0);

                    if (pop_skillLv != null)
                        pop_skillLv.text = MelsatixUtils.NumberToRoman_Skill((int)data.getGameComboSubType());

                    if (ITL.ImageItem.Length >= 9)
                    {
                        if (ITL.ImageItem[8] != null)
                            ITL.ChangeSpriteWithSize(8,
                                 SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
                                .GetSprite((int)data.getGameComboType() - 1));
                    }
                }
            }
        }
        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    /// <summary>
    /// Cancels the fade-in first so the two tweens do not fight. Both boxes are hidden only after
    /// the 0.3s fade-out completes.
    /// </summary>
    public void CloseDes()
    {
        SoundFXManager.GetInstance().PlayMenuExitLoad();
        LeanTween.cancel(descBox.gameObject);
        LeanTween.alphaCanvas(descBox, 0, 0.3f).setOnComplete(
          () =>
          {
              this.descBox.gameObject.SetActive(false);
              if (SkillDesBox != null)
                  SkillDesBox.gameObject.SetActive(false);
          });
        SoundFXManager.GetInstance().PlayMenuExitLoad();
    }

    void ExpIconScale()
    {
    }


    /// <summary>
    /// Opens the ability hint popup.
    /// </summary>
    public void Press4Bar()
    {
        PopUpBoxScript.CallAbilityHint();
    }

}
