/*
 * After game start, OnReady applies saved progress to the scene. TutorCheck first sets the mission
 * button, a settings flag and the car park from intro step and office level. TutorRestore then
 * reopens a tutorial in progress, choosing the resume point from the intro-step range and whether
 * shop room 1 or 2 and its employee 1 exist in the profile maps.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class DataRestoreScript : MonoBehaviour ,IReadyListener{

	void Start () {
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
	}

    public void OnReady()
    {
        TutorCheck();
        TutorRestore();
    }
    public void TutorCheck()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("Start Restoring");
        }
        DataObject.UserProfile _up = StaticHelper.GetUserProfile();
        // The mission button shows only when the intro step has reached Step0006 and setting 4811
        // holds -1000; that case also starts the mission car guide.
        if ((int)_up.getUserIntroStep() >= WorldStarterScript.Step0006_AfterCompleteVisitTower)
        {
            if ((double)_up.getUserSettingMap()[(ObscuredInt)4811].getItemValue() == -1000)
            {
                EntranceScript.GetInstance().GuideMissionCar_Moving();
                FacilityOpenScript.GetInstance().OnOffButton(0, true);//mission
            }
            else
            {
                FacilityOpenScript.GetInstance().OnOffButton(0, false);//mission
            }
        }
        else
        {
            FacilityOpenScript.GetInstance().OnOffButton(0, false);//mission
        }
        // Level 3 or more sets 4802 to 1; lower levels leave its value untouched.
        if((int)_up.getUserOfficeLv() >= 3)
        {
            _up.getUserSettingMap()[(ObscuredInt)4802].setItemValue(1);
        }
        // The car park opens from level 4 and is hidden below that.
        if ((int)_up.getUserOfficeLv() >= 4)
        {
            //Car
            EntranceScript.GetInstance().OpenCarPark();
        }
        else
        {
            EntranceScript.GetInstance().HideCarPark();
        }
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("End Restoring");
        }
    }

    public void TutorRestore()
    {
        DataObject.UserProfile _up = StaticHelper.GetUserProfile();
        // Intro steps outside both ranges restore nothing. In this range: no shop room 1 restarts
        // the world-starter intro; room 1 without employee 1 resumes at Step083; both present
        // jumps to step 901/902 and shows floor 0 alone.
        if ((int)_up.getUserIntroStep() >= WorldStarterScript.Step0001_AfterConfirmCharAndSaveName && (int)_up.getUserIntroStep() < WorldStarterScript.Step0002_AfterCompleteFirst100Quest)
        {
            if (!_up.getUserShopRoomMap().ContainsKey(1))
            {
                PopUpBoxScript.CallWorldStarter();
                WorldStarterScript.GetInstance().OutToBuilding();
                WorldStarterScript.GetInstance().TheStart_lite();
            }
            else
            {
                if (_up.getUserShopRoomMap().ContainsKey(1))
                {
                    if (!_up.getUserShopRoomMap()[1].getUserShopRoomEmployeeMap().ContainsKey(1))
                    {
                        PopUpBoxScript.CallWorldStarter();
                        WorldStarterScript.GetInstance().Step083();
                        WorldStarterScript.GetInstance().MiddleStart();
                        WorldStarterScript.GetInstance().TouchButton.gameObject.SetActive(true);
                        WorldStarterScript.GetInstance().ChangeSpeaker();
                    }
                    else
                    {
                        PopUpBoxScript.CallWorldStarter();

                        // Fetched before the tutorial steps so it can be handed to
                        // SetSingleFloorMode at the end.
                        FloorController _fc = TowerFloorScript.GetInstance().GetFloorObject(0).GetFloorController();
                        WorldStarterScript.GetInstance().SetStep(901);
                        WorldStarterScript.GetInstance().Step0902();
                        WorldStarterScript.GetInstance().MiddleStart();
                        WorldStarterScript.GetInstance().TouchButton.gameObject.SetActive(false);
                        WorldStarterScript.GetInstance().ChangeSpeaker();
                        TowerFloorScript.GetInstance().SetSingleFloorMode(0, _fc);

                        // Deferred by 0.05 s so it runs after everything called synchronously
                        // here, leaving the map camera at size 5, the single-floor minimum.
                        LeanTween.delayedCall(0.05f, () => { AutoMapMover.GetInstance().mainCamera.orthographicSize = 5f; });//hack
                    }
                }
            }
        }
        else if ((int)_up.getUserIntroStep() >= WorldStarterScript.Step00025_AfterWorldStarter && (int)_up.getUserIntroStep() < WorldStarterScript.Step0004_AfterDrawCharacter)
        {
            // Late tutorial range: no shop room 2 starts it from the beginning; room 2 without
            // employee 1 resumes at step 110 when setting 4820 is 0, else at 150; with the
            // employee it shows floor 1 alone and resumes at step 200.
            if (!_up.getUserShopRoomMap().ContainsKey(2)){
                PopUpBoxScript.CallLateTutor(1);
            }
            else
            {
                if (!_up.getUserShopRoomMap()[2].getUserShopRoomEmployeeMap().ContainsKey(1))
                {
                    if ((double)StaticHelper.getUserSettingMapItem(4820).getItemValue() == 0)
                    {
                        PopUpBoxScript.CallLateTutor(1);
                        LateTutorScript.GetInstance().SetStep(110);
                        LateTutorScript.GetInstance().OnClick();
                    }
                    else
                    {
                        PopUpBoxScript.CallLateTutor(1);
                        LateTutorScript.GetInstance().SetStep(150);
                        LateTutorScript.GetInstance().OnClick();
                    }
                }
                else
                {
                    PopUpBoxScript.CallLateTutor(1);
                    FloorController _fc = TowerFloorScript.GetInstance().GetFloorObject(1).GetFloorController();
                    TowerFloorScript.GetInstance().SetSingleFloorMode(1, _fc);
                    LateTutorScript.GetInstance().SetStep(200);
                    LateTutorScript.GetInstance().OnClick();
                    // Same deferred size reset as in the first range.
                    LeanTween.delayedCall(0.05f, () => { AutoMapMover.GetInstance().mainCamera.orthographicSize = 5f; });//hack
                }
            }
        }
    }
}
