/*
 * Drives one row of the selling-queue list. Each Set method puts the row into one state (running
 * project, projecting project, locked, open or hidden) by toggling child groups and filling
 * TextInputter slots. It also records the flags that the tap handlers later branch on. States that
 * hold a project start LoopTime, a one-second Invoke chain that refreshes the countdown and fill
 * bar until the end time passes, then shows the collect group. The gem skip and both unlock
 * buttons call back into SellingQueueScript, which redraws every row, while pointerDown, OnDrag
 * and Press together keep a drag over the row from also counting as a tap.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
using DataObject;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class SellingQueueObject : MonoBehaviour
{
    /// <summary>
    /// Scroll view that OnDrag pushes by setting its velocity, so dragging across a row still
    /// scrolls the list.
    /// </summary>
    public UnityEngine.UI.ScrollRect scrollRect;

    /// <summary>
    /// Text slots used by index: 0 row number, 1 the fixed "1/3", 2 rate or status text, 3
    /// countdown, 4 project name.
    /// </summary>
    public TextInputter TI;
    public SpriteChooser SC;
    public Image Icon;

    /// <summary>
    /// Progress bars filled by LoopTime; the project's done flag picks which one is shown and
    /// filled, 0 for TimeBar and 1 for TimeBar_sale.
    /// </summary>
    public Image TimeBar;
    public Image TimeBar_sale;
    public SpriteChooser bg;

    public GameObject starGroup;
    public GameObject saleIcon;

    public ChildRedirector manager_group;
    public GameObject timer_group;
    /// <summary>
    /// Shown only by emptyData, the locked look; the running, projecting and open states hide it.
    /// </summary>
    public GameObject locker_group;
    /// <summary>
    /// Shown by waitCollect once the end time has passed; spaceData, WorkingData and emptyData hide
    /// it.
    /// </summary>
    public GameObject collect_group;
    /// <summary>
    /// Friend-point unlock offer, shown while the UnlockingThroughFDpoints setting value is below
    /// 2.
    /// </summary>
    public GameObject fdpointUnlock;

    public TextMeshProUGUI available;


    //helper
    public SellingQueueScript sellingQueueScript;

    public RectTransform Movable;


    /// <summary>
    /// Zero-based row position, drawn as dataIndex + 1, so row 0 shows "1.".
    /// </summary>
    private int dataIndex;
    private int dic_id;
    /// <summary>
    /// Project bound by Setup or Setup_Projecting; LoopTime, Press and the skip path read its times
    /// from here, so it must be set before any of them run.
    /// </summary>
    private DataObject.UserProject casheProject;
    /// <summary>
    /// Flags Press and PressCollect branch on: haveJob enables the gem skip, isWorkInProgress
    /// routes taps to ResetTask, canCollect gates collection.
    /// </summary>
    private bool haveJob;
    private bool isWorkInProgress;
    private bool canCollect;

    /// <summary>
    /// Drag tracking for one touch: pointerDown resets dragged and firstFrame, OnDrag sets them,
    /// Press reads dragged.
    /// </summary>
    private Vector3 lastPos;
    private bool dragged;
    private bool firstFrame = true;

    /// <summary>
    /// Binds a running project; canCollect starts true here, unlike Setup_Projecting, and dataInput
    /// restarts the countdown.
    /// </summary>
    public void Setup(int _dataIndex, int _dic_id, DataObject.UserProject _up)
    {
        dic_id = _dic_id;
        isWorkInProgress = false;
        canCollect = true;
        haveJob = true;
        dataIndex = _dataIndex;
        casheProject = _up;
        dataInput(_up);
    }
    /// <summary>
    /// Binds a project in the projecting state; isWorkInProgress makes Press open ResetTask instead
    /// of the gem skip.
    /// </summary>
    public void Setup_Projecting(int _dataIndex, int _dic_id, DataObject.UserProject _up)
    {
        dic_id = _dic_id;
        haveJob = true;
        isWorkInProgress = true;
        canCollect = false;
        dataIndex = _dataIndex;
        casheProject = _up;
        WorkingData(_up);
    }
    /// <summary>
    /// Draws the locked look without touching haveJob or isWorkInProgress; SetLocked clears those
    /// first and then comes here.
    /// </summary>
    public void SetEmpty(int _dataIndex)
    {
        dataIndex = _dataIndex;
        canCollect = false;
        emptyData();
    }
    /// <summary>
    /// Open slot with no project: all flags cleared and spaceData shows the available label.
    /// </summary>
    public void SetAvail(int _dataIndex)
    {
        haveJob = false;
        isWorkInProgress = false;
        dataIndex = _dataIndex;
        canCollect = false;
        spaceData();
    }

    /// <summary>
    /// Row past the locked one; cannotSee parks it off screen at x 2000.
    /// </summary>
    public void SetCannotSee(int _dataIndex)
    {
        haveJob = false;
        isWorkInProgress = false;
        canCollect = false;
        dataIndex = _dataIndex;
        cannotSee();
    }

    public void SetLocked(int _dataIndex)
    {
        haveJob = false;
        isWorkInProgress = false;
        canCollect = false;
        SetEmpty(_dataIndex);
    }

    /// <summary>
    /// Stops the countdown chain, which otherwise keeps rescheduling itself until a state change
    /// cancels it.
    /// </summary>
    public void Exit()
    {
        if (IsInvoking("LoopTime"))
        {
            this.CancelInvoke("LoopTime");
        }
    }


    /// <summary>
    /// Running-project look: icon sprite from the project type, profit formatted as coins per
    /// second in slot 2, and the name in white. The colour is reset because emptyData turns slot 4
    /// yellow and rows are reused across states.
    /// </summary>
    void dataInput(DataObject.UserProject _up)
    {
        TI.PutText(0, (dataIndex + 1) + ".");
        SC.ChangeSprite(_up.getUserProjectType());
        Icon.gameObject.SetActive(true);
        bg.ChangeSprite(0);

        starGroup.SetActive(true);

        TI.PutText(1, "1/3");

        saleIcon.SetActive(true);
        TI.PutText(2, FormatUtils.FormatCoins(_up.getUserProjectProfit()) + "/s");

        TI.PutText(4, _up.getUserProjectName());
        TI.TextItems[4].GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);

        if (!timer_group.activeSelf)
        {
            timer_group.SetActive(true);
        }
        // Done flag 0 uses TimeBar and 1 uses TimeBar_sale; any other value leaves both bars as
        // they were.
        if (_up.getUserProjectDone() == 0)
        {
            if (!TimeBar.gameObject.activeSelf)
            {
                TimeBar.gameObject.SetActive(true);
            }
            if (TimeBar_sale.gameObject.activeSelf)
            {
                TimeBar_sale.gameObject.SetActive(false);
            }

        }
        else if (_up.getUserProjectDone() == 1)
        {
            if (TimeBar.gameObject.activeSelf)
            {
                TimeBar.gameObject.SetActive(false);
            }
            if (!TimeBar_sale.gameObject.activeSelf)
            {
                TimeBar_sale.gameObject.SetActive(true);
            }
        }
        // Cancel any pending tick before LoopTime below schedules a new one, so a reused row never
        // runs two chains at once.
        if (IsInvoking("LoopTime"))
        {
            this.CancelInvoke("LoopTime");
        }

        if (!manager_group.gameObject.activeSelf)
        {
            manager_group.gameObject.SetActive(true);
        }
        if (locker_group.activeSelf)
        {
            locker_group.SetActive(false);
        }
        if (available.gameObject.activeSelf)
        {
            available.gameObject.SetActive(false);
        }
        // Immediate first tick, so the timer text is correct before the first one-second wait.
        LoopTime();
    }
    /// <summary>
    /// Open-slot look: slot 2 gets a localized label padded with spaces, slots 3 and 4 are cleared,
    /// every project group is hidden and only the available label is on.
    /// </summary>
    void spaceData()
    {
        TI.PutText(0, (dataIndex + 1) + ".");

        if (Icon.gameObject.activeSelf)
        {
            Icon.gameObject.SetActive(false);
        }
        if (starGroup.activeSelf)
        {
            starGroup.SetActive(false);
        }

        bg.ChangeSprite(0);

        TI.PutText(2, GameText.getInstance().langMap[100007] + "     ");
        if (IsInvoking("LoopTime"))
        {
            this.CancelInvoke("LoopTime");
        }
        if (TimeBar.gameObject.activeSelf)
        {
            TimeBar.gameObject.SetActive(false);
        }
        if (TimeBar_sale.gameObject.activeSelf)
        {
            TimeBar_sale.gameObject.SetActive(false);
        }
        TI.PutText(3, string.Empty);
        TI.PutText(4, string.Empty);
        TI.TextItems[4].GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
        if (timer_group.activeSelf)
        {
            timer_group.SetActive(false);
        }

        if ((manager_group).gameObject.activeSelf)
        {
            manager_group.gameObject.SetActive(false);
        }
        if (locker_group.activeSelf)
        {
            locker_group.SetActive(false);
        }

        if (!available.gameObject.activeSelf)
        {
            available.gameObject.SetActive(true);
        }
        if (collect_group.activeSelf)
        {
            collect_group.SetActive(false);
        }
    }
    /// <summary>
    /// Same layout as dataInput, but the star and sale icons are hidden. Slot 2 shows a fixed
    /// localized status instead of the profit rate, and collect_group is hidden.
    /// </summary>
    void WorkingData(DataObject.UserProject _up)
    {
        TI.PutText(0, (dataIndex + 1) + ".");

        if (!Icon.gameObject.activeSelf)
        {
            Icon.gameObject.SetActive(true);
        }


        SC.ChangeSprite(_up.getUserProjectType());

        bg.ChangeSprite(0);
        if (starGroup.activeSelf)
        {
            starGroup.SetActive(false);
        }

        TI.PutText(1, "1/3");
        if (saleIcon.activeSelf)
        {
            saleIcon.SetActive(false);
        }
        TI.PutText(2, GameText.getInstance().langMap[100013]);
        TI.PutText(4, _up.getUserProjectName());

        TI.TextItems[4].GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
        if (IsInvoking("LoopTime"))
        {
            this.CancelInvoke("LoopTime");
        }

        if (!timer_group.activeSelf)
        {
            timer_group.SetActive(true);
        }
        if (_up.getUserProjectDone() == 0)
        {
            if (!TimeBar.gameObject.activeSelf)
            {
                TimeBar.gameObject.SetActive(true);
            }
            if (TimeBar_sale.gameObject.activeSelf)
            {
                TimeBar_sale.gameObject.SetActive(false);
            }
        }
        else if (_up.getUserProjectDone() == 1)
        {
            if (TimeBar.gameObject.activeSelf)
            {
                TimeBar.gameObject.SetActive(false);
            }
            if (!TimeBar_sale.gameObject.activeSelf)
            {
                TimeBar_sale.gameObject.SetActive(true);
            }
        }

        if (!manager_group.gameObject.activeSelf)
        {
            manager_group.gameObject.SetActive(true);
        }
        if (locker_group.activeSelf)
        {
            locker_group.SetActive(false);
        }
        if (available.gameObject.activeSelf)
        {
            available.gameObject.SetActive(false);
        }
        if (collect_group.activeSelf)
        {
            collect_group.SetActive(false);
        }

        LoopTime();
    }

    /// <summary>
    /// Locked look: background sprite 1 instead of 0, placeholder rate text, a localized label in
    /// yellow and the locker group shown.
    /// </summary>
    void emptyData()
    {
        TI.PutText(0, (dataIndex + 1) + ".");
        bg.ChangeSprite(1);

        if (Icon.gameObject.activeSelf)
        {
            Icon.gameObject.SetActive(false);
        }

        if (starGroup.activeSelf)
        {
            starGroup.SetActive(false);
        }

        TI.PutText(1, "1/3");
        TI.PutText(2, "-z/s");
        if (timer_group.activeSelf)
        {
            timer_group.SetActive(false);
        }

        if (IsInvoking("LoopTime"))
        {
            this.CancelInvoke("LoopTime");
        }

        if (manager_group.gameObject.activeSelf)
        {
            manager_group.gameObject.SetActive(false);
        }

        TI.PutText(4, GameText.getInstance().langMap[100001]);
        TI.TextItems[4].GetComponent<TextMeshProUGUI>().color = Color.yellow;

        if (!locker_group.activeSelf)
        {
            locker_group.SetActive(true);
        }
        if (available.gameObject.activeSelf)
        {
            available.gameObject.SetActive(false);
        }

        if (collect_group.activeSelf)
        {
            collect_group.SetActive(false);
        }

        // The friend-point offer stays visible while UnlockingThroughFDpoints is under 2, the same
        // test PressUnlock_fdpoint applies before adding 1 to it.
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();

        if (UserData.getUserSettingMap()[(int)DataObject.UserSetting.UserSettingNameType.UnlockingThroughFDpoints].getItemValue() < 2)
        {
            if (!fdpointUnlock.activeSelf)
            {
                fdpointUnlock.SetActive(true);
            }
        }
        else
        {
            if (fdpointUnlock.activeSelf)
            {
                fdpointUnlock.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only moves the row and stops the timer; the other child groups keep whatever state the row
    /// last had.
    /// </summary>
    void cannotSee()
    {
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
        if (IsInvoking("LoopTime"))
        {
            this.CancelInvoke("LoopTime");
        }
    }

    /// <summary>
    /// Ticks once per second through Invoke. Past the end time it calls waitCollect and does not
    /// reschedule, which ends the chain. Otherwise slot 3 shows the remaining span and the bar gets
    /// the elapsed fraction: with a total of 600 s and 150 s left, (600 - 150) / 600 = 0.75.
    /// </summary>
    private void LoopTime()
    {
        DateTime _Now = UnbiasedTime.Instance.Now();

        if (_Now > StaticHelper.getTimeFromJavaLong(casheProject.getUserProjectEndTime()))
        {
            waitCollect();
        }
        else
        {
            TimeSpan tSpan = StaticHelper.getTimeFromJavaLong(casheProject.getUserProjectEndTime()) - _Now;
            // Total time is cut to whole seconds by the int cast before it becomes a TimeSpan.
            TimeSpan tTotal = new TimeSpan(0, 0, (int)(double)casheProject.getUserProjectTotalTime());
            // tSpan is zero only when now equals the end time exactly; the localized text then
            // replaces the countdown.
            if (tSpan.TotalSeconds > 0)
            {
                TI.PutText(3, tSpan, 0);
            }
            else
            {
                TI.PutText(3, GameText.getInstance().langMap[100019]);
            }
            var percent = (tTotal.TotalSeconds - tSpan.TotalSeconds) / tTotal.TotalSeconds;
            if (casheProject.getUserProjectDone() == 0)
            {
                TimeBar.fillAmount = (float)percent;
            }
            else
            {
                TimeBar_sale.fillAmount = (float)percent;
            }

            this.Invoke("LoopTime", 1f);
        }
    }

    /// <summary>
    /// Marks the row collectable and swaps the timer for the collect group; LoopTime stops calling
    /// itself once this is reached.
    /// </summary>
    private void waitCollect()
    {
        canCollect = true;
        if(!collect_group.activeSelf)
        {
            collect_group.SetActive(true);
        }
        if (timer_group.activeSelf)
        {
            timer_group.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns the coin-burst prefab from Resources at Movable's position and destroys it after the
    /// particle start lifetime, in seconds.
    /// </summary>
    void burstCoin()
    {
        GameObject go = Instantiate(Resources.Load("Melsatix/particle/CoinBurst")) as GameObject;
        go.transform.position = Movable.transform.position + Vector3.zero;

        go.GetComponent<ParticleSystem>().Play();
        Destroy(go, go.GetComponent<ParticleSystem>().startLifetime);
    }
    /// <summary>
    /// Pays coins for the whole window from last collection to end, as profit * window / total
    /// time. With profit 10, a 1800 s window and a 3600 s total, that is 10 * 1800 / 3600 = 5
    /// coins. finishProject then closes the project.
    /// </summary>
    void skipProject_dia()
    {
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();

        ObscuredDouble profixRate = 0;
        TimeSpan tempS = StaticHelper.getTimeFromJavaLong(casheProject.getUserProjectEndTime()) - StaticHelper.getTimeFromJavaLong(casheProject.getUserProjectLastcollectedTime());
        profixRate = (ObscuredDouble)(((double)casheProject.getUserProjectProfit()) * tempS.TotalSeconds / ((double)casheProject.getUserProjectTotalTime()));
        
        StaticHelper.addUserProfileValue_Coin(profixRate);
        finishProject();
    }
    
    /// <summary>
    /// Moves the collected time to the end time before SomeProjectEnd redraws every row, so the
    /// redraw sees it; then LowMenuScript shows the project's team by its ID.
    /// </summary>
    void finishProject()
    {
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();

        int teamid = (int)(casheProject.getUserTeamID());
        casheProject.setUserProjectLastcollectedTime(casheProject.getUserProjectEndTime());
        sellingQueueScript.SomeProjectEnd((int)casheProject.getUserProjectQueneID());
        LowMenuScript.GetInstance().SetDisplay_Big(teamid);
    }

    /// <summary>
    /// Start of each touch: clears the drag state so a new tap is not discarded because of the
    /// previous drag.
    /// </summary>
    public void pointerDown()
    {
        dragged = false;
        firstFrame = true;
    }


    public void Press()
    {
        // Taps that ended a scroll drag are ignored; pointerDown clears dragged for each touch.
        if (dragged)
        {
            return;
        }

        // Projecting rows hand the tap to ResetTask with the queue ID and never reach the gem
        // offer.
        if (isWorkInProgress)
        {
            LowMenuScript.GetInstance().ResetTask((int)casheProject.getUserProjectQueneID());
            return;
        }

        if (haveJob)
        {
            //  	  Tap the icon for skipping the work immedietly with gems 
            DataObject.UserProfile UserData = StaticHelper.GetUserProfile();

            // first calculate the cost
            System.TimeSpan tempTimeSpan = StaticHelper.getTimeFromJavaLong(casheProject.getUserProjectEndTime()) - StaticHelper.getTimeFromJavaLong(casheProject.getUserProjectLastcollectedTime());
            // One gem per full 120 s of the window from last collection to end, truncated: a 3600
            // s window costs 3600 / 120 = 30 gems, and a 119 s window costs 0.
            ObscuredDouble cost = (int)(tempTimeSpan.TotalSeconds / (120));
            string s_cost = cost.ToString();
            // The cost is fixed now, but the balance is read when the player confirms. If it
            // covers the cost, skipProject_dia pays out first and then the gems are subtracted;
            // otherwise the diamond shop opens.
            PopUpBoxScript.CallConfirmBox_Dia_Cancel(GameText.getInstance().langMap[100008],
                delegate ()
                {
                    if (UserData.getUserDiamond() >= cost)
                    {
                        skipProject_dia();
                        StaticHelper.addUserProfileValue_Gem(0 - cost);
                        IconEmitter.GetInstance().Edmit_Coin_2D(Movable, 0, 1, 0.4f, 1f);
                        burstCoin();
                    }
                    else
                    {
                        PopUpBoxScript.CallPopDiaShop();
                    }
                }
                , delegate ()
                {
                }, s_cost, GameText.getInstance().langMap[100016]);


        }
        else
        {

        }


    }
    /// <summary>
    /// Confirm box priced at "100"; on confirm, OpenSalesMan opens one more slot and 100 gems are
    /// subtracted.
    /// </summary>
    public void PressUnlock_gems()
    {
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();

        PopUpBoxScript.CallConfirmBox_Dia(GameText.getInstance().langMap[100010],
                delegate ()
                {
                    sellingQueueScript.OpenSalesMan();
                    StaticHelper.addUserProfileValue_Gem(-100);
                }
                , delegate ()
                {
                }, "100");

    }

    /// <summary>
    /// Offered while UnlockingThroughFDpoints is below 2. Each confirm adds 1 to it and opens a
    /// slot, so starting from 0 this path works twice.
    /// </summary>
    public void PressUnlock_fdpoint()
    {
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();
        if (UserData.getUserSettingMap()[(int)DataObject.UserSetting.UserSettingNameType.UnlockingThroughFDpoints].getItemValue() < 2)
        {
            PopUpBoxScript.CallConfirmBox_Frd(GameText.getInstance().langMap[100009],
                    delegate ()
                    {
                        StaticHelper.addUserSettingMapValue((int)DataObject.UserSetting.UserSettingNameType.UnlockingThroughFDpoints, 1);
                        sellingQueueScript.OpenSalesMan();
                    }
                    , delegate ()
                    {
                    }, "5");
        }
    }

    /// <summary>
    /// Gated by canCollect, which Setup and waitCollect set and every other state clears.
    /// </summary>
    public void PressCollect()
    {
        if (!canCollect)
        {
            return;
        }
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();
    }
    /// <summary>
    /// The first call per touch marks the touch as a drag, records the pointer and pulls an
    /// overshooting normalized position back to 0.99 or 0.01. Later calls turn vertical pointer
    /// movement into scroll velocity.
    /// </summary>
    public void OnDrag()
    {
        if (firstFrame)
        {
            dragged = true;
            firstFrame = false;
            lastPos = Input.mousePosition;

            if (scrollRect.verticalNormalizedPosition > 1f)
                scrollRect.verticalNormalizedPosition = 0.99f;
            if (scrollRect.verticalNormalizedPosition < 0f)
                scrollRect.verticalNormalizedPosition = 0.01f;

            return;
        }
        var mousePos = Input.mousePosition;
        // The delta is rescaled to a 1334-unit screen height and multiplied by 25: on a 2668-pixel
        // screen, a 20-pixel move gives 20 / 2668 * 1334 = 10, so the velocity is 250.
        float moveDelta = (mousePos.y - lastPos.y) / Screen.height * 1334;
        scrollRect.velocity = new Vector2(0f, moveDelta * 25.0f);
        lastPos = Input.mousePosition;
    }
}
