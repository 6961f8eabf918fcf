/*
 * Owns the eight reusable rows of the selling queue and lays them out from the user's project cap.
 * Awake stores the singleton, clones the row prefab eight times and parks the sliding panel at x
 * 1000. OnReady, Opening, OpenSalesMan and SomeProjectEnd all end in dataInput, which gives each
 * row a state through its Set methods and sizes the scroll content. Opening and Closing slide the
 * panel with LeanTween, and OpenSalesMan raises the cap by one, which is how the rows' unlock
 * buttons add slots.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class SellingQueueScript : MonoBehaviour, IReadyListener
{
    public GameObject Queue_pf;
    public Transform QueueParent;
    public RectTransform Movable;
    public RectTransform Container;

    /// <summary>
    /// Rows keyed 0 to 7 by makeList; dataInput indexes it with values up to 7, so all eight
    /// entries must exist.
    /// </summary>
    private Dictionary<int, SellingQueueObject> queue_list = new Dictionary<int, SellingQueueObject>();

    /// <summary>
    /// Project cap copied from the profile and truncated from double to int on each redraw.
    /// </summary>
    private int nowMaxSlot = 3;
    /// <summary>
    /// Overwritten in Awake, so the last instance to wake is the one returned.
    /// </summary>
    private static SellingQueueScript Instance;

    public static SellingQueueScript GetInstance()
    {
        return Instance;
    }
    /// <summary>
    /// Builds the rows and hides the panel before any redraw; dataInput depends on queue_list
    /// already being filled.
    /// </summary>
    void Awake()
    {
        Instance = this;
        init();

        Movable.anchoredPosition3D = new Vector3(1000, 0, 0);

        makeList();
    }

    void Start()
    {

    }

    /// <summary>
    /// IReadyListener callback; draws the rows through Setup.
    /// </summary>
    public void OnReady()
    {
        Setup();
    }

    
    private void init()
    {

    }
    public void Setup()
    {
       dataInput();
    }

    public void Exit()
    {
        BigUIScript.GetInstance().UiCenter("None");
    }
    /// <summary>
    /// Brings the panel to the origin, slides Movable from its parked x to 0 over 0.6 s and redraws
    /// the rows.
    /// </summary>
    public void Opening()
    {
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        LeanTween.moveX(Movable, 0, 0.6f).setEase(LeanTweenType.easeInOutCubic);
        dataInput();
    }
    /// <summary>
    /// After the 0.6 s slide to -1000, the panel is parked at x 2000 and Movable reset to 1000, so
    /// the next Opening slides in from the right again.
    /// </summary>
    public void Closing()
    {
        LeanTween.moveX(Movable, -1000, 0.6f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
        delegate ()
        {
            this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            Movable.anchoredPosition3D = new Vector3(1000, 0, 0);
        });
    }

    //####################################################################################
    //list input
    private void makeList()
    {
        // Initial positions step 200 units down from y 300, so row 0 is at 300 and row 1 at 100;
        // dataInput later repositions every row.
        var nCopy = 8;
        for (int i = 0; i < nCopy; i++)
        {
            GameObject Queue_obj = (GameObject)Instantiate(Queue_pf);

            Queue_obj.transform.parent = QueueParent;
            Queue_obj.transform.localScale = Vector3.one;

            Queue_obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 300 - 200f * i, 0f);

            queue_list.Add(i, Queue_obj.GetComponent<SellingQueueObject>());

        }

        // Moves the template object itself out of view at y 3000 once cloning is done.
        Queue_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 3000, 0f);
    }

    //####################################################################################
    //data change


    private void checkingWaiting()
    {
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();
    }

    /// <summary>
    /// The first pass walks queue IDs 0 to 7. A slot below the cap gets Setup when a project
    /// carries that ID and SetAvail otherwise, and the first slot at the cap becomes the locked
    /// row, which ends the pass. With cap 3, rows 0 to 2 are filled or open and row 3 is locked.
    /// </summary>
    private void dataInput()
    {
        nowMaxSlot = (int)(double)StaticHelper.GetUserProfile().getUserProjectCap();


        bool flagFinished = false;
        Dictionary<ObscuredInt, DataObject.UserProject> totalProject = new Dictionary<ObscuredInt, DataObject.UserProject>();
        int nowMaxSlot2 = nowMaxSlot;
        // Counts projects placed in the first pass; the second pass writes rows starting at this
        // index.
        int drawedCnt = 0;

        for (int i = 0; i < 8; i++)
        {
            DataObject.UserProject _tmpProject = new DataObject.UserProject();
            int _tmpKey = 0;
            bool _fullFlag = false;

            foreach (KeyValuePair<ObscuredInt, DataObject.UserProject> kvp in totalProject)
            {
                if ((int)kvp.Value.getUserProjectQueneID() == i)
                {
                    _tmpProject = kvp.Value;
                    _tmpKey = kvp.Key;
                    _fullFlag = true;
                    drawedCnt++;
                    if (i >= nowMaxSlot2)
                    {
                        flagFinished = true;
                    }
                }
            }

            if (i < nowMaxSlot2)
            {
                //slot avail? do it. or. leave it
                if (_fullFlag)
                {
                    queue_list[i].Setup(i, _tmpKey, _tmpProject);
                }
                else
                {
                    queue_list[i].SetAvail(i);
                }
            }
            else
            {
                queue_list[i].SetLocked(i);
                break;
            }

        }

        // Runs only when no first-pass project sat at or above the cap. It scans queue IDs -1 down
        // to -8, placing matches with Setup_Projecting and other rows with SetAvail at row
        // drawedCnt. The row where drawedCnt reaches the cap is locked, and the pass also stops
        // once drawedCnt reaches 8.
        if (!flagFinished)
        {
            for (int i = -1; i > -9; i--)
            {
                if (drawedCnt >= 8)
                {
                    break;
                }
                DataObject.UserProject _tmpProject = new DataObject.UserProject();
                int _tmpKey = 0;
                bool _fullFlag = false;

                foreach (KeyValuePair<ObscuredInt, DataObject.UserProject> kvp in totalProject)
                {
                    if ((int)kvp.Value.getUserProjectQueneID() == i)
                    {
                        _tmpProject = kvp.Value;
                        _tmpKey = kvp.Key;
                        _fullFlag = true;
                        if (drawedCnt >= nowMaxSlot2)
                        {
                            flagFinished = true;
                        }
                    }
                }

                if (drawedCnt < nowMaxSlot2)
                {
                    //slot avail? do it. or. leave it
                    if (_fullFlag)
                    {
                        queue_list[drawedCnt].Setup_Projecting(drawedCnt, _tmpKey, _tmpProject);
                    }
                    else
                    {
                        queue_list[drawedCnt].SetAvail(drawedCnt);
                    }
                }
                else
                {
                    queue_list[drawedCnt].SetLocked(drawedCnt);
                    break;
                }

                drawedCnt++;
            }
        }
        // Content height is 200 per row for cap + 1 rows (the extra one is the locked row), at
        // most 8 rows and at least 920: cap 3 gives max(4 * 200, 920) = 920, cap 6 gives 1400.
        Container.sizeDelta = new Vector2(100f, Math.Max((Math.Min((nowMaxSlot2 + 1), 8)) * 200f, 920));
        for (int i = 0; i < 8; i++)
        {
            // Rows are centred in the content at y = -100 + height / 2 - 200 i, so with height 920
            // row 0 sits at 360 and row 3 at -240. Rows with an index above the cap are moved off
            // screen.
            queue_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, ((-100f)) + Container.sizeDelta.y/2 - 200f * i, 0f);
            if (i > nowMaxSlot2)
            {
                queue_list[i].SetCannotSee(i);
            }
        }

    }

    //####################################################################################
    //Service

    public void OpenSalesMan()
    {

        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();

        // Raises the cap by one and saves the profile before nowMaxSlot is re-read and dataInput
        // redraws, so the new slot shows as open and the next row as locked.
        UserData.setUserProjectCap((ObscuredDouble)((double)UserData.getUserProjectCap() + 1));

        StaticHelper.UpdateUserProfile(UserData);

        nowMaxSlot = (int)(double)StaticHelper.GetUserProfile().getUserProjectCap();
        checkingWaiting();
        dataInput();
    }

    /// <summary>
    /// Walks the capped slots repeatedly. Each slot with a project adds to totalearn the smaller of
    /// the seconds since its last time and the seconds from its last time to the project end: last
    /// at 0, end at 300 and now at 500 gives min(500, 300) = 300.
    /// </summary>
    void CalQueueOffline()
    {
        nowMaxSlot = (int)(double)StaticHelper.GetUserProfile().getUserProjectCap();
        double totalearn = 0;
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();
        DataObject.UserProject[] ups = new DataObject.UserProject[nowMaxSlot];
        DateTime[] LastTimes = new DateTime[nowMaxSlot];
        int[] types = new int[nowMaxSlot];
        bool[] checkers = new bool[nowMaxSlot];
        for (int i = 0; i < checkers.Length; i++)
        {
            checkers[i] = false;
        }
        bool checkers_flag = false;
        while (!checkers_flag)
        {
            List<int> juniorOrder = new List<int>();

            for (int i = 0; i < nowMaxSlot; i++)
            {
                // Slots without a project, or already handled, are marked checked and skipped.
                if (ups[i] == null || checkers[i])
                {
                    checkers[i] = true;
                    continue;
                }
                totalearn += Math.Min((UnbiasedTime.Instance.Now() - LastTimes[i]).TotalSeconds, (StaticHelper.getTimeFromJavaLong(ups[i].getUserProjectEndTime()) - LastTimes[i]).TotalSeconds);

                // A finished project has its last and collected times moved to its end time; a
                // running one gets the current time as collected time and is marked checked.
                if (UnbiasedTime.Instance.Now() > StaticHelper.getTimeFromJavaLong(ups[i].getUserProjectEndTime()))
                {
                    LastTimes[i] = StaticHelper.getTimeFromJavaLong(ups[i].getUserProjectEndTime());
                    ups[i].setUserProjectLastcollectedTime(ups[i].getUserProjectEndTime());
                    Debug.Log(ups[i].getUserProjectID());
                    if (juniorOrder.Count == 0)
                    {
                        juniorOrder.Add(i);
                        continue;
                    }
                    else
                    {
                        // juniorOrder keeps finished slots sorted by end time, earliest first:
                        // with a slot ending at 50 already listed, one ending at 20 is inserted
                        // before it.
                        for (int jj = 0; jj < juniorOrder.Count; jj++)
                        {
                            if (LastTimes[i] < LastTimes[juniorOrder[jj]])
                            {
                                juniorOrder.Insert(jj, i);
                                break;
                            }
                            else
                            {
                                if (jj == juniorOrder.Count - 1)
                                {
                                    juniorOrder.Add(i);
                                    break;
                                }
                            }
                        }
                    }


                }
                else
                {
                    ups[i].setUserProjectLastcollectedTime(StaticHelper.getTimeNowInJavaLong());
                    checkers[i] = true;
                }
            }

            // Every finished slot in juniorOrder is then marked checked as well.
            for (int jj = 0; jj < juniorOrder.Count; jj++)
            {
                int qID = (int)(ups[juniorOrder[jj]].getUserProjectQueneID());
                bool had = false;
                if (!had)
                {
                    checkers[juniorOrder[jj]] = true;
                }
            }

            for (int jj = 0; jj < checkers.Length; jj++)
            {
                checkers_flag = true;
                if (!checkers[jj])
                {
                    checkers_flag = false;
                }
            }

        }

        // The profile is saved once after the loop, and totalearn is written only to the log.
        StaticHelper.UpdateUserProfile(UserData);

        Debug.Log("Total earned = " + totalearn);
    }

    /// <summary>
    /// Re-saves the current profile through StaticHelper.
    /// </summary>
    public void UpDateCollectedTime()
    {
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();
        DateTime curtim = UnbiasedTime.Instance.Now();
        StaticHelper.UpdateUserProfile(UserData);
    }

    /// <summary>
    /// Called from a row's finishProject; saves the profile and redraws every row, so the finished
    /// row takes its new state.
    /// </summary>
    public void SomeProjectEnd(int queueId)
    {
        DataObject.UserProfile UserData = StaticHelper.GetUserProfile();
        StaticHelper.UpdateUserProfile(UserData);
        dataInput();
    }
}
