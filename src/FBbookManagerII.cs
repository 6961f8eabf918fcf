/*
 * Drives a social-rewards panel that slides in and out with LeanTween, shows the player's gem and
 * friend-point counts, and ticks once a second to draw countdowns read from the user profile's
 * setting map. Button handlers start Facebook logins, invites, gift requests and gift collection,
 * or a Twitter post. Their results arrive later through SPFacebook and AndroidTwitterManager
 * events hooked in Awake. The shared string Current_Sending records which Facebook call is in
 * flight, so the shared result handlers know how to react. Successful invites and tweets push
 * their cooldown 24 hours ahead and play a flying-icon animation that credits 10 gems or friend
 * points when it lands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FBbookManagerII : MonoBehaviour, IReadyListener
{
    public RectTransform Movable;
    public ImageTextLinker2D ITL;
    public ImageTextLinker2D Pos_ITL;
    public GameObject flyExp_pf;
    public RectTransform flyPresent;
    public Texture2D ImageToShare;

    /// <summary>
    /// Object id that marks a request as a friend-point gift; SetGiftNumber and GetALLGift count
    /// only unread requests carrying it, and SendItem attaches it to outgoing gifts.
    /// </summary>
    private string FRIEND_POINT_ID = "YOUR_FRIEND_POINT_OBJECT_ID";
    private string FRIEND_POINT_DATA = "Gift Box";

    /// <summary>
    /// Object id for gift-request messages; the gift-request loaders pass on only unread requests
    /// carrying it.
    /// </summary>
    private string VOTE_REQUEST_ID = "YOUR_VOTE_REQUEST_OBJECT_ID";
    private string VOTE_REQUEST_DATA = "GiftBoxRequest";

    /// <summary>
    /// Pool of flying-icon instances reused by FlyExpToNext; it grows only when a call needs more
    /// icons than earlier calls created.
    /// </summary>
    private List<RectTransform> flyExp = new List<RectTransform>();
    /// <summary>
    /// Friend ids appended by OnFriendsDataLoaded and read by SendItem; entries are only ever added
    /// here.
    /// </summary>
    private List<string> targetList = new List<string>();

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool islogin = false;
    /// <summary>
    /// Gates the countdown drawing in TimerCheck, but the once-a-second reschedule keeps running
    /// while it is false.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isShowing = false;

    /// <summary>
    /// Receives the unread gift-request list built in OnAppRequestsLoaded; the stored callback is
    /// cleared after its one call.
    /// </summary>
    public delegate void DispatchCallback(List<FB_AppRequest> _arList);
    private DispatchCallback callback;

    /// <summary>
    /// Static, so Instance points at the most recently awakened panel, and the flags below keep
    /// login and gift status beyond the life of any one panel.
    /// </summary>
    private static FBbookManagerII Instance;
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool Is_Twitter_Auntificated = false;
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsUserInfoLoaded = false;
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsFrindsInfoLoaded = false;
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsAuntificated = false;
    /// <summary>
    /// Set once OnAppRequestsLoaded has counted pending gifts; CollectTheGift collects only when it
    /// is set and otherwise reloads requests first, and Setup clears it.
    /// </summary>
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isCountedGift = false;
    /// <summary>
    /// True only when SetGiftNumber counted 10 or more unread friend-point requests; GetALLGift
    /// returns early without it.
    /// </summary>
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool CanTakeGift = false;


    public static FBbookManagerII GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Registers the singleton and parks the panel at x 3000, off screen, until PreHere or Opening
    /// moves it.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000, 0, 0);

        // Events are added here and removed in OnDestroy.
        SPFacebook.OnInitCompleteAction += OnInit;
        SPFacebook.OnAuthCompleteAction += OnAuth;
        SPFacebook.OnAppRequestCompleteAction += OnSendRequest;
        SPFacebook.OnPostingCompleteAction += OnPost;

        SA_Singleton<AndroidTwitterManager>.instance.OnTwitterInitedAction += OnTwitterInitedAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnAuthCompleteAction += OnAuthCompleteAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction += OnPostingCompleteAction;

        flyPresent.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        SPFacebook.OnInitCompleteAction -= OnInit;
        SPFacebook.OnAuthCompleteAction -= OnAuth;
        SPFacebook.OnAppRequestCompleteAction -= OnSendRequest;
        SPFacebook.OnPostingCompleteAction -= OnPost;

        SA_Singleton<AndroidTwitterManager>.instance.OnTwitterInitedAction -= OnTwitterInitedAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnAuthCompleteAction -= OnAuthCompleteAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction -= OnPostingCompleteAction;
    }

    private void Start()
    {

    }

    public void OnReady()
    {
    }

    /// <summary>
    /// Refreshes data with isShowing false, so countdowns are not drawn, and places both the panel
    /// and its content 2000 units up, ready for Opening.
    /// </summary>
    public void PreHere()
    {
        isShowing = false;
        dataInput();
        Movable.anchoredPosition = new Vector2(0, 2000);
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2000, 0);
    }
    /// <summary>
    /// Enables countdowns and clears isCountedGift, so the next collect tap recounts before it
    /// collects.
    /// </summary>
    public void Setup()
    {
        isShowing = true;
        isCountedGift = false;
        dataInput();
    }
    /// <summary>
    /// Hands control back to the main menu with its exit sound; the slide-out is still running when
    /// this returns.
    /// </summary>
    public void Exit()
    {
        isShowing = false;
        Closing();

        TheMenuScript.GetInstance().ResetMenu();
        SoundFXManager.GetInstance().PlayMenuExitLoad();
    }

    /// <summary>
    /// Snaps the content to y 2000, brings the panel to the origin on the UI camera with its own
    /// sort order, then slides the content down to y 0 over 0.4 s.
    /// </summary>
    public void Opening()
    {
        Movable.anchoredPosition = new Vector2(0, 2000);
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        this.GetComponent<Canvas>().overrideSorting = true;
        LeanTween.moveY(Movable, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }
    public void Closing()
    {
        // The panel itself is moved away only after the 0.4 s slide completes, so the content
        // stays visible while it leaves.
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2000, 0);
        });
    }


    //set value for text
    private void dataInput()
    {
        refreshCoin();

        // Any pending tick is cancelled before the direct call, so only one once-a-second chain
        // stays alive.
        if (this.IsInvoking("TimerCheck"))
        {
            this.CancelInvoke("TimerCheck");
        }
        TimerCheck();

        // Shows ?/10 at once; when logged in, an async count later fills in the real number.
        CheckGiftNumber();
    }
    //錢喔！
    private void refreshCoin() 
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();

        // Slot 0 shows gems and slot 1 friend points; FlyExpToNext calls this again after
        // crediting a reward.
        ITL.PutText(0, UP.getUserDiamond());
        ITL.PutText(1, UP.getUserFriendPts());
    }

    //timer checker
    private void TimerCheck()
    {
        // Each tick compares the unbiased clock against dates stored in the setting map as OLE
        // Automation values. A date already passed clears its text and turns its extra on; a
        // future date writes the remaining TimeSpan and turns the extra off. Example: a stored
        // date 90 minutes ahead passes a 1 h 30 min span to text 3 and hides extra 0.
        if (isShowing)
        {
            DataObject.UserProfile UP = StaticHelper.GetUserProfile();
            DateTime Present_Time = UnbiasedTime.Instance.Now();

            DateTime target_1 = DateTime.FromOADate(UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1257].getItemValue());
            if (Present_Time >= target_1)
            {
                ITL.PutText(3, "");
                ITL.ExtraActive(0, true);
            }
            else
            {
                ITL.PutText(3, target_1 - Present_Time, 0);
                ITL.ExtraActive(0, false);
            }

            DateTime target_2 = DateTime.FromOADate(UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1258].getItemValue());
            if (Present_Time >= target_2)
            {
                ITL.PutText(4, "");
                ITL.ExtraActive(1, true);
            }
            else
            {
                ITL.PutText(4, target_2 - Present_Time, 0);
                ITL.ExtraActive(1, false);
            }

            // Setting 1259 is read as a count, not a date: 1 or more, as written by SetGoInstag,
            // shows text 5 and hides extra 2.
            int target_3 = (int)UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1259].getItemValue();
            if (target_3 >= 1)
            {
                ITL.TextActive(5, true);
                ITL.ExtraActive(2, false);
            }
            else
            {
                ITL.TextActive(5, false);
                ITL.ExtraActive(2, true);
            }

            DateTime target_4 = DateTime.FromOADate(UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1260].getItemValue());
            if (Present_Time >= target_4)
            {
                ITL.PutText(6, "");
                ITL.ExtraActive(3, true);
            }
            else
            {
                ITL.PutText(6, target_4 - Present_Time, 0);
                ITL.ExtraActive(3, false);
            }
        }

        // Rescheduling happens whether or not the panel is showing, so the chain keeps ticking
        // once started; cancelling first stops calls from other methods from stacking extra
        // chains.
        if (this.IsInvoking("TimerCheck"))
        {
            this.CancelInvoke("TimerCheck");
        }
        this.Invoke("TimerCheck", 1f);
    }

    //馬上把倒數時間弄好
    public void SetNextShare()
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        DateTime next = UnbiasedTime.Instance.Now() + new TimeSpan(24, 0, 0);
        UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1257].setItemValue(next.ToOADate());
        TimerCheck();
    }
    /// <summary>
    /// Same as SetNextShare for setting 1258, whose countdown TimerCheck writes to text 4.
    /// </summary>
    public void SetNextTweet()
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        DateTime next = UnbiasedTime.Instance.Now() + new TimeSpan(24, 0, 0);
        UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1258].setItemValue(next.ToOADate());
        TimerCheck();
    }
    /// <summary>
    /// Pushes setting 1260 24 hours ahead, writes 10 into setting 1261, then redraws.
    /// </summary>
    public void SetNextGiftRequest()
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        DateTime next = UnbiasedTime.Instance.Now() + new TimeSpan(24, 0, 0);
        UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1260].setItemValue(next.ToOADate());
        UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1261].setItemValue(10);
        TimerCheck();
    }
    /// <summary>
    /// Writes the value TimerCheck reads at setting 1259; nothing in this class sets it back.
    /// </summary>
    public void SetGoInstag()
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1259].setItemValue(1);
        TimerCheck();
    }

    //since last timer refresh or first set, show how many gift can be retrived
    private void SetGiftNumber()
    {
        int count = 0;
        foreach (FB_AppRequest rq in SA_Singleton<SPFacebook>.instance.AppRequests)
        {
            if (rq.State == FB_NotificationState.UNREAD
    && rq.Object != null
    && rq.Object.Id == FRIEND_POINT_ID)
            {
                count += 1;
            }
        }

        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        int maxAmount = (int)UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1261].getItemValue();
        maxAmount = 10;
        if (count > maxAmount)
        {
            count = maxAmount;
        }

        if (count >= 10)
        {
            CanTakeGift = true;
        }
        else
        {
            CanTakeGift = false;
        }

        if (count > 10)
        {
            count = 10;
        }

        ITL.PutText(2, count.ToString() + "/10");

        // The entrance screen gets the same capped count, but only when it exists.
        if (EntranceScript.GetInstance() != null)
        {
            EntranceScript.GetInstance().SetFBBox(count);
        }
    }

    //if get the gift, gift flyout
    public void FlyPresent(int count)
    {
        ITL.PutText(7, "+" + count.ToString());
        flyPresent.gameObject.SetActive(true);
        flyPresent.anchoredPosition3D = new Vector3(665, -385, 0);
        LeanTween.moveY(flyPresent, 68f, 4f).setOnComplete(() =>
        {
            flyPresent.gameObject.SetActive(false);
        });
    }



    public void Login_fb()
    {
        connect();
    }

    public void ShareOurApp()
    {
        AppRequest();
    }

    /// <summary>
    /// When not yet authenticated, a tap only starts Twitter login; the user must tap again after
    /// OnAuthCompleteAction sets the flag before anything is posted.
    /// </summary>
    public void TweetUs()
    {
        if(Is_Twitter_Auntificated == false)
        {
            Login_TW();
            return;
        }
        PostText();
    }

    /// <summary>
    /// Opens the page, marks setting 1259, and flies 5 icons on route 3, which credits 10 friend
    /// points once.
    /// </summary>
    public void GoInstagram()
    {
        Application.OpenURL("https://www.instagram.com/example_account/");
        SetGoInstag();
        FlyExpToNext(5, 3);
    }

    public void RequestGift()
    {
        SendVoteRequest();
    }

    /// <summary>
    /// The first tap after Setup only reloads requests; that load sets isCountedGift, so a later
    /// tap collects.
    /// </summary>
    public void CollectTheGift()
    {
        if (isCountedGift == true)
        {
            GetALLGift();
        }
        else
        {
            RetriveAppRequests();
        }
    }

    /// <summary>
    /// Animates number icons from a source slot of Pos_ITL to a target slot, started 0.1 s apart.
    /// Each icon jumps to a random point within 50 units of the source and then eases into the
    /// target. Route 1 starts at slot 2 and route 2 at slot 3, both ending at slot 1 with sprite 0;
    /// route 3 goes from slot 4 to slot 0 with sprite 1. Any other route keeps the slot 2 to slot 1
    /// default and leaves the sprite unchanged.
    /// </summary>
    public void FlyExpToNext(int number, int route)
    {
        Debug.Log("route = " + route);
        // Captured by every icon's closure, so only the first icon to land grants the reward:
        // flying 5 icons on route 1 adds 10 gems, not 50.
        bool played = false;
        for (int i = 0; i < number; i++)
        {
            GameObject EXPgo;
            if (flyExp.Count <= i)
            {
                // The prefab is enabled only while cloning, so each copy starts active; it is then
                // disabled again.
                flyExp_pf.SetActive(true);
                EXPgo = Instantiate(flyExp_pf);
                EXPgo.transform.SetParent(Pos_ITL.transform.parent);
                EXPgo.transform.localScale = Vector3.one;
                flyExp.Add(EXPgo.GetComponent<RectTransform>());
                flyExp_pf.SetActive(false);
            }
            else
            {
                EXPgo = flyExp[i].gameObject;
            }
            RectTransform targetFrom = Pos_ITL.RectItem[2];
            RectTransform targetObj = Pos_ITL.RectItem[1];
            switch(route)
            {
                case 1:
                    targetFrom = Pos_ITL.RectItem[2];
                    targetObj = Pos_ITL.RectItem[1];
                    EXPgo.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(0);
                    break;
                case 2:
                    targetFrom = Pos_ITL.RectItem[3];
                    targetObj = Pos_ITL.RectItem[1];
                    EXPgo.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(0);
                    break;
                case 3:
                    targetFrom = Pos_ITL.RectItem[4];
                    targetObj = Pos_ITL.RectItem[0];
                    EXPgo.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(1);
                    break;
            }

            // Parked far off screen before activation, so the icon is not seen at its old position
            // during its start delay.
            EXPgo.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 3000, 0);
            EXPgo.SetActive(true);
            Vector3 OriPos = targetFrom.anchoredPosition3D
                + new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f), 0);
            LeanTween.move(EXPgo.GetComponent<RectTransform>(), OriPos, 0.3f)
                .setFrom(targetFrom.anchoredPosition3D).setDelay(0.1f * i)
                .setOnComplete(() =>
            {
                LeanTween.move(EXPgo.GetComponent<RectTransform>(), targetObj.anchoredPosition3D, 0.4f)
                .setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
                {
                    EXPgo.SetActive(false);
                    if (played == false)
                    {
                        played = true;
                        if (route == 1 || route == 2)
                        {
                            StaticHelper.addUserProfileValue_Gem(10);
                        }
                        else if (route == 3)
                        {
                            StaticHelper.addUserProfileValue_FriendPt(10);
                        }
                        refreshCoin();
                    }
                });               
            });
        }
    }



    //post face image
    IEnumerator post()
    {
        yield return new WaitForEndOfFrame();
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        SA_Singleton<SPFacebook>.instance.PostImage("Hey, This is my company!", screenTexture);
    }


    private void connect()
    {
        SA_Singleton<SPFacebook>.instance.Login();
    }

    /// <summary>
    /// When logged in, listens once for the friends result and requests friends info; otherwise it
    /// starts login instead.
    /// </summary>
    private void getFriendList()
    {
        if (IsAuntificated == true)
        {
            SPFacebook.OnFriendsDataRequestCompleteAction += OnFriendsDataLoaded;
            SA_Singleton<SPFacebook>.instance.LoadFrientdsInfo(5);
        }
        else
        {
            connect();
        }
    }

    //get Fb Point
    private string Current_Sending = "None";
    /// <summary>
    /// When logged in, subscribes for one load result and asks for pending requests; the handler
    /// unsubscribes itself afterwards. When not logged in, it starts login instead.
    /// </summary>
    public void RetriveAppRequests()
    {
        if (IsAuntificated == true)
        {
            Current_Sending = "Check_Pesent";
            SPFacebook.OnAppRequestsLoaded += OnAppRequestsLoaded;
            SA_Singleton<SPFacebook>.instance.LoadPendingRequests();
        }
        else
        {
            connect();
        }
    }

    //get Gift Request
    public void RetriveGiftRequests_lite(DispatchCallback _callBack)
    {
        if (IsAuntificated == true)
        {
            callback = _callBack;
            Current_Sending = "Check_RequestG";
            SPFacebook.OnAppRequestsLoaded += OnAppRequestsLoaded;
            SA_Singleton<SPFacebook>.instance.LoadPendingRequests();
        }
    }

    public void RetriveGiftRequests(DispatchCallback _callBack)
    {
        if (IsAuntificated == true)
        {
            callback = _callBack;
            Current_Sending = "Check_RequestG";
            SPFacebook.OnAppRequestsLoaded += OnAppRequestsLoaded;
            SA_Singleton<SPFacebook>.instance.LoadPendingRequests();
        }
        else
        {
            connect();
        }
    }

    /// <summary>
    /// Sends a friend-point gift to every collected friend id; an empty list sends nothing.
    /// </summary>
    public void SendItem()
    {
        if (IsAuntificated == true)
        {
            if (targetList.Count > 0)
            {
                Current_Sending = "Reply_FdPoint";
                SA_Singleton<SPFacebook>.instance.SendGift("Sample Titile", "Sample message", FRIEND_POINT_ID, FRIEND_POINT_DATA, targetList.ToArray());
            }

        }
        else
        {
            connect();
        }

    }

    public void SendItem_single(List<string> oneList)
    {
        if (IsAuntificated == true)
        {
            if (oneList.Count > 0)
            {
                Current_Sending = "Reply_FdPoint";
                SA_Singleton<SPFacebook>.instance.SendGift("Sample Titile", "Sample message", FRIEND_POINT_ID, FRIEND_POINT_DATA, oneList.ToArray());
            }
        }
        else
        {
            connect();
        }
    }

    /// <summary>
    /// Asks for gifts with the vote object and no recipient list; a successful send later starts
    /// the gift-request cooldown in OnSendRequest.
    /// </summary>
    public void SendVoteRequest()
    {
        if (IsAuntificated == true)
        {
            Current_Sending = "Vote_Request";
            SA_Singleton<SPFacebook>.instance.AskGift("Need Support!", "I need your support In my campaign", VOTE_REQUEST_ID, VOTE_REQUEST_DATA, null);
        }
        else
        {
            connect();
        }

    }

    /// <summary>
    /// Sends an invite; OnSendRequest rewards it only when 5 or more recipients were chosen.
    /// </summary>
    private void AppRequest()
    {
        if (IsAuntificated == true)
        {
            Current_Sending = "Invite_Gem";
            SA_Singleton<SPFacebook>.instance.AppRequest("Come play this great game!");
        }
        else
        {
            connect();
        }
    }



    /// <summary>
    /// Runs only after a count of 10 or more has set CanTakeGift. Each unread friend-point request
    /// in the cache is deleted, and OnDeleteRequestFinished logs each outcome. The method then
    /// recounts and always ends with a +1 present flight.
    /// </summary>
    public void GetALLGift()
    {
        if(CanTakeGift == false)
        {
            return;
        }

        int count = 0;
        foreach (FB_AppRequest rq in SA_Singleton<SPFacebook>.instance.AppRequests)
        {
            if (rq.State == FB_NotificationState.UNREAD
    && rq.Object != null
    && rq.Object.Id == FRIEND_POINT_ID)
            {
                rq.OnDeleteRequestFinished += OnDeleteRequestFinished;
                rq.Delete();
                count += 1;
            }
        }

        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        int maxAmount = (int)UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1261].getItemValue();

        // Setting 4601 goes up when 10 or more were deleted, and CanTakeGift is then cleared.
        if (count >= 10)
        {
            UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)4601].setItemValue(UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)4601].getItemValue() + 1);
            CanTakeGift = false;
        }

        SetGiftNumber();
        FlyPresent(1);
    }

    public void CheckGiftNumber()
    {
        ITL.PutText(2, "?/10");

        if (IsAuntificated == true)
        {
            RetriveAppRequests();
        }
    }

    public bool GetIsAuntificated()
    {
        return IsAuntificated;
    }

    /// <summary>
    /// A session that is already logged in at init sets the shared flag without a new login.
    /// </summary>
    private void OnInit()
    {
        if (SA_Singleton<SPFacebook>.instance.IsLoggedIn)

        {
            IsAuntificated = true;
        }
    }

    //call accept first，先讓他們登入才Work
    private void OnAuth(FB_Result result)
    {
        if (SA_Singleton<SPFacebook>.instance.IsLoggedIn)
        {
            IsAuntificated = true;

            DataObject.UserProfile UP = StaticHelper.GetUserProfile();
            int target_1 = (int)UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1250].getItemValue();
            CheckGiftNumber();
        }
    }

    //拿到好友了 自動發Gift
    private void OnFriendsDataLoaded(FB_Result res)
    {
        SPFacebook.OnFriendsDataRequestCompleteAction -= OnFriendsDataLoaded;
        if (res.Error == null)
        {
            IsFrindsInfoLoaded = true;
            foreach (FB_UserInfo User in SA_Singleton<SPFacebook>.instance.friendsList)
            {
                targetList.Add(User.Id);
            }
            SendVoteRequest();
        }
        else
        {
            Debug.Log("Opps, friends data load failed, something was wrong");
        }
    }

    //If get all friendpoint Request, do this function
    private void OnAppRequestsLoaded(FB_Result result)
    {
        if (result.Error == null)
        {
            if (Current_Sending == "Check_Pesent")
            {
                SetGiftNumber();
                isCountedGift = true;

            }
            if (Current_Sending == "Check_RequestG")
            {
                List<FB_AppRequest> recList = new List<FB_AppRequest>();
                foreach (FB_AppRequest rq in SA_Singleton<SPFacebook>.instance.AppRequests)
                {
                    if (rq.State == FB_NotificationState.UNREAD
            && rq.Object != null
            && rq.Object.Id == VOTE_REQUEST_ID)
                    {
                        recList.Add(rq);
                    }
                }

                if (callback != null)
                {
                    callback(recList);
                    callback = null;
                }
            }
        }

        SPFacebook.OnAppRequestsLoaded -= OnAppRequestsLoaded;
    }

    //Message sent (asking gifts)
    private void OnSendRequest(FB_AppRequestResult result)
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        DateTime next = UnbiasedTime.Instance.Now();
        Debug.Log("DDDGGYY");
        if (result.Error == null)
        {
            if (Current_Sending == "Invite_Gem")
            {
                if(result.Recipients.Count >= 5)
                {
                    FlyExpToNext(5, 1);
                    SetNextShare();
                    UP.getUserSettingMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1257].setItemValue((next + new TimeSpan(24, 0, 0)).ToOADate());
                }
                else
                {
                    StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100235]);
                }
            }
            if (Current_Sending == "Vote_Request")
            {
                Debug.Log("Vote Sent");
                SetNextGiftRequest();
            }
            Debug.Log(result.Recipients.Count);
        }
        else
        {
            Debug.Log(result.Error);
        }
    }

    //deletion of communication
    private void OnDeleteRequestFinished(FB_Result res)
    {
        if (res.Error == null)
        {
            Debug.Log("Friend Point +50");
        }
        else
        {
            Debug.Log(res.Error);
        }
    }

    //回傳是否發文成功
    private void OnPost(FB_PostResult res)
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
    }

    public void Login_TW()
    {
        SA_Singleton<AndroidTwitterManager>.instance.AuthenticateUser();
    }
    public void SendInvite_TW()
    {
    }

    private void OnTwitterInitedAction(TWResult result)
    {
    }

    /// <summary>
    /// Only sets the flag; the tweet itself waits for the next TweetUs tap.
    /// </summary>
    private void OnAuthCompleteAction(TWResult result)
    {
        if (result.IsSucceeded)
        {
            Debug.Log("TW Login Succeed 2");
            Is_Twitter_Auntificated = true;
        }
    }

    /// <summary>
    /// Posts a fixed text with store links; OnPostingCompleteAction rewards a success.
    /// </summary>
    private void PostText()
    {
        SA_Singleton<AndroidTwitterManager>.instance.Post("I am playing MegaTower: Celebrities in City. Let's play together!" +
            "\nAndorid: http://tinyurl.com/example-android" +
            "\nIOS: http://tinyurl.com/example-ios");
    }

    /// <summary>
    /// Waits for the frame to end, then posts the ImageToShare texture with a shorter fixed text.
    /// </summary>
    IEnumerator PostScreenshot()
    {
        yield return new WaitForEndOfFrame();

        SA_Singleton<AndroidTwitterManager>.instance.Post("I am playing MegaTower: Celebrities in City. Let's play together! \n Andorid: http://tinyurl.com/example-android",
                ImageToShare);
    }

    /// <summary>
    /// A successful post flies 5 icons on route 2, crediting 10 gems once, and starts the tweet
    /// cooldown; a failure only logs.
    /// </summary>
    private void OnPostingCompleteAction(TWResult result)
    {
        DataObject.UserProfile UP = StaticHelper.GetUserProfile();
        Debug.Log("Post Finsih response");
        if (result.IsSucceeded)
        {
            Debug.Log("Post Finsih response Succeed");

            FlyExpToNext(5, 2);
            SetNextTweet();
        }
        else
        {
            Debug.Log("Post Error = " + result.data);
        }

    }

    public void FacebookFollow()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage");
    }
}
