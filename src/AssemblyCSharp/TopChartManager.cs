/*
 * Drives a three-page leaderboard popup. On Setup it fills the player's own row, posts the
 * player's three scores to the server, downloads the page-1 ranking, and slides the panel in once
 * that first download ends. pageId (1 to 3) selects which score, title, header text and tab are
 * shown. ChangePage reuses each page's downloaded text after its first fetch, using the isGet
 * flags. PreOpen must run before Opening so the panel starts off-screen; Closing slides it away
 * and destroys the object. Side actions change the speaker character, display name and flag, write
 * each one back into the user profile settings and redraw it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine.EventSystems;
using DataObject;
namespace AssemblyCSharp
{
	public class TopChartManager:MonoBehaviour{
		public Text topic;
        public GameObject selectedNetWorth;
		public GameObject selectedBoss;
        public GameObject selectedBlackJack;
        public Image[] tabEnable;
        public Text playerName;
        public Text playerRank;
        public Text playerScore;
        public Text playerScoreTitle;
        public Image playerIcon;
        public RectTransform Movable;

        public ImageTextLinker2D ITL;
		public ImageTextLinker2D Flag_ITL;
		public LeaderController controller;
		public RectTransform Loading;
        /// <summary>
        /// Set once a page's ranking text has arrived. After that, ChangePage hands the cached
        /// string to the controller instead of starting another download.
        /// </summary>
        private bool isGetNetWorth=false;
        private bool isGetSuperBoss=false;
        private bool isGetBlackJack=false;
        private bool isSendNetWorth=false;
        private bool isSendSuperBoss=false;
        private bool isSendBlackJack=false;
        /// <summary>
        /// True from Setup until the first net-worth download finishes, so only that download
        /// triggers the slide-in animation.
        /// </summary>
        private bool isOpening;
        /// <summary>
        /// Raw ranking text per page, passed to controller.Setup with the matching page number 1, 2
        /// or 3.
        /// </summary>
        private string NetWorth_data;
        private string SuperBoss_data;
        private string BlackJack_data;
        /// <summary>
        /// Current page: 1, 2 or 3. Any other value sets no score or header text in dataInput and
        /// loads no list in ChangePage.
        /// </summary>
        private int pageId = 1;
		private SwapStaffPageManager swapStaffPageManager;
		/// <summary>
		/// pageId is reset before dataInput so the player row shows page 1, and scores are posted
		/// before the ranking is requested. HideList clears any previous list until the download
		/// calls controller.Setup.
		/// </summary>
		public void Setup(){
			Flag_ITL.gameObject.SetActive(false);
            isOpening = true;            
			pageId = 1;
            dataInput();
            Sending();

			controller.HideList();
			GetNetWorth_data();
			ITL.OnlyOneActive(0);
			Loading.gameObject.SetActive(true);
		}
		/// <summary>
		/// Puts the canvas at the origin on the UI camera and parks Movable 3000 units up, so
		/// Opening's 0.4 s tween to y 60 reads as a drop-in.
		/// </summary>
		public void PreOpen(){
			this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
            this.GetComponent<Canvas>().overrideSorting = true;
            this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);

            Movable.anchoredPosition3D = new Vector3(0.0f,3000.0f,0.0f);
		}
		public void Opening(){
			LeanTween.moveY(Movable, 60f, 0.4f).setEase(LeanTweenType.easeOutCubic);
            SoundFXManager.GetInstance().PlayPopUpCute();
        }
		/// <summary>
		/// The object is destroyed only in the tween's completion callback, after the slide to y
		/// 2000 ends.
		/// </summary>
		public void Closing(){
			LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
				GameObject.Destroy(this.gameObject);
			});
		}
        public void Exit(){
            PopUpBoxScript.KillPopRankChange();
            SoundFXManager.GetInstance().PlayPopExit();
        }
		/// <summary>
		/// Fills the player row for the current pageId. Pages 1 and 3 show settings item 1506 or
		/// 1550 through FormatCostNoSign, and page 2 shows the raw calTotalStaff count. The rank
		/// stays "-" until SetRank supplies one.
		/// </summary>
		void dataInput(){
            UserProfile userProfile = StaticHelper.GetUserProfile();
            playerName.text = userProfile.getUserDisplayName();
			if (pageId == 1) {
				playerScore.text = FormatUtils.FormatCostNoSign(StaticHelper.getUserSettingMapItem(1506).getItemValue());
            
			} else if (pageId == 2) {
				playerScore.text =calTotalStaff().ToString();
			} else if (pageId == 3) {
				playerScore.text =FormatUtils.FormatCostNoSign(StaticHelper.getUserSettingMapItem(1550).getItemValue());
            
			}
			
			if (pageId == 1) {
                playerScoreTitle.text = GameText.getInstance().langMap[100269];
            } else if (pageId == 2) {
                playerScoreTitle.text = GameText.getInstance().langMap[100270];
            } else if (pageId == 3) {
                playerScoreTitle.text = GameText.getInstance().langMap[100271];
            }
            playerScoreTitle.text = playerScoreTitle.text + ":";
            playerRank.text = "-";
            ChangeSpeaker();
            // Slot 1 of ITL holds the flag sprite chosen by settings item 4502; PressFlag redraws
            // the same slot.
            ITL.ChangeSpriteWithSize(1, (int)userProfile.getUserSettingMap()[4502].getItemValue());
            // The slot-0 text is the shared string 102010 followed by a page-specific string.
            if (pageId == 1) {
                ITL.PutText(0, GameText.getInstance().langMap[102010] + " " + GameText.getInstance().langMap[102009]);
            } else if (pageId == 2) {
                ITL.PutText(0, GameText.getInstance().langMap[102010] + " " + GameText.getInstance().langMap[102007]);
            } else if (pageId == 3) {
                ITL.PutText(0, GameText.getInstance().langMap[102010] + " " + GameText.getInstance().langMap[102008]);
            }			
        }
		/// <summary>
		/// Rebuilds the title for the current page and replaces the "-" placeholder with the rank
		/// formatted by MelsatixUtils.rankNumber.
		/// </summary>
		public void SetRank(int the_rank){
            if (pageId == 1) {
            	playerScoreTitle.text = GameText.getInstance().langMap[100269];
            } else if (pageId == 2) {
            	playerScoreTitle.text = GameText.getInstance().langMap[100270];
            } else if (pageId == 3) {
            	playerScoreTitle.text = GameText.getInstance().langMap[100271];
            }
            playerScoreTitle.text = playerScoreTitle.text + ":";
            playerRank.text = MelsatixUtils.rankNumber(the_rank);
        }
		/// <summary>
		/// Settings item 4501 holds the CEO as staff id minus one, so the employee map is read at
		/// ceoId + 1; a stored 4 reads employee 5. Rarity above 1 uses characterStandSC at index
		/// ceoId. Otherwise it uses the minion sprite at common face id minus one, so face id 3
		/// gives item 2.
		/// </summary>
		public void ChangeSpeaker(){
			int ceoId=(int)StaticHelper.GetUserProfile().getUserSettingMap()[4501].getItemValue();
			UserEmployee myEmployee=StaticHelper.GetUserProfile().getUserEmployeeMap()[ceoId+1];
			if (myEmployee.getEmployeeRarity() > 1) {
				ITL.ChangeSpriteWithSize(0, SpriteChooserHelper.GetInstance().characterStandSC.item[ceoId]);
			} else {
				ITL.ChangeSpriteWithSize(0, SpriteChooserHelper.GetInstance().minionStandSC.item[myEmployee.getEmployeeCommonFaceId()-1]);
			}
			// On iPhone, or when isIOSCharMode is set, ceoId 0 is replaced by minion sprite 13,
			// overriding the sprite picked above.
			if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance ().isIOSCharMode) {
				if (ceoId == 0) {
					ITL.ChangeSpriteWithSize(0, SpriteChooserHelper.GetInstance().minionStandSC.item[13]);
				}
			}
		}
        /// <summary>
        /// Returns without a request once the page-1 text is cached.
        /// </summary>
        public void GetNetWorth_data()
        {
            if (isGetNetWorth)
            {
                return;
            }
            StartCoroutine(Download_NetWorthData());
        }
        /// <summary>
        /// Shows Loading and waits for the GET. It then caches the text and marks it fetched
        /// whether or not data.error is null, so later page switches reuse that text. Finally it
        /// fills controller page 1 and, on the first run after Setup, starts the slide-in.
        /// </summary>
        IEnumerator Download_NetWorthData()
        {
			Loading.gameObject.SetActive(true);
			string server_url = "http://203.0.113.10/tower/moneyrank_get.php?";
            WWW data = new WWW(server_url);
            yield return data;
				if (data.error == null) {				
				Debug.Log(data.text.ToString());
			}
            NetWorth_data = data.text;
            isGetNetWorth = true;
			controller.Setup(1, data.text.ToString());
            if (isOpening)
            {
                Opening();
                isOpening = false;
            }
			Loading.gameObject.SetActive(false);
        }
        public void GetSuperBoss_data()
        {
            if (isGetSuperBoss)
            {
                return;
            }
            StartCoroutine(Download_SuperBossData());
        }
        /// <summary>
        /// Same flow as the net-worth download, for page 2, but it never starts the opening
        /// animation, since only page 1 is loaded during Setup.
        /// </summary>
        IEnumerator Download_SuperBossData()
        {
			Loading.gameObject.SetActive(true);
            string server_url = "http://203.0.113.10/tower/bossrank_get.php?";
            WWW data = new WWW(server_url);
            yield return data;
            if (data.error == null)
            {
                Debug.Log((data.text.ToString()));
            }
            SuperBoss_data = data.text;
            isGetSuperBoss = true;
			controller.Setup(2, data.text.ToString());
			Loading.gameObject.SetActive(false);
        }
        public void GetBlackJack_data()
        {
            if (isGetBlackJack)
            {
                return;
            }
            StartCoroutine(Download_BlackJackData());
        }
        /// <summary>
        /// Page-3 counterpart of the downloads above, also caching the text regardless of
        /// data.error.
        /// </summary>
        IEnumerator Download_BlackJackData()
        {
			Loading.gameObject.SetActive(true);
            string server_url = "http://203.0.113.10/tower/blackjack_get.php?";
            WWW data = new WWW(server_url);
            yield return data;
            if (data.error == null)
            {
                Debug.Log((data.text.ToString()));
            }
            BlackJack_data = data.text;
            isGetBlackJack = true;
			controller.Setup(3, data.text.ToString());
			Loading.gameObject.SetActive(false);
        }
		/// <summary>
		/// Choosing the page already shown returns early and leaves the list as it is. Otherwise it
		/// hides the list, rebuilds the player row, activates tab pageId minus one, and fills the
		/// list from cache or from a new download once that arrives.
		/// </summary>
		public void ChangePage(int id){
			if (pageId == id) {
				return;
			}
			controller.HideList();
			pageId = id;
			dataInput();
			if (pageId == 1) {
				ITL.OnlyOneActive(0);
				if(isGetNetWorth){
					controller.Setup(1, NetWorth_data);
				}else{
					GetNetWorth_data();
				}
			}else if(pageId == 2){
				ITL.OnlyOneActive(1);
				if(isGetSuperBoss){
					controller.Setup(2, SuperBoss_data);
				}else{
					GetSuperBoss_data();
				}
			}else if (pageId == 3) {
				ITL.OnlyOneActive(2);
				if(isGetBlackJack){
					controller.Setup(3, BlackJack_data);
				}else{
					GetBlackJack_data();
				}
			}
		}
        public void PressExit()
        {
            Exit();
        }
		/// <summary>
		/// Loads the SwapStaffPage prefab only when no reference is held yet. It stretches the page
		/// across Canvas_Main with zero offsets and keeps the reference so later calls reuse it.
		/// </summary>
		public void AssignChar(){
            SoundFXManager.GetInstance().PlayPopUpCute();
            SoundFXManager.GetInstance().PlayPopUpCute();
            if (swapStaffPageManager == null) {
                GameObject forPopNormal=((GameObject) GameObject.Instantiate(Resources.Load("Melranor/SwapStaffPage_Pf"))) as GameObject;
                forPopNormal.transform.parent = (BigUIScript.GetInstance().Canvas_Main);
                forPopNormal.transform.localScale = Vector3.one;
                forPopNormal.GetComponent<RectTransform>().offsetMax=Vector2.zero;
                forPopNormal.GetComponent<RectTransform>().offsetMin=Vector2.zero;
                forPopNormal.transform.localPosition = Vector3.zero;			
			
                swapStaffPageManager= forPopNormal.GetComponent<SwapStaffPageManager>();
                SoundFXManager.GetInstance().PlayPopBright();
            }
			
			// The chosen staff id is stored minus one in item 4501, matching the plus one that
			// ChangeSpeaker adds back; picking staff 5 stores 4 and shows employee 5.
			swapStaffPageManager.SetUpII (EmployeeAssignMode.CEOHead, delegate(int staffId) {
				StaticHelper.GetUserProfile().getUserSettingMap()[4501].setItemValue(staffId-1);
				Debug.Log(StaticHelper.getUserSettingMapItem(4501).getItemValue());
				ChangeSpeaker();
			});
		
		}
		public void ChangeName(){
            SoundFXManager.GetInstance().PlayPopUpCute();
            // Only the name label is refreshed here; scores posted by Sending in Setup carried the
            // name current at that time.
            PopUpBoxScript.CallOutChangePlayerName(delegate ()
            {
                playerName.text = StaticHelper.GetUserProfile().getUserDisplayName();
            });		
		}
		/// <summary>
		/// Shows the flag picker and slides its first rect from y 2000 to 0 over 0.5 s; OutFlag
		/// reverses this and hides the picker on completion.
		/// </summary>
		public void ChangeFlag(){
			Flag_ITL.gameObject.SetActive(true);
			LeanTween.moveY(Flag_ITL.RectItem[0], 0.0f, 0.5f).setEase(LeanTweenType.easeOutCubic).setFrom(2000.0f);		
		}
		/// <summary>
		/// Writes the id into item 4502 before redrawing ITL slot 1 from that same item, then
		/// closes the picker.
		/// </summary>
		public void PressFlag(int id){
			StaticHelper.GetUserProfile().getUserSettingMap ()[4502].setItemValue (id);
			ITL.ChangeSpriteWithSize(1, (int)StaticHelper.GetUserProfile().getUserSettingMap()[4502].getItemValue());			
			OutFlag();
		}
		public void OutFlag(){
			LeanTween.moveY(Flag_ITL.RectItem[0], 2000.0f, 0.5f).setEase(LeanTweenType.easeInCubic).setFrom(0.0f).setOnComplete(()=>{
				Flag_ITL.gameObject.SetActive(false);
			});			
		}
        /// <summary>
        /// Posts the three scores one after another. Each request is started without being awaited,
        /// so no response or error is read here.
        /// </summary>
        public void Sending()
        {
            SendScore_NewWorth();
            SendScore_SuperBoss();
            SendScore_BlackJack();
        }
        /// <summary>
        /// Sends the game id, the score from item 1506, the display name, the CEO id (item 4501)
        /// and the country id (item 4502). The value field is an MD5 digest of the score text, the
        /// gateway string and the id joined in that order, so changing the score or id changes the
        /// digest.
        /// </summary>
        public void SendScore_NewWorth()
        {

            Debug.Log("Send NewWorth");
            ObscuredInt Score = (ObscuredInt)((int)StaticHelper.getUserSettingMapItem(1506).getItemValue());
            string gateway = "SCORE_SECRET_PLACEHOLDER";         
           	string nick = StaticHelper.GetUserProfile().getUserDisplayName();
			ObscuredInt ceo_id=(ObscuredInt)(int)StaticHelper.getUserSettingMapItem(4501).getItemValue();
			ObscuredInt country_id=(ObscuredInt)(int)StaticHelper.GetUserProfile().getUserSettingMap() [4502].getItemValue();	
            // Create a form object for sending high score data to the server
            WWWForm form = new WWWForm();
            string id = StaticHelper.GetUserProfile().getUserGameID().ToString();
            form.AddField("id", id);
            form.AddField("score", (int)Score);
            form.AddField("name", nick);
			form.AddField("ceoid", (int)ceo_id);
			form.AddField("countryid", (int)country_id);
            string hash = Md5Functions.ComputeHash(Score.ToString() + gateway + id);
            form.AddField("value", hash);
			string server_url = "http://203.0.113.10/tower/moneyrank_submit.php?";
            WWW post = new WWW(server_url, form);
            isSendNetWorth = true;
        }
        /// <summary>
        /// Same fields and digest as the page-1 submit, but the score is the calTotalStaff count
        /// rather than a settings item.
        /// </summary>
        public void SendScore_SuperBoss()
        {
            Debug.Log("Send SuperBoss");
            ObscuredInt Score = (ObscuredInt)calTotalStaff();
            string gateway = "SCORE_SECRET_PLACEHOLDER";        
           	string nick =StaticHelper.GetUserProfile().getUserDisplayName();
			ObscuredInt ceo_id=(ObscuredInt)(int)StaticHelper.getUserSettingMapItem(4501).getItemValue();
			ObscuredInt country_id=(ObscuredInt)(int)StaticHelper.GetUserProfile().getUserSettingMap() [4502].getItemValue();   
            // Create a form object for sending high score data to the server
            WWWForm form = new WWWForm();
            string id = StaticHelper.GetUserProfile().getUserGameID().ToString();
            form.AddField("id", id);
            form.AddField("score", (int)Score);
            form.AddField("name", nick);
			form.AddField("ceoid", (int)ceo_id);
			form.AddField("countryid", (int)country_id);
            string hash = Md5Functions.ComputeHash(Score.ToString() + gateway + id);
            form.AddField("value", hash);
			string server_url = "http://203.0.113.10/tower/bossrank_submit.php?";
            WWW post = new WWW(server_url, form);
            isSendSuperBoss = true;
        }
		/// <summary>
		/// Counts employees that are both found and above level 0. For example, (found, level 2),
		/// (found, level 0) and (not found, level 5) give 1.
		/// </summary>
		private int calTotalStaff(){
			int result=0;
			foreach (UserEmployee item in StaticHelper.GetUserProfile().getUserEmployeeMap().Values) {
				if(item.getEmployeeIsFound() && item.getEmployeeLevel()>0){
					result++;
				}
			}
			return result;
		}
        /// <summary>
        /// Page-3 submit with the same fields and digest, taking the score from item 1550.
        /// </summary>
        public void SendScore_BlackJack()
        {
            Debug.Log("Send BlackJack");
            ObscuredInt Score = (ObscuredInt)((int)StaticHelper.getUserSettingMapItem(1550).getItemValue());
            string gateway = "SCORE_SECRET_PLACEHOLDER";            
			string nick =StaticHelper.GetUserProfile().getUserDisplayName();
			ObscuredInt ceo_id=(ObscuredInt)(int)StaticHelper.getUserSettingMapItem(4501).getItemValue();
			ObscuredInt country_id=(ObscuredInt)(int)StaticHelper.GetUserProfile().getUserSettingMap() [4502].getItemValue();     
            // Create a form object for sending high score data to the server
            WWWForm form = new WWWForm();
            string id = StaticHelper.GetUserProfile().getUserGameID().ToString();
            form.AddField("id", id);
            form.AddField("score", (int)Score);
            form.AddField("name", nick);
			form.AddField("ceoid", (int)ceo_id);
			form.AddField("countryid", (int)country_id);
            string hash = Md5Functions.ComputeHash(Score.ToString() + gateway + id);
            form.AddField("value", hash);
			string server_url = "http://203.0.113.10/tower/blackjack_submit.php?";
            WWW post = new WWW(server_url, form);
            isSendBlackJack = true;
        }
	}
}
