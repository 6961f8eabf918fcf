/*
 * Runs a scripted tutorial as a state machine over the private step field. Each StepXX method
 * plays a speech line through speechTyper, moves UI panels or the camera with LeanTween, and
 * writes the next step value. Touch, wired to TouchButton, switches on step to call the following
 * stage. ChooseChar, ConfirmChar, ConfirmName and ConfirmTowerName advance the flow from UI input,
 * and tween completion callbacks chain other stages. canTouch blocks Touch and the confirm
 * handlers while a transition is still animating. Progress is recorded with setUserIntroStep, and
 * the tutorial ends by destroying its own GameObject at step 908 or 91.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

public class WorldStarterScript : MonoBehaviour
{
    /// <summary>
    /// Intro-step values written to the user profile with setUserIntroStep; in this class only
    /// Step0001 (at the end of ConfirmChar) and Step0002 (in the step-908 branch of Touch) are
    /// stored.
    /// </summary>
    public static int Step0000_NothingHappenYet = 0;
    public static int Step0001_AfterConfirmCharAndSaveName = 1;
    public static int Step0002_AfterCompleteFirst100Quest = 2;
	public static int Step00025_AfterWorldStarter = 3;
	public static int Step0004_AfterDrawCharacter = 4;
	public static int Step0005_AfterCompleteFirst500Quest = 5;
	public static int Step0006_AfterCompleteVisitTower = 6;
	public static int Step0003_AfterUpgradeRoom = 7;
	public static int Step0008_AfterRecruitment = 8;

    /// <summary>
    /// Holds the player name from ConfirmName, then is overwritten by the tower name in
    /// ConfirmTowerName; Step082 substitutes it for &lt;NAME&gt;, so that speech shows the tower
    /// name.
    /// </summary>
    private string theName;
    /// <summary>
    /// Employee ID parsed from the chosen box name in ChooseChar; ConfirmChar uses it as a key into
    /// the employee map and, minus one, as a sprite index.
    /// </summary>
    private int pickCharId = 0;
    /// <summary>
    /// Anchored Y targets for Movable_Donald at the different tutorial stages, with Y_Hide_CEO used
    /// to park it at -1200; Y_ConfirmCharBox is where confirmBox slides up to.
    /// </summary>
    private float Y_CEO_speech_upper = 178;
    private float Y_CEO_speech_down = -450;
	private float Y_CEO_InnerRoomDown = -428;
    private float Y_CEO_speech_down_bottom = -500;
    private float Y_Hide_CEO = -1200;
    private float Y_ConfirmCharBox = -242;
    public RectTransform GreatBlack;
    public RectTransform infoBackground;
    public RectTransform bg_blue;
    public RectTransform Movable;
    public RectTransform Movable_NameBox;
    public RectTransform Movable_Donald;
    public RectTransform Movable_CEO;
    public RectTransform Movable_info;
    public RectTransform PopUp_info;
    public RectTransform Movable_bigHead;
    public RectTransform confirmBox;
    public RectTransform WholeThing;
    public SpeechTyper speechTyper;
    public StaffPagePopUpInfo staffPagePopUpInfo;
    public RectTransform inputfield;
    public Text NameText;
    public Text towerText;
    public GameObject Box1;
    /// <summary>
    /// Current tutorial stage read by Touch; values without a case there (such as 2, 3, 84, 90, 904
    /// or the -999 sentinel) make a tap do nothing until another method sets a new stage.
    /// </summary>
    private int step = 0;
    public Button TouchButton;
    public RectTransform nameTowerBox;
    public RectTransform nameTowerBg;
    public Image arrow;
    public RectTransform arrow_rt;
    public RectTransform finger;
    public GameObject worldBg;
    public SpriteChooser Speaker;
    public Text SpeakerName;
	public GameObject speechBg;
    /// <summary>
    /// Singleton reference set in Awake and cleared in OnDestroy, so GetInstance returns null
    /// before this object wakes or after it is destroyed.
    /// </summary>
    private static WorldStarterScript Instance;
    /// <summary>
    /// False while a transition tween runs; Touch, ChooseChar, ConfirmChar, ConfirmName and
    /// ConfirmTowerName return early until a completion callback sets it back.
    /// </summary>
    private bool canTouch = true;
    /// <summary>
    /// Set by TheStart; Start only launches the opening sequence if TheStart ran before Unity
    /// called Start on this component.
    /// </summary>
    private bool theStart = false;

    public static WorldStarterScript GetInstance()
    {
        return Instance;
    }

    private void Awake()
    {
        Instance = this;
		// speechBg stays hidden until Step0902 turns it on.
		speechBg.gameObject.SetActive (false);
    }
    
    void Start()
    {
        // Setup must precede Step01: Setup activates GreatBlack and resets the panels, and Step01
        // then fades GreatBlack out.
        if (theStart)
        {
			TouchButton.gameObject.SetActive (true);
            Setup();
            Step01();
            TowerFloorScript.GetInstance().SetIsTutor(true);
            finger.gameObject.SetActive(false);
            Movable_bigHead.gameObject.SetActive(false);
        }
    }

    public void TheStart()
    {
        theStart = true;
    }

	/// <summary>
	/// Puts TowerFloorScript into tutor mode and hides the finger and big head without running
	/// Setup or Step01, so no opening sequence plays.
	/// </summary>
	public void TheStart_lite()
	{
		TowerFloorScript.GetInstance().SetIsTutor(true);
		finger.gameObject.SetActive(false);
		Movable_bigHead.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same as TheStart_lite, and additionally hides the blue background, the Movable, Movable_CEO
	/// and Movable_info panels and the info background.
	/// </summary>
	public void MiddleStart()
	{
		TowerFloorScript.GetInstance().SetIsTutor(true);
		finger.gameObject.SetActive(false);
		Movable_bigHead.gameObject.SetActive(false);
		bg_blue.gameObject.SetActive (false);
		Movable.gameObject.SetActive (false);
		Movable_CEO.gameObject.SetActive (false);
		Movable_info.gameObject.SetActive (false);
		infoBackground.gameObject.SetActive (false);
	}

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Resets the opening screen: black cover on, name box, character boxes and info panel off,
    /// Movable_Donald at the anchored origin and the speech text cleared; setCEOBox builds the
    /// character choices in between.
    /// </summary>
    public void Setup()
    {
        GreatBlack.gameObject.SetActive(true);
        Movable.gameObject.SetActive(true);
        Movable_Donald.gameObject.SetActive(true);
        Movable_Donald.anchoredPosition3D = Vector3.zero;
        setCEOBox();
        Movable_NameBox.gameObject.SetActive(false);
        Movable_CEO.gameObject.SetActive(false);
        Movable_info.gameObject.SetActive(false);
        speechTyper.ClearText();
    }

    /// <summary>
    /// Lays out five character boxes in a row at y=230, 430 units apart: Box1 itself at x=-880 and
    /// four clones at -450, -20, 410 and 840. Each clone's GameObject name is set to an employee
    /// ID, which ChooseChar parses back with Convert.ToInt32, and its sprite index is that ID minus
    /// one (ID 19 uses sprite 18). Every call instantiates four more clones under Movable_CEO.
    /// </summary>
    private void setCEOBox(){
        float startPosX = -880;
        float gap = 430;

        Box1.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startPosX,230,0);
        ImageTextLinker2D itl = Box1.GetComponent<ImageTextLinker2D>();
        itl.ChangeSpriteWithSize(0, 0);
        itl.PutText(0, GameText.getInstance().GetEmployeeName(2));

        GameObject clone = GameObject.Instantiate(Box1) as GameObject;
        // SetParent keeps world scale by default, so localScale is reset to one afterwards to
        // match the template's size.
        clone.transform.SetParent(Movable_CEO.transform);
        clone.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startPosX + gap, 230, 0);
        clone.transform.localScale = Vector3.one;
        clone.name = "1";
        ImageTextLinker2D itl2 = clone.GetComponent<ImageTextLinker2D>();
        itl2.ChangeSpriteWithSize(0, 1);
        itl2.PutText(0, GameText.getInstance().GetEmployeeName(1));

		// On iPhone or in iOS character mode the second box becomes employee 14: its name, sprite
		// and label are swapped, so choosing it picks 14 instead of 1.
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance ().isIOSCharMode)
		{
			clone.name = "14";
			itl2.ImageItem [0].GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().characterStandSC.GetSprite(14-1);
			itl2.PutText(0, GameText.getInstance().GetEmployeeName(14));
		}

        clone = GameObject.Instantiate(Box1) as GameObject;
        clone.transform.SetParent(Movable_CEO.transform);
        clone.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startPosX + gap * 2, 230, 0);
        clone.transform.localScale = Vector3.one;
        clone.name = "19";
        itl = clone.GetComponent<ImageTextLinker2D>();
        itl.ImageItem[0].GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().characterStandSC.GetSprite(19-1);
        itl.PutText(0, GameText.getInstance().GetEmployeeName(19));

        clone = GameObject.Instantiate(Box1) as GameObject;
        clone.transform.SetParent(Movable_CEO.transform);
        clone.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startPosX + gap * 3, 230, 0);
        clone.transform.localScale = Vector3.one;
        clone.name = "25";
        itl = clone.GetComponent<ImageTextLinker2D>();
        itl.ImageItem[0].GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().characterStandSC.GetSprite(25-1);
        itl.PutText(0, GameText.getInstance().GetEmployeeName(25));


		clone = Object.Instantiate (Box1) as GameObject;
		clone.transform.SetParent (Movable_CEO.transform);
		clone.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (startPosX + gap * 4, 230, 0);
		clone.transform.localScale = Vector3.one;
		clone.name = "3";
		itl = clone.GetComponent<ImageTextLinker2D> ();
		itl.ChangeSpriteWithSize (0, 2);
		itl.PutText (0, GameText.getInstance().GetEmployeeName (3));
    }

    /// <summary>
    /// Fades the black cover to transparent over 0.8s, then shows the first speech; step becomes 1
    /// at once, but taps are ignored until the fade ends because canTouch stays false meanwhile.
    /// </summary>
    public void Step01()
    {
        canTouch = false;
        LeanTween.color(GreatBlack, new Color(0, 0, 0, 0), 0.8f).setOnComplete(() =>
        {
            GreatBlack.gameObject.SetActive(false);
            speechTyper.TypeSpeech(GameText.getInstance().langMap[900001], 1);
			SoundFXManager.GetInstance().PlaySpeechDialog();
            canTouch = true;
        });
        step = 1;
    }


    /// <summary>
    /// Reached from Touch at step 1. The name box drops from y=2000 to 0 while Movable_Donald
    /// slides down; canTouch returns when the box lands, and ConfirmName continues from step 2.
    /// </summary>
    public void Step02()
    {
        canTouch = false;
        TouchButton.gameObject.SetActive(false);
        LeanTween.moveY(Movable_Donald, Y_CEO_speech_down, 0.6f).setEase(LeanTweenType.easeOutCubic);
        Movable_NameBox.anchoredPosition3D = new Vector3(0, 2000, 0);
        Movable_NameBox.gameObject.SetActive(true);
        speechTyper.TypeSpeech(900002, 1);
        LeanTween.moveY(Movable_NameBox, 0, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            canTouch = true;
        });
        step = 2;
    }

    /// <summary>
    /// Called by ConfirmName. The name box rises to y=2000 and is disabled on arrival, which is
    /// also when input reopens; the character boxes panel drops in from y=2000 in parallel.
    /// </summary>
    public void Step03()
    {
        canTouch = false;
        TouchButton.gameObject.SetActive(false);
        LeanTween.moveY(Movable_Donald, Y_CEO_speech_down, 0.6f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.moveY(Movable_NameBox, 2000, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            Movable_NameBox.gameObject.SetActive(false);
            canTouch = true;
        });
        Movable_CEO.anchoredPosition3D = new Vector3(0, 2000, 0);
        Movable_CEO.gameObject.SetActive(true);
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900005], 1);
        SoundFXManager.GetInstance().PlaySpeechDialog();
        LeanTween.moveY(Movable_CEO, 0, 0.6f).setEase(LeanTweenType.easeOutCubic);
        step = 3;
    }

    /// <summary>
    /// Runs after ChooseChar has filled the info popup. Once the character boxes have left, the
    /// confirm box slides from y=-1200 to Y_ConfirmCharBox, the backdrop fades to half alpha, the
    /// popup drops in and Movable_Donald is parked at Y_Hide_CEO; input returns when the popup
    /// lands.
    /// </summary>
    public void PickChar()
    {
        canTouch = false;
        LeanTween.moveY(Movable_CEO, 2000, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            Movable_info.anchoredPosition3D = new Vector3(0, 0, 0);
            LeanTween.move(confirmBox, new Vector3(0, 	Y_ConfirmCharBox, 0), 0.5f).setFrom(new Vector3(0, -1200, 0));
            PopUp_info.anchoredPosition3D = new Vector3(0, 2000, 0);
            Movable_info.gameObject.SetActive(true);
            infoBackground.gameObject.SetActive(true);
            LeanTween.alpha(infoBackground, 0.5f, 0.4f);
            LeanTween.moveY(PopUp_info, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
            {
                canTouch = true;
            });
            LeanTween.moveY(Movable_Donald, Y_Hide_CEO, 0.6f).setEase(LeanTweenType.easeOutCubic);
            speechTyper.TypeSpeech(GameText.getInstance().langMap[900006], 1);
        });
    }

    /// <summary>
    /// Reverses PickChar: the popup and backdrop leave first, and only after they are disabled do
    /// the character boxes drop back and the step-3 speech replay, with canTouch restored when the
    /// boxes land.
    /// </summary>
    public void CancelPickChar()
    {
        canTouch = false;
        LeanTween.alpha(infoBackground, 0f, 0.4f);
        LeanTween.moveY(PopUp_info, 2000, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            Movable_info.gameObject.SetActive(false);
            infoBackground.gameObject.SetActive(false);
            LeanTween.moveY(Movable_CEO, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
            {
                canTouch = true;
            });
            speechTyper.TypeSpeech(GameText.getInstance().langMap[900005], 1);
			SoundFXManager.GetInstance().PlaySpeechDialog();
        });
        LeanTween.moveY(Movable_Donald, Y_CEO_speech_down, 0.6f).setEase(LeanTweenType.easeInCubic);
		SoundFXManager.GetInstance ().PlayMenuExitLoad ();
    }

    /// <summary>
    /// Called near the end of ConfirmChar. GreatBlack is reused as a white cover: set to
    /// transparent white, it fades to opaque over 1s, hides the intro panels while the screen is
    /// covered, waits 1s, fades back out and then hands over to ZoomIntoBuilding, which restores
    /// canTouch.
    /// </summary>
    public void OutToBuilding()
    {
        canTouch = false;
        TowerFloorScript.GetInstance().gameObject.SetActive(false);
        TowerFloorScript.GetInstance().SetScrollController(false);
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900007], 1);
        SoundFXManager.GetInstance().PlaySpeechDialog();
        GreatBlack.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        GreatBlack.gameObject.SetActive(true);
        // Moving Movable_Donald to the last sibling draws it after its siblings, on top of them,
        // during the white fade.
        Movable_Donald.transform.SetAsLastSibling();
        SmallUIScript.GetInstance().OutLowerMenu();
        SmallUIScript.GetInstance().OutButton();
        EntranceScript.GetInstance().SetStartGameMode();

        LeanTween.color(GreatBlack, new Color(1, 1, 1, 1),1).setOnComplete(()=>{
            Movable.gameObject.SetActive(false);
            Movable_NameBox.gameObject.SetActive(false);
            Movable_CEO.gameObject.SetActive(false);
            Movable_info.gameObject.SetActive(false);
            infoBackground.gameObject.SetActive(false);

            bg_blue.GetComponent<Image>().color = new Color(1, 1, 1, 0.011764706f);
            LeanTween.color(GreatBlack, new Color(1, 1, 1, 0),1).setDelay(1).setOnComplete(()=>{
                GreatBlack.gameObject.SetActive(false);
                ZoomIntoBuilding();
            });
        });

        // worldBg is enabled right away, before the cover has finished fading in.
        worldBg.SetActive(true);
    }

    /// <summary>
    /// Last action of ZoomIntoBuilding; step 6 makes the next tap run step05.
    /// </summary>
    public void step04()
    {
        LeanTween.move(Movable_Donald, new Vector3(0, Y_CEO_speech_down_bottom, 0), 0.5f);
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900008], 1);
        SoundFXManager.GetInstance().PlaySpeechDialog();
        step = 6;
    }

    /// <summary>
    /// Calls EntranceScript.OutlineConst and sets step 7 with TouchButton hidden; ZoomOutBuilding
    /// is the handler that accepts step 7.
    /// </summary>
    public void step05()
    {
        EntranceScript.GetInstance().OutlineConst();
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900009], 1);
        SoundFXManager.GetInstance().PlaySpeechDialog();
        TouchButton.gameObject.SetActive(false);
        step = 7;
    }

    /// <summary>
    /// Reached from Touch at step 8 after ZoomOutBuilding; step 81 makes the next tap open the
    /// tower-name box.
    /// </summary>
    public void step08()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900012], 1);
        SoundFXManager.GetInstance().PlaySpeechDialog();
        step = 81;
    }

    /// <summary>
    /// Does not change step; with TouchButton hidden the flow waits for ConfirmTowerName, which
    /// calls Step082.
    /// </summary>
    public void step081_NameTheTower()
    {
        nameTowerBox.gameObject.SetActive(true);
        LeanTween.move(nameTowerBox, new Vector2(0, -200), 0.5f);
        nameTowerBg.gameObject.SetActive(true);
        LeanTween.alpha(nameTowerBg, 0.5f, 0.5f);
        TouchButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// The &lt;NAME&gt; token is replaced by theName, which ConfirmTowerName has just set to the
    /// tower name. The name box slides up to y=830, and both it and its backdrop are disabled in
    /// the alpha tween's completion; step 9 sends the next tap to ZoomIntoBuilding2.
    /// </summary>
    public void Step082()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900013].Replace("<NAME>", theName), 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		TowerFloorScript.GetInstance().SetStarterMode(3);
		EntranceScript.GetInstance().NameTheTower(true);
		LeanTween.move(nameTowerBox, new Vector2(0, 830), 0.4f);
		LeanTween.alpha(nameTowerBg, 0.5f, 0).setOnComplete(() =>
			{
				nameTowerBg.gameObject.SetActive(false);
				nameTowerBox.gameObject.SetActive(false);
			});
		TouchButton.gameObject.SetActive(true);
		step = 9;
	}

	/// <summary>
	/// Sets step 83 and shows TouchButton, so the next tap runs Step084.
	/// </summary>
	public void Step083()
	{
		LeanTween.moveY(Movable_Donald, -490, 0.4f).setEase(LeanTweenType.easeOutCubic);
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900017], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		step = 83;
		TouchButton.gameObject.SetActive(true);
	}

    /// <summary>
    /// Hides TouchButton and points both arrow objects (EnableIntroArrow case 1, Arrow_rePos case
    /// 7); step 84 has no Touch case, so progress waits for Step085.
    /// </summary>
    public void Step084()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900018], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
        TouchButton.gameObject.SetActive(false);
		arrow.gameObject.SetActive (true);
        EnableIntroArrow(1);
		Arrow_rePos (7);
		step = 84;
    }


    /// <summary>
    /// Snaps Movable_Donald to Y_CEO_InnerRoomDown without a tween and re-enables TouchButton; a
    /// tap at step 85 runs Step086.
    /// </summary>
    public void Step085()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900019], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		arrow.gameObject.SetActive (false);
        TouchButton.gameObject.SetActive(true);
		Movable_Donald.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Y_CEO_InnerRoomDown);
        step = 85;
    }

    /// <summary>
    /// EnableIntroArrow case 3 also runs MoveDonaldUpper, which hides worldBg. TouchButton is
    /// hidden and step 86 has no Touch case, so the next stage comes from Step087.
    /// </summary>
    public void Step086()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900020], 1);
        LeanTween.moveY(Movable_Donald, -490, 0.4f).setEase(LeanTweenType.easeOutCubic);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		arrow.gameObject.SetActive (true);
		EnableIntroArrow(3);
		Arrow_rePos (4);
        TouchButton.gameObject.SetActive(false);
        step = 86;
    }

    /// <summary>
    /// Resets the arrow to the origin with a fresh bob and places arrow_rt at Arrow_rePos case 1.
    /// </summary>
    public void Step087()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900021], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
        EnableIntroArrow(0);
		Arrow_rePos (1);
        step = 87;
    }

    /// <summary>
    /// Hides Movable_Donald and moves it to y=-587 while hidden; only the arrow remains,
    /// repositioned to Arrow_rePos case 2.
    /// </summary>
    public void Step088()
    {
        Movable_Donald.gameObject.SetActive(false);
        EnableIntroArrow(0);
		Arrow_rePos (2);
        Movable_Donald.anchoredPosition3D = new Vector3(0, -587, 0);
        step = 88;
    }

    /// <summary>
    /// Places Movable_Donald at y=-490 and shows TouchButton; a tap at step 89 calls Step090.
    /// </summary>
    public void Step089()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900023], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		arrow.gameObject.SetActive (false);
        TouchButton.gameObject.SetActive(true);
        Movable_Donald.anchoredPosition3D = new Vector3(0, -490, 0);
        step = 89;
    }

    /// <summary>
    /// Starts the looping arrow slide from Arrow_Move and hides TouchButton; step 90 has no Touch
    /// case.
    /// </summary>
    public void Step090()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900024], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
        TouchButton.gameObject.SetActive(false);
        arrow.gameObject.SetActive(true);
        Arrow_Move();
        step = 90;
    }

	/// <summary>
	/// Does not change step. Input is blocked for 0.5s through delayedCall, the conveyor page is
	/// exited, a customer is triggered, and ManagerTutor_Big shows the given employee with speech
	/// 900032; its callback runs Step0902, which resumes the conveyor page.
	/// </summary>
	public void Step09011(int EmployeeID)
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900032], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		arrow.gameObject.SetActive(false);
		TouchButton.gameObject.SetActive(true);
		canTouch = false;
		Movable_Donald.anchoredPosition = new Vector2(0, Y_Hide_CEO);
		ConveyorManager.GetInstance ().ExitPage ();

		EntranceScript.GetInstance().TriggerCustomer();

		ManagerTutor_Big.GetInstance ().ShowBigManager (EmployeeID, GameText.getInstance().langMap[900032], () => {
			Step0902();

		});

		LeanTween.delayedCall(0.5f, () => {
			canTouch = true;
		});

		// CancelInvoke only stops calls to Arrow_Move scheduled by name with Invoke; it does not
		// stop a LeanTween loop already running on arrow_rt.
		if (IsInvoking ("Arrow_Move")) {
			CancelInvoke ("Arrow_Move");
		}
	}

	/// <summary>
	/// Reached from Touch only when step was set to 9011 through SetStep, since no method in this
	/// class assigns 9011. Calls ManagerTutor_Big.GoCheck, and step 901 sends the next tap to
	/// Step0902.
	/// </summary>
	public void Step0901()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900032], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		ManagerTutor_Big.GetInstance ().GoCheck ();
		arrow.gameObject.SetActive(false);
		TouchButton.gameObject.SetActive(true);
		Movable_Donald.anchoredPosition3D = new Vector3(0, -576, 0);
		if (IsInvoking ("Arrow_Move")) {
			CancelInvoke ("Arrow_Move");
		}
		step = 901;
	}

	/// <summary>
	/// Entered from Touch at step 901 or from the ManagerTutor_Big callback in Step09011.
	/// Reactivates and resumes ConveyorManager, shows speechBg, lifts Movable_Donald to
	/// Y_CEO_speech_upper and points the arrow at Arrow_rePos case 5; step 902 sends the next tap
	/// to Step0903.
	/// </summary>
	public void Step0902()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900033], 1);
		ConveyorManager.GetInstance ().gameObject.SetActive (true);
		ConveyorManager.GetInstance ().ResumePage ();
		speechBg.gameObject.SetActive (true);
		Movable_Donald.gameObject.SetActive (true);
		Movable_Donald.anchoredPosition = new Vector2 (0, Y_CEO_speech_upper);
		TouchButton.gameObject.SetActive(false);
		arrow.gameObject.SetActive (true);
		EnableIntroArrow (0);
		Arrow_rePos (5);
		if (IsInvoking ("Arrow_Move")) {
			CancelInvoke ("Arrow_Move");
		}

		step = 902;
	}

	/// <summary>
	/// Step 903 makes the next tap run Step0904.
	/// </summary>
	public void Step0903()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900034], 1);
		Movable_Donald.gameObject.SetActive (true);
		Movable_Donald.anchoredPosition = new Vector2 (0, Y_CEO_speech_upper);
		arrow.gameObject.SetActive (false);
		TouchButton.gameObject.SetActive (true);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		step = 903;
	}

	/// <summary>
	/// Shows the finger and starts the Arrow_Move loop on arrow_rt while arrow itself is hidden;
	/// step 904 has no Touch case and nothing in this class calls Step0905.
	/// </summary>
	public void Step0904()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900035], 1);
		arrow.gameObject.SetActive (false);
		TouchButton.gameObject.SetActive(false);
		finger.gameObject.SetActive (true);
		Arrow_Move ();
		SoundFXManager.GetInstance().PlaySpeechDialog();
		step = 904;
	}

	/// <summary>
	/// Step 905 makes the next tap run Step0908, skipping 906 and 907.
	/// </summary>
	public void Step0905()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900036], 1);
		finger.gameObject.SetActive (false);
		arrow.gameObject.SetActive (false);
		TouchButton.gameObject.SetActive(true);
		if (IsInvoking ("Arrow_Move")) {
			CancelInvoke ("Arrow_Move");
		}

		SoundFXManager.GetInstance().PlaySpeechDialog();
		step = 905;
	}

	/// <summary>
	/// Restarts the Arrow_Move loop; step 906 has no Touch case.
	/// </summary>
	public void Step0906()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900037], 1);
		arrow.gameObject.SetActive(true);
		TouchButton.gameObject.SetActive(false);
		Arrow_Move ();
		SoundFXManager.GetInstance().PlaySpeechDialog();
		step = 906;
	}

	/// <summary>
	/// Step 907, like 905, sends the next tap to Step0908.
	/// </summary>
	public void Step0907()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900027], 1);
		arrow.gameObject.SetActive (false);
		TouchButton.gameObject.SetActive(true);
		if (IsInvoking ("Arrow_Move")) {
			CancelInvoke ("Arrow_Move");
		}
		SoundFXManager.GetInstance().PlaySpeechDialog();
		step = 907;
	}

	/// <summary>
	/// Sets step 908, so the next tap runs the closing branch in Touch, and activates the random
	/// map items immediately.
	/// </summary>
	public void Step0908()
	{
		speechTyper.TypeSpeech(GameText.getInstance().langMap[900029], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
        step = 908;

		MapRandomItemManager.GetInstance ().ActivateImmediate ();
    }

    /// <summary>
    /// Step 91 leads to the second closing branch in Touch, which unlocks the camera and restores
    /// the menu and buttons but stores no intro step.
    /// </summary>
    public void Step091()
    {
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900025], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
        arrow.gameObject.SetActive(false);
        TouchButton.gameObject.SetActive(true);
        Movable_Donald.anchoredPosition3D = new Vector3(0, -490, 0);
        if (IsInvoking("Arrow_Move"))
        {
            CancelInvoke("Arrow_Move");
        }
        step = 91;
    }

    /// <summary>
    /// Moves the camera mover to EntranceScript.GetConst() in x and y over 0.6s and tweens the
    /// orthographic size from its current value to 13 through camSize. Zoom and vertical camera
    /// movement stay locked until ReleaseLock. When the size tween ends, TouchButton and input
    /// return and step04 sets step 6.
    /// </summary>
    public void ZoomIntoBuilding()
    {
        GameObject mainCamMover = AutoMapMover.GetInstance().gameObject;
		LeanTween.moveY(mainCamMover, EntranceScript.GetInstance().GetConst().y, 0.6f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.moveX(mainCamMover, EntranceScript.GetInstance().GetConst().x, 0.6f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.value(gameObject, camSize, AutoMapMover.GetInstance().mainCamera.orthographicSize, 13, 0.6f).setOnComplete(() =>
        {
            canTouch = true;
            bg_blue.gameObject.SetActive(false);
            TouchButton.gameObject.SetActive(true);
            step04();
        });
        AutoMapMover.GetInstance().SetCanZoome(false);
		AutoMapMover.GetInstance().camera_st.isYAxisMove = false;
    }

	/// <summary>
	/// Reached from Touch at step 9. Centers on floor 0, 5.6 units below its position, zooms to
	/// size 13, and only when the zoom ends sets step 10, which ZoomOutBuilding2 requires.
	/// </summary>
	public void ZoomIntoBuilding2()
	{
		GameObject mainCamMover = AutoMapMover.GetInstance().gameObject;
		GameObject floor = TowerFloorScript.GetInstance().GetFloorObject(0).gameObject;
		LeanTween.moveY(mainCamMover, floor.transform.position.y-5.6f, 0.6f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.moveX(mainCamMover, floor.transform.position.x, 0.6f).setEase(LeanTweenType.easeOutCubic);

		speechTyper.TypeSpeech(GameText.getInstance().langMap[900014], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
		TouchButton.gameObject.SetActive(false);
		LeanTween.value(gameObject, camSize, AutoMapMover.GetInstance().mainCamera.orthographicSize, 13, 0.6f).setOnComplete(() =>
			{
				canTouch = true;
				step = 10;
				EnableIntroArrow(1);
				Arrow_rePos(0);
			});
		AutoMapMover.GetInstance().SetCanZoome(false);
		AutoMapMover.GetInstance().camera_st.isYAxisMove = false;
	}

	/// <summary>
	/// Reopens input and points both arrows (EnableIntroArrow 1, Arrow_rePos 6) without changing
	/// step.
	/// </summary>
	public void StartSelectRoom()
	{
		canTouch = true;
		EnableIntroArrow(1);
		Arrow_rePos (6);
	}

    /// <summary>
    /// Proceeds only at step 7. Setting step to -999 during the 0.6s zoom to size 16 makes Touch
    /// and repeat calls do nothing; the completion sets step 8 and shows TouchButton, so the next
    /// tap runs step08.
    /// </summary>
    public void ZoomOutBuilding()
    {
		if (step != 7)
		{
			return;
		}
		step = -999;
        GameObject mainCamMover = AutoMapMover.GetInstance().gameObject;
        LeanTween.moveY(mainCamMover, -7.29f, 0.6f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.moveX(mainCamMover, 2.4f, 0.6f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.value(gameObject, camSize, AutoMapMover.GetInstance().mainCamera.orthographicSize, 16, 0.6f).setOnComplete(() =>
        {
            step = 8;
            speechTyper.TypeSpeech(GameText.getInstance().langMap[900010], 1);
			SoundFXManager.GetInstance().PlaySpeechDialog();
            TouchButton.gameObject.SetActive(true);
        });
    }

	/// <summary>
	/// Writes step directly, without the animations the Step methods run; this is the only way in
	/// this class to reach 9011.
	/// </summary>
	public void SetStep(int _step)
	{
		step = _step;
	}

    /// <summary>
    /// Proceeds only at step 10, with the same -999 guard as ZoomOutBuilding; after zooming out to
    /// size 24.5 it sets step 11, which has no Touch case, and passes the floor count to
    /// SetWholeBuildingEdge.
    /// </summary>
    public void ZoomOutBuilding2()
    {
		if (step != 10)
		{
			return;
		}
		step = -999;
        speechTyper.TypeSpeech(GameText.getInstance().langMap[900014], 1);
		SoundFXManager.GetInstance().PlaySpeechDialog();
        GameObject mainCamMover = AutoMapMover.GetInstance().gameObject;
        LeanTween.moveY(mainCamMover, -7.29f, 0.6f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.moveX(mainCamMover, 1.6f, 0.6f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.value(gameObject, camSize, AutoMapMover.GetInstance().mainCamera.orthographicSize, 24.5f, 0.6f).setOnComplete(() =>
        {
            step = 11;
			AutoMapMover.GetInstance().SetWholeBuildingEdge(TowerFloorScript.GetInstance().GetFloorNumber());
        });
    }

    /// <summary>
    /// Undoes the camera locks set by ZoomIntoBuilding and ZoomIntoBuilding2.
    /// </summary>
    public void ReleaseLock()
    {
        AutoMapMover.GetInstance().SetCanZoome(true);
        AutoMapMover.GetInstance().camera_st.isYAxisMove = true;
    }

    /// <summary>
    /// Per-frame callback of the size tweens: BackViewScript.Run is called before each new
    /// orthographic size is applied.
    /// </summary>
    void camSize(float f)
    {
        BackViewScript.GetInstance().Run();
        AutoMapMover.GetInstance().mainCamera.orthographicSize = f;
    }

    /// <summary>
    /// Undoes the hiding done in OutToBuilding by leaving start-game mode and reactivating the
    /// tower floor.
    /// </summary>
    public void RestoreFloor()
    {
        EntranceScript.GetInstance().OutStartGameMode();
        TowerFloorScript.GetInstance().gameObject.SetActive(true);
    }

    /// <summary>
    /// Tap handler for TouchButton: it does nothing while canTouch is false and otherwise
    /// dispatches on step; most cases call a method that sets the next step itself.
    /// </summary>
    public void Touch()
    {
        if (!canTouch)
        {
            return;
        }
        switch (step)
        {
            case 1: Step02(); break;
            case 6: step05(); break;
            case 7: ZoomOutBuilding(); break;
            case 8: step08(); break;
            case 81: step081_NameTheTower(); break;
            case 83: Step084(); step = 84; break;
            case 85: Step086(); break;
            case 89: Step090(); break;
		case 9011: Step0901(); break;
		case 901: Step0902 (); break;
		case 902: Step0903(); break;
		case 903: Step0904(); break;
		case 905: Step0908(); break;
		case 907: Step0908(); break;
		// Closing branch: leaves tutor mode, unlocks the camera, restores the lower menu, shows
		// the step-908 text in the top hint bar, opens small tutor 1, sets Is1stSmallTutorUclick
		// to 1 and stores intro step 2. Object.Destroy takes effect at the end of the frame, so
		// every call in this case completes.
		case 908:
				TowerFloorScript.GetInstance().SetIsTutor(false);
				ReleaseLock();
				SmallUIScript.GetInstance().InLowerMenu();
				SmallUIScript.GetInstance().LockTutorButton1st();
				TopHintBar.GetInstance().SwitchToLow();
				TopHintBar.GetInstance().FadeInAndShow (GameText.getInstance().langMap [900029]);
				PopUpBoxScript.CallSmallTutor(1);
				DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
				userProfile.getUserSettingMap()[(int) AppConst.GameSettingKey.Is1stSmallTutorUclick].setItemValue ((double)1);
				StaticHelper.GetUserProfile().setUserIntroStep(WorldStarterScript.Step0002_AfterCompleteFirst100Quest);
				Object.Destroy(this.gameObject);
				break;
            case 9: ZoomIntoBuilding2(); break;
		// Object.Destroy is deferred until the end of the frame, so the calls after it in this
		// case still run.
		case 91:
				TowerFloorScript.GetInstance().SetIsTutor(false);
				Object.Destroy(this.gameObject);
				ReleaseLock();
				SmallUIScript.GetInstance().InLowerMenu();
				SmallUIScript.GetInstance().InButton();
                break;
        }
    }


    /// <summary>
    /// Handler for a character box, whose GameObject name must parse as an integer employee ID
    /// present in the employee map (see setCEOBox). The popup's confirm callback routes to
    /// ConfirmChar; pickCharId is stored before PickChar animates the popup in.
    /// </summary>
    public void ChooseChar(GameObject _go)
    {
        if(!canTouch){
            return;
        }
        int theID = System.Convert.ToInt32(_go.name);
        DataObject.UserEmployee emp = EmployeeDatabase.getInstance().GetEmployeeMap()[theID];
        staffPagePopUpInfo.Setup(emp, true, false, false, true, 0, () =>
        {
            ConfirmChar();
        }, null);
        pickCharId = theID;
        SoundFXManager.GetInstance().PlayPopBright();
        PickChar();
    }

    /// <summary>
    /// Makes the real profile before anything reads it, saves the filtered display name, marks the
    /// chosen employee as level 1 and found, starts listeners and begins the white transition. The
    /// chosen ID is stored minus one as CharIdReallyInUse and used as the sprite index; for
    /// example, ID 25 gives sprite 24 and a stored value of 24. Intro step 1 is written last.
    /// </summary>
    public void ConfirmChar()
    {
        if(!canTouch){
            return;
        }
        fakeProfile.MakeRealProfile();
		SoundFXManager.GetInstance().PlayMenuClick();
        TowerFloorScript.GetInstance().Setup();
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        userProfile.setUserDisplayName(StaticHelper.ReplaceHealthyName(theName));
        StaticHelper.UpdateUserProfile(userProfile);
        userProfile.getUserEmployeeMap()[pickCharId].setEmployeeLevel(1);
        userProfile.getUserEmployeeMap()[pickCharId].setEmployeeIsFound(true);
		GameStartUpManager.GetInstance ().StartListeners ();
		SoundFXManager.GetInstance().PlayPopBright();
        OutToBuilding();
        //set Char
        ImageTextLinker2D itl = Movable_bigHead.GetComponent<ImageTextLinker2D>();
        Debug.Log("pickCharId = " + pickCharId);
        itl.ChangeSpriteWithSize(0, SpriteChooserHelper.GetInstance().characterStandSC.item[pickCharId-1]);
		userProfile.getUserSettingMap()[(int) AppConst.GameSettingKey.CharIdReallyInUse].setItemValue ((double)(pickCharId-1));
		Speaker.ChangeSpriteWithSize_2D (SpriteChooserHelper.GetInstance ().characterStandSC.item [pickCharId - 1]);
		SpeakerName.text = GameText.getInstance ().GetEmployeeName (pickCharId);
        StaticHelper.GetUserProfile().setUserIntroStep(WorldStarterScript.Step0001_AfterConfirmCharAndSaveName);
    }

	/// <summary>
	/// Reverses ConfirmChar's minus-one storage: a stored 18 shows the name of employee 19 with
	/// sprite 18. On iPhone or in iOS character mode, a stored 0 swaps in minion sprite 13 instead.
	/// </summary>
	public void ChangeSpeaker()
	{
		int id = (int)(double)StaticHelper.GetUserProfile ().getUserSettingMap () [(int)AppConst.GameSettingKey.CharIdReallyInUse].getItemValue ();
		SpeakerName.text = GameText.getInstance ().GetEmployeeName (id + 1);
		Speaker.ChangeSpriteWithSize_2D (SpriteChooserHelper.GetInstance ().characterStandSC.item [id]);
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode) {
			if (id == 0) {
				Speaker.ChangeSpriteWithSize_2D (SpriteChooserHelper.GetInstance ().minionStandSC.item [13]);
			}
		}
	}

    /// <summary>
    /// Empty input plays a punch on inputfield and leaves step unchanged; otherwise Step03 moves on
    /// to character choice.
    /// </summary>
    public void ConfirmName()
    {
        if(!canTouch){
            return;
        }
        theName = NameText.text;
        if (theName == null || theName.Length == 0)
        {
            LeanTween.scale(inputfield, Vector3.one, 0.4f).setEase(LeanTweenType.punch);
            return;
        }
        SoundFXManager.GetInstance().PlayPopBright();
        Step03();
    }

    /// <summary>
    /// Same empty-input rule as ConfirmName, reading towerText; a non-empty name is saved as the
    /// tower name, shown by MainDoorTitle, and Step082 continues.
    /// </summary>
    public void ConfirmTowerName()
    {
        if(!canTouch){
            return;
        }
        theName = towerText.text;
        if (theName == null || theName.Length == 0)
        {
            LeanTween.scale(inputfield, Vector3.one, 0.4f).setEase(LeanTweenType.punch);
            return;
        }
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setUserTowerName(theName);
		MainDoorTitle.GetInstance().EnterName(theName);
		SoundFXManager.GetInstance().PlayPopBright();
        Step082();
    }


    /// <summary>
    /// The step parameter hides the field of the same name and only picks an arrow position; values
    /// without a case keep the current position. Existing arrow tweens are cancelled before the
    /// punch and a ping-pong bob 30 units above the chosen point; for example, case 1 bobs between
    /// y=-306 and -276.
    /// </summary>
    public void EnableIntroArrow(int step)
    {
        arrow.gameObject.SetActive(true);
        arrow.transform.localScale = Vector3.one;
        switch (step)
        {
            case 1: arrow.rectTransform.anchoredPosition = new Vector2(-46f, -306f); break;
            case 2: arrow.rectTransform.anchoredPosition = new Vector2(303f, -106f); break;
            case 3: arrow.rectTransform.anchoredPosition = new Vector2(433f, -267f);
                MoveDonaldUpper();
                break;
            case 4: arrow.rectTransform.anchoredPosition = new Vector2(119f, -58f); break;
            case 0: arrow.rectTransform.anchoredPosition = new Vector2(0f, 0f); break;
        }
        LeanTween.cancel(arrow.gameObject);
        LeanTween.scale(arrow.rectTransform, Vector2.one, 0.4f).setEase(LeanTweenType.punch);
        LeanTween.move(arrow.rectTransform, new Vector2(arrow.rectTransform.anchoredPosition.x, arrow.rectTransform.anchoredPosition.y + 30), 0.3f).setLoopPingPong();
    }

    /// <summary>
    /// In this class, only EnableIntroArrow case 3 calls this.
    /// </summary>
    public void MoveDonaldUpper()
    {
        worldBg.gameObject.SetActive(false);
        LeanTween.move(Movable_Donald, new Vector3(0, -348, 0), 0.4f);
    }

	/// <summary>
	/// Sets arrow_rt to a fixed anchored position per case; unmatched values leave it unchanged.
	/// Case 6 alone scales by rateDifference, the screen width-to-height ratio divided by
	/// 1.7786666: at that ratio it is 1 and the point is (-1067, 278), and at twice that ratio both
	/// coordinates double.
	/// </summary>
	public void Arrow_rePos(int step){
		float rateDifference = (float)Screen.width / (float)Screen.height / 1.7786666f;
		float r = 1.7786666f / (Screen.width / Screen.height);
		switch (step)
		{
		case 0: arrow_rt.anchoredPosition = new Vector2(0f, 180f); break;
		case 1: arrow_rt.anchoredPosition = new Vector2(-557f, 420f); break;
		case 2: arrow_rt.anchoredPosition = new Vector2(449f, -239f); break;
		case 3: arrow_rt.anchoredPosition = new Vector2(-361f, 0f); break;
		case 4: arrow_rt.anchoredPosition = new Vector2(857f, -1155f); break;
		case 5: arrow_rt.anchoredPosition = new Vector2(505f, -312f); break;
		case 6: arrow_rt.anchoredPosition = new Vector2(-1067f * rateDifference, 278f * rateDifference); break;
		case 7: arrow_rt.anchoredPosition = new Vector2(-197f, 85f); break;
		}
	}

    /// <summary>
    /// Jumps arrow_rt to (200, 0) and loops a 1s move to (434, -338); with setLoopClamp, each cycle
    /// restarts from the starting point.
    /// </summary>
    public void Arrow_Move()
    {
		arrow_rt.anchoredPosition = new Vector2 (200, 0);
        LeanTween.move(arrow_rt, new Vector2(434, -338), 1f).setLoopClamp();
    }

	/// <summary>
	/// Returns the raw stage value, including the -999 sentinel during the zoom-out tweens.
	/// </summary>
	public int GetStep(){
		return step;
	}
}
