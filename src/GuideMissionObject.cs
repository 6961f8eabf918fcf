/*
 * Drives one sub-mission row of the guide mission panel. GuideMissionManager calls Setup with a
 * sub-mission. Setup sets the icon and skip price, then DetectTaskFinish marks the sub-mission
 * finished once its progress reaches the goal and redraws the text and background. SkipSubMission
 * lets the player pay diamonds to finish it at once, and GoMission closes the panel and jumps to
 * the screen where the task is done.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using DataObject;

public class GuideMissionObject : MonoBehaviour
{
    public GameObject FinishClick;
    public GameObject NormalBG;
    public GameObject FinishBG;

    public Text MissionDesc;
    public Text MissionFinish;
    public Text MissionDetail;
    public Text SkipCost;
    public Image missionIcon;

    /// <summary>
    /// Sub-mission shown by this row; DetectTaskFinish returns early while it is null.
    /// </summary>
    UserGuideSubMission cacheTask;


    void OnDestroy()
    {
        this.cacheTask = null;
    }

    public void Setup(UserGuideSubMission _ugsm)
    {
        this.cacheTask = _ugsm;

        // Sprite index is the ID's last two digits minus one; for example 1403 uses sprite 2.
        missionIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.GuideSubMissionSC).GetSprite((int)_ugsm.getUserSubMissionID() % 100 - 1);
        missionIcon.SetNativeSize();

        this.SetSkipCost();
        this.DetectTaskFinish();
    }

    /// <summary>
    /// Diamond price falls as progress rises: ratios below 0.3 cost 5, below 0.5 cost 4, below 0.7
    /// cost 3, below 0.8 cost 2, below 1 cost 1. For example 6 of 10 done costs 3, and a ratio of 1
    /// or more keeps the starting 5.
    /// </summary>
    public int CalSkipCost()
    {
        float gift = GuideMissionManager.GetInstnace().CalMissionGift();


        int returnCost = 5;

        ObscuredDouble perSkip = (double)cacheTask.getUserSubMissionFinished() / (double)cacheTask.getUserSubMissionGoal();

        if (perSkip < 0.3)
        {
            returnCost = 5;
        }
        else if (perSkip < 0.5)
        {
            returnCost = 4;
        }
        else if (perSkip < 0.7)
        {
            returnCost = 3;
        }
        else if (perSkip < 0.8)
        {
            returnCost = 2;
        }
        else if (perSkip < 1)
        {
            returnCost = 1;
        }

        return returnCost;
    }

    public void SetSkipCost()
    {
        SkipCost.text = (this.CalSkipCost()).ToString();
    }

    public void DetectTaskFinish()
    {
        if (cacheTask == null)
        {
            return;
        }
        for (int i = 0; i <= StaticHelper.GetUserProfile().getUserGuideMissionMap().Count; i++)
        {

            switch ((int)this.cacheTask.getUserSubMissionID())
            {
                case 1401:
                case 1402:
                case 1403:
                case 1404:
                case 1405:
                case 1406:
                case 1407:
                case 1408:
                    // For the listed IDs, progress at or past the goal sets type 0, which counts
                    // as finished everywhere.
                    if ((double)this.cacheTask.getUserSubMissionFinished() >= (double)this.cacheTask.getUserSubMissionGoal())
                    {
                        this.cacheTask.setUserSubMissionType(0);
                    }
                    break;
            }
        }

        if ((int)cacheTask.getUserSubMissionType() <= 0)
        {
            // The <NUM> placeholder in the ID's text entry is replaced with the goal; the detail
            // text uses the entry at ID + 880000.
            MissionDesc.text = GameText.getInstance().langMap[(int)cacheTask.getUserSubMissionID()].Replace("<NUM>", " " + ((int)cacheTask.getUserSubMissionGoal()).ToString());
            
            MissionDetail.text = GameText.getInstance().langMap[(int)cacheTask.getUserSubMissionID() + 880000];
        }
        else
        {
            MissionDesc.text = GameText.getInstance().langMap[(int)cacheTask.getUserSubMissionID()].Replace("<NUM>", " " + ((int)cacheTask.getUserSubMissionGoal()).ToString());

            MissionDetail.text = GameText.getInstance().langMap[(int)cacheTask.getUserSubMissionID() + 880000];
        }

        // Shown progress is capped at the goal; for example 12 done of 10 reads "10/10".
        MissionFinish.text = string.Empty + Mathf.Min((int)cacheTask.getUserSubMissionFinished(), (int)cacheTask.getUserSubMissionGoal()) + "/" + (int)cacheTask.getUserSubMissionGoal();

        NormalBG.SetActive(false);
        FinishBG.SetActive(false);


        if ((int)cacheTask.getUserSubMissionType() == 0)
        {
            FinishBG.SetActive(true);
        }
        else
        {
            NormalBG.SetActive(true);
        }
    }

    public void SkipSubMission()
    {
        ObscuredInt diamondCount = CalSkipCost();

        if (StaticHelper.GetUserProfile().getUserDiamond() < diamondCount)
        {
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100134]);
            SoundFXManager.GetInstance().PlayCancelButton();
            return;
        }

        // Deducts by adding a negative amount after the balance check above.
        StaticHelper.addUserProfileValue_Gem(0 - diamondCount);

        this.cacheTask.setUserSubMissionFinished(this.cacheTask.getUserSubMissionGoal());
        this.cacheTask.setUserSubMissionType(0);

        // Refersh re-presses the current tab, so every row and the collect button are rebuilt with
        // this sub-mission finished.
        GuideMissionManager.GetInstnace().Refersh();
        SoundFXManager.GetInstance().PlayCashout();
    }

    public void GoMission()
    {
        // Closes the panel before routing to the task's screen.
        GuideMissionManager.GetInstnace().Exit();

        switch ((int)this.cacheTask.getUserSubMissionID())
        {
                // Employe
            case 1401:
                TheMenuScript.GetInstance().UiCenter("StaffPage");
                break;
                // RaiseStock
            case 1402:
            case 1403:
            case 1404:
            case 1405:
            case 1406:
                // These IDs all open floor 0 in single floor mode.
                FloorController _targetFloorController = TowerFloorScript.GetInstance().GetFloorObject(0).GetFloorController();
                TowerFloorScript.GetInstance().SetSingleFloorMode(true, 0, _targetFloorController);

                break;
                // UpgradeEmployee
            case 1407:
                EntranceScript.GetInstance().ClickCinema_Ads();
                break;
                // CoffeeBreak
            case 1408:
                EntranceScript.GetInstance().ClickMarket(0);
                break;
        }
    }
}
