/*
 * Fills an employee promotion panel and handles promoting, skill descriptions and opening the
 * equipment lists. Setup caches the employee, moves the panel on screen and calls dataInput.
 * dataInput writes the name, portrait, rarity, level bonus, promote cost and title, then calls
 * SetSkillInfo and RefreshEq. Promote raises the level by one and re-runs dataInput. At tutorial
 * step 5 it skips the cost; otherwise it deducts friend points. The skill box fades in and out,
 * with isOpenedDes stopping a close before a fade-in has finished.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using AssemblyCSharp;

public class StaffPromoteScript : MonoBehaviour {
    public RectTransform rectTran;
    public RectTransform Movable;
    public ImageTextLinker2D ITL;
    public RectTransform Lowerpart;
    public RectTransform Lowerpart2;
    public AccVehListScript accVebListScript;
    public ParticleSystem Splash;
    public ImageTextLinker2D AccessoryRareityIcon;
    public ImageTextLinker2D VehicleRareityIcon;
    public CanvasGroup SkillBox;
    public ImageTextLinker2D SkillBox_ITL;
    public Text staffTitle;

    /// <summary>
    /// Employee currently shown; must be assigned before dataInput runs, because dataInput passes
    /// this field rather than its argument to SetSkillInfo.
    /// </summary>
    private UserEmployee casheEmployee;
    private bool isLowering;
    private bool isOpenedDes; //flag of opaque box (Skill name)
    private bool isLowerPart1 = true;

    public void Setup(UserEmployee _ue) {
        SkillBox.gameObject.SetActive(true);
        // Brings the panel back from the off-screen position set by Closing.
        rectTran.anchoredPosition = new Vector2(0f, 0f);
        casheEmployee = _ue;
        dataInput(_ue);

        // At tutorial step 5, opening the panel advances the tutorial.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 5) {
            LateTutorScript.GetInstance().OnClick();
        }
        SkillBox_ITL.ExtraActive(0, false);
        SoundFXManager.GetInstance().PlaySmallClick();
    }
    public void Opening() {
    }


    private void dataInput(UserEmployee _ue) {
        ITL.PutText(0, GameText.getInstance().GetEmployeeName((int)_ue.getEmployeeID()));

        // Above rarity 1 the portrait comes from the character sheet by employee id minus 1;
        // rarity 1 uses the minion sheet by common face id minus 1. For example, id 3 uses sprite
        // 2.
        if ((int)_ue.getEmployeeRarity() > 1) {
            ITL.ChangeSpriteWithSize(10, 
                SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC).GetSprite((int)_ue.getEmployeeID() - 1));
        }
        else // common rarity
        {
            ITL.ChangeSpriteWithSize(10, 
                SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite((int)_ue.getEmployeeCommonFaceId() - 1));
        }

         if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode) { //iOS 전용 케릭터
            // Runs after the rarity choice, so on these platforms employee id 1 always ends up
            // with minion sprite 13.
            if ((int)_ue.getEmployeeID() == 1) {
                ITL.ChangeSpriteWithSize(10, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(13));
            }
        }

        // Each level above 1 adds 10 percent, so level 4 shows "(+30%)" and level 1 clears the
        // text.
        if ((int)_ue.getEmployeeLevel() > 1) {
            ITL.PutText(15, "(+" + (((int)_ue.getEmployeeLevel() - 1) * 10).ToString() + "%)");
        }
        else {
            ITL.PutText(15, string.Empty);
        }

        // Rarity Display
        if (ITL.TextItems[1] != null) {
            ITL.PutText(1, GameText.getInstance().GetRarity((int)_ue.getEmployeeRarity()));
            switch ((int)_ue.getEmployeeRarity()) {
                case 1:
                    ITL.TextColor(1, new Color(225.0f/255.0f, 225.0f / 255.0f, 225.0f / 255.0f));
                    break;
                case 2:
                    ITL.TextColor(1, new Color(255.0f/255.0f, 174.0f / 255.0f, 0 / 255.0f));
                    break;
                case 3:
                    ITL.TextColor(1, new Color(255.0f / 255.0f, 87.0f / 255.0f, 255.0f / 255.0f));
                    break;
                case 4:
                    ITL.TextColor(1, new Color(255.0f / 255.0f, 0, 0));
                    break;
            }
        }

        // Shows only the rarity marker at rarity minus 1, so rarity 3 activates index 2.
        ITL.OnlyOneActive((int)_ue.getEmployeeRarity() - 1);

        if (ITL.TextItems[2] != null) {
            ITL.PutText(2, GameText.getInstance().GetJobTypeName((int)_ue.getEmployeeJobType()));
        }
        ITL.PutText(3, "Lv." + _ue.getEmployeeLevel().ToString());
        double cost = FormulaUtils.GetEmployeePromoteCost(_ue);
        // Level 10 is treated as the cap, matching the check in Promote; from there on the cost
        // shows "-" and the cost rects are hidden.
        if ((int)_ue.getEmployeeLevel() < 10) {
            ITL.PutText(8, cost);
            ITL.RectActive(0, true);
            ITL.RectActive(1, true);
        }
        else {
            ITL.PutText(8, "-");
            ITL.PutText(3, "Lv.Max");
            ITL.RectActive(0, false);
            ITL.RectActive(1, false);
        }
        // During tutorial step 5 the cost text becomes a tutorial string and the rects are shown
        // again, overriding the max-level case.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 5) {
            ITL.PutText(8, GameText.getInstance().langMap[410001]);
            ITL.RectActive(0, true);
            ITL.RectActive(1, true);
        }

        // Scale is reset before the punch tween so repeated calls animate from the same size.
        staffTitle.transform.localScale = Vector3.one;
        LeanTween.scale(staffTitle.gameObject, Vector3.one, .6f).setEase(LeanTweenType.punch);
        // Title key is 142000 plus the level clamped to 1..10, so level 3 uses 142003 and level 12
        // uses 142010.
        staffTitle.text = GameText.getInstance().langMap[142000 + Mathf.Min(10, Mathf.Max(1, (int)_ue.getEmployeeLevel()))];

        SetSkillInfo(casheEmployee);

        // Accessory

        RefreshEq(_ue);
    }

    /// <summary>
    /// Skill slots 1 to 4 map to image and text items 11 to 14. A present slot shows its icon by
    /// combo type minus 1 and its sub-type as a Roman numeral; a missing slot hides the icon and
    /// clears the text.
    /// </summary>
    public void SetSkillInfo(UserEmployee ue) {
        if (ue.getEmployeeSkillMap().ContainsKey(1))
        {
            ITL.ImageActive(11, true);
            ITL.ChangeSpriteWithSize(11, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)ue.getEmployeeSkillMap()[1].getGameComboType() - 1));
            ITL.PutText(11, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[1].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(11, false);
            ITL.PutText(11, string.Empty);
        }
        if (ue.getEmployeeSkillMap().ContainsKey(2))
        {
            ITL.ImageActive(12, true);
            ITL.ChangeSpriteWithSize(12, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)ue.getEmployeeSkillMap()[2].getGameComboType() - 1));
            ITL.PutText(12, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[2].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(12, false);
            ITL.PutText(12, string.Empty);
        }
        if (ue.getEmployeeSkillMap().ContainsKey(3))
        {
            ITL.ImageActive(13, true);
            ITL.ChangeSpriteWithSize(13, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)ue.getEmployeeSkillMap()[3].getGameComboType() - 1));
            ITL.PutText(13, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[3].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(13, false);
            ITL.PutText(13, string.Empty);
        }
        if (ue.getEmployeeSkillMap().ContainsKey(4))
        {
            ITL.ImageActive(14, true);
            ITL.ChangeSpriteWithSize(14, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)ue.getEmployeeSkillMap()[4].getGameComboType() - 1));
            ITL.PutText(14, MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[4].getGameComboSubType()));
        }
        else
        {
            ITL.ImageActive(14, false);
            ITL.PutText(14, string.Empty);
        }
    }

    /// <summary>
    /// Sums base abilities with the stats of item slot 1 (accessory) and slot 2 (vehicle), then
    /// shows "total(+bonus)" text and two fill bars per ability. Base 4 with a +2 item shows
    /// "6(+2)" and fills the bars at 0.4 and 0.6. A value of 10 fills a bar.
    /// </summary>
    public void RefreshEq(UserEmployee _ue) {
        SpriteChooser SC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC);
        float tTotalCharisma = (float)(double)_ue.getEmployeeAbilityCharisma();
        float tTotalFame = (float)(double)_ue.getEmployeeAbilityFame();
        float tTotalSpeed = (float)(double)_ue.getEmployeeAbilitySpeed();
        float tTotalProfit = (float)(double)_ue.getEmployeeAbilityProfitability();

        if (_ue.getEmployeeItem().ContainsKey(1)) {
            ITL.PutText(9, GameText.getInstance().GetAccessoryName((int)_ue.getEmployeeItem()[1].getItemId()));
            ITL.ImageActive(8, true);
            // Both slots use the accessory icon sheet with the same id minus 1001 offset.
            ITL.ChangeSpriteWithSize(8, SC.GetSprite((int)(_ue.getEmployeeItem()[1].getItemId()) - 1000 - 1));

            tTotalCharisma += (int)_ue.getEmployeeItem()[1].getItemCharismaValue();
            tTotalFame += (int)_ue.getEmployeeItem()[1].getItemFameValue();
            tTotalSpeed += (int)_ue.getEmployeeItem()[1].getItemSpeedValue();
            tTotalProfit += (int)_ue.getEmployeeItem()[1].getItemProfitValue();
            // Rarity marker index is the item's map id minus 1; an empty slot leaves the marker as
            // it was.
            AccessoryRareityIcon.OnlyOneActive((int)_ue.getEmployeeItem()[1].getItemMapId() - 1);
        }
        else {

            // An empty slot shows a placeholder text and hides its icon.
            ITL.PutText(9, GameText.getInstance().langMap[100205]);
            ITL.ImageActive(8, false);
        }


        if (_ue.getEmployeeItem().ContainsKey(2)) {
            ITL.PutText(10, GameText.getInstance().GetAccessoryName((int)_ue.getEmployeeItem()[2].getItemId()));
            ITL.ImageActive(9, true);
            ITL.ChangeSpriteWithSize(9, SC.GetSprite((int)(_ue.getEmployeeItem()[2].getItemId()) - 1000 - 1));

            tTotalCharisma += (int)_ue.getEmployeeItem()[2].getItemCharismaValue();
            tTotalFame += (int)_ue.getEmployeeItem()[2].getItemFameValue();
            tTotalSpeed += (int)_ue.getEmployeeItem()[2].getItemSpeedValue();
            tTotalProfit += (int)_ue.getEmployeeItem()[2].getItemProfitValue();

            VehicleRareityIcon.OnlyOneActive((int)_ue.getEmployeeItem()[2].getItemMapId() - 1);
        }
        else {

            ITL.PutText(10, GameText.getInstance().langMap[100205]);
            ITL.ImageActive(9, false);
        }

        // The bonus is the total minus the base ability, so it is zero when nothing is equipped.
        ITL.PutText(4, tTotalCharisma + "(+" + (tTotalCharisma - (double)_ue.getEmployeeAbilityCharisma()) + ")");
        ITL.Fillamount(0, (float)(double)_ue.getEmployeeAbilityCharisma() / 10f);
        ITL.Fillamount(1, (float)(tTotalCharisma) / 10f);
        ITL.PutText(5, tTotalFame + "(+" + (tTotalFame - (double)_ue.getEmployeeAbilityFame()) + ")");
        ITL.Fillamount(2, (float)(double)_ue.getEmployeeAbilityFame() / 10f);
        ITL.Fillamount(3, (float)(tTotalFame) / 10f);
        ITL.PutText(6, tTotalSpeed + "(+" + (tTotalSpeed - (double)_ue.getEmployeeAbilitySpeed()) + ")");
        ITL.Fillamount(4, (float)(double)_ue.getEmployeeAbilitySpeed() / 10f);
        ITL.Fillamount(5, (float)(tTotalSpeed) / 10f);
        ITL.PutText(7, tTotalProfit + "(+" + (tTotalProfit - (double)_ue.getEmployeeAbilityProfitability()) + ")");
        ITL.Fillamount(6, (float)(double)_ue.getEmployeeAbilityProfitability() / 10f);
        ITL.Fillamount(7, (float)(tTotalProfit) / 10f);
    }

    private void OpenSkillBox(int skillNum) {
        // Opens only for a present, non-null skill with a non-zero combo id; otherwise nothing
        // happens.
        if (casheEmployee.getEmployeeSkillMap().ContainsKey(skillNum)) {
            GameCombo _gc = casheEmployee.getEmployeeSkillMap()[skillNum];
            if (_gc != null && (int)_gc.getGameComboId() != 0) {
                SoundFXManager.GetInstance().PlayPopUpCute();
                SkillBox.gameObject.SetActive(true);
                SkillBox_ITL.PutText(0, _gc.getGameComboName());
                SkillBox_ITL.PutText(1, _gc.getGameComboDesc());
                // isOpenedDes becomes true only when the 0.4 second fade-in completes, so a close
                // request during the fade is ignored.
                LeanTween.alphaCanvas(SkillBox, 1f, .4f).setFrom(0f).setOnComplete(() => {
                    isOpenedDes = true;
                });
                SkillBox_ITL.PutText(2, MelsatixUtils.NumberToRoman_Skill((int)_gc.getGameComboSubType()));
                SkillBox_ITL.ExtraActive(0, true);

                SkillBox_ITL.ChangeSpriteWithSize(0, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC).GetSprite((int)_gc.getGameComboType() - 1));
            }
        }
    }

    public void Promote() {
        UserProfile _profile = StaticHelper.GetUserProfile();
        // Works on the employee entry stored in the user profile, looked up by the cached
        // employee's id.
        UserEmployee _employee = _profile.getUserEmployeeMap()[casheEmployee.getEmployeeID()];

        // Tutorial step 5 promotes without checking or deducting friend points.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 5) {
            _employee.setEmployeeLevel((int)_employee.getEmployeeLevel() + 1);
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100203]);
            casheEmployee = _employee;
            dataInput(_employee);
            Splash.Play();
            if (TowerFloorScript.GetInstance().GetTutorNum() == 5) {
                LateTutorScript.GetInstance().OnClick();
            }

            // Rewrites the cost line from the new level's cost after dataInput and the tutorial
            // step. A zero or negative cost is shown as max level.
            double tPromoCost = FormulaUtils.GetEmployeePromoteCost(_employee);
            if (tPromoCost > 0) {
                ITL.PutText(8, tPromoCost);
                ITL.RectActive(0, true);
                ITL.RectActive(1, true);
            }
            else {
                ITL.PutText(8, "-");
                ITL.PutText(3, "Lv.Max");
                ITL.RectActive(0, false);
                ITL.RectActive(1, false);
            }
        }
        else {
            if ((int)_employee.getEmployeeLevel() >= 10) // Level10 Max
                return;

            // Needs enough friend points and a positive cost. For example, 500 points with a cost
            // of 200 leaves 300 after the deduction below.
            if ((double)_profile.getUserFriendPts() >= (double)FormulaUtils.GetEmployeePromoteCost(_employee)
                && (double)FormulaUtils.GetEmployeePromoteCost(_employee) > 0) {
                StaticHelper.addUserProfileValue_FriendPt(0 - (double)FormulaUtils.GetEmployeePromoteCost(_employee));
                _employee.setEmployeeLevel((int)_employee.getEmployeeLevel() + 1);
                StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100203]);
                casheEmployee = _employee;
                dataInput(_employee);
                Splash.Play();
                if (TowerFloorScript.GetInstance().GetTutorNum() == 5) {
                    LateTutorScript.GetInstance().OnClick();
                }
                // Setting 4814 is set to 1 the first time a paid promotion succeeds while it is
                // still 0.
                if ((double)_profile.getUserSettingMap()[4814].getItemValue() == 0)
                {
                    _profile.getUserSettingMap()[4814].setItemValue(1);
                }


                SoundFXManager.GetInstance().PlayLevelUp();
            }
            else
            {
                // Not enough points, or no cost, opens the friend-chip popup instead.
                PopUpBoxScript.CallAnyToFriendChips();
                SoundFXManager.GetInstance().PlayCancelButton();
            }
        }

    }

    /// <summary>
    /// Slot numbers 1 and 2 match the item keys read in RefreshEq.
    /// </summary>
    public void OpenAcc() {
        accVebListScript.Setup(1, casheEmployee);
    }
    public void OpenVeh() {
        accVebListScript.Setup(2, casheEmployee);
    }

    public void Closing() {
        // Hides the panel by moving it up by 5000; Setup moves it back.
        rectTran.anchoredPosition = new Vector2(0f, 5000f);
    }

    public void Exit() {
        ZoomUIScript.GetInstance().SetCharacterPromoteMode(false, null);
    }

    public void OpenSkillDes(int skillNum) {
        OpenSkillBox(skillNum);
    }
    public void ClosSkillDes() {
        if (isOpenedDes)
        {
            isOpenedDes = false;
            // After fading to alpha 0 the box object stays active; only extra element 0 is hidden.
            LeanTween.alphaCanvas(SkillBox, 0f, .4f).setFrom(1f).setOnComplete(() =>
            {
                SkillBox.gameObject.SetActive(true);
                SkillBox_ITL.ExtraActive(0, false);
            });
        }
    }

    public void SwitchMiddle()
    {
        PopUpBoxScript.CallAbilityHint();
    }
}
