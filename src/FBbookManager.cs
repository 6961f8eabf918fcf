/*
 * Runs a social panel that logs in to Facebook and Twitter through plugin singletons, sends app,
 * gift and vote requests to chosen friends, posts screenshots, and grants gems for first logins
 * and finished shares. Plugin callbacks are hooked in Awake and unhooked in OnDestroy. Because the
 * callbacks are shared, Current_Sending records which action started a request, so the callback
 * knows which reward or screen applies. Each rewarded action stores an unlock time 24 hours ahead
 * in a user setting, sets a lock flag and shows a countdown panel. A self-rescheduling timer
 * refreshes those countdowns and releases each lock once its time has passed, while sub-screens
 * slide in and out with LeanTween, keyed by CurrentUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores the newest instance in the static Instance. As an IReadyListener, this class is
/// handed to GameStartUpManager, and OnReady is where the two plugins are initialised.
/// </summary>
public class FBbookManager : MonoBehaviour , IReadyListener {


    /// <summary>
    /// Panel body that slides vertically in Opening and Closing: y 0 is on screen and y 2000 is
    /// hidden.
    /// </summary>
    public RectTransform Movable;
    /// <summary>
    /// Written only by LogTest and LogTest_add.
    /// </summary>
    public Text _T;
    public Image _image;

    /// <summary>
    /// These boards slide on X. The button group is on screen at 0 and off at -1000; the two boards
    /// are on screen at 0 and off at +1000.
    /// </summary>
    public RectTransform  button_group;
    public RectTransform  getGiftBoard;
    public GetGiftController getGiftController;

    public RectTransform SendGiftBoard;
    public SendGiftController sendGiftController;

    /// <summary>
    /// Shown while its user setting (1250 for Facebook, 1251 for Twitter) is 0. Hidden by
    /// someChecking, or after the first successful login of that service.
    /// </summary>
    public GameObject FB_20Gem;  // FB首次连接界面
    public GameObject TW_20Gem;  // TW首次连接界面

    /// <summary>
    /// Each bonus/timer pair is switched together by its lock and release methods, so after either
    /// call exactly one of the pair is active.
    /// </summary>
    public GameObject FB_Invite_gem_bonus; // FB邀請碼獎勵界面
    public GameObject FB_Invite_gem_timer; // FB邀請碼倒數界面

    public GameObject TW_Invite_bonus; // TwitterPOST獎勵界面
    public GameObject TW_Invite_timer; // TwitterPOST倒數界面

    public GameObject FB_post_bonus; // FB貼文獎勵界面
    public GameObject FB_post_timer; // FB貼文倒數界面

    public GameObject Raise_Campaign_bonus; // 聲援運動獎勵界面
    public GameObject Raise_Campaign_timer; // 聲援運動倒數界面



    /// <summary>
    /// Set true by the matching lock method and false by the matching release method. While any of
    /// the four is true, timer keeps rescheduling itself.
    /// </summary>
    private bool FB_Invite_gem_Locked; // 是否鎖住送邀請碼功能
    private bool TW_Invite_Locked; // 是否鎖住TwitterPOST功能
    private bool FB_post_Locked; // 是否鎖住FB貼文功能
    private bool Raise_Campaig_Locked; // 是否鎖住送聲援運動送FP邀請碼功能


    private bool islogin;

    static bool IsUserInfoLoaded = false;



    /// <summary>
    /// Object id sent with friend-point gifts. GetALLGift matches pending requests against it.
    /// </summary>
    private string FRIEND_POINT_ID  = "1011466072261371";
    private string FRIEND_POINT_DATA  = "FdPoint";


    /// <summary>
    /// Object id sent with vote requests. OpenGiftBox2 keeps only pending requests carrying this
    /// id.
    /// </summary>
    private string VOTE_REQUEST_ID  = "1011721805573267";
    private string VOTE_REQUEST_DATA  = "VoteRequest";


    /// <summary>
    /// Friend ids chosen on the send board; SendItem and SendVoteRequest send to all of them. It is
    /// cleared each time the friend board opens and filled or trimmed by SelectFriend,
    /// DeSelectFriend and OnFriendsDataLoaded.
    /// </summary>
    List<string> targetList = new List<string>();

    /// <summary>
    /// Static, so once one load succeeds, every later opening reuses the plugin's friendsList
    /// without asking the network again.
    /// </summary>
    static bool IsFrindsInfoLoaded     = false;

    /// <summary>
    /// Set by OnInit or OnAuth and never cleared here. Every Facebook action checks it and only
    /// starts a login when it is false, so the user has to repeat the action after logging in.
    /// </summary>
    static bool IsAuntificated   = false;

    /// <summary>
    /// Holds "Main", "SendGift" or "GiftBox". back() reads it to pick the board to slide away, and
    /// go() rewrites it.
    /// </summary>
    private string CurrentUI ;

    /// <summary>
    /// Tag of the last started action, read by OnSendRequest and OpenGiftBox2. Values set in this
    /// class are "Invite_Gem", "FB_post", "Reply_FdPoint", "Vote_Request", "Reply_FdPoint_Open",
    /// "Vote_Request_Open" and "TW_post".
    /// </summary>
    private string Current_Sending = "None";

    /// <summary>
    /// Read by OnPost: only a post started with this true sets the 24-hour lock.
    /// </summary>
    private bool postHaveReward = true;


    /// <summary>
    /// Popup that asked for a single friend-point send. OnSendRequest tells it about success and
    /// then drops the reference so it is told only once.
    /// </summary>
    private PopVoteRequestBoxScript returnBox = null;



    /// <summary>
    /// Returns the instance from the most recent Awake, or null before any Awake has run.
    /// </summary>
    public static FBbookManager GetInstance(){
        return Instance;
    }

    /// <summary>
    /// Static Twitter login flag, set only by the two Twitter success callbacks.
    /// </summary>
    static Boolean Is_Twitter_Auntificated;

	// Use this for initialization
	void Awake () {

        Instance = this;

        // SetUI 
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000, 0, 0);

     
        // These handlers are registered once per Awake and removed in OnDestroy. The IsAuntificated and
        // Is_Twitter_Auntificated flags are static, so they outlive this object and are shared
        // across instances.
        SPFacebook.OnInitCompleteAction                 += OnInit;
        SPFacebook.OnAuthCompleteAction                 += OnAuth;
        SPFacebook.OnAppRequestCompleteAction           += OnSendRequest;
        SPFacebook.OnPostingCompleteAction              += OnPost;
     
        SA_Singleton<AndroidTwitterManager>.instance.OnTwitterInitedAction      += OnTwitterInitedAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnAuthCompleteAction       += OnAuthCompleteAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction    += OnPostingCompleteAction;

    }

    void OnDestroy () {
        SPFacebook.OnInitCompleteAction                 -= OnInit;
        SPFacebook.OnAuthCompleteAction                 -= OnAuth;
        SPFacebook.OnAppRequestCompleteAction           -= OnSendRequest;
        SPFacebook.OnPostingCompleteAction              -= OnPost;
        // The friends and app-request handlers are attached per request and detach themselves in
        // their callbacks. They are removed here too in case a request is still pending when the
        // object is destroyed.
        SPFacebook.OnFriendsDataRequestCompleteAction   -= OnFriendsDataLoaded;
        SPFacebook.OnAppRequestsLoaded                  -= OnAppRequestsLoaded;

        SA_Singleton<AndroidTwitterManager>.instance.OnTwitterInitedAction      -= OnTwitterInitedAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnAuthCompleteAction       -= OnAuthCompleteAction;
        SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction    -= OnPostingCompleteAction;
    }

    /// <summary>
    /// Initialises Facebook, then sets the panels from the user profile, then initialises Twitter.
    /// Plugin results arrive later in OnInit and OnTwitterInitedAction.
    /// </summary>
    public void OnReady()
    {
        SA_Singleton<SPFacebook>.instance.Init();

        someChecking();

        SA_Singleton<AndroidTwitterManager>.instance.Init();
       
    }



    /// <summary>
    /// Setup sets CurrentUI before this object subscribes to the startup signal that leads to
    /// OnReady.
    /// </summary>
    void Start()
    {

        Setup();
        GameStartUpManager.GetInstance ().SubscribeStartGame (this);

    }



	public void Setup(){
        CurrentUI = "Main";
	}



    /// <summary>
    /// Shows each first-connect badge only while its setting is 0, then locks all four rewards
    /// regardless of stored times. The first real countdown, or a release, happens on a timer tick
    /// while the panel is showing; if a stored unlock time has already passed, that tick releases
    /// the reward at once.
    /// </summary>
    void someChecking(){
         
        DataObject.UserProfile userProfile  = StaticHelper.GetUserProfile ();

        // A value of 0 shows the badge and any other value hides it. The activeSelf checks skip
        // SetActive calls that would change nothing.
        if (userProfile.getUserSettingMap () [1250].getItemValue () == 0) {
            if(!FB_20Gem.activeSelf)
                FB_20Gem.SetActive (true);
        } else {
            if(FB_20Gem.activeSelf)
                FB_20Gem.SetActive (false);
        }

        if (userProfile.getUserSettingMap () [1251].getItemValue () == 0) {
            if(!TW_20Gem.activeSelf)
                TW_20Gem.SetActive (true);
        } else {
            if(TW_20Gem.activeSelf)
                TW_20Gem.SetActive (false);
        }

        lockFB_invite_Gem ();
        lockFB_post ();
        lockTW_invite ();
        lockRaiseCampaign ();

    }




    /// <summary>
    /// Gates timer: countdowns are recomputed only while the panel is open, though the Invoke chain
    /// keeps running while it is closed.
    /// </summary>
    bool isShowing = false;
    /// <summary>
    /// Moves the root to the origin, puts Movable at y 2000, and eases it down to 0 over 0.6 s.
    /// </summary>
    public void Opening(){

        isShowing = true;
        this.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
        Movable.anchoredPosition3D = new Vector3(0,2000,0);
        LeanTween.moveY(Movable , 0 , 0.6f).setEase(LeanTweenType.easeOutCubic);
    }

    /// <summary>
    /// Eases Movable back up to 2000. Only after the tween ends is the root parked at y 2000 and
    /// the boards reset to Main, so the next Opening starts from the button group.
    /// </summary>
    public void Closing(){
        isShowing = false;
        LeanTween.moveY(Movable , 2000 , 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
            this.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,2000,0);
            Uicenter("Main");
        });
    }




    
    /// <summary>
    /// Plays the exit sound and asks the menu for "None"; it does not call Closing itself.
    /// </summary>
    public void Exit(){
        SoundFXManager.GetInstance ().PlayMenuExitLoad ();
		TheMenuScript.GetInstance ().UiCenter ("None");
	}
    
    public string GetFriendPointID(){
        return FRIEND_POINT_ID;
    }

    public int GetTargetListCount(){
        return targetList.Count;
    }



    
    
    /// <summary>
    /// Remembers the popup so OnSendRequest can report success to it, then wraps the one id in a
    /// list for SendItem_single.
    /// </summary>
    public void SendFdPointSingle(PopVoteRequestBoxScript _pop , string id){
        returnBox = _pop;
        List<string> _list = new List<string>();
        _list.Add(id);
        SendItem_single(_list);
    }


    //          把FB_登入==========================================================================================================
    public void Login_fb(){
        connect();
    }
    
    //          把FB_登入==========================================================================================================
    
    
    public void Uicenter(string targetUI){
        // back slides out whatever CurrentUI names, then go slides in the target and updates
        // CurrentUI. With an unknown target the current board still leaves but nothing enters, and
        // CurrentUI keeps its old value.
        back (targetUI);
        go (targetUI);
	}
    
    /// <summary>
    /// "GiftBox" sits in a second switch, but only one case can match a given CurrentUI, so exactly
    /// one board moves when the value is known.
    /// </summary>
    void back(string targetUI){
        switch(CurrentUI){
            case "Main":
            LeanTween.moveX(button_group, -1000, 0.6f).setEase(LeanTweenType.easeOutCubic);
            break;
                
            case "SendGift":
            LeanTween.moveX(SendGiftBoard, 1000, 0.6f).setEase(LeanTweenType.easeOutCubic);
            break;
        }

        switch(CurrentUI){
            case "GiftBox":
            LeanTween.moveX(getGiftBoard, 1000, 0.6f).setEase(LeanTweenType.easeOutCubic);
            break;
        }
    }
    
    
    
    /// <summary>
    /// Same split as back: the matching board is eased to X 0 and recorded as the current screen.
    /// </summary>
    void go(string targetUI){
        switch(targetUI){
            case "Main":
            LeanTween.moveX(button_group, 0, 0.6f).setEase(LeanTweenType.easeOutCubic);
            CurrentUI = "Main";
            break;
                
            case "SendGift":
            LeanTween.moveX(SendGiftBoard, 0, 0.6f).setEase(LeanTweenType.easeOutCubic);
            CurrentUI = "SendGift";
            break;
        }
        switch(targetUI){
            case "GiftBox":
            LeanTween.moveX(getGiftBoard, 0, 0.6f).setEase(LeanTweenType.easeOutCubic);
            CurrentUI = "GiftBox";
            break;
        }
    }
    
    
    
      public void  BackToMain(){
                Uicenter("Main");
            }
    
    
 
    
    //          把FB_要求邀請碼的方式==========================================================================================================
    //          把FB_要求邀請碼的方式==========================================================================================================
    
        public void SendInvite_gems(){
            // Ignored while the invite reward is locked. The tag is set before the request so
            // OnSendRequest can grant the invite reward.
            if (!FB_Invite_gem_Locked) {
                Current_Sending = "Invite_Gem";
                AppRequest();
            }     
        }
    
       /// <summary>
       /// Ignored while locked. Marks the post as rewarded, so a successful OnPost starts the
       /// 24-hour lock.
       /// </summary>
       public void SendPost(){
           if (!FB_post_Locked) {
               postHaveReward = true;
               Current_Sending = "FB_post";
               StartCoroutine (post());
           }     
       }


        /// <summary>
        /// Skips the lock check and marks the post as unrewarded, so OnPost leaves the lock state
        /// alone.
        /// </summary>
        public void SendPost_noReward(){
               postHaveReward = false;
               Current_Sending = "FB_post";
               StartCoroutine (post());
        }

    
    
    
        /// <summary>
        /// Only acts when not logged in, by starting a login.
        /// </summary>
        public void SendSomething(){

            if (IsAuntificated) {

            }
            else {
               
                connect();
            }


        }
    
    //          把FB_要求邀請碼的方式==========================================================================================================
    //          把FB_要求邀請碼的方式==========================================================================================================
    
    
    
    //          把FB_看朋友列表==========================================================================================================
    //          把FB_看朋友列表==========================================================================================================
    
    public void OpenFriendBoard(){
        
        // Cleared first so no ids from an earlier session carry over.
        targetList.Clear();
        
        // The first opening loads friends asynchronously, and OnFriendsDataLoaded opens the board.
        // After that, openings go straight to the board.
        if(IsFrindsInfoLoaded){
            OpenFriendBoard2();
        }else{
            getFriendList ();
        }
        
    }
    
   /// <summary>
   /// Passes the plugin's cached friend list to the controller, then slides the send board in.
   /// </summary>
   public void OpenFriendBoard2(){
       sendGiftController.Setup(SA_Singleton<SPFacebook>.instance.friendsList);

       
       Uicenter("SendGift");
    }
    
    //          把FB_看朋友列表==========================================================================================================
    //          把FB_看朋友列表==========================================================================================================
    
    
    //          把FB_看收到的FP列表==========================================================================================================
    //          把FB_看收到的FP列表==========================================================================================================
    
    
    
        public void OpenGiftBox(){
                // Shares RetriveAppRequests with OpenVoteRequest. The tag tells OpenGiftBox2 which
                // view to build once the requests arrive.
                Current_Sending = "Reply_FdPoint_Open";
                RetriveAppRequests ();
        }
    //          把FB_看收到的FP列表==========================================================================================================
    //          把FB_看收到的FP列表==========================================================================================================
    
    
    
    
    //          把FB_看得到的投票的列表==========================================================================================================
    //          把FB_看得到的投票的列表==========================================================================================================        
    
        public void OpenVoteRequest(){
                Current_Sending = "Vote_Request_Open";
                RetriveAppRequests ();
        }
    //          把FB_看得到的投票的列表==========================================================================================================
    //          把FB_看得到的投票的列表==========================================================================================================



    
    public void OpenGiftBox2(){
        // The gift box gets every pending request unfiltered. The vote path keeps only requests
        // whose object id equals VOTE_REQUEST_ID; for example, 3 pending with 1 vote gives a popup
        // listing 1, and 0 votes gives no popup. Any other tag does nothing.
        if(Current_Sending == "Reply_FdPoint_Open"){
            getGiftController.Setup(SA_Singleton<SPFacebook>.instance.AppRequests);
            Uicenter("GiftBox");
        }else if(Current_Sending == "Vote_Request_Open"){
            List<FB_AppRequest> voteRequests = new List<FB_AppRequest>();
     
            foreach (FB_AppRequest request in SA_Singleton<SPFacebook>.instance.AppRequests) {

                if(request.Object != null && request.Object.Id  == VOTE_REQUEST_ID){
                    voteRequests.Add(request);
                }

            }

            if(voteRequests.Count> 0) PopUpBoxScript.CallPopVoteRequestBox(voteRequests);

        }

    }

    //          把FB_看收到的FP列表，選擇收到的FP==========================================================================================================
    //          把FB_看收到的FP列表，選擇收到的FP==========================================================================================================
    
    public void SelectFriend(string fd_id){
        // Rejects duplicates and logs an error, so each id appears at most once and the send
        // arrays have no repeats.
        if(!targetList.Contains(fd_id)){
            targetList.Add (fd_id);
        }else{
            Debug.LogError("Friend Repeated");
        }
    }
    
    /// <summary>
    /// Removing an id that is not selected only logs an error.
    /// </summary>
    public void DeSelectFriend(string fd_id){
        if(targetList.Contains(fd_id)){
            targetList.Remove (fd_id);
        }else{
            Debug.LogError("This Friend is not selected");
        }
    }
    
    
    
    //          把FB_送FP==========================================================================================================
    //          把FB_送FP==========================================================================================================
    
    
    
    
     public void Post(){
        // Posts a screenshot without touching Current_Sending or postHaveReward, so OnPost uses
        // whatever values were last set.
        StartCoroutine (post());
     }
     /// <summary>
     /// Waiting for the end of the frame lets rendering finish before ReadPixels copies the whole
     /// screen into an RGB24 texture with mipmaps. The result of the post arrives in OnPost.
     /// </summary>
     private IEnumerator post() {
           // 原始寫法，因為必須知道截圖則需要截圖再拿出來用==================
           yield return new WaitForEndOfFrame();                                                                                            
           Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24,true);                                  
           screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);                                                               
           screenTexture.Apply();             
           SA_Singleton<SPFacebook>.instance.PostImage("Hey, This is my company!",  screenTexture);
           // 原始寫法，因為必須知道截圖則需要截圖再拿出來用==================
    }


    //          把FB_登入==========================================================================================================

     void connect(){
    // The login result arrives in OnAuth, which sets IsAuntificated.
    SA_Singleton<SPFacebook>.instance.Login();
}

    //          把FB_登入==========================================================================================================






    //           把FB_send更新好友列表==========================================================================================================
   
    
        private void getFriendList(){
            // When logged in, attaches the one-shot handler before starting the load. Otherwise it
            // only starts a login, and the board does not open until the user tries again.
            if(IsAuntificated){
          SPFacebook.OnFriendsDataRequestCompleteAction += OnFriendsDataLoaded;
          SA_Singleton<SPFacebook>.instance.LoadFrientdsInfo(5);
            } else {
            connect();
            }

        }



    //          把FB_send更新好友列表==========================================================================================================





    //           把FB_put更新自己的禮物列表==========================================================================================================
    

  public void RetriveAppRequests() {
    // Same one-shot pattern: OnAppRequestsLoaded detaches itself and then builds the view that the
    // current tag names.
    if(IsAuntificated){
        SPFacebook.OnAppRequestsLoaded      += OnAppRequestsLoaded;
        SA_Singleton<SPFacebook>.instance.LoadPendingRequests();
    } else {
        connect();
    }
   
  }


       // put剩餘之FP

        public void SendItem() {
            // Does nothing when no friend is selected. The "Reply_FdPoint" tag makes OnSendRequest
            // notify returnBox on success.
            if(IsAuntificated){
                if(targetList.Count > 0){
                    Current_Sending = "Reply_FdPoint";
                    SA_Singleton<SPFacebook>.instance.SendGift("Sample Titile", "Sample message", FRIEND_POINT_ID, FRIEND_POINT_DATA, targetList.ToArray());
                }
            } else {
                connect();
            }
        }




    
    /// <summary>
    /// Same as SendItem but sends to the caller's list instead of targetList.
    /// </summary>
    public void SendItem_single( List<string> oneList){
        Debug.Log("GG1");
        if(IsAuntificated){
            if(oneList.Count > 0){
                Current_Sending = "Reply_FdPoint";
                Debug.Log("GG2");
                SA_Singleton<SPFacebook>.instance.SendGift("Sample Titile", "Sample message", FRIEND_POINT_ID, FRIEND_POINT_DATA, oneList.ToArray());
            }
        } else {
            connect();
        }
    }
    
    
    
    
        /// <summary>
        /// Sent with the vote object id. If at least one recipient is returned, OnSendRequest locks
        /// the campaign reward for 24 hours.
        /// </summary>
        public void SendVoteRequest(){
            if(IsAuntificated){
                if(targetList.Count > 0){
                    Current_Sending = "Vote_Request";
                    SA_Singleton<SPFacebook>.instance.AskGift("Need Support!", "I need your support In my campaign", VOTE_REQUEST_ID, VOTE_REQUEST_DATA, targetList.ToArray());
                }
            } else {
                connect();
            }
        }





     
        /// <summary>
        /// The recipient count needed for the reward is checked later in OnSendRequest.
        /// </summary>
        private void AppRequest() {
            if(IsAuntificated){
            SA_Singleton<SPFacebook>.instance.AppRequest("Come play this great game!");
           } else {
               connect();
           }
        }      
   
    



      
        /// <summary>
        /// Deletes every pending request that is in CREATED state and carries the friend-point id;
        /// other requests are left alone. Each deletion reports to OnDeleteRequestFinished.
        /// </summary>
        public void GetALLGift() {
            Debug.Log("I Know");
            foreach (FB_AppRequest request in SA_Singleton<SPFacebook>.instance.AppRequests) {

                if(request.State == FB_AppRequestState.CREATED){
                    if(request.Object != null){
                        if(request.Object.Id == FRIEND_POINT_ID){
                            Debug.Log("Sending");
                            request.OnDeleteRequestFinished += OnDeleteRequestFinished;
                            request.Delete();
                        }
                    }
                }

            }
        }
    
        /// <summary>
        /// Marks the session as logged in only if the plugin already reports a login. A failed
        /// check leaves the flag unchanged.
        /// </summary>
        void OnInit() {
        if(SA_Singleton<SPFacebook>.instance.IsLoggedIn) {

              IsAuntificated = true;

        } else {

        }
                                                
    }
    
    
    /// <summary>
    /// On the first successful login, setting 1250 is still 0; it is set to 1 before the effects
    /// play, so later auth callbacks skip the bonus. The badge gets a particle burst and diamond
    /// icons, then shrinks to zero over 0.6 s and is deactivated.
    /// </summary>
    void OnAuth(FB_Result result) {
        if(SA_Singleton<SPFacebook>.instance.IsLoggedIn) {

            IsAuntificated = true;

            DataObject.UserProfile userProfile  = StaticHelper.GetUserProfile ();

            int FbGemFlag = (int)userProfile.getUserSettingMap () [1250].getItemValue ();
            if (FbGemFlag == 0) {
                userProfile.getUserSettingMap () [1250].setItemValue (1);


                GameObject gm = Instantiate (Resources.Load("Melsatix/particle/GemBusrt")) as GameObject;
                gm.transform.position = FB_20Gem.transform.position + Vector3.zero;
                gm.GetComponent<ParticleSystem>().Play();
                // Destroys the burst after one particle lifetime, so it is removed once its
                // particles have played out.
                Destroy(gm,gm.GetComponent<ParticleSystem>().startLifetime);
                IconEmitter.GetInstance().Edmit_Diamond_2D(FB_20Gem.GetComponent<RectTransform>(), 20 , 5 ,0.4f,1f);

                LeanTween.scale( FB_20Gem , Vector3.zero , 0.6f).setOnComplete ( () => {
                  
                    FB_20Gem.SetActive (false);
                  });

            } else {

            }

        } else {

        }
        
        
        
    }

    /// <summary>
    /// Detaches itself first so a later load does not run this twice. On success every friend id is
    /// added, so the board opens with all friends selected. On failure the loaded flag stays false,
    /// and the next opening tries again.
    /// </summary>
    void OnFriendsDataLoaded(FB_Result res) {
        SPFacebook.OnFriendsDataRequestCompleteAction -= OnFriendsDataLoaded;
        
        
        
        if(res.Error == null) {
            IsFrindsInfoLoaded = true;
            
            foreach(FB_UserInfo user in SA_Singleton<SPFacebook>.instance.friendsList) {

                this.targetList.Add(user.Id);
                
            }
            OpenFriendBoard2();
        }else{
            Debug.Log("Opps, friends data load failed, something was wrong");
        }   
    }
    
    /// <summary>
    /// Detaches after handling whether the result succeeded or failed, so each RetriveAppRequests
    /// call is answered once.
    /// </summary>
    void OnAppRequestsLoaded(FB_Result result) {
        
        if(result.Error == null) {
            OpenGiftBox2();
        } else {

        }
        
        SPFacebook.OnAppRequestsLoaded -= OnAppRequestsLoaded;
    }



   /// <summary>
   /// The two blocks are checked separately. An invite needs at least 10 recipients: 10 gives 10
   /// gems and a 24-hour lock in setting 1252, while 9 gives nothing and leaves the reward
   /// available. Vote and friend-point sends need at least 1 recipient.
   /// </summary>
   void OnSendRequest(FB_AppRequestResult result) {
        DataObject.UserProfile userProfile  = StaticHelper.GetUserProfile ();



        if(result.Recipients.Count >= 10 && Current_Sending == "Invite_Gem"){
            StaticHelper.addUserProfileValue_Gem(10);
       
            // Unlock time is UnbiasedTime's now plus 24 hours, stored as an OLE Automation date so
            // timer can rebuild it with FromOADate.
            DateTime timePoint = UnbiasedTime.Instance.Now() + new TimeSpan(24 , 00  , 00); //设置时间 
            userProfile.getUserSettingMap () [1252].setItemValue( timePoint.ToOADate() );  

			lockFB_invite_Gem();
		}


        if(result.Recipients.Count >= 1){
            
            if(Current_Sending == "Vote_Request"){ // 投票完畢鎖住 24h
                DateTime timePoint = UnbiasedTime.Instance.Now() + new TimeSpan(24 , 00  , 00); //设置时间 
                userProfile.getUserSettingMap () [1255].setItemValue( timePoint.ToOADate() );  
                lockRaiseCampaign();
            }

            if(Current_Sending == "Reply_FdPoint"){ 
                if(returnBox != null){
                   returnBox.Send_Success ();
                   returnBox = null;
                }
            }
        }

        Debug.Log(result.Recipients.Count);
    }




    /// <summary>
    /// Only logs the result; no point value is changed in this method.
    /// </summary>
    void OnDeleteRequestFinished(FB_Result res) {
        if (res.Error == null) {
            Debug.Log("Friend Point +50");
        }else{
            Debug.Log(res.Error);
        }
    }




/// <summary>
/// Only a successful post with postHaveReward set stores a 24-hour unlock time in setting 1253 and
/// locks the post reward. A failure changes nothing.
/// </summary>
void OnPost(FB_PostResult res) {
   DataObject.UserProfile userProfile  = StaticHelper.GetUserProfile ();


   if(res.IsSucceeded) {  

       if(postHaveReward){
            DateTime timePoint = UnbiasedTime.Instance.Now() + new TimeSpan(24 , 00  , 00); //设置时间 
           userProfile.getUserSettingMap () [1253].setItemValue (timePoint.ToOADate ());
           lockFB_post ();
       }
    }
    else {

    }
}
//          把FB_送FP==========================================================================================================



    #region Twitter

   

     void OnTwitterInitedAction(TWResult result) {
        // Sets the Twitter flag on a successful init; a failure leaves it unchanged.
        if(result.IsSucceeded) {

            Is_Twitter_Auntificated = true;
        } else {

        }
    }



    /// <summary>
    /// Mirrors OnAuth using setting 1251 and the Twitter badge, so the first-login bonus effects
    /// play once per profile.
    /// </summary>
    void OnAuthCompleteAction(TWResult result) {
        if(result.IsSucceeded) {

            Is_Twitter_Auntificated = true;

            DataObject.UserProfile userProfile  = StaticHelper.GetUserProfile ();

            int TwGemFlag = (int)userProfile.getUserSettingMap () [1251].getItemValue ();
            if (TwGemFlag == 0) {
                userProfile.getUserSettingMap () [1251].setItemValue (1);

                GameObject gm = Instantiate (Resources.Load("Melsatix/particle/GemBusrt")) as GameObject;
                gm.transform.position = TW_20Gem.transform.position + Vector3.zero;
                gm.GetComponent<ParticleSystem>().Play();
                Destroy(gm,gm.GetComponent<ParticleSystem>().startLifetime);
                IconEmitter.GetInstance().Edmit_Diamond_2D(TW_20Gem.GetComponent<RectTransform>(), 20 , 5 ,0.4f,1f);
                LeanTween.scale( TW_20Gem , Vector3.zero , 0.6f).setOnComplete ( () => {
                 
                    TW_20Gem.SetActive (false);
                });
            } else {

            }

        }
    }




    
     /// <summary>
     /// Ignored while locked. The posting result comes back in OnPostingCompleteAction.
     /// </summary>
     public void SendInvite_TW() {
           if( !TW_Invite_Locked) {
             Current_Sending = "TW_post";
             StartCoroutine(PostScreenshot());
           }
    }

    /// <summary>
    /// Same screen capture as post but without mipmaps. The texture is destroyed right after Post
    /// returns.
    /// </summary>
    IEnumerator PostScreenshot() {
        yield return new WaitForEndOfFrame();
        
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        
        tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
        tex.Apply();

            AndroidTwitterManager.instance.Post("My app ScreehShot", tex);
        
        Destroy(tex);
    }


    /// <summary>
    /// Every successful Twitter post, whatever Current_Sending holds, adds 10 gems, stores a
    /// 24-hour unlock time in setting 1254 and locks the reward.
    /// </summary>
    void OnPostingCompleteAction(TWResult result) {
        DataObject.UserProfile userProfile  = StaticHelper.GetUserProfile ();


            if(result.IsSucceeded) {        
            StaticHelper.addUserProfileValue_Gem(10);

            DateTime timePoint = UnbiasedTime.Instance.Now() + new TimeSpan(24 , 00  , 00); //设置时间 
            userProfile.getUserSettingMap () [1254].setItemValue (timePoint.ToOADate ());
            lockTW_invite();
        } else {

        }
    }




    #endregion




    /// <summary>
    /// The result arrives in OnAuthCompleteAction.
    /// </summary>
    public void Login_TW(){
        SA_Singleton<AndroidTwitterManager>.instance.AuthenticateUser();
    }




    /// <summary>
    /// Shows a full 24:00:00 countdown straight away; timer later replaces it with the real
    /// remaining time. The invite reward then stays locked until timer sees its stored time pass.
    /// </summary>
    void lockFB_invite_Gem(){
        FB_Invite_gem_timer.GetComponent<TextInputter> ().PutText (0, new TimeSpan (24, 0, 0) , 0);

        if (FB_Invite_gem_bonus.activeSelf) {
            FB_Invite_gem_bonus.SetActive (false);
        }
        
        if (!FB_Invite_gem_timer.activeSelf) {
            FB_Invite_gem_timer.SetActive (true);
        }
        
        FB_Invite_gem_Locked = true;

        // Starts timer only when no call is already pending, so one Invoke chain serves all four
        // locks.
        if(!IsInvoking("timer")){
            timer ();
        }



    }

    /// <summary>
    /// Undoes lockFB_invite_Gem: the bonus panel is shown, the countdown is hidden, and
    /// SendInvite_gems works again.
    /// </summary>
    void releaseFB_invite_Gem(){
        if (!FB_Invite_gem_bonus.activeSelf) {
            FB_Invite_gem_bonus.SetActive (true);
        }
        
        if (FB_Invite_gem_timer.activeSelf) {
            FB_Invite_gem_timer.SetActive (false);
        }
        
        FB_Invite_gem_Locked = false;
    }
    

    
    /// <summary>
    /// Same pattern as lockFB_invite_Gem for the post reward, whose unlock time is in setting 1253.
    /// </summary>
    void lockFB_post(){
        FB_post_timer.GetComponent<TextInputter> ().PutText (0, new TimeSpan (24, 0, 0) , 0);
        
        if (FB_post_bonus.activeSelf) {
            FB_post_bonus.SetActive (false);
        }
        
        if (!FB_post_timer.activeSelf) {
            FB_post_timer.SetActive (true);
        }
        
        FB_post_Locked = true;
        
        if(!IsInvoking("timer")){
            timer ();
        }
        
        
        
    }
    
    /// <summary>
    /// Re-enables the rewarded SendPost path.
    /// </summary>
    void releaseFB_post(){
        if (!FB_post_bonus.activeSelf) {
            FB_post_bonus.SetActive (true);
        }
        
        if (FB_post_timer.activeSelf) {
            FB_post_timer.SetActive (false);
        }
        
        FB_post_Locked = false;
    }


    /// <summary>
    /// Same pattern for the Twitter post reward, whose unlock time is in setting 1254.
    /// </summary>
    void lockTW_invite(){
        TW_Invite_timer.GetComponent<TextInputter> ().PutText (0, new TimeSpan (24, 0, 0) , 0);
        
        if (TW_Invite_bonus.activeSelf) {
            TW_Invite_bonus.SetActive (false);
        }
        
        if (!TW_Invite_timer.activeSelf) {
            TW_Invite_timer.SetActive (true);
        }
        
        TW_Invite_Locked = true;
        
        if(!IsInvoking("timer")){
            timer ();
        }
        
        
        
    }
    
    /// <summary>
    /// Re-enables SendInvite_TW.
    /// </summary>
    void releaseTW_invite(){
        if (!TW_Invite_bonus.activeSelf) {
            TW_Invite_bonus.SetActive (true);
        }
        
        if (TW_Invite_timer.activeSelf) {
            TW_Invite_timer.SetActive (false);
        }
        
        TW_Invite_Locked = false;
    }





    /// <summary>
    /// Same pattern for the campaign reward, whose unlock time is in setting 1255.
    /// </summary>
    void lockRaiseCampaign(){
        Raise_Campaign_timer.GetComponent<TextInputter> ().PutText (0, new TimeSpan (24, 0, 0) , 0);
        
        if (Raise_Campaign_bonus.activeSelf) {
            Raise_Campaign_bonus.SetActive (false);
        }
        
        if (!Raise_Campaign_timer.activeSelf) {
            Raise_Campaign_timer.SetActive (true);
        }
        
        Raise_Campaig_Locked = true;
        
        if(!IsInvoking("timer")){
            timer ();
        }
        
        
        
    }
    
    /// <summary>
    /// Clears the campaign flag. No method shown here checks that flag before sending, so it only
    /// affects the panels and the timer chain.
    /// </summary>
    void releaseRaiseCampaign(){
        if (!Raise_Campaign_bonus.activeSelf) {
            Raise_Campaign_bonus.SetActive (true);
        }
        
        if (Raise_Campaign_timer.activeSelf) {
            Raise_Campaign_timer.SetActive (false);
        }
        
        Raise_Campaig_Locked = false;
    }

    /// <summary>
    /// For each locked reward, remaining time is stored time minus now; for example, stored 10:00
    /// and now 09:30 shows 00:30:00. At or after 10:00 the reward is released. This work happens
    /// only while the panel is showing.
    /// </summary>
    void timer(){
        

        if (isShowing) {
            DataObject.UserProfile userProfile  = StaticHelper.GetUserProfile ();


            if (FB_Invite_gem_Locked) {

                DateTime rightNow = UnbiasedTime.Instance.Now();
                DateTime timePoint = DateTime.FromOADate(userProfile.getUserSettingMap () [1252].getItemValue ());
                if (rightNow < timePoint) {
                    TimeSpan timeCountDown = timePoint - rightNow;
                    FB_Invite_gem_timer.GetComponent<TextInputter> ().PutText (0, timeCountDown , 0);
                } else {
                    releaseFB_invite_Gem ();
                }

            }
            if (FB_post_Locked) {
                DateTime rightNow = UnbiasedTime.Instance.Now();
                DateTime timePoint = DateTime.FromOADate(userProfile.getUserSettingMap () [1253].getItemValue ());
                if (rightNow < timePoint) {
                    TimeSpan timeCountDown = timePoint - rightNow;
                    FB_post_timer.GetComponent<TextInputter> ().PutText (0, timeCountDown , 0);
                } else {
                    releaseFB_post ();
                }

            }
            if (TW_Invite_Locked) {
                DateTime rightNow        = UnbiasedTime.Instance.Now();
                DateTime timePoint       = DateTime.FromOADate(userProfile.getUserSettingMap () [1254].getItemValue ());
                if (rightNow < timePoint) {
                    TimeSpan timeCountDown = timePoint - rightNow;
                    TW_Invite_timer.GetComponent<TextInputter> ().PutText (0, timeCountDown , 0);
                } else {
                    releaseTW_invite ();
                }
            }

            if (Raise_Campaig_Locked) {

                DateTime rightNow = UnbiasedTime.Instance.Now();
                DateTime timePoint = DateTime.FromOADate(userProfile.getUserSettingMap () [1255].getItemValue ());
                if (rightNow < timePoint) {
                    TimeSpan timeCountDown = timePoint - rightNow;
                    Raise_Campaign_timer.GetComponent<TextInputter> ().PutText (0, timeCountDown , 0);
                } else {
                    releaseRaiseCampaign ();
                }
                
            }

        }


        // Rescheduling does not depend on isShowing, so the chain keeps running while the panel is
        // closed. It stops only when all four locks are released, and a later lock method starts
        // it again.
        if (FB_Invite_gem_Locked || FB_post_Locked || TW_Invite_Locked || Raise_Campaig_Locked) {
           
            
            Invoke ("timer" , 0.95f);
        }

    }




    /// <summary>
    /// LogTest replaces the debug text, while LogTest_add appends to it.
    /// </summary>
    public void LogTest(string _s){
        _T.text = _s;
    }
    
    public void LogTest_add(string _s){
        _T.text += _s;
    }




    
    /// <summary>
    /// Backing field for GetInstance, overwritten by each Awake.
    /// </summary>
    static FBbookManager Instance;
}
