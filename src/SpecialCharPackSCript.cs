/*
 * Runs a pop-up that offers one employee, bought either through an in-app purchase or with gems.
 * Setup writes a deadline into setting 9003, and RandOne picks a random employee that is not
 * found, is at level 0 and has rarity 3; if there is none, the pop-up destroys itself. Setup_Gem
 * instead takes the employee key from setting 4607. dataInput then fills ITL and, when TimeLeft is
 * set, starts a one-second countdown against setting 4606. Buy and Buy_Gems lead to
 * BuyAndMakeChar, which marks the employee found and plays the celebration on ITL_Cong. Awake
 * stores the static instance and OnDestroy clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpecialCharPackSCript : MonoBehaviour
{

    /// <summary>
    /// Panel that Opening and Closing slide between y 2000 and y 0 over 0.4 s.
    /// </summary>
    public RectTransform Movable;
    /// <summary>
    /// Main display, filled by slot number: texts 1 name, 2-5 skill levels, 6 rarity, 7-9 prices,
    /// 10 time left; images 0 portrait, 5-8 skill icons; bars 1-4 abilities.
    /// </summary>
    public ImageTextLinker2D ITL;
    /// <summary>
    /// Congratulation panel: hidden in Awake, filled and shown by BuyAndMakeChar, hidden again by
    /// PressExit.
    /// </summary>
    public ImageTextLinker2D ITL_Cong;
    public Text TimeLeft;

    /// <summary>
    /// Key of the offered employee in the user employee map, set by RandOne or Setup_Gem and read
    /// by BuyAndMakeChar and OnClickSkill.
    /// </summary>
    ObscuredInt eid;
    /// <summary>
    /// Record of the offered employee, read by dataInput and BuyAndMakeChar and set to null in
    /// OnDestroy.
    /// </summary>
    DataObject.UserEmployee casheEmployee;
    /// <summary>
    /// Set by RandOne when no employee qualifies, so Setup returns before dataInput reads a null
    /// employee.
    /// </summary>
    private bool isDestroyGo = false;
    /// <summary>
    /// Set only by BuyAndMakeChar and never reset in this class, so any later Buy or Buy_Gems on
    /// the same pop-up returns at once.
    /// </summary>
    private bool isBuying = false;
    /// <summary>
    /// Gem price: shown in text slot 9 and subtracted by Buy_Gems.
    /// </summary>
    ObscuredInt GEM_COST = 30;
    /// <summary>
    /// True only when Buy_Gems paid for the purchase; BuyAndMakeChar reads it to decide whether to
    /// add 30 gems.
    /// </summary>
    ObscuredBool isBuyGem = false;
    static SpecialCharPackSCript instance;
    /// <summary>
    /// Chooses which PopUpBoxScript kill method Exit calls and whether BuyAndMakeChar moves the
    /// 4606 deadline.
    /// </summary>
    bool isGemVersion = false;

    public Image coreIcore;


    public Text toolName;

    public Image backGrow;
    public Image background;

    public CanvasGroup allCanvas;
    public Text title;


    static System.Action awk = null;


    public static SpecialCharPackSCript GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        ITL_Cong.gameObject.SetActive(false);
        instance = this;
    }

    void OnDestroy()
    {
        casheEmployee = null;
        instance = null;
    }

    public void OnClickSkill(int skillId)
    {
        PopUpBoxScript.CallPopSkillAbilityBox(eid, skillId);
    }


    public void Setup()
    {
        isGemVersion = false;
        System.DateTime dt = UnbiasedTime.Instance.Now();
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

        // Midnight today plus 8 hours, then 24 more below: at any time on day D the stored value
        // is 08:00 on D+1.
        System.DateTime endDate = new System.DateTime(dt.Year, dt.Month, dt.Day)
            .AddHours(8);


        // The entry is created on first use so that the indexer below finds the key.
        if (!userProfile.getUserSettingMap().ContainsKey(9003))
        {
            userProfile.getUserSettingMap().Add(9003, new DataObject.UserSetting());

        }
        // Stored as an OLE Automation date double, the same form setTimer reads back with
        // FromOADate.
        userProfile.getUserSettingMap()[9003]
         .setItemValue((endDate + new System.TimeSpan(24, 0, 0)).ToOADate());


        // The 9003 deadline above has already been written, so it is kept even when RandOne finds
        // no employee and destroys the pop-up.
        RandOne();

        if (isDestroyGo)
        {
            return;//bye...  since no more
        }

        dataInput();
    }

    public void Setup_Gem()
    {
        isGemVersion = true;
        // Setting 4607 holds the employee key as a double; it is cast to int both for eid and for
        // the lookup below.
        eid = (int)(double)(StaticHelper.GetUserProfile().getUserSettingMap()[4607].getItemValue());

        casheEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[(int)(double)(StaticHelper.GetUserProfile().getUserSettingMap()[4607].getItemValue())];

        if (isDestroyGo)
        {
            return;//bye...  since no more
        }

        dataInput();

    }


    public void Opening()
    {
        // The canvas draws with the shared UI camera and uses its own sorting order.
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);


        // Starts 2000 units higher and eases down to y 0 in 0.4 s; Closing plays the reverse with
        // easeInCubic.
        Movable.anchoredPosition3D = new Vector3(0, 2000, 0);
        LeanTween.moveY(Movable, 0, 0.4f)
        .setEase(LeanTweenType.easeOutCubic);

        SoundFXManager.GetInstance().PlayPopUpCute();

    }


    public void Closing()
    {
        LeanTween.moveY(Movable, 2000, 0.4f)
       .setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
       {
           // The pop-up is destroyed only after the slide-out ends, and destroying it runs
           // OnDestroy, which clears instance.
           Object.Destroy(this.gameObject);

       });
    }

    public void Exit()
    {
        // Which kill method runs depends on whether Setup or Setup_Gem last prepared this pop-up.
        if (!isGemVersion)
        {
            PopUpBoxScript.KillSpecialCharPackage();
        }
        else
        {
            PopUpBoxScript.KillSpecialCharPackage_Gem();
        }

        SoundFXManager.GetInstance().PlayPopExit();
    }


    void RandOne()
    {
        // Collects the keys of all qualifying employees so that one can be picked at random.
        var listPot = new System.Collections.Generic.List<int>();

        foreach (var item in StaticHelper.GetUserProfile().getUserEmployeeMap())
        {
            if (!item.Value.getEmployeeIsFound()
                && (int)item.Value.getEmployeeLevel() == 0 && (int)item.Value.getEmployeeRarity() == 3)
            {
                listPot.Add(item.Key);
            }
        }

        isDestroyGo = false;
        // Unity's Destroy takes effect after the current frame, so Setup still gets control back
        // and uses isDestroyGo to skip dataInput.
        if (listPot.Count <= 0)
        {
            Object.Destroy(this.gameObject);
            isDestroyGo = true;
            return;
        }

        // The int overload of Random.Range excludes its upper bound: with 3 candidates the index
        // is 0, 1 or 2.
        var winnerid = Random.Range(0, listPot.Count);
        eid = listPot[winnerid];

        casheEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[listPot[winnerid]];
    }

    void dataInput()
    {
        ITL.PutText(1, GameText.getInstance().GetEmployeeName((int)casheEmployee.getEmployeeID()));

        SpriteChooser sc = null;
        sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
        // The sprite index is the employee ID minus 1, so ID 1 uses sprite 0.
        ITL.ChangeSpriteWithSize(0, sc.GetSprite((int)casheEmployee.getEmployeeID() - 1));

        // On iPhone, or when isIOSCharMode is on, employee 1's portrait is replaced by sprite 13
        // of the minionStand chooser; BuyAndMakeChar repeats this.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
        {
            if ((int)casheEmployee.getEmployeeID() == 1)
            {
                sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand);
                ITL.ChangeSpriteWithSize(0, sc.GetSprite(13));
            }
        }


        // Each ability is divided by 10 to give the bar's fill, so an ability of 7 fills 0.7 of
        // its bar.
        ITL.Fillamount(1, (float)(double)casheEmployee.getEmployeeAbilityFame() / 10.0f);
        ITL.Fillamount(2, (float)(double)casheEmployee.getEmployeeAbilityProfitability() / 10.0f);
        ITL.Fillamount(3, (float)(double)casheEmployee.getEmployeeAbilityCharisma() / 10.0f);
        ITL.Fillamount(4, (float)(double)casheEmployee.getEmployeeAbilitySpeed() / 10.0f);


        ITL.PutText(6, GameText.getInstance().GetRarity((int)casheEmployee.getEmployeeRarity()));

        // Only rarities 3 and 4 change the colour of text slot 6; any other rarity keeps its
        // current colour.
        if ((int)casheEmployee.getEmployeeRarity() == 3)
        { //purple
            ITL.TextColor(6, new Color(180 / 255.0f, 95 / 255.0f, 226.0f / 225.0f));
        }
        if ((int)casheEmployee.getEmployeeRarity() == 4)
        { //red
            ITL.TextColor(6, new Color(255.0f / 255.0f, 64.0f / 255.0f, 64.0f / 225.0f));
        }

        SetSkillInfo(casheEmployee);
        // The prices are fixed text written here, not values read from the store.
        ITL.PutText(7, "USD 5.99");
        ITL.PutText(8, "USD 0.99");

        ITL.PutText(9, GEM_COST.ToString());



        // The countdown only runs when TimeLeft is assigned; without it, setTimer never checks the
        // deadline.
        if (TimeLeft != null)
        {
            Timer1s();
        }

    }


    /// <summary>
    /// Ticks once a second: a pending invoke is cancelled first so repeated calls don't add a
    /// second timer, then the display is refreshed and the next tick is queued.
    /// </summary>
    void Timer1s()
    {
        if (IsInvoking("Timer1s"))
        {
            CancelInvoke("Timer1s");
        }

        setTimer();
        Invoke("Timer1s", 1.0f);
    }



    void setTimer()
    {

        if (TimeLeft != null)
        {

            DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
            System.DateTime dt = UnbiasedTime.Instance.Now();


            // The deadline is read from setting 4606, in the OA date form that BuyAndMakeChar also
            // writes.
            System.DateTime endDate = System.DateTime.FromOADate(
                (double)userProfile.getUserSettingMap()[4606].getItemValue());

            // Once the unbiased clock passes the deadline the pop-up exits; before that, e.g.
            // deadline 08:00 and now 05:30 puts a span of 2:30:00 in slot 10.
            if (dt > endDate)
            {
                if (IsInvoking("Timer1s"))
                {
                    CancelInvoke("Timer1s");
                }

                Exit();

            }
            else
            {

                System.TimeSpan timeLeft = endDate - dt;
                ITL.PutText(10, timeLeft, 0);

            }

        }

    }






    /// <summary>
    /// Skill keys 1-4 map to image slots 5-8 and text slots 2-5; if a skill is present its icon is
    /// sprite (combo type minus 1) and its subtype is shown as a Roman numeral, and if not the icon
    /// is hidden and the text cleared.
    /// </summary>
    public void SetSkillInfo(DataObject.UserEmployee ue)
    {
        if (ue.getEmployeeSkillMap().ContainsKey(1))
        {
            ITL.ImageActive(5, true);
            ITL.ChangeSpriteWithSize(5,
               SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
              .GetSprite((int)ue.getEmployeeSkillMap()[1].getGameComboType() - 1));
            ITL.PutText(2,
                MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[1].getGameComboSubType()));

        }
        else
        {
            ITL.ImageActive(5, false);
            ITL.PutText(2, "");
        }


        if (ue.getEmployeeSkillMap().ContainsKey(2))
        {
            ITL.ImageActive(6, true);
            ITL.ChangeSpriteWithSize(6,
             SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
            .GetSprite((int)ue.getEmployeeSkillMap()[2].getGameComboType() - 1));
            ITL.PutText(3,
                MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[2].getGameComboSubType()));

        }
        else
        {
            ITL.ImageActive(6, false);
            ITL.PutText(3, "");
        }


        if (ue.getEmployeeSkillMap().ContainsKey(3))
        {
            ITL.ImageActive(7, true);
            ITL.ChangeSpriteWithSize(7,
             SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
            .GetSprite((int)ue.getEmployeeSkillMap()[3].getGameComboType() - 1));
            ITL.PutText(4,
                MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[3].getGameComboSubType()));

        }
        else
        {
            ITL.ImageActive(7, false);
            ITL.PutText(4, "");
        }


        if (ue.getEmployeeSkillMap().ContainsKey(4))
        {
            ITL.ImageActive(8, true);
            ITL.ChangeSpriteWithSize(8,
             SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.SkillIconSC)
            .GetSprite((int)ue.getEmployeeSkillMap()[4].getGameComboType() - 1));
            ITL.PutText(5,
                MelsatixUtils.NumberToRoman_Skill((int)ue.getEmployeeSkillMap()[4].getGameComboSubType()));

        }
        else
        {
            ITL.ImageActive(8, false);
            ITL.PutText(5, "");
        }


    }

    public void BuyAndMakeChar()
    {
        // Set first so that another Buy or Buy_Gems during the celebration returns at once.
        isBuying = true;
        // Marking the employee found at level 1 also removes it from RandOne's candidates on a
        // later Setup.
        var ueMain = StaticHelper.GetUserProfile().getUserEmployeeMap()[eid];
        ueMain.setEmployeeIsFound(true);
        ueMain.setEmployeeLevel(1);


        SpriteChooser sc = null;
        sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
        ITL_Cong.ChangeSpriteWithSize(0, sc.GetSprite((int)casheEmployee.getEmployeeID() - 1));

        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
        {
            if ((int)casheEmployee.getEmployeeID() == 1)
            {
                sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand);
                ITL_Cong.ChangeSpriteWithSize(0, sc.GetSprite(13));
            }
        }

        ITL_Cong.PutText(0, GameText.getInstance().GetEmployeeName((int)casheEmployee.getEmployeeID()));

        ITL_Cong.gameObject.SetActive(true);

        // Celebration tweens: a punch scale on coreIcore, toolName shrinking from 2x, the title
        // widening from zero width, the background fading from 0 to 0.7 alpha, and backGrow
        // turning 360 degrees.
        LeanTween.scale(coreIcore.gameObject, Vector3.one, 0.8f).setEase(LeanTweenType.punch);
        LeanTween.scale(toolName.gameObject, Vector3.one, 0.8f).setFrom(new Vector3(2.0f, 2.0f, 2.0f))
            .setOnComplete(() =>
            {

            });
        LeanTween.scale(title.rectTransform, Vector3.one, 0.5f).setFrom(new Vector3(0f, 1f, 1f));

        LeanTween.alpha(background.rectTransform, 0.7f, 0.4f).setFrom(0.0f);



        LeanTween.rotate(backGrow.rectTransform, 360, 1.0f).setLoopCount(0);

        // If the purchase was not paid in gems, 30 gems are added to the profile.
        if (!isBuyGem)
        {
            StaticHelper.addUserProfileValue_Gem(30);
        }


        // In the gem version the 4606 deadline is set one hour before now and the countdown is
        // stopped.
        if (isGemVersion)
        {
            System.DateTime dt = UnbiasedTime.Instance.Now();
            DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
            userProfile.getUserSettingMap()[4606].setItemValue((dt - new System.TimeSpan(1, 0, 0)).ToOADate());
            if (IsInvoking("Timer1s"))
            {
                CancelInvoke("Timer1s");
            }
        }
    }




    public void PressExit()
    {
        ITL_Cong.gameObject.SetActive(false);
        Exit();
    }

    public void Buy()
    {
        if (isBuying)
        {
            return;
        }

        // In the macOS or Windows editor the purchase is granted at once without the store; on
        // other platforms only a request with id 16 and this object is sent.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor
          || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        {
            isBuyGem = false;
            BuyAndMakeChar();

        }
        else
        {
            isBuyGem = false;
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(16, gameObject);
        }

    }

    public void Buy_Gems()
    {
        if (isBuying)
        {
            return;
        }

        // The gems are subtracted before BuyAndMakeChar runs; with too few gems the diamond pop-up
        // opens and nothing else changes.
        if (StaticHelper.GetUserProfile().getUserDiamond() >= (int)GEM_COST)
        {
            StaticHelper.addUserProfileValue_Gem(0 - (int)GEM_COST);
            isBuyGem = true;
            BuyAndMakeChar();
        }
        else
        {
            PopUpBoxScript.CallAnyToDiamond();
        }

    }

}
