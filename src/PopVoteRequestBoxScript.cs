/*
 * Shows incoming app requests one at a time on two reused page objects, with a diagonal stack of
 * placeholder cards behind the shown page, one for each request still waiting. Setup must run
 * first: it builds the pages once, shows the first request and keeps the rest in a queue. Confirm
 * passes the shown request's FromId to FBbookManager.SendFdPointSingle, and Send_Success then
 * advances; Cancel advances without sending. Advancing flies the shown page off to the left,
 * slides the other page in from the front card and shifts the stack forward. When the queue is
 * empty, the box closes 0.6 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;

public class PopVoteRequestBoxScript : MonoBehaviour {

    public GameObject Page_pf;
    public GameObject Empty_pf;
    public Transform empty_parent;

    private List<GameObject> Empty_list = new List<GameObject>();
    /// <summary>
    /// The two pages alternate: one is shown while the other is parked off-screen at x = 2000 or
    /// sliding in.
    /// </summary>
    private GameObject[] pageList = new GameObject[2];
    /// <summary>
    /// Index of the page the next dataInput fills; the other index, Length - 1 - nextpageId, is the
    /// page on screen.
    /// </summary>
    private int nextpageId = 0;
    private FB_AppRequest showingRequest;
    /// <summary>
    /// Offset on both axes between stacked cards; card i sits at (15i + 15, -15i - 15).
    /// </summary>
    private float pageDis = 15f;
    /// <summary>
    /// After Setup this is the same list object the caller passed, so removals here also shrink the
    /// caller's list.
    /// </summary>
    private List< FB_AppRequest> waitList = new List<FB_AppRequest>();

    private int pageCount = 0;
    /// <summary>
    /// True while the old page flies out; Confirm and Cancel ignore presses until that 0.6 second
    /// tween completes.
    /// </summary>
    private bool isFlying = false;
    private bool isInited = false;

    void Awake()
    {
        this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().GetCamera();
    }

    void Init()
    {
        // Repeated Setup calls reuse the two pages instead of cloning more.
        if (isInited)
        {
            return;
        }


        for (int i = 0; i < 2; i++)
        {
            GameObject page = Instantiate(this.Page_pf) as GameObject;
            page.transform.parent = this.transform;
            page.name = "Page" + i.ToString();
            page.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            page.transform.localScale = Vector2.one;
            this.pageList[i] = page;
        }
        Page_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
        Empty_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);

        isInited = true;
    }


    public void Setup(UserProject _up)
    {
        //No use

    }

    public void Setup(List<FB_AppRequest> request_list)
    {
        this.Init();

        // The list must hold at least one request; an empty list throws here.
        this.showingRequest = request_list[0];
        request_list.RemoveAt(0);

        this.pageList[nextpageId].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        this.dataInput(pageList[nextpageId], showingRequest, 0.1f);
        this.waitList = request_list;
        updateEmptyBoard();

     

    }

    public void NextProject()
    {

        isFlying = true;
        // Moved to the front of the draw order so the outgoing page stays on top. Trace: after
        // Setup nextpageId is 1, so index 2 - 1 - 1 = 0, the shown page, flies out and page 1 is
        // filled.
        pageList[pageList.Length - 1 - nextpageId].transform.SetAsLastSibling();
        LeanTween.moveX(pageList[pageList.Length - 1 - nextpageId].GetComponent<RectTransform>(), -2000, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
            isFlying = false;
        });

        if (waitList.Count > 0)
        {

            showingRequest = waitList[0];
            // Empty_list only grows and held at least as many cards as waitList at Setup, so index
            // 0 exists here; the page starts at the front card's spot and slides to the centre.
            this.pageList[nextpageId].GetComponent<RectTransform>().anchoredPosition3D = Empty_list[0].GetComponent<RectTransform>().anchoredPosition3D + Vector3.zero;
            LeanTween.move(this.pageList[nextpageId].GetComponent<RectTransform>(), Vector3.zero, 0.4f).setEase(LeanTweenType.linear);
      

            this.dataInput(pageList[nextpageId], showingRequest, 0.5f);
            waitList.RemoveAt(0);
            // Runs after the removal, so it lays out only the requests still queued.
            animateEmptyBoard();

        }
        else
        {
            // The delay matches the 0.6 second fly-out before the box is closed.
            Invoke("exit",0.6f);
        }


    }

    void exit()
    {

        PopUpBoxScript.KillPopVoteRequestBox();

    }

    public void Send_Success()
    {
        NextProject();
    }

    void dataInput(GameObject _go, FB_AppRequest _up, float delay = 0.1f)
    {
        ChildRedirector cr_target = (ChildRedirector)_go.GetComponent("ChildRedirector");
        TextInputter ti_target = (TextInputter)_go.GetComponent("TextInputter");

        ti_target.PutText(0, _up.FromName);

    
        // Flipping after every fill keeps nextpageId on the page that is not shown: 0 becomes 1, 1
        // becomes 0.
        this.nextpageId++;
        this.nextpageId = this.nextpageId >= 2 ? 0 : this.nextpageId;
    }


    void updateEmptyBoard()
    {
        int _Amount = this.waitList.Count;
        Debug.Log("amount = " + _Amount);
        for (int i = 0; i < _Amount; i++)
        {
            if (i >= this.Empty_list.Count)
            {
                // Cards are added but never destroyed, so the pool grows to the largest queue
                // seen, and any extra cards are hidden below.
                GameObject _empty = GameObject.Instantiate(this.Empty_pf) as GameObject;
         
                _empty.transform.parent = this.empty_parent;
                _empty.transform.localScale = Vector2.one;
                _empty.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
                // Each new, deeper card is drawn behind the existing ones.
                _empty.transform.SetAsFirstSibling();
                this.Empty_list.Add(_empty);
                

            }


            this.Empty_list[i].SetActive(true);

            // Example with three waiting: cards at (15, -15), (30, -30) and (45, -45).
            this.Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pageDis * i + pageDis, -pageDis * i - pageDis, 0);
        }

        for (int i = 0; i < this.Empty_list.Count; i++)
        {
            if (i >= _Amount)
            {
                this.Empty_list[i].SetActive(false);


                this.Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            }

        }


    }



    void animateEmptyBoard()
    {
        int _Amount = this.waitList.Count;
        for (int i = 0; i < Empty_list.Count; i++)
        {
            if (i < _Amount)
            {
        
                this.Empty_list[i].SetActive(true);
                // Each card starts where the card behind it sat and moves one step forward, so the
                // stack seems to advance: card 0 goes from (30, -30) to (15, -15).
                this.Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pageDis * i + pageDis * 2, -pageDis * i - pageDis*2, 0);
                LeanTween.move(this.Empty_list[i].GetComponent<RectTransform>(), this.Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D - new Vector3(pageDis, -pageDis, 0), 0.4f);
            }
            else
            {
                this.Empty_list[i].SetActive(false);
                this.Empty_list[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000, 0, 0);
            }

        }


    }

    public void Confirm()
    {
		if (!isFlying) {

			// This does not advance the page itself; Send_Success does.
			FBbookManager.GetInstance().SendFdPointSingle(this, this.showingRequest.FromId);
		}
       
    }

    public void Cancel()
    {
		if (!isFlying) {

			NextProject();

		}
    }

	
}
