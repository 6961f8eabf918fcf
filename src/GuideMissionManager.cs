/*
 * Runs the guide mission panel, a set of up to four randomly generated missions, each made of one
 * to three sub-missions. The missions live in the user profile's guide mission map under keys 1 to
 * 4. Setup makes sure the player has enough missions for their office level, then shows one tab
 * per mission. Pressing a tab calls Setup_SubMission, which fills the three cloned rows and works
 * out the reward. When every sub-mission of the shown mission is finished, GetGiftAndGetNew pays
 * the reward, removes the mission, generates a replacement and rebuilds the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class GuideMissionManager : MonoBehaviour, IReadyListener, IUserSettingListener
{
    /// <summary>
    /// Local Y of the first cloned sub-mission row; each following row sits Height_Diff lower.
    /// </summary>
    const float Start_Y = 170f;
    const float Height_Diff = 200f;
    /// <summary>
    /// Rows shown per mission and the most sub-missions one mission gets; the mission map itself
    /// holds up to this plus one.
    /// </summary>
    const int STANDARD_MAX_MISSION = 3;

    #region Inspector
    public GameObject showObject;

    public GameObject missionObj;
    public GameObject superCancel;
    public GameObject Gift_Box;
    public GameObject CollectButton_OK;
    public GameObject CollectButton_NotOK;
    public Image GiftIcon;
    public Text GiftAmountText;
    public NpcRankBoxScript npcRankBoxScript;

    public GuideMissionTab[] Tabs;
    public Image[] noticeIcon;

    public Image currentHead;
    public SpeechTyper currentSpeech;
    #endregion
    /// <summary>
    /// Result of the last DetectMissionFinish for the shown mission; GetGiftAndGetNew pays out only
    /// while it is true.
    /// </summary>
    bool isFinish;
    /// <summary>
    /// Set as a side effect of CalMissionGift: true means the reward is diamonds, false means
    /// coins.
    /// </summary>
    bool isGift_Gem;
    /// <summary>
    /// The three cloned sub-mission rows, keyed 1 to 3 to match sub-mission keys.
    /// </summary>
    Dictionary<int, GuideMissionObject> showingMap = new Dictionary<int, GuideMissionObject>();
    /// <summary>
    /// Mission whose sub-missions are on screen; null until a tab has been pressed.
    /// </summary>
    UserGuideMission cacheShowingMission;
    /// <summary>
    /// Zero-based index into Tabs, so tab 0 shows mission key 1.
    /// </summary>
    int cacheTabID;

    public AssemblyCSharp.SelfTextCountingLabel cashLabel;
    public AssemblyCSharp.SelfTextCountingLabel diamondLabel;

    public RectTransform backgroundDark;

    private static GuideMissionManager Instance;

    /// <summary>
    /// Returns the instance stored in Awake, so it is null before any Awake has run.
    /// </summary>
    public static GuideMissionManager GetInstnace()
    {
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        // Parks the panel 3000 units above its shown spot; Open tweens it down to 0 and Exit
        // tweens it back up.
        showObject.transform.localPosition = new Vector3(0f, 3000f, 0f);
    }

    void RefreshLabels()
    {
        UserProfile _up = StaticHelper.GetUserProfile();

        cashLabel.AssignValueFromZero(_up.getUserCoins());
        diamondLabel.AssignValueFromZero(_up.getUserDiamond());
    }

    // Use this for initialization
    void Start()
    {
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
        GameStartUpManager.GetInstance().SubscribeUserSettingUpdate(this);

        superCancel.SetActive(false);

        // Clones the template row three times, giving rows at local Y 170, -30 and -230.
        for (int i = 1; i <= STANDARD_MAX_MISSION; i++)
        {
            GameObject go = Instantiate(missionObj);
            {
                go.SetActive(false);

                // The anchor offsets are copied after reparenting and before positioning, so the
                // clone keeps the template's size inside the same parent.
                go.transform.SetParent(missionObj.transform.parent);
                (go.GetComponent<RectTransform>()).offsetMax = (missionObj.GetComponent<RectTransform>()).offsetMax;
                (go.GetComponent<RectTransform>()).offsetMin = (missionObj.GetComponent<RectTransform>()).offsetMin;
               
                go.transform.localPosition = new Vector3(116f, Start_Y - Height_Diff * (i - 1), 0f);
                go.transform.localScale = new Vector3(1f, 1f, 1f);

            }
            // Later code reads rows by keys 1 to 3, so these keys must match sub-mission keys.
            showingMap.Add(i, go.GetComponent<GuideMissionObject>());
        }

        // Only the clones are used; the template stays hidden.
        missionObj.SetActive(false);

    }

    public void OnReady()
    {
        if (StaticHelper.GetUserProfile() != null)
        {

        }
    }

    /// <summary>
    /// Listener callback for user setting changes: re-checks each row's progress first, then the
    /// collect button, so the button sees the updated sub-mission states.
    /// </summary>
    public void UserSettingUpdated()
    {
        foreach (GuideMissionObject gmo in showingMap.Values)
        {
            gmo.DetectTaskFinish();
        }
        DetectMissionFinish();
    }

    public void Open()
    {
        SmallUIScript.GetInstance().OutButton();
        SmallUIScript.GetInstance().OutLowerMenu();
        LeanTween.alpha(backgroundDark, 0.7f, 0.4f);
        // Rebuilds the tabs before the slide-in starts, so the panel arrives already filled.
        this.Setup();

        superCancel.SetActive(true);
        LeanTween.moveLocalY(this.showObject, 0f, 0.5f).setEase(LeanTweenType.easeOutCubic);

        // During tutorial step 4, opening the panel also advances the late tutorial.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 4)
        {
            LateTutorScript.GetInstance().OnClick();
        }
        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    /// <summary>
    /// Stores the chosen tab index; Refersh then presses that tab to show its mission.
    /// </summary>
    public void OnChangeTap(int tapId)
    {
        cacheTabID = tapId;
        this.Refersh();
    }

    public void Setup()
    {
        RightSideButtonManager.GetInstance().GuideMissionButton_Hide();

        UserProfile up = StaticHelper.GetUserProfile();

        // Required mission count is min(4, (officeLv - 1) / 5 + 1); for example level 12 needs 3.
        // While short, one mission is generated and Setup runs again, so the count is topped up
        // one mission per call.
        if (up.getUserGuideMissionMap().Count < Mathf.Min(STANDARD_MAX_MISSION + 1, ((int)up.getUserOfficeLv() - 1) / 5 + 1))
        {
            this.GetNewMission();
            this.Setup();
            return;
        }

        // Shows the tab for each mission key that exists; tab i2 - 1 shows mission key i2.
        for (int i2 = 1; i2 <= STANDARD_MAX_MISSION + 1; i2++)
        {

            if (StaticHelper.GetUserProfile().getUserGuideMissionMap().ContainsKey(i2) == false)
            {
                Tabs[i2 - 1].gameObject.SetActive(false);
            }
            else
            {
                Tabs[i2 - 1].gameObject.SetActive(true);
                Tabs[i2 - 1].Setup(StaticHelper.GetUserProfile().getUserGuideMissionMap()[i2]);
            }
        }

        // The first tab is always shown, whether or not the map has mission key 1.
        Tabs[0].gameObject.SetActive(true);

        // Re-presses the last selected tab, which runs Setup_SubMission for that tab's mission.
        Tabs[cacheTabID].Press(cacheTabID);

        RefreshNotice();
        RefreshLabels();
    }

    /// <summary>
    /// Lights the notice icon of every mission whose sub-missions all have type 0 or less, meaning
    /// finished; noticeIcon is indexed by mission key minus one.
    /// </summary>
    public void RefreshNotice()
    {
        UserProfile up = StaticHelper.GetUserProfile();

        foreach (int i in up.getUserGuideMissionMap().Keys)
        {
            UserGuideMission mission = up.getUserGuideMissionMap()[i];

            // Local flag for this mission only, separate from the field of the same name.
            bool isFinish = true;
            for (int id = 1; id <= mission.getUserGuideSubMissionMap().Count; id++)
            {
                if ((int)mission.getUserGuideSubMissionMap()[id].getUserSubMissionType() > 0)
                {
                    isFinish = false;
                }
            }



            if (isFinish)
            {
                noticeIcon[i - 1].gameObject.SetActive(true);
            }
            else
            {
                noticeIcon[i - 1].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Re-presses the cached tab so rows and reward are rebuilt, then sets the NPC head and speech
    /// from the mission's icon ID.
    /// </summary>
    public void Refersh()
    {
        if (cacheShowingMission != null)
        {
            Tabs[cacheTabID].Press(cacheTabID);
            currentHead.sprite = SpriteChooserHelper.GetInstance().guideMissionSC.item[(int)cacheShowingMission.getUserMissionIconID()];
            // Speech text key is 881500 + iconID + 1; for example icon 2 reads entry 881503.
            currentSpeech.TypeSpeech(GameText.getInstance().langMap[881500 + (int)cacheShowingMission.getUserMissionIconID() + 1], 1f, null);
        }

        RefreshNotice();
        RefreshLabels();
    }

    /// <summary>
    /// Deselects every tab first; the pressed tab marks itself selected after this returns.
    /// </summary>
    public void Setup_SubMission(UserGuideMission _ugm, int _cacheTabID)
    {
        foreach (GuideMissionTab gmt in this.Tabs)
        {
            gmt.NotSelected();
        }

        cacheTabID = _cacheTabID;
        cacheShowingMission = _ugm;
        // Fills rows 1 to 3 from sub-missions 1 to 3 and hides rows past the sub-mission count.
        for (int id = 1; id <= showingMap.Count; id++)
        {
            if (id <= _ugm.getUserGuideSubMissionMap().Count)
            {
                showingMap[id].gameObject.SetActive(true);
                showingMap[id].Setup(_ugm.getUserGuideSubMissionMap()[id]);
            }
            else
            {
                showingMap[id].gameObject.SetActive(false);
            }
        }

        // CalMissionGift must run before the isGift_Gem check below, because it is what sets that
        // flag for this mission.
        GiftAmountText.text = string.Empty + ((int)CalMissionGift());

        DetectMissionFinish();

        if (isGift_Gem)
        {
            GiftIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.StarSC).GetSprite(2);
        }
        else
        {
            GiftIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.StarSC).GetSprite(3);
        }
    }

    /// <summary>
    /// Finished means every sub-mission has type 0 or less; with no shown mission the state counts
    /// as unfinished. The result toggles between the two collect buttons.
    /// </summary>
    public void DetectMissionFinish()
    {
        if(cacheShowingMission == null)
        {
            isFinish = false;
        }
        else
        {

            isFinish = true;
            for (int id = 1; id <= cacheShowingMission.getUserGuideSubMissionMap().Count; id++)
            {
                if ((int)cacheShowingMission.getUserGuideSubMissionMap()[id].getUserSubMissionType() > 0)
                {
                    isFinish = false;
                }
            }
        }

        CollectButton_OK.SetActive(isFinish);
        CollectButton_NotOK.SetActive(!isFinish);
    }

    /// <summary>
    /// Pays out only when DetectMissionFinish last found the shown mission finished; otherwise it
    /// shows a popup message.
    /// </summary>
    public void GetGiftAndGetNew()
    {
        if (isFinish)
        {
            if (isGift_Gem)
            {
                // Hands the reward amount to IconEmitter: diamonds with at most 5 flying icons, or
                // coins with 5.
                IconEmitter.GetInstance().Edmit_Diamond_2D(Gift_Box.gameObject, CalMissionGift(), Mathf.Min((int)CalMissionGift(), 5), 0.4f, 1f, false);
            }
            else
            {
                IconEmitter.GetInstance().Edmit_Coin_2D(Gift_Box.gameObject, CalMissionGift(), 5, 0.4f, 1f, false);
            }

            // Finds the map key that holds the shown mission by reference and removes it.
            // GetNewMission then fills the lowest free key, so the removed key is reused.
            for (int id = 1; id <= StaticHelper.GetUserProfile().getUserGuideMissionMap().Count; id++)
            {
                if (StaticHelper.GetUserProfile().getUserGuideMissionMap()[id] == cacheShowingMission)
                {
                    StaticHelper.GetUserProfile().getUserGuideMissionMap().Remove(id);
                    break;
                }
            }

            SoundFXManager.GetInstance().PlaySuccessEvent();
            this.GetNewMission();
            this.Setup();
        }
        else
        {
            SoundFXManager.GetInstance().PlaySmallClick();
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100220]);
        }
    }

    /// <summary>
    /// Does nothing when the map already holds four missions. Otherwise it builds one new mission,
    /// stores it under the lowest free key from 1 to 4, and calls Setup.
    /// </summary>
    public void GetNewMission()
    {
        if (StaticHelper.GetUserProfile().getUserGuideMissionMap().Count >= (STANDARD_MAX_MISSION + 1))
        {
            return;
        }

        System.Random rand = new System.Random();

        // Sub-mission count is min(3, max(1, officeLv / 4 + 1 or 2)); for example level 8 gives 3
        // or 4, capped at 3. Levels 4 and below always get 1.
        int numMission = Mathf.Min(STANDARD_MAX_MISSION, Mathf.Max(1, (int)StaticHelper.GetUserProfile().getUserOfficeLv() / 4 + rand.Next(1, 3)));

        if((int)StaticHelper.GetUserProfile().getUserOfficeLv() <= 4)
        {
            numMission = 1;
        }

        UserGuideMission ugm = new UserGuideMission();

        for (int id = 1; id <= numMission; id++)
        {
            int rand_Mission_ID = 1400 + rand.Next(1, 8);
            bool addMission_Check = false;

            // Redraws until the ID passes every rule: no repeat inside this mission, no 1401, 1406
            // or 1408 when the player has no missions yet, and no 1401 or 1406 if any existing
            // mission already has one.
            while (addMission_Check == false)
            {
                // rand.Next(1, 8) returns 1 to 7, giving IDs 1401 to 1407.
                rand_Mission_ID = 1400 + rand.Next(1, 8);
                addMission_Check = true;

                for (int i = 1; i <= ugm.getUserGuideSubMissionMap().Count; i++)
                {

                    if ((int)ugm.getUserGuideSubMissionMap()[i].getUserSubMissionID() == rand_Mission_ID)
                    {
                        addMission_Check = false;
                    }
                }

                if (StaticHelper.GetUserProfile().getUserGuideMissionMap().Count == 0)
                {
                    if (rand_Mission_ID == 1401 || rand_Mission_ID == 1408 || rand_Mission_ID == 1406)
                    {
                        addMission_Check = false;
                    }
                }

                if (rand_Mission_ID == 1401 || rand_Mission_ID == 1406)
                {
                    for (int i = 1; i <= STANDARD_MAX_MISSION + 1; i++)
                    {
                        if (StaticHelper.GetUserProfile().getUserGuideMissionMap().ContainsKey(i) == false)
                        {
                            continue;
                        }

                        UserGuideMission ugmCheck = StaticHelper.GetUserProfile().getUserGuideMissionMap()[i];

                        for (int j = 1; j <= ugmCheck.getUserGuideSubMissionMap().Count; j++)
                        {

                            if ((int)ugmCheck.getUserGuideSubMissionMap()[j].getUserSubMissionID() == rand_Mission_ID)
                            {
                                addMission_Check = false;
                                break;
                            }
                        }
                    }
                }
            }

            UserGuideSubMission ugsm = new UserGuideSubMission();

            ugsm.setUserSubMissionID(rand_Mission_ID);
            // Type 1 marks a sub-mission as open; 0 marks it as finished.
            ugsm.setUserSubMissionType(1);
            double randGoal = 0;
            switch (rand_Mission_ID)
            {
                // Employe
                case 1401:
                    // Goal is officeLv / 5 clamped to 1..6; for example level 12 gives 2.
                    randGoal = Mathf.Min(6, Mathf.Max(1, (int)StaticHelper.GetUserProfile().getUserOfficeLv() / 5));
                    break;
                // RaiseStock
                case 1403:
                    randGoal = (int)StaticHelper.GetUserProfile().getUserOfficeLv() * 6;
                    break;
                // InstantMoney
                case 1402:
                    randGoal = (int)StaticHelper.GetUserProfile().getUserOfficeLv() * 175;
                    break;
                // RaiseLikeFace
                case 1404:
                    // The product is truncated on store; for example level 3 gives 13.5, stored as
                    // 13.
                    randGoal = (int)StaticHelper.GetUserProfile().getUserOfficeLv() * 4.5;
                    break;
                // CollectMoneyPool
                case 1405:
                    randGoal = (int)StaticHelper.GetUserProfile().getUserOfficeLv() * 5;
                    break;
                // UpgradeRoom
                case 1406:
                    randGoal = 2;
                    break;
                // UpgradeEmployee
                case 1407:
                    // Either 2 or 3, since the upper bound is exclusive.
                    randGoal = rand.Next(2, 4);
                    break;
                // CoffeeBreak
                case 1408:
                    randGoal = (int)StaticHelper.GetUserProfile().getUserOfficeLv() * 6;
                    break;
                default:
                    break;
            }

            ugsm.setUserSubMissionGoal((int)randGoal);



            // Sub-mission keys run 1, 2, 3 in the order they were added, which row and finish
            // loops rely on.
            ugm.getUserGuideSubMissionMap().Add(ugm.getUserGuideSubMissionMap().Count + 1, ugsm);
        }



        // Icon ID from 0 to 4; it picks the head sprite and speech line in Refersh.
        ugm.setUserMissionIconID(rand.Next(0, 5));

        for (int id = 1; id <= STANDARD_MAX_MISSION + 1; id++)
        {
            if (StaticHelper.GetUserProfile().getUserGuideMissionMap().ContainsKey(id) == false)
            {
                StaticHelper.GetUserProfile().getUserGuideMissionMap().Add(id, ugm);
                break;
            }
        }

        this.Setup();
    }

    /// <summary>
    /// Needs cacheShowingMission set. IDs 1401, 1406 and 1407 add one vote and the others subtract
    /// one; a positive total pays diamonds (1 to 5), otherwise coins (10 × sum, clamped 20 to
    /// 5000). For example, 1406 goal 2 plus 1407 goal 2 gives votes +2 and sum 2, so 2 diamonds; a
    /// lone 1405 goal 30 gives sum 2, so coins max(20, 20) = 20.
    /// </summary>
    public float CalMissionGift()
    {
        int countValue = 0;
        float sumValue = 0;
        float finalReturn = 0;

        for (int id = 1; id <= cacheShowingMission.getUserGuideSubMissionMap().Count; id++)
        {
            UserGuideSubMission ugsm = cacheShowingMission.getUserGuideSubMissionMap()[id];

            switch ((int)ugsm.getUserSubMissionID())
            {
                // Employe
                case 1401:
                    countValue += 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 3);
                    break;
                // RaiseStock
                case 1403:
                    countValue -= 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 5);
                    break;
                case 1404:
                    countValue -= 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 300);
                    break;
                // InstantMoney
                case 1402:
                    countValue -= 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 200);
                    break;
                // CollectMoneyPool
                case 1405:
                    countValue -= 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 15);
                    break;
                // UpgradeRoom

                case 1406:
                    countValue += 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 2);
                    break;

                // UpgradeEmployee
                case 1407:
                    countValue += 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 2);
                    break;
                // CoffeeBreak
                case 1408:
                    countValue -= 1;
                    sumValue += (float)(ugsm.getUserSubMissionGoal() / 10);
                    break;
            }
        }

        if (countValue > 0)
        {
            isGift_Gem = true;
            finalReturn = Mathf.Min(Mathf.Max(1, (int)sumValue), 5);
        }
        else
        {
            isGift_Gem = false;
            finalReturn = Mathf.Min(Mathf.Max(20, 10 * (int)sumValue), 5000);
        }

        return finalReturn;
    }

    public void OpenNpcLict()
    {
        npcRankBoxScript.gameObject.SetActive(true);
        npcRankBoxScript.Open();
    }

    /// <summary>
    /// During tutorial step 4 the small UI buttons and lower menu stay hidden on close.
    /// </summary>
    public void Exit()
    {
        if (TowerFloorScript.GetInstance().GetTutorNum() == 4)
        {

        }
        else
        {
            SmallUIScript.GetInstance().InButton();
            SmallUIScript.GetInstance().InLowerMenu();
        }
        superCancel.SetActive(false);
        LeanTween.moveLocalY(this.showObject, 3000f, 0.5f).setEase(LeanTweenType.easeInCubic);
        // Stops the fade-in started by Open before fading out, so the two alpha tweens don't
        // compete.
        LeanTween.cancel(backgroundDark.gameObject);
        LeanTween.alpha(backgroundDark, 0f, 0.4f);
        SoundFXManager.GetInstance().PlayPopExit();
    }

    public void Loop5S()
    {

    }
}
