/*
 * Boots the game and hosts its shared listener registries. Awake sets up crash reporting and
 * LeanTween, keeps mobile screens awake, then loads the static databases one after another through
 * nested callbacks. When the last one is done, a normal run loads the local profile or shows the
 * world-starter popups; test mode builds a fake profile from the inspector flags. StartListeners
 * then notifies the one-time ready subscribers, starts the event timers, may offer a package and
 * opens the tower. Resource and user-setting listeners are registered here and broadcast with each
 * listener's exceptions caught separately, and the profile is saved locally on quit.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.CrashLog;

public delegate void UpdateBubbleFunction(string title, string message);

public class GameStartUpManager : MonoBehaviour
{
    /// <summary>
    /// This is assigned in Awake, so GetInstance returns null before this component has woken.
    /// </summary>
    private static GameStartUpManager Instance;

    /// <summary>
    /// When this is true, Awake builds a fake profile from the flags below instead of loading the
    /// saved one.
    /// </summary>
    public bool isTesting;
    public bool isSkipTutor;
    public bool isSecondIntro;
    public bool isHasUpgrade;
    public bool isMuchMoney;
    public bool isTrendReady;
    public bool isOpenAllShop;
    public bool isIOSCharMode;

    /// <summary>
    /// GetIsNewGame returns this. It is false until the database chain finishes and when no local
    /// profile loads, and true once a local or fake profile is ready.
    /// </summary>
    private bool isNewGame = false;
    public HashSet<IReadyListener> startGameListener = new HashSet<IReadyListener>();
    public HashSet<IResourceListener> resourcesListener = new HashSet<IResourceListener>();
    public HashSet<IUserSettingListener> userSettingListener = new HashSet<IUserSettingListener>();
    /// <summary>
    /// This is true while StartListeners loops over startGameListener. SubscribeStartGame ignores
    /// new listeners during that time, because changing a HashSet while it is being enumerated
    /// throws.
    /// </summary>
    private bool procressstartGameListener = false;

    private void Awake()
    {
        print("GameStartUpManager awake : ");
        CrashReporting.Init("YOUR_CRASH_REPORTING_PROJECT_ID", string.Empty, string.Empty);
        // LeanTween's tween pool is sized to 1200 here, before any tween is created.
        LeanTween.init(1200);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) { Screen.sleepTimeout = SleepTimeout.NeverSleep; }
        Instance = this;
        // This callback runs only after the last database in the chain reports back; if any link
        // never calls back, no profile is loaded and StartListeners never runs.
        initDatabase(() =>
            {
                if (!isTesting)
                {
                    // If the local profile fails to load, PlayerPrefs are wiped and the
                    // world-starter popups are shown. StartListeners is not scheduled on this
                    // path.
                    if (!StaticHelper.LoadUserProfile_Locally())
                    {
                        PlayerPrefs.DeleteAll();

                        PopUpBoxScript.CallWorldStarter();
                        PopUpBoxScript.CallWorldStarter_theStart();

                        isNewGame = false;
                    }
                    else
                    {
                        fakeProfile.CheckHaveUsersetting();
                        print("name : " + StaticHelper.GetUserProfile().getUserDisplayName());
                        isNewGame = true;
                        // Invoke finds the method by its name string, so renaming StartListeners
                        // would stop it from ever being called, with no compile error.
                        Invoke("StartListeners", 0.2f);
                    }
                }
                else
                {

                    fakeProfile.MakeFakeProfile(isSkipTutor, isSecondIntro, isHasUpgrade, isMuchMoney, isTrendReady);
                    // The fake profile's setting map is indexed directly, so it must contain key
                    // 4803 when isOpenAllShop is set.
                    if (isOpenAllShop) { StaticHelper.GetUserProfile().getUserSettingMap()[4803].setItemValue(99d); }
                    FormulaUtils.RefreshTotalVisitorToProfile();


                    print("test mode");
                    Invoke("StartListeners", 0.2f);
                    isNewGame = true;
                }
            }
        );

    }

    public static GameStartUpManager GetInstance()
    {
        return Instance;
    }

    public bool GetIsNewGame()
    {
        return isNewGame;
    }

    /// <summary>
    /// A listener added while StartListeners is running is dropped rather than queued, so it never
    /// gets OnReady from that pass.
    /// </summary>
    public void SubscribeStartGame(IReadyListener listener)
    {
        if (!procressstartGameListener)
        {
            startGameListener.Add(listener);
        }
    }

    public void StartListeners()
    {

        // Returning here leaves the subscribers in place, so a later call can still notify them.
        if (StaticHelper.GetUserProfile() == null)
        {
            return;
        }
        procressstartGameListener = true;
        int failtocatch = 0;
        foreach (IReadyListener child in startGameListener)
        {
            failtocatch += 1;
            // Each listener runs in its own try block, so one throwing OnReady is logged and the
            // rest still run.
            try
            {
                child.OnReady();
            }
            catch (Exception s)
            {
                Debug.LogError(s.ToString());
            }

        }
        // The set is cleared after the loop, so each subscriber gets OnReady once; later
        // subscribers wait for another StartListeners call.
        startGameListener.Clear();
        procressstartGameListener = false;
        EntranceScript.GetInstance().SetUpMarketShop();
        SoundFXManager.GetInstance().InitMusic();
        // The chance box, standing question and question timers all start from here, so none of
        // them counts down before startup finishes.
        ChanceBoxScripts.GetInstance().ResetCounter();
        StandingQuestionManager.GetInstance().ResetStandingCounter();
        QuestionManager.GetInstance().TriggerStartCountDown();
        RandomDropBoxScript.GetInstance().Setup();

        UserProfile profile = StaticHelper.GetUserProfile();
        // Package offers need office level 7 or higher, and the special-character roll needs level
        // 10 or higher.
        if (profile.getUserOfficeLv() >= 7)
        {
            bool theSuccess = false;
            if (profile.getUserOfficeLv() >= 10)
            {
                if (!TowerFloorScript.GetInstance().GetIsTutor() && TowerFloorScript.GetInstance().GetTutorNum() == -999)
                {
                    // Range(0, 100) gives 0 to 99, and only 71 to 99 pass, so the roll succeeds 29
                    // times in 100.
                    if (UnityEngine.Random.Range(0, 100) > 70)
                    {
                        theSuccess = true;

                        DateTime now = UnbiasedTime.Instance.Now();
                        // Setting 9003 holds an OLE Automation date. The special-character package
                        // is only offered after that date, but a successful roll still skips the
                        // fallback below, even when the date has not passed yet.
                        DateTime theDate = DateTime.FromOADate(StaticHelper.getUserSettingMapItem(9003).getItemValue());
                        if (now > theDate)
                        {
                            PopUpBoxScript.CallSpecialCharPackage();
                        }

                    }
                }
            }

            // The fallback runs at levels 7 to 9, or at level 10 and up when the roll failed or
            // the tutorial check blocked it. It offers package 1 only when setting 9001 exists and
            // its value is zero or less.
            if (!theSuccess && !TowerFloorScript.GetInstance().GetIsTutor() && TowerFloorScript.GetInstance().GetTutorNum() == -999)
            {
                if (profile.getUserSettingMap().ContainsKey(9001))
                {
                    UserSetting condition = profile.getUserSettingMap()[9001];
                    if (condition.getItemValue() <= 0d)
                    {
                        PopUpBoxScript.CallSpecialPackage(1);
                    }
                }
            }
        }

        // After the package checks, the tower is opened, the tower name is written on the main
        // door, visitor totals are recalculated and the floor number is refreshed.
        TowerOpening.GetInstance().OpenTheGame();
        MainDoorTitle.GetInstance().EnterName(profile.getUserTowerName());
        FormulaUtils.RefreshTotalVisitorToProfile();
        SmallUIScript.GetInstance().RefreshFloorNumber();
    }

    public void SubscribeResourceUpdate(IResourceListener listener)
    {
        // This is a HashSet, so adding the same listener twice still gives one entry and one
        // callback per broadcast.
        resourcesListener.Add(listener);
    }

    /// <summary>
    /// Every registered resource listener gets the change, and one that throws is logged without
    /// stopping the others.
    /// </summary>
    public void UpdateResourceListeners(ResourceType toUpdateType, ObscuredDouble updateAmount)
    {
        foreach (IResourceListener child in resourcesListener)
        {
            try
            {
                child.UpdateResourcesLabel(toUpdateType, updateAmount);
            }
            catch (Exception s)
            {
                Debug.LogError(s.ToString());
            }
        }
    }

    public void SubscribeUserSettingUpdate(IUserSettingListener listener)
    {
        userSettingListener.Add(listener);
    }

    public void UpdateUserSettingListener()
    {
        // Listeners are never removed from this set, so each one keeps getting UserSettingUpdated
        // for as long as the manager exists.
        foreach (IUserSettingListener child in userSettingListener)
        {
            try
            {
                child.UserSettingUpdated();
            }
            catch (Exception s)
            {
                Debug.LogError(s.ToString());
            }
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Each database starts loading only when the one before it calls back, so later ones can rely
    /// on earlier ones being ready. UpgradeItemDatabase appears twice in the chain: first with the
    /// avatar type, then with the office type.
    /// </summary>
    private void initDatabase(Action actionAfterDatabase)
    {
        // 1
        GameText.getInstance().initDatabase(this, () =>
            {
                // 2
                RichRankDatabase.getInstance().initDatabase(this, () =>
                    {
                        // 3
                        UpgradeItemDatabase.getInstance().initDatabase(this, () =>
                            {

                                // 4
                                UpgradeItemDatabase.getInstance().initDatabase(this, () =>
                                    {
                                        // 5
                                        PassiveSkillDataBase.getInstance().initDatabase(this, () =>
                                            {
                                                // 6
                                                AchievementDatabase.getInstance().initDatabase(this, () =>
                                                    {
                                                        // 7
                                                        EmployeeDatabase.getInstance().initDatabase(this, () =>
                                                            {

                                                                ShopItemDatabase.getInstance().initDatabase(this, () =>
                                                                    {
                                                                        // 8
                                                                        ShopRoomDatabase.getInstance().initDatabase(this, () =>
                                                                            {
                                                                                // 9
                                                                                ItemDatabase.getInstance().initDatabase(this, () =>
                                                                                    {
                                                                                        // 10
                                                                                        GameUnlockDatabase.getInstance().initDatabase(this, () =>
                                                                                            {
                                                                                                // 11
                                                                                                QuestionDatabase.getInstance().initDatabase(this, () =>
                                                                                                    {
                                                                                                        // 12
                                                                                                        SuggestionDatabase.getInstance().initDatabase(this, () =>
                                                                                                            {
                                                                                                                // 13
                                                                                                                ProgressMissionDatabase.getInstance().initDatabase(this, () =>
                                                                                                                    {
                                                                                                                        // 14
                                                                                                                        BuildingDatabase.getInstance().initDatabase(this, () =>
                                                                                                                            {
                                                                                                                                //15
                                                                                                                                InventoryItemDatabase.getInstance().initDatabase(this, () =>
                                                                                                                                  {
                                                                                                                                      // 16
                                                                                                                                      ProjectItemDetailDatabase.getInstance().initDatabase(this, () =>
                                                                                                                                        {
                                                                                                                                            // 17, which reads 16
                                                                                                                                            ProjectDatabase.getInstance().initDatabase(this, () =>
                                                                                                                                              {
                                                                                                                                                  // This is the end of the chain, where the
                                                                                                                                                  // profile-loading step passed in from Awake runs.
                                                                                                                                                  actionAfterDatabase();
                                                                                                                                              });
                                                                                                                                        });
                                                                                                                                  });
                                                                                                                            }
                                                                                                                        );
                                                                                                                    }
                                                                                                                );
                                                                                                            }
                                                                                                        );
                                                                                                    }
                                                                                                );
                                                                                            }
                                                                                        );
                                                                                    }
                                                                                );
                                                                            }
                                                                        );
                                                                    }
                                                                );
                                                            }
                                                        );
                                                    }
                                                );
                                            }
                                        );
                                    },
                                    UpgradeItemType.office
                                    );
                            },
                            UpgradeItemType.avatar
                        );
                    }
                );
            }
        );
    }

    void OnApplicationQuit()
    {
        // The profile is written locally whenever the application quits.
        StaticHelper.SaveUserProfile_Locally();
    }
}
