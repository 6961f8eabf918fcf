/*
 * Drives one plot marker on the map: an empty plot, a house under construction with a countdown, a
 * build that has finished, or a finished house with a coin pile. Setup_Empty or Setup must run
 * first, because every later step reads dataIndex and the cached room. dataInput picks the state
 * from the build status: it either starts the one-second timer1s loop or draws the house sprite
 * and the coin pile. Press chooses the tap action from haveBuilding, isBuilding and haveMoney. The
 * drag handlers move a shared ScrollRect and set isMoved, so a drag is not also taken as a tap.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class BuildMarkScript : MonoBehaviour
{

    /// <summary>
    /// Slots are addressed by index: image 0 is the house sprite and rect 0 is the collect badge;
    /// text 0 is the countdown and text 1 is its diamond cost.
    /// </summary>
    public ImageTextLinker2D ITL;
    public CanvasGroup CanGr;
    /// <summary>
    /// Only entry 0 is used: it is reset to y -16.5 and tweened up to 170 when a finished site is
    /// opened.
    /// </summary>
    public RectTransform[] BuildSiteItem;
    /// <summary>
    /// Entry 0 is the pile base and entries 1 to 5 are fill levels, so the array needs at least six
    /// elements; SetCoinBack leaves at most one level visible.
    /// </summary>
    public CanvasGroup[] CoinPack;

    ObscuredBool haveMoney = false;
    ObscuredBool haveBuilding = false;
    ObscuredBool isBuilding = false;

	private ScrollRect scrollRect;

    ObscuredInt dataIndex;

    /// <summary>
    /// Re-read from the profile's building map at dataIndex by refreshMoney, getMoney and the end
    /// of the open-site tween, rather than trusting the reference given to Setup.
    /// </summary>
    DataObject.UserShopRoom casheRoom;

    /// <summary>
    /// houseY and houseHeight are baselines taken before any sprite swap; CheckBuildingImage
    /// measures each new sprite against them.
    /// </summary>
    float houseY;
    float houseHeight;

    void Awake() {
        ITL.ImageActive(1,false);
        houseY = ITL.ImageItem[0].GetComponent<RectTransform>().anchoredPosition3D.y;
        houseHeight = ITL.ImageItem[0].GetComponent<Image>().sprite.textureRect.height; 
    }
	
	void Start ()
    {
	}




    void OnDestroy() {
        casheRoom = null;
    }

    public void Setup_Empty(int _dataIndex) {

        ResetSite();

        haveBuilding = false;
        dataIndex = _dataIndex;

        dataInput_empty();
    }

    public void Setup(int _dataIndex, DataObject.UserShopRoom _usr)
    {
        ResetSite();

        haveBuilding = true;
        dataIndex = _dataIndex;
        casheRoom = _usr;

        dataInput(_usr);

    }

    public int GetDataIndex() {
        return dataIndex;
    }

    /// <summary>
    /// Uses a 20% badge threshold where CheckMoney uses 10%. With a cap of 1000 and a pool of 150,
    /// this hides the badge (150 is not above 200) while CheckMoney would show it (150 is above
    /// 100).
    /// </summary>
    public void refreshMoney()
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        casheRoom = userProfile.getUserBuildingMap()[dataIndex];


        if (casheRoom.getUserShopRoomMoneyPool() > (int)casheRoom.getUserShopRoomMaxCap() * 0.2f)
        {
            ITL.RectActive(0, true);
            haveMoney = true;
        }
        else
        {
            ITL.RectActive(0, false);
            haveMoney = false;
        }

        // For example, a pool of 450 with a cap of 500 gives 90, so SetCoinBack shows fill level
        // 4.
        SetCoinBack((double)casheRoom.getUserShopRoomMoneyPool() / (int)casheRoom.getUserShopRoomMaxCap() * 100);
    }



    void dataInput_empty()
    {
        ITL.ImageActive(1, false);
        ITL.OnlyOneActive(0);
        ITL.RectActive(0, false);

        SetCoinBack(0);
    }

    /// <summary>
    /// Level picks the sprite set (below 5 gives the first set, 5 to 9 the second, 10 and up the
    /// third). Room ID minus one picks the sprite, so ID 1 uses sprite 0. The image is then raised
    /// by half its height gain so the bottom edge stays where it was.
    /// </summary>
    public void CheckBuildingImage() {

        SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon);


        if ((int)casheRoom.getUserShopRoomLevel() < 5)
        {
            sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon);
        }
        else if ((int)casheRoom.getUserShopRoomLevel() >= 5 && (int)casheRoom.getUserShopRoomLevel() < 10) {
            sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon2);
        }
        else if ((int)casheRoom.getUserShopRoomLevel() >= 10 ) {
            sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon3);
        }

        ITL.ChangeSpriteWithSize(0, sc.GetSprite((int)casheRoom.getUserShopRoomID() - 1));

        //move up!
        RectTransform rt = ITL.ImageItem[0].GetComponent<RectTransform>();
        // Example: a new sprite 120 high against an 80 baseline, with houseY 10, gives y = (120 -
        // 80) / 2 + 10 = 30.
        rt.anchoredPosition3D = new Vector3(rt.anchoredPosition3D.x, (ITL.ImageItem[0].GetComponent<Image>().sprite.textureRect.height - houseHeight) / 2f + houseY, rt.anchoredPosition3D.z);
      
        ITL.ImageActive(1, true);
        
    }

    
    /// <summary>
    /// Status -1 means under construction and 0 means built; any other value leaves the display as
    /// it was.
    /// </summary>
    void dataInput(DataObject.UserShopRoom _usr)
    {
        if ((int)_usr.getUserBuildStatus() == -1)
        {
            isBuilding = true;
            ITL.OnlyOneActive(1);

            // Any pending call is cancelled before timer1s runs directly, so only one
            // once-per-second chain stays alive.
            if (IsInvoking("timer1s"))
            {
                CancelInvoke("timer1s");
            }
            timer1s();

            ITL.RectActive(0, false);
        }
        else if ((int)_usr.getUserBuildStatus() == 0)
        {
            isBuilding = false;
            ITL.OnlyOneActive(2);

            CheckBuildingImage();

            CheckMoney();
        }
    }

    public void CheckMoney()
    {
        if (casheRoom.getUserShopRoomMoneyPool() > (int)casheRoom.getUserShopRoomMaxCap() * 0.1f)
        {
            ITL.RectActive(0, true);
            haveMoney = true;
        }
        else
        {
            ITL.RectActive(0, false);
            haveMoney = false;
        }

        SetCoinBack((double)casheRoom.getUserShopRoomMoneyPool() / (int)casheRoom.getUserShopRoomMaxCap() * 100);
    }

    /// <summary>
    /// Collects only when the pool is positive: it emits the coins, zeroes the pool, then punches
    /// and fades the first visible fill level. SetCoinBack is not called here, so that pack stays
    /// active but transparent until the next SetCoinBack resets its alpha to 1.
    /// </summary>
    void getMoney()
    {

        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        casheRoom = userProfile.getUserBuildingMap()[dataIndex];

        if (casheRoom.getUserShopRoomMoneyPool() > 0)
        {
            IconEmitter.GetInstance().Edmit_Coin(gameObject, casheRoom.getUserShopRoomMoneyPool(), 1);

            casheRoom.setUserShopRoomMoneyPool(0);
            Debug.Log("Money");
            ITL.RectActive(0, false);
            haveMoney = false;

            SoundFXManager.GetInstance().PlayCoinPick();

            

            // animation
            
            for (int i = 1; i <= 5; i++) {

                if (CoinPack[i].gameObject.activeSelf) {
                    foreach (Transform t in CoinPack[i].transform)
                    {
                        LeanTween.scale(t.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.punch);
                    }


                    LeanTween.alphaCanvas(CoinPack[i], 0, 0.6f);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reschedules itself every second before refreshing; SetTimer breaks the chain once the finish
    /// time has passed.
    /// </summary>
    void timer1s()
    {
        if (IsInvoking("timer1s"))
        {
            CancelInvoke("timer1s");
        }
        Invoke("timer1s", (float)1);

        SetTimer();
    }

    /// <summary>
    /// Both the countdown and the skip cost come from the finish time minus UnbiasedTime. The cost
    /// is whole two-minute blocks, but never below 1: 600 seconds left costs 5, and 90 seconds
    /// costs 1.
    /// </summary>
    void SetTimer()
    {
        DateTime dt2 = UnbiasedTime.Instance.Now();
		DateTime dt1 = StaticHelper.getTimeFromJavaLong(casheRoom.getUserBuildUpradeFinishTime());
        TimeSpan dt3 = dt1 - dt2;
		
        ITL.PutText(0, dt3, 0);
        ITL.PutText(1, Math.Max((int)(dt3.TotalSeconds / 120),1));

        if (dt2 >= dt1) {
            // done build!

            ITL.OnlyOneActive(3);

            // When the tutorial is at step 9, finishing a build also advances the late tutorial.
            if (TowerFloorScript.GetInstance().GetTutorNum() == 9) {
                LateTutorScript.GetInstance().OnClick();
            }
            if (IsInvoking("timer1s"))
            {
                CancelInvoke("timer1s");
            }
        
        }


    }
	
	
    /// <summary>
    /// Undoes what PlayOpenSite leaves behind (full transparency and a raised item), so a reused
    /// marker starts visible.
    /// </summary>
    void ResetSite()
{
        CanGr.alpha = 1;
        BuildSiteItem[0].anchoredPosition3D = new Vector3(BuildSiteItem[0].anchoredPosition3D.x, -16.5f, BuildSiteItem[0].anchoredPosition3D.z);
}

    /// <summary>
    /// Shows the base sprite, lifts the site item and fades the group out. On completion it marks
    /// the room built at level 1, recounts visitors and re-runs dataInput to draw the house.
    /// isBuilding stays true until that fade ends.
    /// </summary>
    void PlayOpenSite()
    {

        EmptyLandManager.GetInstance().ChangeCustLimit();

        ITL.ExtraActive(2, true);
        SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.MapHouseIcon);
        ITL.ChangeSpriteWithSize(0, sc.GetSprite((int)casheRoom.getUserShopRoomID()-1));

        LeanTween.moveY(BuildSiteItem[0], 170f, 0.4f).setFrom(-16.5f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.alphaCanvas(CanGr, 0, 0.6f).setFrom(1).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            ITL.OnlyOneActive(2);
            DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
            casheRoom = userProfile.getUserBuildingMap()[dataIndex];
            casheRoom.setUserBuildStatus(0);
            casheRoom.setUserShopRoomLevel(1);

            FormulaUtils.RefreshTotalVisitorToProfile();

            dataInput(casheRoom);

            if (IsInvoking("timer1s"))
            {
                CancelInvoke("timer1s");
            }

            isBuilding = false;
        });
        SoundFXManager.GetInstance().PlayLevelUp();
    }

    /// <summary>
    /// Hides every fill level, then shows one by percent: below 20 shows nothing, 20 to 39 level 1,
    /// 40 to 59 level 2, 60 to 79 level 3, 80 to 94 level 4, and 95 and up level 5. Setting alpha
    /// back to 1 undoes getMoney's fade.
    /// </summary>
    void SetCoinBack(double percent)
    {
        CoinPack[1].gameObject.SetActive(false);
        CoinPack[2].gameObject.SetActive(false);
        CoinPack[3].gameObject.SetActive(false);
        CoinPack[4].gameObject.SetActive(false);
        CoinPack[5].gameObject.SetActive(false);

        if (percent < 20)
        {
            CoinPack[0].gameObject.SetActive(false);
        }
        else {
            CoinPack[0].gameObject.SetActive(true);

            if (percent >= 95)
            {
                CoinPack[5].gameObject.SetActive(true);
                CoinPack[5].alpha = 1;
            }
            else if (percent >= 80)
            {
                CoinPack[4].gameObject.SetActive(true);
                CoinPack[4].alpha = 1;
            }
            else if (percent >= 60)
            {
                CoinPack[3].gameObject.SetActive(true);
                CoinPack[3].alpha = 1;
            }
            else if (percent >= 40)
            {
                CoinPack[2].gameObject.SetActive(true);
                CoinPack[2].alpha = 1;
            }
            else if (percent >= 20)
            {
                CoinPack[1].gameObject.SetActive(true);
                CoinPack[1].alpha = 1;
            }
        }
    }
    
	void openTheMenu ()
    {
        PopUpBoxScript.CallMapHouseInfo(dataIndex,casheRoom);
	}

    /// <summary>
    /// Before the finish time a tap only plays a sound; after it, the site opening plays.
    /// </summary>
    void openBuildSite()
    {
        DateTime dt2 = UnbiasedTime.Instance.Now();
        DateTime dt1 = StaticHelper.getTimeFromJavaLong(casheRoom.getUserBuildUpradeFinishTime());
        TimeSpan dt3 = dt1 - dt2;

        if (dt2 >= dt1)
        {
            PlayOpenSite();
        }
        else {
            SoundFXManager.GetInstance().PlayBoomPutSound();
        }
    }

    /// <summary>
    /// Uses the same cost formula as the countdown label. On success it moves the finish time one
    /// second into the past, so SetTimer switches to the finished state and stops the timer.
    /// Opening the site still needs a tap. Without enough diamonds it opens the diamond popup.
    /// </summary>
    public void PassBuild()
    {
        DateTime dt2 = UnbiasedTime.Instance.Now();
        DateTime dt1 = StaticHelper.getTimeFromJavaLong(casheRoom.getUserBuildUpradeFinishTime());
        TimeSpan dt3 = dt1 - dt2;

        ObscuredDouble passValue = Math.Max((int)(dt3.TotalSeconds / 120), 1);
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

        if (userProfile.getUserDiamond() >= passValue)
        {
            StaticHelper.addUserProfileValue_Gem(0 - passValue);

			casheRoom.setUserBuildUpradeFinishTime(StaticHelper.getTimeInJavaLong(dt2 - new TimeSpan(0,0,1)));
            SetTimer();
            SoundFXManager.GetInstance().PlayCashout();
        }
        else
        {
            PopUpBoxScript.CallAnyToDiamond();
        }
            
    }

	/// <summary>
	/// A tap that ends a drag is ignored. Otherwise the order of checks is construction, then
	/// collectable money, then the info menu; an empty plot opens the build popup.
	/// </summary>
	public void Press()
    {
        if (isMoved) return;

        if (haveBuilding)
        {
            if (isBuilding)
            {
                openBuildSite();	
            }
            else if (haveMoney) {
                getMoney();
            }
            else
            {
                openTheMenu();
            }
        }
        else
        {
            PopUpBoxScript.CallBuildMapHouse(this);
        }
	}
	

	/// <summary>
	/// Set by OnDrag and cleared 0.1 seconds after OnEndDrag, so the release that ends a drag is
	/// not read as a press.
	/// </summary>
	bool isMoved;

	Vector3 lastPos;
	bool firstFrame = true;


	/// <summary>
	/// Stops the scroll's leftover inertia so the content does not keep gliding under a new touch.
	/// </summary>
	public void OnPointerDown () {
		isMoved = false;
		firstFrame = true;
		
			
		ScrollRect sr = UIDragDetector.GetInstance().scrollRect;
		sr.velocity = Vector3.zero;
	}

	/// <summary>
	/// The first call only records the pointer and pulls the normalized positions back from
	/// overscroll (above 1 becomes 0.99, below 0 becomes 0.01). Later calls move the content by the
	/// pointer change, where a full screen height is 670 units and a full width is 1260: 100 pixels
	/// up on a 1080-high screen moves about 62 units.
	/// </summary>
	public void OnDrag (){
		isMoved = true;

		ScrollRect sr = UIDragDetector.GetInstance().scrollRect;


		if (firstFrame)
		{
			firstFrame = false;
			lastPos = Input.mousePosition;

			if (sr.verticalNormalizedPosition > 1f)
			{
				sr.verticalNormalizedPosition = 0.99f;
			}
			else if (sr.verticalNormalizedPosition < 0f)
			{
				sr.verticalNormalizedPosition = 0.01f;
			}

			if (sr.horizontalNormalizedPosition > 1f)
			{
				sr.horizontalNormalizedPosition = 0.99f;
			}
			else if (sr.horizontalNormalizedPosition < 0f)
			{
				sr.horizontalNormalizedPosition = 0.01f;
			}
		}
		else
		{
			Vector3 pos = Input.mousePosition;
			
			float changeY = (float)(pos.y - lastPos.y )/Screen.height* 670.0f;
			float changeX = (float)(pos.x - lastPos.x) / Screen.width * 1260.0f;

			RectTransform rct = UIDragDetector.GetInstance().rect;

			rct.anchoredPosition3D = new Vector3(rct.anchoredPosition3D.x + changeX, rct.anchoredPosition3D.y + changeY, 0);
			lastPos = Input.mousePosition;
		}
	}

	/// <summary>
	/// Turns the last frame's movement into fling velocity: 1000 units per screen dimension, times
	/// 30. Off mobile, the multiplier is divided by 10 times the aspect ratio over 16:9, so a 16:9
	/// window gives 3. Example: a 20-pixel move on a 1920-wide 16:9 window gives 20 / 1920 * 1000 *
	/// 3, about 31.
	/// </summary>
	public void OnEndDrag (){
		Vector3 pos = Input.mousePosition;

		ScrollRect sr = UIDragDetector.GetInstance().scrollRect;

		float changeY = (float)(pos.y - lastPos.y) / Screen.height * 1000.0f;
		float changeX = (float)(pos.x - lastPos.x) / Screen.width * 1000.0f;

		float multiplier = 30.0f;

		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
			float viewPortWidth = 10;
			viewPortWidth = viewPortWidth *  ((float)Screen.width / (float)Screen.height) / (16.0f/9.0f);
			multiplier = multiplier/viewPortWidth;

		}

		
		sr.velocity = new Vector2(changeX * multiplier, changeY * multiplier);
		
		lastPos = Input.mousePosition;
		
		LeanTween.delayedCall(0.1f, () => {
			isMoved = false;
		});
	}
}
