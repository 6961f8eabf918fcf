/*
 * Shows the result sheet after a shop room is sold, revealing score rows and then reward rows with
 * staggered tweens. Setup stores the room, writes the fixed labels through baseInput and hides
 * every row with PreAnimate. Opening then slides the panel in and, when that slide ends, runs
 * StartAnimate, so Setup must come before Opening. StartAnimate records every tween ID in TweenKey
 * so that SkipAnimate can cancel them and write the final values at once. Press either skips the
 * running reveal or, once canExit is set, emits reward icons and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using AssemblyCSharp;

public class PopSellResultBoxScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Fills the fixed texts and parks every row off-screen; the reveal itself waits for Opening.
    /// </summary>
    public void Setup(UserShopRoom _usr)
    {
        userShopRoom = _usr;
        baseInput(userShopRoom);
        PreAnimate();
    }

	public void Opening()
	{
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
		Movable.anchoredPosition3D = new Vector3(0,2000,0);
		// The reveal is chained to the end of the slide, so the rows never animate while the panel
		// is still moving in.
		LeanTween.moveY(Movable, 0 , 0.4f).setEase(LeanTweenType.easeOutBack).setOnComplete( () => {StartAnimate(userShopRoom);});
	}

    public void Closings()
    {
        // Slides the panel back up 2000 units and destroys it only when that tween finishes.
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(() => { Destroy(this.gameObject); });  
    }

    public void Exit()
    {
        PopUpBoxScript.KillPopSellResultBox();
    }

    /// <summary>
    /// A press during the reveal jumps straight to the final values. Only a press made after
    /// canExit is true plays the reward icons and closes the box.
    /// </summary>
    public void Press()
    {
        if(canExit)
        {
            exitAnimate();
            Exit();
        }
        else
        {
            SkipAnimate();
        }
    }

    /// <summary>
    /// Reads the employee and item stored under key 1 of the room's maps. The employee sprite index
    /// is its ID minus 1, so ID 1 uses sprite 0. Visitors are shown against a fixed cap of 999, as
    /// in "(37/999)".
    /// </summary>
    private void baseInput(UserShopRoom _usr)
    {
        UserProfile UP = StaticHelper.GetUserProfile();
        UserEmployee UE = _usr.getUserShopRoomEmployeeMap()[1];
        UserShopItem USI = _usr.getUserShopRoomItemMap()[1];
        ITL.ChangeSpriteWithSize(0, (int)UE.getEmployeeID() - 1);
        ITL.PutText(0, "(" + GameText.getInstance().GetEmployeeName((int)UE.getEmployeeID()) + ")");
        ITL.PutText(1, "(" + GameText.getInstance().GetProjectName((int)USI.getShopItemID()) + ")");
        ITL.PutText(3, "(" + GameText.getInstance().GetJobTypeName((int)UE.getEmployeeJobType()) + ")");
        ITL.PutText(7, "(" + _usr.getUserShopRoomVisitor().ToString() + "/999)");
    }

    /// <summary>
    /// Used as a LeanTween.value callback, so it receives the eased float on every frame.
    /// Truncating it keeps the counter to whole numbers, so 12.7 shows "+12". The other input_
    /// helpers work the same way, each on its own ITL text slot.
    /// </summary>
    private void input_RoomLv(float index)
    {
        index = (int)index;
        ITL.PutText(2, "+" + index.ToString());
    }

    private void input_JobType(float index)
    {
        index = (int)index;
        ITL.PutText(4, "+" + index.ToString());
    }

    private void input_Ability(float index)
    {
        index = (int)index;
        ITL.PutText(6, "+" + index.ToString());
    }

    private void input_Visitor(float index)
    {
        index = (int)index;
        ITL.PutText(8, "+" + index.ToString());
    }

    private void input_FixedIssue(float index)
    {
        index = (int)index;
        ITL.PutText(10, "+" + index.ToString());
    }

    private void input_Investment(float index)
    {
        index = (int)index;
        ITL.PutText(12, "+" + index.ToString());
    }

    /// <summary>
    /// Unlike the other counters, the total score is written without a "+" prefix.
    /// </summary>
    private void input_Score(float index)
    {
        index = (int)index;
        ITL.PutText(13, index.ToString());
    }

    private void input_Money(float index)
    {
        index = (int)index;
        ITL.PutText(14, "+" + index.ToString());
    }

    private void input_FDpoint(float index)
    {
        index = (int)index;
        ITL.PutText(15, "+" + index.ToString());
    }

    private void input_XP(float index)
    {
        index = (int)index;
        ITL.PutText(16, "+" + index.ToString());
    }

    /// <summary>
    /// Image slot 2 takes the letter, with sprite 0 for E up to 5 for S. Slot 3 takes the modifier:
    /// the minus form of letter k uses sprite 2k, the plus form uses 2k + 1, and a plain grade
    /// hides slot 3. Example: C_P sets slot 2 to sprite 2 and slot 3 to sprite 5.
    /// </summary>
    private void inputGrade(RankGradeEnum _grade)
    {
        switch(_grade)
        {
            case RankGradeEnum.E_M:
                ITL.ChangeSpriteWithSize(2,0);
                ITL.ChangeSpriteWithSize(3,0);
                break;
            case RankGradeEnum.E:
                ITL.ChangeSpriteWithSize(2,0);
                ITL.ImageActive(3,false);
                break;
            case RankGradeEnum.E_P:
                ITL.ChangeSpriteWithSize(2,0);
                ITL.ChangeSpriteWithSize(3,1);
                break;
            case RankGradeEnum.D_M:
                ITL.ChangeSpriteWithSize(2,1);
                ITL.ChangeSpriteWithSize(3,2);
                break;
            case RankGradeEnum.D:
                ITL.ChangeSpriteWithSize(2,1);
                ITL.ImageActive(3,false);
                break;
            case RankGradeEnum.D_P:
                ITL.ChangeSpriteWithSize(2,1);
                ITL.ChangeSpriteWithSize(3,3);
                break;
            case RankGradeEnum.C_M:
                ITL.ChangeSpriteWithSize(2,2);
                ITL.ChangeSpriteWithSize(3,4);
                break;
            case RankGradeEnum.C:
                ITL.ChangeSpriteWithSize(2,2);
                ITL.ImageActive(3,false);
                break;
            case RankGradeEnum.C_P:
                ITL.ChangeSpriteWithSize(2,2);
                ITL.ChangeSpriteWithSize(3,5);
                break;
            case RankGradeEnum.B_M:
                ITL.ChangeSpriteWithSize(2,3);
                ITL.ChangeSpriteWithSize(3,6);
                break;
            case RankGradeEnum.B:
                ITL.ChangeSpriteWithSize(2,3);
                ITL.ImageActive(3,false);
                break;
            case RankGradeEnum.B_P:
                ITL.ChangeSpriteWithSize(2,3);
                ITL.ChangeSpriteWithSize(3,7);
                break;
            case RankGradeEnum.A_M:
                ITL.ChangeSpriteWithSize(2,4);
                ITL.ChangeSpriteWithSize(3,8);
                break;
            case RankGradeEnum.A:
                ITL.ChangeSpriteWithSize(2,4);
                ITL.ImageActive(3,false);
                break;
            case RankGradeEnum.A_P:
                ITL.ChangeSpriteWithSize(2,4);
                ITL.ChangeSpriteWithSize(3,9);
                break;
            case RankGradeEnum.S_M:
                ITL.ChangeSpriteWithSize(2,5);
                ITL.ChangeSpriteWithSize(3,10);
                break;
            case RankGradeEnum.S:
                ITL.ChangeSpriteWithSize(2,5);
                ITL.ImageActive(3,false);
                break;
            case RankGradeEnum.S_P:
                ITL.ChangeSpriteWithSize(2,5);
                ITL.ChangeSpriteWithSize(3,11);
                break;
        }
    }

    /// <summary>
    /// Clears each counter text and parks score rows at x = 1000 and reward rows at y = -1000.
    /// These are the off-screen starting points that StartAnimate tweens back from.
    /// </summary>
    public void PreAnimate()
    {
        ITL.PutText(2,string.Empty);
        Room_lv.anchoredPosition3D = new Vector3(1000 , Room_lv.anchoredPosition3D.y  ,0 );
        ITL.PutText(4,string.Empty);
        Job.anchoredPosition3D = new Vector3(1000 , Job.anchoredPosition3D.y  ,0 );
        ITL.PutText(6,string.Empty);
        Abiliy.anchoredPosition3D = new Vector3(1000 , Abiliy.anchoredPosition3D.y  ,0 );
        ITL.PutText(8,string.Empty);
        Visitor.anchoredPosition3D = new Vector3(1000 , Visitor.anchoredPosition3D.y  ,0 );
        ITL.PutText(10,string.Empty);
        FixedIssue.anchoredPosition3D = new Vector3(1000 , FixedIssue.anchoredPosition3D.y  ,0 );
        ITL.PutText(12,string.Empty);
        Succeed.anchoredPosition3D = new Vector3(1000 , Succeed.anchoredPosition3D.y  ,0 );
        ITL.PutText(13,string.Empty);
        Score.anchoredPosition3D = new Vector3(1000 , Score.anchoredPosition3D.y  ,0 );
        Grade.anchoredPosition3D = new Vector3(Grade.anchoredPosition3D.x  , -1000 ,0 );
        ITL.PutText(14,string.Empty);
        Money.anchoredPosition3D = new Vector3(Money.anchoredPosition3D.x  , -1000 ,0 );
        ITL.PutText(15,string.Empty);
        FDpoint.anchoredPosition3D = new Vector3(FDpoint.anchoredPosition3D.x  , -1000 ,0 );
        ITL.PutText(16,string.Empty);
        XP.anchoredPosition3D = new Vector3(XP.anchoredPosition3D.x  , -1000 ,0 );
    }

    /// <summary>
    /// Each block slides a row in at delay * index and starts its counter one step later, with
    /// index rising by 2 so blocks do not overlap. With delay 0.4, the room row slides at 0 s and
    /// counts at 0.4 s, the job row slides at 0.8 s and counts at 1.2 s, and the last XP counter
    /// starts at 8.4 s.
    /// </summary>
    public void StartAnimate(UserShopRoom _usr)
    {
        UserProfile UP = StaticHelper.GetUserProfile();
        UserEmployee UE = _usr.getUserShopRoomEmployeeMap()[1];
        UserShopItem USI = _usr.getUserShopRoomItemMap()[1];

        ///////////////////////////////////////////////////////////////////////////////// RoomGrade
        float delay = 0.4f;
        // Running sum of the six category scores, shown later as the total.
        int result = 0;
        float index = 0;
        int score_show = FormulaUtils.GetRoomLvScore(USI, _usr);

        result += score_show;
        int id = LeanTween.moveX(Room_lv, 0 , delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).id;
        // Every tween ID goes into TweenKey as it is created; an ID left out here could not be
        // cancelled by SkipAnimate.
        TweenKey.Add(id);
        id = LeanTween.value (this.gameObject, input_RoomLv, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);

        ///////////////////////////////////////////////////////////////////////////////// Job
        index = 2;
        score_show = FormulaUtils.GetJobTypeScore(USI , _usr );

        result += score_show;
        id = LeanTween.moveX(Job, 0 , delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).id;
        TweenKey.Add(id);
        id = LeanTween.value (this.gameObject, input_JobType, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);
        
        ///////////////////////////////////////////////////////////////////////////////// Ability
        index = 4;
        score_show = FormulaUtils.GetAbilityScore(USI , UE );
        
        result += score_show;

        id = LeanTween.moveX(Abiliy, 0 , delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).id;
        TweenKey.Add(id);
        id = LeanTween.value (this.gameObject, input_Ability, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);

        ///////////////////////////////////////////////////////////////////////////////// Visitor
        index = 6;
        score_show = FormulaUtils.GetVisitorScore(USI , _usr );
        result += score_show;

        id = LeanTween.moveX(Visitor, 0 , delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).id;
        TweenKey.Add(id);
        id = LeanTween.value (this.gameObject, input_Visitor, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);


        ///////////////////////////////////////////////////////////////////////////////// Issue
        index = 8;
        score_show = FormulaUtils.GetIssueScore(USI );

        result += score_show;

        id = LeanTween.moveX(FixedIssue, 0 , delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).id;
        TweenKey.Add(id);
        id = LeanTween.value (this.gameObject, input_FixedIssue, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);

        ///////////////////////////////////////////////////////////////////////////////// Investment
        index = 10;
        score_show = FormulaUtils.GetInvestmentScore(USI );
        result += score_show;
        
        id = LeanTween.moveX(Succeed, 0 , delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).id;
        TweenKey.Add(id);
        id = LeanTween.value (this.gameObject, input_Investment, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);

        ///////////////////////////////////////////////////////////////////////////////// Score
        index = 12;
        // The total row counts up to the sum gathered above rather than calling a formula of its
        // own.
        score_show = result;

        id = LeanTween.moveX(Score, 0 , delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).id;
        TweenKey.Add(id);
        id = LeanTween.value (this.gameObject, input_Score, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);

        ///////////////////////////////////////////////////////////////////////////////// Reward
        index = 14;
        ///------------ Grade
        inputGrade((RankGradeEnum)FormulaUtils.GetRewardRank((USI)));

        // On start, the grade is snapped to its resting height at 1.5 scale and then eased down to
        // normal size, giving a pop-in.
        id = LeanTween.scale(Grade, Vector3.one, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).setOnStart( () => { Grade.anchoredPosition3D = new Vector3(Grade.anchoredPosition3D.x , -293 , 0); Grade.localScale = new Vector3(1.5f, 1.5f, 1);}).id;
        TweenKey.Add(id);
        // Index jumps to 16 after the grade, leaving the grade one step alone before the money row
        // appears at 6.4 s.
        index = 16;
        // The Money, FDpoint and XP counters count up to 100 here.
        score_show = 100;

        ///------------ Money
        id = LeanTween.scale(Money, Vector3.one, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).setOnStart( () => { Money.anchoredPosition3D = new Vector3(Money.anchoredPosition3D.x , -293 , 0); Money.localScale = new Vector3(1.5f, 1.5f, 1);}).id;
        TweenKey.Add(id);
        id = LeanTween.value(this.gameObject, input_Money, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);

        index = 18;
        score_show = 100;

        ///------------ FDpoint
        id = LeanTween.scale(FDpoint, Vector3.one, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).setOnStart( () => { FDpoint.anchoredPosition3D = new Vector3(FDpoint.anchoredPosition3D.x , -293 , 0); FDpoint.localScale = new Vector3(1.5f, 1.5f, 1);}).id;
        TweenKey.Add(id);
        id = LeanTween.value(this.gameObject, input_FDpoint, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).id;
        TweenKey.Add(id);

        index = 20;
        score_show = 100;

        ///------------ XP
        id = LeanTween.scale(XP, Vector3.one, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index)).setOnStart( () => { XP.anchoredPosition3D = new Vector3(XP.anchoredPosition3D.x , -293 , 0); XP.localScale = new Vector3(1.5f, 1.5f, 1);}).id;
        TweenKey.Add(id);
        // The last tween sets canExit, so Press only closes after the full sequence or after a
        // skip.
        id = LeanTween.value(this.gameObject, input_XP, 0, score_show, delay).setEase(LeanTweenType.easeOutBack).setDelay(delay * (index + 1)).setOnComplete( () =>{ canExit = true; }).id;
        TweenKey.Add(id);
    }

    /// <summary>
    /// Cancels every recorded tween before writing values, so no remaining tween moves the rows or
    /// texts after the final layout is set.
    /// </summary>
    public void SkipAnimate()
    {
        for(int i = 0 ; i < TweenKey.Count ; i++)
        {
            LeanTween.cancel(TweenKey[i]);
        }

        // Recomputes every score from the formulas instead of reading the animated text. The score
        // rows therefore end the same whichever point the reveal was interrupted at.
        UserShopRoom _usr = userShopRoom;
        UserProfile UP = StaticHelper.GetUserProfile();
        UserEmployee UE = _usr.getUserShopRoomEmployeeMap()[1];
        UserShopItem USI = _usr.getUserShopRoomItemMap()[1];

        int showScore = 0;
        int score_show = FormulaUtils.GetRoomLvScore(USI , _usr );
        input_RoomLv(score_show);
        Room_lv.anchoredPosition3D = new Vector3(0 , Room_lv.anchoredPosition3D.y  ,0 );
        showScore += score_show;

        score_show = FormulaUtils.GetJobTypeScore(USI , _usr );
        input_JobType(score_show);
        Job.anchoredPosition3D = new Vector3(0 , Job.anchoredPosition3D.y  ,0 );
        showScore += score_show;

        score_show = FormulaUtils.GetAbilityScore(USI , UE );
        input_Ability(score_show);
        Abiliy.anchoredPosition3D = new Vector3(0 , Abiliy.anchoredPosition3D.y  ,0 );
        showScore += score_show;

        score_show = FormulaUtils.GetVisitorScore(USI , _usr );
        input_Visitor(score_show);
        Visitor.anchoredPosition3D = new Vector3(0 , Visitor.anchoredPosition3D.y  ,0 );
        showScore += score_show;

        score_show = FormulaUtils.GetIssueScore(USI);
        input_FixedIssue(score_show);
        FixedIssue.anchoredPosition3D = new Vector3(0 , FixedIssue.anchoredPosition3D.y  ,0 );
        showScore += score_show;

        score_show = FormulaUtils.GetInvestmentScore(USI);
        input_Investment(score_show);
        Succeed.anchoredPosition3D = new Vector3(0 , Succeed.anchoredPosition3D.y  ,0 );
        showScore += score_show;

        score_show = showScore;
        input_Score(score_show);
        Score.anchoredPosition3D = new Vector3(0 , Score.anchoredPosition3D.y  ,0 );

        ///------------ Grade
        inputGrade((RankGradeEnum)FormulaUtils.GetRewardRank((USI)));
        // The reward rows are placed at their resting height and normal scale directly, where the
        // start callbacks and scale tweens in StartAnimate would have left them.
        Grade.anchoredPosition3D = new Vector3(Grade.anchoredPosition3D.x  , -293 ,0 );
        Grade.localScale = new Vector3(1,1,1);

        ///------------ Money
        score_show = FormulaUtils.GetRewardMoney(USI);
        // The reward values are kept in the fields that exitAnimate passes to the icon emitter.
        rewardCash = score_show;
        input_Money(score_show);
        Money.anchoredPosition3D = new Vector3(Money.anchoredPosition3D.x  , -293 ,0 );
        Money.localScale = new Vector3(1,1,1);

        ///------------ FDpoint
        score_show = FormulaUtils.GetRewardFdPoint(USI);
        rewardFriendPts = score_show;
        input_FDpoint(score_show);
        FDpoint.anchoredPosition3D = new Vector3(FDpoint.anchoredPosition3D.x  , -293 ,0 );
        FDpoint.localScale = new Vector3(1,1,1);

        ///------------ XP
        score_show = FormulaUtils.GetRewardXP(USI);
        rewardXP = score_show;
        input_XP(score_show);
        XP.anchoredPosition3D = new Vector3(XP.anchoredPosition3D.x  , -293 ,0 );
        XP.localScale = new Vector3(1,1,1);

        // Set directly here because the cancelled XP tween can no longer reach its completion
        // callback.
        canExit = true;
    }

    /// <summary>
    /// Emits coin, friend-point and star icons, each burst sized by one of the stored reward
    /// fields.
    /// </summary>
    private void exitAnimate()
    {
        IconEmitter.GetInstance().Edmit_Coin_2D(Money, rewardCash, 5, 1.2f, 1.0f, false);
        IconEmitter.GetInstance().Edmit_FdPoint_2D(FDpoint, rewardFriendPts, 5, 1.2f, 1.0f, false);
        IconEmitter.GetInstance().Edmit_Star_2D(Money, rewardXP, 5, 1.2f, 1.0f, false);
    }

    public RectTransform Movable;
    public ImageTextLinker2D ITL;
    public RectTransform Room_lv;
    public RectTransform Job;
    public RectTransform Abiliy;
    public RectTransform Visitor;
    public RectTransform FixedIssue;
    public RectTransform Succeed;
    public RectTransform Score;
    public RectTransform Grade;
    public RectTransform Money;
    public RectTransform FDpoint;
    public RectTransform XP;

    UserShopRoom userShopRoom ;
    /// <summary>
    /// Reward amounts kept as ObscuredDouble; they start at 0 and are assigned in SkipAnimate.
    /// </summary>
    ObscuredDouble rewardCash = 0;
    ObscuredDouble rewardFriendPts = 0;
    ObscuredDouble rewardXP = 0;

    /// <summary>
    /// Becomes true at the end of the reveal or after a skip; Press reads it to choose between
    /// skipping and closing.
    /// </summary>
    bool canExit = false;

    /// <summary>
    /// IDs of every tween started by StartAnimate, kept so SkipAnimate can cancel them.
    /// </summary>
    List<int> TweenKey = new List<int>();
}
