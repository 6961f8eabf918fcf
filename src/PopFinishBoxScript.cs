/*
 * Shows finished projects one page at a time, with further projects waiting in a queue drawn as a
 * stack of back boards. Two page objects are used in turn: nextpageId names the page that receives
 * the next project, so the page on screen is the other one. AddProject shows a project at once
 * when none is showing and queues it otherwise. NextProject sends the current page off to the left
 * and brings the next queued project up from the stack, or schedules the close when the queue is
 * empty. dataInput fills a page and starts levelUpAnimate, which chains one bar tween per level;
 * Confirm either advances or skips that animation, and isFlying and isAnimating gate input.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DataObject;
using AssemblyCSharp;

public class PopFinishBoxScript : MonoBehaviour
{
    public GameObject Page_pf;
    public GameObject Empty_pf;
    public Transform empty_parent;
    /// <summary>
    /// Pool of back boards that grows when needed and is reused; entries past the queue length are
    /// hidden and parked at x 2000.
    /// </summary>
    List<GameObject> Empty_list = new List<GameObject>();
    /// <summary>
    /// Index 1 - nextpageId is the page currently displayed, because dataInput toggles nextpageId
    /// right after filling a page.
    /// </summary>
    GameObject[] pageList = new GameObject[2];
    List<UserProject> waitList = new List<UserProject>();
    int nextpageId;
    UserProject showingProject;
    float pageDis = 15;
    bool isAnimating, isFlying, isInited;
    int pageCount;
    Dictionary<int, float> expList = new Dictionary<int, float>();
    int[] tweenId;
    float finalExp;
    int _nowNo;

    void Awake()
    {
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().GetCamera();
    }

    void Start()
    {
    }


    void Init()
    {
        // Pages are created only once, so showing the box again after it has emptied reuses the
        // same two instances.
        if (isInited)
        {
            return;
        }

        for (int i = 0; i < 2; i++)
        {
            GameObject newPage = (GameObject)GameObject.Instantiate(Page_pf);
            newPage.transform.parent = this.transform;
            newPage.name = "Page" + i;
            newPage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            newPage.transform.localScale = Vector2.one;
            pageList[i] = newPage;
        }

        // The templates are also parked at x 2000 so they stay out of view.
        Page_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
        Empty_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);

        isInited = true;
    }

    public void Setup(UserProject _up)
    {
    }


    public void AddProject(UserProject _up)
    {
        if (showingProject == null)
        {
            Init();

            // A pending exit from the last dismissal is cancelled, so a project that arrives
            // within the 0.6 s close delay keeps the box open.
            if (IsInvoking("exit"))
            {
                CancelInvoke("exit");
            }

            showingProject = _up;

            pageList[nextpageId].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            dataInput(pageList[nextpageId], showingProject,0.1f);
        }
        else
        {
            waitList.Add(_up);
        }

        // Runs in both branches so the number of visible back boards always matches
        // waitList.Count.
        updateEmptyBoard();
    }


    public void NextProject()
    {
       
        LowMenuScript.GetInstance().KillProject((int)showingProject.getUserProjectQueneID());
        isFlying = true;

        // The displayed page is moved to last sibling so it draws on top while it flies to x -2000
        // over 0.6 s.
        pageList[pageList.Length - 1 - nextpageId].transform.SetAsLastSibling();
        LeanTween.moveX(pageList[pageList.Length - 1 - nextpageId].GetComponent<RectTransform>(), -2000, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            isFlying = false;
        });
        if (waitList.Count > 0)
        {
            showingProject = waitList[0];

            // The incoming page starts at the first back board's offset (15, -15) and moves to the
            // origin, so it appears to rise off the stack; a non-empty waitList means
            // updateEmptyBoard has already created that board.
            pageList[nextpageId].GetComponent<RectTransform>().anchoredPosition3D = Empty_list[0].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(0, 0, 0);
            LeanTween.move(pageList[nextpageId].GetComponent<RectTransform>(), new Vector3(0, 0, 0), 0.4f).setEase(LeanTweenType.linear);


            dataInput(pageList[nextpageId], showingProject, 0.5f);
            // The project is removed before animateEmptyBoard, which sizes the stack from the
            // reduced waitList.Count.
            waitList.RemoveAt(0);
            animateEmptyBoard();
        }
        else
        {
            showingProject = null;
            // The 0.6 s delay matches the fly-out time of the last page.
            Invoke("exit", 0.6f);
        }
    }

    void exit()
    {
        PopUpBoxScript.KillPopFinishBox();
    }


    void dataInput(GameObject _go, UserProject _up,float delay = 0.1f)
    {
        ChildRedirector _cr = _go.GetComponent<ChildRedirector>();
        TextInputter _ti = _go.GetComponent<TextInputter>();

        // The three badges stay hidden at scale zero until their delayed tween starts, then jump
        // to 1.6 and spring back to 1 with an elastic ease.
        _cr.GetObject(2).transform.localScale = Vector3.zero;
        _cr.GetObject(3).transform.localScale = Vector3.zero;
        _cr.GetObject(4).transform.localScale = Vector3.zero;

        for (int i = 0; i < 6; i++)
        {
            _ti.PutText(i, 0);
        }

        Vector3 scaleBig = new Vector3(1.6f, 1.6f, 1);

        

        _cr.GetObject(0).GetComponent<SpriteChooser>().ChangeSprite((int)_up.getUserProjectType());

         LeanTween.scale(_cr.GetObject(2), Vector3.one, 1).setEase(LeanTweenType.easeOutElastic).setDelay(delay).setOnStart(() =>
         {
             _cr.GetObject(2).transform.localScale = scaleBig;
         });
         LeanTween.scale(_cr.GetObject(3), Vector3.one, 1).setEase(LeanTweenType.easeOutElastic).setDelay(delay).setOnStart(() =>
         {
             _cr.GetObject(3).transform.localScale = scaleBig;
         });
         LeanTween.scale(_cr.GetObject(4), Vector3.one, 1).setEase(LeanTweenType.easeOutElastic).setDelay(delay).setOnStart(() =>
         {
             _cr.GetObject(4).transform.localScale = scaleBig;
         });

        // After the same delay, the first five labels count up from zero to the four ability
        // values and the profit.
        StaticHelper.DispatchAfter(this, () =>
        {
            _ti.TextItems[0].GetComponent<SelfCountingLabel>().AssignValueFromZero(_up.getUserProjectAbilityCharisma());
            _ti.TextItems[1].GetComponent<SelfCountingLabel>().AssignValueFromZero(_up.getUserProjectAbilityTech());
            _ti.TextItems[2].GetComponent<SelfCountingLabel>().AssignValueFromZero(_up.getUserProjectAbilityCooking());
            _ti.TextItems[3].GetComponent<SelfCountingLabel>().AssignValueFromZero(_up.getUserProjectAbilityAthlete());
            _ti.TextItems[4].GetComponent<SelfCountingLabel>().AssignValueFromZero(_up.getUserProjectProfit());
        }, delay);


        // Total time is held in seconds as a double; for example 3725 shows as 01:02:05.
        _ti.PutText(5, new TimeSpan(0, 0, (int)(double)_up.getUserProjectTotalTime()));
        _ti.PutText(6, "Lv5");
        _ti.PutText(7, "12/100");
        _cr.GetObject(1).GetComponent<UnityEngine.UI.Image>().fillAmount = (12f) / (100f); 

        // nextpageId toggles between 0 and 1 here, which makes the page just filled the one setBar
        // and finalLv write to.
        nextpageId++;
        nextpageId = nextpageId >= 2 ? 0 : nextpageId;

        levelUpAnimate();
    }


    void updateEmptyBoard()
    {
        // Board i sits at (15(i+1), -15(i+1)); with two projects waiting the boards are at (15,
        // -15) and (30, -30).
        int amount = waitList.Count;
        Debug.Log("amount = " + amount);
        for (int i = 0; i < amount; i++)
        {
            if (i >= Empty_list.Count)
            {
                GameObject newEmpty = (GameObject)GameObject.Instantiate(Empty_pf);
                newEmpty.transform.parent = empty_parent;
                newEmpty.transform.localScale = Vector2.one;
                newEmpty.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
                // Each new board is placed first among its siblings, so deeper boards draw behind
                // the earlier ones.
                newEmpty.transform.SetAsFirstSibling();
                Empty_list.Add(newEmpty);
            }
            Empty_list[i].SetActive(true);
            Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pageDis * i + pageDis, (-pageDis) * i - pageDis, 0);
        }
        for (int i = 0; i < Empty_list.Count; i++)
        {
            if (i >= amount)
            {
                Empty_list[i].SetActive(false);
                Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            }
        }
    }

    void animateEmptyBoard()
    {
        int amount = waitList.Count;
        for (int i = 0; i < Empty_list.Count; i++)
        {
            if (i < amount)
            {
                Empty_list[i].SetActive(true);

                // Each kept board starts one step deeper, at 15(i+2), and moves one step forward
                // over 0.4 s, so the whole stack shifts up after the head is taken: board 0 goes
                // from (30, -30) to (15, -15).
                Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pageDis * i + pageDis * 2, (-pageDis) * i - pageDis * 2, 0);
                LeanTween.move(Empty_list[i].GetComponent<RectTransform>(), Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D - new Vector3(pageDis, -pageDis, 0), 0.4f);
            }
            else
            {
                Empty_list[i].SetActive(false);
                Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            }
        }
    }


    void levelUpAnimate()
    {
        float animTime = 0.5f;
        int startLevel = 5;
        float nowExp = 12;
        float nowCap = 603;
        float total = 0;
        float final = 0;
        expList.Clear();

        #region CalcExp
        // Level costs start at 50 and grow by 10. The loop adds levels until their sum reaches 615
        // (12 + 603). Costs 50 through 110 sum to 560, and the next cost of 120 exceeds the
        // remaining 55. That gives eight entries with final = 55.
        float exp = 50;
        int num = 0;
        while (total < nowExp + nowCap)
        {
            if (exp > (nowExp + nowCap - total))
            {
                final = (nowExp + nowCap - total);
            }
            total += exp;

            float expTemp = exp;

            expList.Add(num, expTemp);
            exp += 10;
            num++;
        }

        #endregion

        // Every tween id is kept so finalLv can cancel the ones still running.
        tweenId = new int[expList.Count];
        finalExp = final;

        _nowNo = 0;

        float _nowDelay = 0;

        for (int i = 0; i < expList.Count; i++)
        {
            if (i == 0)
            {
                // The first level fills from the current 12 exp without delay, and 0.05 s is added
                // before the next one. Later levels fill from 0 and are chained by the accumulated
                // delay.
                tweenId[i] = LeanTween.value(this.gameObject, setBar, nowExp, expList[0], animTime).setOnComplete(() =>
                {
                    // Each completion advances _nowNo, which makes setBar label and scale the bar
                    // against the next level's cost.
                    _nowNo++;
                }).id;
                _nowDelay += animTime + 0.05f;
            }

            else if (i < expList.Count - 1)
            {
                tweenId[i] = LeanTween.value(this.gameObject, setBar, 0, expList[i], animTime).setDelay(_nowDelay).setOnComplete(() =>
                {
                    _nowNo++;
                }).id;
                _nowDelay += animTime;
            }

            else if (i >= expList.Count - 1)
            {
                // The last tween fills only up to the leftover exp, and its completion ends the
                // animation.
                tweenId[i] = LeanTween.value(this.gameObject, setBar, 0, final, animTime).setDelay(_nowDelay).setOnComplete(() =>
                {
                    isAnimating = false;
                }).id;
            }
        }

        // This is set after the tweens are scheduled, so Confirm skips the bar animation instead
        // of advancing.
        isAnimating = true;
    }


    public void Confirm()
    {
        // A press during a page flight alone is ignored; during the bar animation it jumps to the
        // end state.
        if (!isFlying && !isAnimating)
        {
            NextProject();
        }
        else if (isAnimating)
        {
            finalLv();
        }
    }

    void setBar(float exp)
    {
        ChildRedirector _cr = pageList[pageList.Length - 1 - nextpageId].GetComponent<ChildRedirector>();
        TextInputter _ti = pageList[pageList.Length - 1 - nextpageId].GetComponent<TextInputter>();

        _ti.PutText(6, "LV." + (5 + _nowNo));
        // For example, with _nowNo 2 and exp 35 this shows "LV.7", "35/70" and a fill of 0.5.
        _ti.PutText(7, ((int)exp).ToString() + "/" + expList[_nowNo]);
        _cr.GetObject(1).GetComponent<UnityEngine.UI.Image>().fillAmount = exp / expList[_nowNo];
    }

    void finalLv()
    {
        ChildRedirector _cr = pageList[pageList.Length - 1 - nextpageId].GetComponent<ChildRedirector>();
        TextInputter _ti = pageList[pageList.Length - 1 - nextpageId].GetComponent<TextInputter>();

        // The remaining tweens are cancelled first so none overwrites the end state written below.
        for (int i = 0; i < tweenId.Length; i++)
        {
            if (LeanTween.isTweening(tweenId[i]))
            {
                LeanTween.cancel(tweenId[i]);
            }
        }

        // With the computed list this shows "LV.12", "55/120" and a fill of about 0.46.
        _ti.PutText(6, "LV." + (5 + expList.Count - 1));
        _ti.PutText(7, ((int)finalExp).ToString() + "/" + expList[expList.Count - 1]);
        _cr.GetObject(1).GetComponent<UnityEngine.UI.Image>().fillAmount = finalExp / expList[expList.Count - 1];

        isAnimating = false;
    }


    public void Share()
    {
        // Sharing is blocked while either animation is running.
        if (!isFlying && !isAnimating)
        {
            FBbookManager.GetInstance().SendPost_noReward();
        }
    }

}
