/*
 * Monthly report popup that shows visitors, income, cost and net result as counting numbers, along
 * with the employee holding position 1, a grade and a typed comment. Setup must run before
 * Opening. dataInput loads the figures into counters shown at zero and picks the sprites, and
 * preAnimate moves the five rows off screen and hides item 5. Opening drops the panel in, then
 * animate1 slides the rows in one after another and starts each counter when its row lands. Press
 * exits only after the last animation sets canExit, and both Exit and Closing call
 * StopTheClock(false).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class PopMonthlyReportScript : MonoBehaviour {
    public RectTransform Movable;
    public ImageTextLinker2D ITL;
    public SpriteChooser[] Grade;

    public CountText[] TextLabel;
    public SpeechTyper speech;

    /// <summary>
    /// Grade kept from dataInput so animate1 can fetch the matching monthly comment.
    /// </summary>
    private RankGradeEnum _rge;

    /// <summary>
    /// Stays false until the final scale tween in animate1 finishes, so Press cannot close the
    /// report early.
    /// </summary>
    private bool canExit;

    public void Setup() {
        dataInput();
        preAnimate();
    }

    public void Opening() {
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;
        Movable.anchoredPosition3D = new Vector3(0, 2000, 0);

        LeanTween.moveY(Movable, 0, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            animate1();
        });
    }

    public void Closing() {
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
        // The clock is released as soon as closing starts, not when the tween ends.
        BigUIScript.GetInstance().StopTheClock(false);
    }

    public void Exit() {
        BigUIScript.GetInstance().StopTheClock(false);
        PopUpBoxScript.KillPopMonthlyReport();
    }

    private void dataInput() {
        double monthlyVisitor = FormulaUtils.GetMonthlyVisitorAndCleanData();
        // Each counter gets its target here but shows 0 until animate1 calls StartCount.
        TextLabel[0].SetCount(0, (float)monthlyVisitor, 0.4f , false, false);
        TextLabel[0].SetValue(0);

        double monthlyGetIncome = (double)FormulaUtils.GetMonthlyIncome();
        TextLabel[1].SetCount(0, (float)monthlyGetIncome, 0.4f, true, true);
        TextLabel[1].SetValue(0);

        double monthlyCost = FormulaUtils.GetMonthlyCost();
        TextLabel[2].SetCount(0, (float)monthlyCost, 0.4f, false, false);
        TextLabel[2].SetValue(0);

        // Cost is subtracted as an absolute value, so its sign does not matter: income 500 with
        // cost 200 or -200 gives 300 either way.
        double TotalCost = monthlyGetIncome - Math.Abs(monthlyCost);
        TextLabel[3].SetCount(0, (float)TotalCost, 0.4f, false, false);
        TextLabel[3].SetValue(0);

        // Defaults to 1, so sprite 0 is shown when no employee holds position 1. Otherwise the
        // first matching employee's id minus 1 picks the sprite.
        int monthlyPrincess = 1;
        List<UserEmployee> _list = StaticHelper.GetUserProfile().getUserEmployeeMap().Values.ToList();
        foreach (UserEmployee _ue in _list)
        {
            if ((int)_ue.getEmployeePositionID() == 1)
            {
                monthlyPrincess = (int)_ue.getEmployeeID();
                break;
            }
        }
        ITL.ChangeSprite(0, monthlyPrincess - 1);

        _rge = (RankGradeEnum)FormulaUtils.GetMonthlyGrade();
        inputGrade(_rge, Grade);
    }

    private void preAnimate() { 
        // Rows 0 to 4 are parked 1000 units to the left at their own height, so animate1 can slide
        // them back to x 0.
        ITL.RectItem[0].anchoredPosition3D = new Vector3(-1000, ITL.RectItem[0].anchoredPosition3D.y, 0);
        ITL.RectItem[1].anchoredPosition3D = new Vector3(-1000, ITL.RectItem[1].anchoredPosition3D.y, 0);
        ITL.RectItem[2].anchoredPosition3D = new Vector3(-1000, ITL.RectItem[2].anchoredPosition3D.y, 0);
        ITL.RectItem[3].anchoredPosition3D = new Vector3(-1000, ITL.RectItem[3].anchoredPosition3D.y, 0);
        ITL.RectItem[4].anchoredPosition3D = new Vector3(-1000, ITL.RectItem[4].anchoredPosition3D.y, 0);

        // Item 5 starts at double size and hidden; animate1 shrinks it to normal after the last
        // row lands.
        ITL.RectItem[5].localScale = new Vector3(2, 2, 1);
        ITL.RectItem[5].gameObject.SetActive(false);
    }

    private void animate1() {
        // Row i starts after i times 0.4 s and lands 0.4 s later, so the five rows land at 0.4,
        // 0.8, 1.2, 1.6 and 2.0 s.
        float _delay = 0.4f;

        LeanTween.moveX(ITL.RectItem[0], 0, _delay).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            TextLabel[0].StartCount();
        });
        LeanTween.moveX(ITL.RectItem[1], 0, _delay).setEase(LeanTweenType.easeOutCubic).setDelay(_delay).setOnComplete(() =>
        {
            TextLabel[1].StartCount();
        });
        LeanTween.moveX(ITL.RectItem[2], 0, _delay).setEase(LeanTweenType.easeOutCubic).setDelay(_delay *2).setOnComplete(() =>
        {
            TextLabel[2].StartCount();
        });
        LeanTween.moveX(ITL.RectItem[3], 0, _delay).setEase(LeanTweenType.easeOutCubic).setDelay(_delay *3).setOnComplete(() =>
        {
            TextLabel[3].StartCount();
        });

        // When the last row lands at 2.0 s, item 5 appears and the comment for the stored grade
        // starts typing.
        LeanTween.moveX(ITL.RectItem[4], 0, _delay).setEase(LeanTweenType.easeOutCubic).setDelay(_delay * 4).setOnComplete(() =>
        {
            ITL.RectItem[5].gameObject.SetActive(true);
            speech.TypeSpeech(GameText.getInstance().GetMonthlyComment(_rge), _delay, null);
        });
        // Runs from 2.0 s to 2.4 s; after that, Press may exit.
        LeanTween.scale(ITL.RectItem[5], Vector3.one, _delay).setEase(LeanTweenType.linear).setDelay(_delay * 5).setOnComplete(() => {
            canExit = true;
        });
    }

    /// <summary>
    /// Image 0 takes the letter sprite, from E as 0 up to S as 5. Image 1 is hidden for a plain
    /// letter; otherwise it shows sprite 2k for the _M variant or 2k+1 for the _P variant, where k
    /// is the letter index, so B_P gives 3 and 7. Both images are re-enabled first so an earlier
    /// plain grade does not leave image 1 hidden.
    /// </summary>
    private void inputGrade(RankGradeEnum _grade, SpriteChooser[] _image) {
        _image[0].gameObject.SetActive(true);
        _image[1].gameObject.SetActive(true);

        switch (_grade) { 
            case RankGradeEnum.E_M:
                _image[0].ChangeSpriteWithSize_2D(0);
                _image[1].ChangeSpriteWithSize_2D(0);
                break;
            case RankGradeEnum.E:
                _image[0].ChangeSpriteWithSize_2D(0);
                _image[1].gameObject.SetActive(false);
                break;
            case RankGradeEnum.E_P:
                _image[0].ChangeSpriteWithSize_2D(0);
                _image[1].ChangeSpriteWithSize_2D(1);
                break;

            case RankGradeEnum.D_M:
                _image[0].ChangeSpriteWithSize_2D(1);
                _image[1].ChangeSpriteWithSize_2D(2);
                break;
            case RankGradeEnum.D:
                _image[0].ChangeSpriteWithSize_2D(1);
                _image[1].gameObject.SetActive(false);
                break;
            case RankGradeEnum.D_P:
                _image[0].ChangeSpriteWithSize_2D(1);
                _image[1].ChangeSpriteWithSize_2D(3);
                break;

            case RankGradeEnum.C_M:
                _image[0].ChangeSpriteWithSize_2D(2);
                _image[1].ChangeSpriteWithSize_2D(4);
                break;
            case RankGradeEnum.C:
                _image[0].ChangeSpriteWithSize_2D(2);
                _image[1].gameObject.SetActive(false);
                break;
            case RankGradeEnum.C_P:
                _image[0].ChangeSpriteWithSize_2D(2);
                _image[1].ChangeSpriteWithSize_2D(5);
                break;

            case RankGradeEnum.B_M:
                _image[0].ChangeSpriteWithSize_2D(3);
                _image[1].ChangeSpriteWithSize_2D(6);
                break;
            case RankGradeEnum.B:
                _image[0].ChangeSpriteWithSize_2D(3);
                _image[1].gameObject.SetActive(false);
                break;
            case RankGradeEnum.B_P:
                _image[0].ChangeSpriteWithSize_2D(3);
                _image[1].ChangeSpriteWithSize_2D(7);
                break;

            case RankGradeEnum.A_M:
                _image[0].ChangeSpriteWithSize_2D(4);
                _image[1].ChangeSpriteWithSize_2D(8);
                break;
            case RankGradeEnum.A:
                _image[0].ChangeSpriteWithSize_2D(4);
                _image[1].gameObject.SetActive(false);
                break;
            case RankGradeEnum.A_P:
                _image[0].ChangeSpriteWithSize_2D(4);
                _image[1].ChangeSpriteWithSize_2D(9);
                break;

            case RankGradeEnum.S_M:
                _image[0].ChangeSpriteWithSize_2D(5);
                _image[1].ChangeSpriteWithSize_2D(10);
                break;
            case RankGradeEnum.S:
                _image[0].ChangeSpriteWithSize_2D(5);
                _image[1].gameObject.SetActive(false);
                break;
            case RankGradeEnum.S_P:
                _image[0].ChangeSpriteWithSize_2D(5);
                _image[1].ChangeSpriteWithSize_2D(11);
                break;
        }
    }

    public void Press()
    {
        // Ignores presses until the intro animation has finished.
        if (canExit)
        {
            Exit();
        }
    }
}
