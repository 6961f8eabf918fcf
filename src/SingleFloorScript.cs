/*
 * Runs one floor slot of the tower view. Each Setup variant first destroys any building already
 * shown, then loads a floor prefab from Resources: a shop, a construction site, an empty room, the
 * roof or an enemy's shop. It places the prefab in the slot and derives a sorting-order base from
 * the floor index. A repeating timer re-reads the room's employees from the user profile to drive
 * the stock, refill and sell bubbles, and a money icon appears while the room's pool holds coins.
 * Pointer handlers tell taps from drags; taps are routed by floor type and tutorial state, and
 * drags go to the shared scroll view.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SingleFloorScript : MonoBehaviour
{
    public Button Bubble_Button;
    public SpriteChooser Bubble_Icon;
    public RectTransform Bubble_rect;
    public SpriteChooser Icon;
    public GameObject SpecialUI;
    public GameObject Canvas;
    public GameObject Canvas2;
    public RectTransform coverButton;
    public RectTransform bubbleButton;
    public RectTransform roomButton;
    /// <summary>
    /// Highlight ring that fades in on pointer down and fades out on a press or drag; each setup
    /// places it at the floor's sorting base plus 80.
    /// </summary>
    public GameObject outFlash;
    /// <summary>
    /// Overlay linker for the shop bubble. Extra slots are 0 (dark overlay), 1 (product row), 2
    /// (stocking progress) and 3 (ready to sell), as switched by the Open and Close methods below.
    /// </summary>
    public ImageTextLinker2D Shop_ITL;
    public RectTransform GetMoney;
    /// <summary>
    /// Only entries 0 and 1 are driven by skills, for combo types 1 and 2; every entry is stopped
    /// and hidden on Start, on SetSkill_Particle and on KickManagerAway.
    /// </summary>
    public ParticleSystem[] skillPE;
    /// <summary>
    /// Shown by CheckProduct when employee slot 1 has an empty working queue and no stock left.
    /// </summary>
    public RectTransform ReadyToRefill;
    /// <summary>
    /// Visible only outside single-floor mode; SetSingleFloor toggles it.
    /// </summary>
    public RectTransform ReadyToCollect;
    /// <summary>
    /// RectItem[0] and ImageItem[0] are the box itself, RectItem[1] is the reward icon that rises
    /// after opening, ExtraItem[0] holds a particle system, and text slot 0 shows the reward
    /// amount.
    /// </summary>
    public ImageTextLinker2D RandomDropBox;
    /// <summary>
    /// Instance of the prefab shown on this floor; each Setup replaces it, and CannotSee or
    /// changeFloor destroys it.
    /// </summary>
    private GameObject FloorBuilding;
    /// <summary>
    /// The getters below test these building components in a fixed order: floorController, then
    /// constructionController, then emptyFloorScript, then roofFloorScript.
    /// </summary>
    private FloorController floorController;
    private ConstructionController constructionController;
    private EmptyFloorScript emptyFloorScript;
    private RoofFloorScript roofFloorScript;
    private int DropBoxnumber = -999;
    /// <summary>
    /// Set only by Setup_Empty_Build. A null value makes a tap on an empty floor open the build
    /// box, and a build status of -1 makes it skip the build instead.
    /// </summary>
    private UserShopRoom userShopRoom;
    /// <summary>
    /// Set by Setup_Enemy and cleared nowhere here; while true, Press returns at once and pointer
    /// down shows no flash.
    /// </summary>
    private bool isEnemyTower;
    /// <summary>
    /// True from a Setup until CannotSee or changeFloor destroys the building.
    /// </summary>
    private bool displaying;
    /// <summary>
    /// Marks that SetUnderCover hid the building, so SetOutCover reactivates only a building it hid
    /// itself.
    /// </summary>
    private bool shading;
    /// <summary>
    /// -1 construction, 0 empty, 1 shop (also used for enemy floors), 2 roof; Press, CloseFlash and
    /// the pointer handlers branch on it.
    /// </summary>
    private int floorType;
    /// <summary>
    /// Zero-based. The profile's room map, GetFloorNum and the tutorial floor counts all use
    /// floorNum + 1, while tutorial checks in Press compare the raw value.
    /// </summary>
    private int floorNum;
    /// <summary>
    /// Set on every OnDrag and cleared on pointer down, so the release that ends a drag does not
    /// also count as a tap in Press.
    /// </summary>
    private bool isMoved;
    private Vector3 lastPos;
    /// <summary>
    /// Keyed by each item's 1-based position in the room's item map. CheckProduct looks sprites up
    /// by stock item id and queued shop item id, so those ids are used directly as positions here.
    /// </summary>
    private Dictionary<int, Sprite> itemSpriteMap = new Dictionary<int, Sprite>();
    /// <summary>
    /// -1 is normal routing. SetStartMode(0) sets it to 0, after which Press skips all routing and
    /// only plays the click ring until OutStartMode.
    /// </summary>
    private int starterMode = -1;
    /// <summary>
    /// The first OnDrag after a pointer down only records the start position and clamps the scroll
    /// rect; it moves nothing.
    /// </summary>
    private bool firstFrame = true;

    /// <summary>
    /// Hides the money icon, the overlay canvas and the refill marker before any Setup runs, so an
    /// unconfigured slot shows no UI.
    /// </summary>
    private void Awake()
    {
        GetMoney.gameObject.SetActive(false);
        Canvas.gameObject.SetActive(false);
        ReadyToRefill.gameObject.SetActive(false);
    }

    /// <summary>
    /// Particles start stopped and hidden; SetSkill_Particle turns on the ones a skill needs.
    /// </summary>
    private void Start()
    {
        for (int index = 0; index < this.skillPE.Length; ++index)
        {
            this.skillPE[index].Stop();
            this.skillPE[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a shop floor of prefab `type`. The sorting base for floor index 2 is 100 * 3 + 300 =
    /// 600, which puts the particles at 650, the flash ring at 680, the overlay canvases at 700 and
    /// the money icon at 701.
    /// </summary>
    public void Setup(int _floorNum, int type)
    {
        // Reactivates a slot that Setup_Const or a caller had hidden.
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        this.Canvas.gameObject.SetActive(true);
        // Must run before FloorBuilding is overwritten below; otherwise the previous instance
        // would lose its only reference and stay in the scene.
        this.changeFloor();
        this.floorNum = _floorNum;
        this.floorType = 1;
        // Types above 49 fall back to prefab Floor_1, so type 52 loads Floor_1 while type 49 loads
        // Floor_49.
        if (type > 49)
            type = 1;
        // The prefab must exist under Resources/FloorPf; a failed load gives null, and Instantiate
        // then throws.
        this.FloorBuilding = (UnityEngine.Object.Instantiate(Resources.Load("FloorPf/Floor_" + type.ToString())) as GameObject);
        this.FloorBuilding.transform.parent = this.gameObject.transform;
        this.FloorBuilding.transform.localPosition = Vector3.zero;
        this.floorController = this.FloorBuilding.GetComponent<FloorController>();
        // The mesh is built before the sorting base is pushed to every child; the controller
        // receives the same base and the one-based floor number.
        this.floorController.meshingFloor.Build();
        int maxSOBase = 100 * (_floorNum + 1) + 300;
        MelsatixUtils.AllChildAddSO_3D(FloorBuilding.transform, maxSOBase);
        this.floorController.Setup(100 * (_floorNum + 1) + 300, _floorNum + 1);
        this.Bubble_Button.interactable = false;
        this.displaying = true;
        // Must come before Timer10s: preSetIcon rebuilds itemSpriteMap, and CheckProduct reads
        // that map on its first run.
        this.preSetIcon(maxSOBase);
        this.checkBuff();
        // Starts the periodic overlay refresh; checkBuff has already applied any floor buff to the
        // new character manager.
        this.Timer10s();
        this.CheckHaveMoney();
        this.outFlash.SetActive(false);
        this.outFlash.GetComponent<SpriteRenderer>().sortingOrder = maxSOBase + 80;
        for (int index = 0; index < this.skillPE.Length; ++index)
        {
            this.skillPE[index].GetComponent<Renderer>().sortingOrder = maxSOBase + 50;
            // The skill particles are reparented under the building while it is shown, and moved
            // back to this floor before the building is destroyed.
            this.skillPE[index].transform.SetParent(FloorBuilding.transform);
        }
        this.PreSetDropBox();
    }

    /// <summary>
    /// Shows the construction site. Unlike the other setups, it leaves the slot's active state to
    /// the end and sets it from whether a construction is running.
    /// </summary>
    public void Setup_Const(int _floorNum)
    {
        this.changeFloor();
        this.floorNum = _floorNum;
        this.Canvas.gameObject.SetActive(true);
        this.floorType = -1;
        this.FloorBuilding = (UnityEngine.Object.Instantiate(Resources.Load("FloorPf/Construction")) as GameObject);
        this.FloorBuilding.transform.parent = this.gameObject.transform;
        this.FloorBuilding.transform.localPosition = Vector3.zero;
        this.constructionController = FloorBuilding.GetComponent<ConstructionController>();
        this.constructionController.meshingFloor.Build();
        int _maxSOBase = 100 * (_floorNum + 1) + 300;
        // The construction controller gets the base before the children's sorting orders are
        // offset, the reverse of the shop setup.
        this.constructionController.Setup(_maxSOBase);
        MelsatixUtils.AllChildAddSO_3D(FloorBuilding.transform, _maxSOBase);
        this.displaying = true;
        this.preSetIcon(_maxSOBase);
        // A slot built while nothing is under construction stays hidden until a later Setup
        // reactivates it.
        if (MelsatixUtils.CheckIsConstructing())
            this.gameObject.SetActive(true);
        else
            this.gameObject.SetActive(false);
        this.outFlash.SetActive(false);
        this.outFlash.GetComponent<SpriteRenderer>().sortingOrder = _maxSOBase + 80;
        this.Bubble_Button.interactable = false;
        this.GetMoney.gameObject.SetActive(false);
        // Construction, empty and plain roof floors put the cover button at (-4, -10); the roof
        // raises it when its setting is positive.
        this.coverButton.anchoredPosition = new Vector2(-4f, -10f);
    }

    /// <summary>
    /// Shows an empty room; the empty-floor script gets this slot back so it can call into it.
    /// </summary>
    public void Setup_Empty(int _floorNum)
    {
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        this.Canvas.gameObject.SetActive(true);
        this.changeFloor();
        this.floorNum = _floorNum;
        this.floorType = 0;
        this.FloorBuilding = (UnityEngine.Object.Instantiate(Resources.Load("FloorPf/EmptyRoom")) as GameObject);
        this.FloorBuilding.transform.parent = this.gameObject.transform;
        this.FloorBuilding.transform.localPosition = Vector3.zero;
        this.emptyFloorScript = this.FloorBuilding.GetComponent<EmptyFloorScript>();
        this.emptyFloorScript.meshingFloor.Build();
        int _maxSOBase = 100 * (_floorNum + 1) + 300;
        this.emptyFloorScript.Setup(_maxSOBase, this);
        MelsatixUtils.AllChildAddSO_3D(FloorBuilding.transform, _maxSOBase);
        // A floor built while the tower is already in single-floor mode switches its empty-room
        // view at once.
        if (TowerFloorScript.GetInstance().GetIsSingleFloor())
            this.emptyFloorScript.SetSingleFloor();
        this.displaying = true;
        this.preSetIcon(_maxSOBase);
        this.outFlash.SetActive(false);
        this.outFlash.GetComponent<SpriteRenderer>().sortingOrder = _maxSOBase + 80;
        this.Bubble_Button.interactable = false;
        this.GetMoney.gameObject.SetActive(false);
        this.coverButton.anchoredPosition = new Vector2(-4f, -10f);
    }

    /// <summary>
    /// Same as Setup_Empty, but it stores the pending room and hands it to the empty-floor script.
    /// Press then decides between the build box and skipping the build by that room's build status.
    /// </summary>
    public void Setup_Empty_Build(int _floorNum, UserShopRoom _usr)
    {
        this.userShopRoom = _usr;
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        this.Canvas.gameObject.SetActive(true);
        this.changeFloor();
        this.floorNum = _floorNum;
        this.floorType = 0;
        this.FloorBuilding = (UnityEngine.Object.Instantiate(Resources.Load("FloorPf/EmptyRoom")) as GameObject);
        this.FloorBuilding.transform.parent = this.gameObject.transform;
        this.FloorBuilding.transform.localPosition = Vector3.zero;
        this.emptyFloorScript = this.FloorBuilding.GetComponent<EmptyFloorScript>();
        this.emptyFloorScript.meshingFloor.Build();
        int maxSOBase = 100 * (_floorNum + 1) + 300;
        this.emptyFloorScript.Setup_Building(maxSOBase, this, _usr);
        MelsatixUtils.AllChildAddSO_3D(FloorBuilding.transform, maxSOBase);
        if (TowerFloorScript.GetInstance().GetIsSingleFloor())
            this.emptyFloorScript.SetSingleFloor();
        this.displaying = true;
        this.preSetIcon(maxSOBase);
        this.outFlash.SetActive(false);
        this.outFlash.GetComponent<SpriteRenderer>().sortingOrder = maxSOBase + 80;
        this.Bubble_Button.interactable = false;
        this.GetMoney.gameObject.SetActive(false);
        this.coverButton.anchoredPosition = new Vector2(-4f, -10f);
        this.PreSetDropBox();
    }

    /// <summary>
    /// Shows the roof. No floor mesh is built here, and the room button stays as it was.
    /// </summary>
    public void Setup_Roof(int _floorNum)
    {
        UnityEngine.Debug.Log("GGH");
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        this.Canvas.gameObject.SetActive(true);
        this.changeFloor();
        this.floorNum = _floorNum;
        this.floorType = 2;
        this.FloorBuilding = (UnityEngine.Object.Instantiate(Resources.Load("FloorPf/CEORoof")) as GameObject);
        this.FloorBuilding.transform.parent = this.gameObject.transform;
        this.FloorBuilding.transform.localPosition = Vector3.zero;
        this.roofFloorScript = this.FloorBuilding.GetComponent<RoofFloorScript>();
        int _maxSOBase = 100 * (_floorNum + 1) + 300;
        this.roofFloorScript.Setup(_maxSOBase, this);
        MelsatixUtils.AllChildAddSO_3D(FloorBuilding.transform, _maxSOBase);
        if (TowerFloorScript.GetInstance().GetIsSingleFloor())
            this.roofFloorScript.SetSingleFloor();
        this.displaying = true;
        this.preSetIcon(_maxSOBase);
        this.outFlash.SetActive(false);
        this.outFlash.GetComponent<SpriteRenderer>().sortingOrder = _maxSOBase + 80;
        this.Bubble_Button.interactable = false;
        this.GetMoney.gameObject.SetActive(false);
        UserProfile userProfile = StaticHelper.GetUserProfile();
        // Profile setting 1701 is read as a number; any value above zero moves the cover button
        // from y -10 up to y 123.
        ObscuredInt index = (ObscuredInt)1701;
        if ((double)userProfile.getUserSettingMap()[index].getItemValue() > 0.0)
            this.coverButton.anchoredPosition = (new Vector2(-4f, 123f));
        else
            this.coverButton.anchoredPosition = (new Vector2(-4f, -10f));
        this.PreSetDropBox();
    }

    /// <summary>
    /// Shows another player's shop from the given room data. It skips the canvas, timer, buff and
    /// money checks, and it hides the room button.
    /// </summary>
    public void Setup_Enemy(int _floorNum, int type, UserShopRoom _usr)
    {
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        this.changeFloor();
        this.floorNum = _floorNum;
        this.floorType = 1;
        if (type > 49)
            type = 1;
        this.FloorBuilding = (UnityEngine.Object.Instantiate(Resources.Load("FloorPf/Floor_" + type.ToString())) as GameObject);
        this.FloorBuilding.transform.parent = this.gameObject.transform;
        this.FloorBuilding.transform.localPosition = Vector3.zero;
        this.floorController = this.FloorBuilding.GetComponent<FloorController>();
        this.floorController.meshingFloor.Build();
        int _maxSOBase = 100 * (_floorNum + 1) + 300;
        MelsatixUtils.AllChildAddSO_3D(FloorBuilding.transform, _maxSOBase);
        // The controller gets the sorting base, the one-based floor number and the foreign room.
        this.floorController.Setup_Enemy(100 * (_floorNum + 1) + 300, _floorNum + 1, _usr);
        this.Bubble_Button.interactable = false;
        this.displaying = true;
        this.preSetIcon(_maxSOBase);
        this.GetMoney.gameObject.SetActive(false);
        this.roomButton.gameObject.SetActive(false);
        this.outFlash.SetActive(false);
        this.outFlash.GetComponent<SpriteRenderer>().sortingOrder = _maxSOBase + 80;
        // From here on, taps and pointer-down flashes are ignored for this slot.
        this.isEnemyTower = true;
    }

    /// <summary>
    /// Drops the building while keeping this slot and its UI: particles go back under the slot
    /// first, so they are not destroyed with the building.
    /// </summary>
    public void CannotSee()
    {
        this.keepSkillPE();
        UnityEngine.Object.Destroy(FloorBuilding);
        this.floorController = (FloorController)null;
        this.displaying = false;
        this.GetMoney.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides without destroying, so the building's state survives; FloorBuilding must already
    /// exist.
    /// </summary>
    public void SetUnderCover()
    {
        this.FloorBuilding.SetActive(false);
        this.shading = true;
    }

    /// <summary>
    /// Undoes SetUnderCover. Then, on shop floors only, it asks the controller to resume
    /// single-floor shopping.
    /// </summary>
    public void SetOutCover()
    {
        if (this.shading)
        {
            this.FloorBuilding.SetActive(true);
            this.shading = false;
        }
        if (this.floorController == null)
            return;
        this.floorController.CallSingleShopping();
    }

    /// <summary>
    /// Pop-in animation: the scale starts at 0.8, eases in to 1.1 over 0.3 s, then settles to 1
    /// over 0.1 s after a 0.3 s delay, 0.4 s in total.
    /// </summary>
    public void Opening()
    {
        this.gameObject.transform.localScale = (new Vector3(0.8f, 0.8f, 1f));
        LeanTween.scale(this.gameObject, new Vector3(1.1f, 1.1f, 1f), 0.3f).setEase(LeanTweenType.easeInCubic);
        LeanTween.scale(this.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutCubic).setDelay(0.3f);
    }

    public bool getIsDisplaying()
    {
        return this.displaying;
    }

    /// <summary>
    /// One-based, matching the room map keys.
    /// </summary>
    public int GetFloorNum()
    {
        return this.floorNum + 1;
    }

    public int GetFloorType()
    {
        return this.floorType;
    }

    /// <summary>
    /// Returns the character manager of the first building component set, in field order, with the
    /// roof script as the last fallback.
    /// </summary>
    public CharacterManager GetCharacterMan()
    {
        if (this.floorController != null)
            return this.floorController.characterManager;
        if (this.constructionController != null)
            return this.constructionController.characterManager;
        if (this.emptyFloorScript != null)
            return this.emptyFloorScript.characterManager;
        return this.roofFloorScript.characterManager;
    }

    /// <summary>
    /// Same order as GetCharacterMan for the first three components.
    /// </summary>
    public PathManager GetPathMan()
    {
        if (this.floorController != null)
            return this.floorController.pathManager;
        if (this.constructionController != null)
            return this.constructionController.pathManager;
        if (this.emptyFloorScript != null)
            return this.emptyFloorScript.pathManager;
        PathManager[] pathManagerArray = new PathManager[2];
        return pathManagerArray[0];
    }

    /// <summary>
    /// Returns early only while all four components are null, as on a slot's first setup. Otherwise
    /// it tears down the current building.
    /// </summary>
    private void changeFloor()
    {
        if (!((UnityEngine.Object)this.floorController != (UnityEngine.Object)null) && !((UnityEngine.Object)this.constructionController != (UnityEngine.Object)null) && (!((UnityEngine.Object)this.emptyFloorScript != (UnityEngine.Object)null) && !((UnityEngine.Object)this.roofFloorScript != (UnityEngine.Object)null)))
            return;
        // Particles were reparented under the building by Setup, so they must move back before
        // Destroy takes the building's children with it.
        this.keepSkillPE();
        UnityEngine.Object.Destroy(FloorBuilding);
        this.floorController = (FloorController)null;
        this.displaying = false;
    }

    private void keepSkillPE()
    {
        for (int index = 0; index < this.skillPE.Length; ++index)
            this.skillPE[index].transform.SetParent(this.transform);
    }

    public void SetSingleFloor(bool _b)
    {
        this.Canvas.SetActive(!_b);
        if ((UnityEngine.Object)this.emptyFloorScript != (UnityEngine.Object)null)
        {
            if (_b)
            {
                this.Canvas.SetActive(_b);
                this.emptyFloorScript.SetSingleFloor();
            }
            else
                this.emptyFloorScript.OffSingleFloor();
        }
        // For shops, entering hides the lift tunnel and the window shadow; leaving shows the
        // tunnel and ends single-floor shopping. The money icon is rechecked because its
        // visibility depends on which floor is showing.
        if ((UnityEngine.Object)this.floorController != (UnityEngine.Object)null)
        {
            if (!_b)
            {
                this.floorController.ShowLiftTunnel();
                this.floorController.characterManager.FinishSingleShopping();
            }
            else
                this.floorController.HideLiftTunnel();
            this.floorController.transform.FindChild("WindowShadow").gameObject.SetActive(!_b);
            this.CheckHaveMoney();
        }
        if (!_b)
            this.ReadyToCollect.gameObject.SetActive(true);
        else
            this.ReadyToCollect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only mode 0 records starterMode, which locks Press routing; mode 1 just starts the hammer
    /// animation, and other values do nothing. Both need the construction controller from
    /// Setup_Const.
    /// </summary>
    public void SetStartMode(int modeNo)
    {
        if (modeNo == 0)
        {
            this.starterMode = modeNo;
            this.constructionController.Setup_2f();
        }
        else
        {
            if (modeNo != 1)
                return;
            this.constructionController.EnableHammerAnimation();
        }
    }

    /// <summary>
    /// Restores normal tap routing after SetStartMode(0).
    /// </summary>
    public void OutStartMode()
    {
        this.starterMode = -1;
    }

    /// <summary>
    /// Only valid once a shop building is shown, since it calls the floor controller directly.
    /// </summary>
    public void RefreshShop()
    {
        this.floorController.Refresh_Lite();
    }

    public ConstructionController GetCC()
    {
        return this.constructionController;
    }

    /// <summary>
    /// Completes a room build. It sets the room's build status to 0, recomputes visitors, saves the
    /// profile and refreshes the tower list. It then rebuilds this slot as a shop, using the room
    /// id as the prefab type.
    /// </summary>
    public void FinishChangeRoom()
    {
        UserProfile userProfile = StaticHelper.GetUserProfile();
        UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[(ObscuredInt)(this.floorNum + 1)];
        userShopRoom.setUserBuildStatus((ObscuredInt)0);
        FormulaUtils.RefreshTotalVisitorToProfile();
        StaticHelper.UpdateUserProfile(userProfile);
        TowerFloorScript.GetInstance().RefreshList();
        this.Setup(this.floorNum, (int)userShopRoom.getUserShopRoomID());
        // Same sorting-base formula as the setups, so the ring plays at this floor's layer.
        int sortingOrder = 100 * (this.floorNum + 1) + 300;
        ParticleManager.GetInstance().PlayFullWhiteRing_SO(this.transform.localPosition.x, this.transform.localPosition.y, sortingOrder);
        StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[(ObscuredInt)100112]);
        this.floorType = 1;
        // Advances the main tutorial, or the late tutorials 1 and 2, when one of them is running.
        if (TowerFloorScript.GetInstance().GetIsTutor())
            WorldStarterScript.GetInstance().Step083();
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
            LateTutorScript.GetInstance().OnClick();
        // The level-up unlock box appears only outside the tutorial, with tutor number -999 and
        // floor number 3 or higher; otherwise only the floor counter refreshes.
        if (!TowerFloorScript.GetInstance().GetIsTutor() && TowerFloorScript.GetInstance().GetTutorNum() == -999 && this.floorNum + 1 >= 3)
            PopUpBoxScript.CallLevelUpUnlockBoxII(this.floorNum + 1, userShopRoom);
        else
            SmallUIScript.GetInstance().RefreshFloorNumber();
        SoundFXManager.GetInstance().PlayFinishFloor();
        InventoryItemDatabase.getInstance().FinishUpgradeFloor();
        EntranceScript.GetInstance().RefreshMarketSign();
    }

    /// <summary>
    /// Like the other forwarders below, this does nothing unless a shop building is shown.
    /// </summary>
    public void SwitchEmployee()
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.ChangeEmployee();
    }

    public void OpenBuildMenu()
    {
        if ((UnityEngine.Object)this.emptyFloorScript == (UnityEngine.Object)null)
            return;
        this.emptyFloorScript.OpenBuildMenu_Force();
    }

    public void RefreshStamins()
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.RefreshStamina();
    }

    /// <summary>
    /// Clears the dark overlay and the ready-to-sell marker before spawning customers. CloseDark
    /// also notifies the zoom UI when the dark overlay was showing.
    /// </summary>
    public void OpenShop()
    {
        this.CloseDark();
        this.CloseReadyToSell();
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.MakeSomeCust();
    }

    public void HealEmployee()
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.HealEmployee();
    }

    public void CloseShop()
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.ShopClosing();
    }

    /// <summary>
    /// Shows the room manager's floor-wide skills: type 1 (customer cap) on skillPE[0] and type 2
    /// (visitors) on skillPE[1]; the other particles are stopped.
    /// </summary>
    public void SetSkill_Particle()
    {
        for (int index = 0; index < this.skillPE.Length; ++index)
        {
            this.skillPE[index].Stop();
            this.skillPE[index].gameObject.SetActive(false);
        }
        UserShopRoom room = StaticHelper.GetUserProfile().getUserShopRoomMap()[this.floorNum + 1];
        // Only employee slot 1 is read; without it, all particles stay off.
        if (!room.getUserShopRoomEmployeeMap().ContainsKey(1))
            return;
        foreach (GameCombo skill in room.getUserShopRoomEmployeeMap()[1].getEmployeeSkillMap().Values)
        {
            if ((int)skill.getGameComboType() == 1)
                StaticHelper.ActiveEmployeeSkill(this.skillPE[0], 2f, skill.getGameComboSubType());
            if ((int)skill.getGameComboType() == 2)
                StaticHelper.ActiveEmployeeSkill(this.skillPE[1], 2f, skill.getGameComboSubType());
        }
    }

    /// <summary>
    /// Also stops every skill particle, since the ones shown come from the slot-1 employee's
    /// skills.
    /// </summary>
    public void KickManagerAway()
    {
        if ((UnityEngine.Object)this.floorController != (UnityEngine.Object)null)
            this.floorController.characterManager.ManagerGoAway();
        for (int index = 0; index < this.skillPE.Length; ++index)
        {
            this.skillPE[index].Stop();
            this.skillPE[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Overload for UI events with specialCommand 0. With 0, a roof tap does nothing beyond the
    /// click ring, because roof routing needs command 1.
    /// </summary>
    public void Press()
    {
        this.Press(0);
    }

    public void Press(int specialCommand)
    {
        // No routing and no click ring for enemy floors, while tutor number is 4, or on the
        // release that ends a drag.
        if (this.isEnemyTower || TowerFloorScript.GetInstance().GetTutorNum() == 4 || this.isMoved)
            return;
        this.CloseFlash(true);
        // Any start mode other than -1 skips all routing; only the click ring below plays.
        if (this.starterMode == -1)
        {
            // Exchange mode picks this floor whatever its type.
            if (TowerFloorScript.GetInstance().GetExchangeMode())
                TowerFloorScript.GetInstance().PickFloor(this.floorNum);
            else if (!TowerFloorScript.GetInstance().GetIsSingleFloor())
            {
                if (this.floorType == 1)
                {
                    // During the main tutorial only floor index 0 responds, and a tap on it
                    // advances the tutorial step.
                    if (TowerFloorScript.GetInstance().GetIsTutor())
                    {
                        if (this.floorNum != 0)
                            return;
                        WorldStarterScript.GetInstance().Step085();
                    }
                    // Late tutorials 1 and 2 accept only floor index 1 and 2 respectively, and
                    // re-enable scrolling before advancing.
                    if (TowerFloorScript.GetInstance().GetTutorNum() == 1)
                    {
                        if (this.floorNum != 1)
                            return;
                        TowerFloorScript.GetInstance().SetScrollController(true);
                        LateTutorScript.GetInstance().OnClick();
                    }
                    if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
                    {
                        if (this.floorNum != 2)
                            return;
                        TowerFloorScript.GetInstance().SetScrollController(true);
                        LateTutorScript.GetInstance().OnClick();
                    }
                    // Scans employee slots 1 to 3. Each one in working state 3 is moved to state 2
                    // and opens the shop, so OpenShop can run more than once per tap.
                    UserShopRoom userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[(ObscuredInt)(this.floorNum + 1)];
                    bool flag = false;
                    if (userShopRoom != null)
                    {
                        for (int index = 1; index <= 3; ++index)
                        {
                            if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey((ObscuredInt)index))
                            {
                                UserEmployee userEmployee = userShopRoom.getUserShopRoomEmployeeMap()[(ObscuredInt)index];
                                if ((int)userEmployee.getEmployeeWorkingState() == 3)
                                {
                                    flag = true;
                                    userEmployee.setEmployeeWorkingState((ObscuredInt)2);
                                    this.OpenShop();
                                }
                            }
                        }
                    }
                    // Zooms into single-floor mode only when no employee changed state. For
                    // example, if slot 2 was in state 3, the tap opens the shop and does not zoom.
                    if (!flag)
                    {
                        TowerFloorScript.GetInstance().SetSingleFloorMode(true, this.floorNum, this.floorController);
                        this.floorController.ZoomInViewAdjustment(true);
                    }
                }
                else if (this.floorType == 0)
                {
                    // During the main tutorial only floor index 0 can start a build.
                    if (TowerFloorScript.GetInstance().GetIsTutor() && this.floorNum != 0)
                        return;
                    // With no pending room, a tap opens the build box bound to this slot.
                    if (this.userShopRoom == null)
                    {
                        BigUIScript.GetInstance().UiCenter("BuildBox");
                        BigUIScript.GetInstance().ConnectBuildRoomBox(this);
                        if (TowerFloorScript.GetInstance().GetIsTutor())
                            WorldStarterScript.GetInstance().StartSelectRoom();
                    }
                    else if ((int)this.userShopRoom.getUserBuildStatus() == -1)
                    {
                        // Build status -1: the ring flashes, and outside the main tutorial the
                        // build is skipped, advancing late tutorial 2 first when it is running.
                        this.emptyFloorScript.SetOutflash(true);
                        if (!TowerFloorScript.GetInstance().GetIsTutor())
                        {
                            if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
                                LateTutorScript.GetInstance().OnClick();
                            this.emptyFloorScript.SkipBuild();
                        }
                    }
                    else
                    {
                        BigUIScript.GetInstance().UiCenter("BuildBox");
                        BigUIScript.GetInstance().ConnectBuildRoomBox(this);
                    }
                }
                else if (this.floorType == -1)
                    this.constructionController.OpenBuildMenu(true);
                else if (this.floorType == 2 && !TowerFloorScript.GetInstance().GetIsTutor())
                {
                    // Roof floors respond only outside the main tutorial and only to command 1.
                    // They run the same employee scan as shops, but the zoom checks for a null
                    // controller because a roof has no floor controller.
                    if (specialCommand == 1)
                    {
                        bool flag = false;
                        Debug.Log("Here3");
                        UserShopRoom userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[(ObscuredInt)(this.floorNum + 1)];
                        if (userShopRoom != null)
                        {
                            Debug.Log("Here4");
                            for (int index = 1; index <= 3; ++index)
                            {
                                if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey((ObscuredInt)index))
                                {
                                    UserEmployee userEmployee = userShopRoom.getUserShopRoomEmployeeMap()[(ObscuredInt)index];
                                    if ((int)userEmployee.getEmployeeWorkingState() == 3)
                                    {
                                        flag = true;
                                        userEmployee.setEmployeeWorkingState((ObscuredInt)2);
                                        this.OpenShop();
                                    }
                                }
                            }
                        }
                        if (!flag)
                        {
                            TowerFloorScript.GetInstance().SetSingleFloorMode(true, this.floorNum, this.floorController);
                            if ((UnityEngine.Object)this.floorController != (UnityEngine.Object)null)
                                this.floorController.ZoomInViewAdjustment(true);
                        }
                    }
                }
            }
            else if (this.floorType != 2)
            {
                // In single-floor mode every non-roof floor goes through the build-room checks,
                // with no tutorial floor restriction and no tutorial advance.
                if (this.userShopRoom == null)
                {
                    BigUIScript.GetInstance().UiCenter("BuildBox");
                    BigUIScript.GetInstance().ConnectBuildRoomBox(this);
                }
                else if ((int)this.userShopRoom.getUserBuildStatus() == -1)
                {
                    this.emptyFloorScript.SetOutflash(true);
                    if (!TowerFloorScript.GetInstance().GetIsTutor())
                        this.emptyFloorScript.SkipBuild();
                }
                else
                {
                    BigUIScript.GetInstance().UiCenter("BuildBox");
                    BigUIScript.GetInstance().ConnectBuildRoomBox(this);
                }
            }
        }
        // Plays on every tap that passed the first guard, whether or not any branch acted.
        ParticleManager.GetInstance().PlayClickRing(this.transform.localPosition.x, this.transform.localPosition.y);
    }

    /// <summary>
    /// Roof floors get no ring here; the drag state is reset for the gesture that follows.
    /// </summary>
    public void OnPointerDown()
    {
        if (!this.isEnemyTower && this.floorType != 2)
            this.OpenFlash();
        this.isMoved = false;
        this.firstFrame = true;
    }

    /// <summary>
    /// Variant that also flashes roof floors, but only while the bubble is hidden.
    /// </summary>
    public void OnPointerDownII()
    {
        if (!this.isEnemyTower && (this.floorType != 2 || !this.Bubble_rect.gameObject.activeSelf))
            this.OpenFlash();
        this.isMoved = false;
        this.firstFrame = true;
    }

    /// <summary>
    /// Any drag marks the gesture as moved and closes the ring at once.
    /// </summary>
    public void OnDrag()
    {
        this.isMoved = true;
        ScrollRect scrollRect = UIDragDetector.GetInstance().scrollRect;
        this.CloseFlash(true);
        if (this.firstFrame)
        {
            this.firstFrame = false;
            this.lastPos = Input.mousePosition;
            // Overscroll past 0 or 1 is pulled back to 0.01 or 0.99 when a drag starts, so the
            // drag begins from inside the range.
            if ((double)scrollRect.verticalNormalizedPosition > 1.0)
                scrollRect.verticalNormalizedPosition = 0.99f;
            else if ((double)scrollRect.verticalNormalizedPosition < 0.0)
                scrollRect.verticalNormalizedPosition = 0.01f;
            if ((double)scrollRect.horizontalNormalizedPosition > 1.0)
                scrollRect.horizontalNormalizedPosition = 0.99f;
            else if ((double)scrollRect.horizontalNormalizedPosition < 0.0)
                scrollRect.horizontalNormalizedPosition = 0.01f;
        }
        else
        {
            // Mouse delta as a fraction of the screen, times 670 vertically and 1260 horizontally.
            // On a 1080-pixel-high screen, a 108-pixel upward move shifts the content by 0.1 × 670
            // = 67 units.
            float num1 = (Input.mousePosition.y - this.lastPos.y) / (float)Screen.height * 670f;
            float num2 = (Input.mousePosition.x - this.lastPos.x) / (float)Screen.width * 1260f;
            RectTransform rect = UIDragDetector.GetInstance().rect;
            rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x + num2, rect.anchoredPosition3D.y + num1, 0.0f);
            this.lastPos = Input.mousePosition;
        }
    }

    /// <summary>
    /// Turns the last frame's movement into a fling: the delta is taken as a fraction of the
    /// screen, scaled by 1000, then multiplied by a gain.
    /// </summary>
    public void OnEndDrag()
    {
        this.CloseFlash(true);
        Vector3 mousePosition = Input.mousePosition;
        ScrollRect scrollRect = UIDragDetector.GetInstance().scrollRect;
        float num1 = (mousePosition.y - this.lastPos.y) / (float)Screen.height * 1000f;
        float num2 = (mousePosition.x - this.lastPos.x) / (float)Screen.width * 1000f;
        float num3 = 30f;
        // Outside the editor the gain of 30 is divided by 10 × (width / height) / 1.7778. On
        // 1920×1080 the integer division gives 1, so the divisor is 5.625 and the gain about 5.33.
        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
        {
            float num4 = 10f;
            float num5 = num4 * (Screen.width / Screen.height);
            float num6 = num5 / 1.7777777910232544f;
            num3 /= num6;
        }
        scrollRect.velocity = new Vector2(num2 * num3, num1 * num3);
        this.lastPos = Input.mousePosition;
    }

    /// <summary>
    /// Refills at most one employee from slot 1 or 2: the first whose working end time has passed
    /// and whose stock is 0 gets max stock and status 2. The profile is then saved and the overlay
    /// redrawn.
    /// </summary>
    public void PressIcon()
    {
        UserProfile userProfile = StaticHelper.GetUserProfile();
        UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[(ObscuredInt)(this.floorNum + 1)];
        this.CloseFlash(false);
        DateTime dateTime = UnbiasedTime.Instance.Now();
        for (int _eid = 1; _eid < 3; ++_eid)
        {
            if (!userShopRoom.getUserShopRoomEmployeeMap().ContainsKey((ObscuredInt)_eid))
                continue;
            UserEmployee userEmployee = userShopRoom.getUserShopRoomEmployeeMap()[(ObscuredInt)_eid];
            DateTime date = StaticHelper.getTimeFromJavaLong(userEmployee.getEmployeeEndWorkingTime());
            if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey((ObscuredInt)_eid) && dateTime > date && (double)userEmployee.getEmployeeStock() == 0.0)
            {
                userEmployee.setEmployeeStock(userEmployee.getEmployeeMaxStock());
                userEmployee.setEmployeeStatus((ObscuredInt)2);
                break;
            }
        }
        StaticHelper.UpdateUserProfile(userProfile);
        this.CheckProduct();
    }

    /// <summary>
    /// In single-floor mode only the floor the zoom view is showing may collect; otherwise it
    /// collects and adds one to this floor's collect count.
    /// </summary>
    public void GetMoneyPool(GameObject _sor)
    {
        this.CloseFlash(true);
        if (TowerFloorScript.GetInstance().GetIsSingleFloor() && ZoomUIScript.GetInstance().GetFloorNum() != this.floorNum)
            return;
        PopUpBoxScript.TryCallSellAgain();
        this.GetMoneyFromPool(_sor);
        SmallUIScript.GetInstance().AddOneCollect((ObscuredInt)(this.floorNum + 1));
    }

    /// <summary>
    /// Settings 1404 and 1517 grow by 1 on every call, even when the pool is empty. Coins fly from
    /// dropMoneyObj only when the pool is positive, and then the pool is zeroed.
    /// </summary>
    public void GetMoneyFromPool(GameObject dropMoneyObj)
    {
        UserProfile userProfile = StaticHelper.GetUserProfile();
        UserShopRoom userShopRoom = userProfile.getUserShopRoomMap()[(ObscuredInt)(this.floorNum + 1)];
        this.GetMoney.gameObject.SetActive(false);
        ObscuredInt _key1 = (ObscuredInt)1404;
        ObscuredDouble _value1 = (ObscuredDouble)1.0;
        StaticHelper.addUserSettingMapValue(_key1, _value1);
        ObscuredInt _key2 = (ObscuredInt)1517;
        ObscuredDouble _value2 = (ObscuredDouble)1.0;
        StaticHelper.addUserSettingMapValue(_key2, _value2);
        if ((double)userShopRoom.getUserShopRoomMoneyPool() > 0.0)
        {
            IconEmitter.GetInstance().Edmit_Coin(dropMoneyObj, userShopRoom.getUserShopRoomMoneyPool(), (ObscuredInt)1, 1.2f, 1f, true);
            SoundFXManager.GetInstance().PickUpCoinLite();
            userShopRoom.setUserShopRoomMoneyPool((ObscuredDouble)0.0);
            this.GetMoney.gameObject.SetActive(false);
            // Setting 4811 counts collections after the intro step. It goes 0 to 1, then 1 to 2,
            // which shows late tutor 4 and sets it to -1000, so the ≥ 0 check fails from then on.
            if ((int)StaticHelper.GetUserProfile().getUserIntroStep() >= WorldStarterScript.Step0006_AfterCompleteVisitTower && (double)StaticHelper.GetUserProfile().getUserSettingMap()[(ObscuredInt)4811].getItemValue() >= 0.0)
            {
                StaticHelper.addUserSettingMapValue((ObscuredInt)4811, (ObscuredDouble)1.0);
                if ((double)StaticHelper.GetUserProfile().getUserSettingMap()[(ObscuredInt)4811].getItemValue() >= 2.0)
                {
                    PopUpBoxScript.CallLateTutor(4);
                    StaticHelper.setUserSettingMapItem((ObscuredInt)4811, (ObscuredDouble)(-1000.0));
                }
            }
        }
    }

    /// <summary>
    /// Redraws the shop bubble from employee slot 1 only. flag1 marks stock or work, flag3 stock
    /// ready, flag4 selling; the first of flag4, flag3 and "nothing" that holds picks the bubble.
    /// </summary>
    public void CheckProduct()
    {
        bool flag1 = false;
        bool flag2 = false;
        bool flag3 = false;
        bool flag4 = false;
        int key = -999;
        UserShopRoom userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[(ObscuredInt)(floorNum + 1)];
        DateTime dateTime = UnbiasedTime.Instance.Now();
        // Starts at 999 hours, so any real remaining time is shorter and replaces it.
        TimeSpan timeSpan1 = new TimeSpan(999, 0, 0);
        ObscuredDouble obscuredDouble = 9.99999999E+08;
        int num1 = 0;
        List<Sprite> spriteList = new List<Sprite>();
        for (int index = 1; index < 2; ++index)
        {
            if (userShopRoom.getUserShopRoomEmployeeMap().ContainsKey((ObscuredInt)index))
            {
                UserEmployee userEmployee = userShopRoom.getUserShopRoomEmployeeMap()[(ObscuredInt)index];
                // Stock to sell while in state 2 adds that item's sprite, when the map has it.
                if ((double)userEmployee.getEmployeeStock() > 0.0 && (int)userEmployee.getEmployeeWorkingState() == 2)
                {
                    flag1 = true;
                    if (itemSpriteMap.ContainsKey((int)userEmployee.getEmployeeStockItemId()))
                        spriteList.Add(itemSpriteMap[(int)userEmployee.getEmployeeStockItemId()]);
                }
                DateTime dateTime1 = StaticHelper.getTimeFromJavaLong(userEmployee.getEmployeeEndWorkingTime());
                // State 3 after the end time marks stock as ready; the switch below sets flag3 for
                // state 3 whatever the time.
                if (dateTime >= dateTime1 && (int)userEmployee.getEmployeeWorkingState() == 3)
                {
                    flag3 = true;
                }
                else if ((int)userEmployee.getEmployeeWorkingState() == 1)
                {
                    // For state 1, it keeps the shortest remaining time, the total working time
                    // and the item being produced, for the progress bar.
                    TimeSpan timeSpan2 = dateTime1 - dateTime;
                    if (timeSpan2.TotalSeconds < timeSpan1.TotalSeconds)
                    {
                        timeSpan1 = timeSpan2 + new TimeSpan(0, 0, 0);
                        key = index;
                        obscuredDouble = userEmployee.getEmployeeTotalWorkingTime();
                        num1 = (int)userEmployee.getEmployeeStockItemId();
                    }
                }

                // Queued items at positions 1 and 2 add their sprites. With an empty queue, the
                // refill marker shows when stock is 0 or below.
                if (userEmployee.getEmployeeWorkingQueue().Count > 0)
                {
                    if (userEmployee.getEmployeeWorkingQueue().ContainsKey((ObscuredInt)1))
                        spriteList.Add(itemSpriteMap[(int)userEmployee.getEmployeeWorkingQueue()[(ObscuredInt)1].getShopItemID()]);
                    if (userEmployee.getEmployeeWorkingQueue().ContainsKey((ObscuredInt)2))
                        spriteList.Add(itemSpriteMap[(int)userEmployee.getEmployeeWorkingQueue()[(ObscuredInt)2].getShopItemID()]);
                }
                else if ((double)userEmployee.getEmployeeStock() <= 0.0)
                    this.ReadyToRefill.gameObject.SetActive(true);
                else
                    this.ReadyToRefill.gameObject.SetActive(false);
                switch ((int)userEmployee.getEmployeeWorkingState())
                {
                    case 1:
                        flag1 = true;
                        break;
                    case 2:
                        flag4 = true;
                        break;
                    case 3:
                        flag3 = true;
                        break;
                }
                // Any stock on slot 1 counts as having product, even outside state 2. The dark
                // overlay is then cleared, and it is opened only when slot 1 is missing.
                if ((double)userShopRoom.getUserShopRoomEmployeeMap()[(ObscuredInt)1].getEmployeeStock() > 0.0)
                    flag1 = true;
                this.CloseDarkOnly();
            }
            else
                this.OpenDark();
        }
        // Selling hides the ready marker; ready stock shows bubble sprite 1; with no stock or
        // work, bubble sprite 0 shows and the shop closes.
        if (flag4)
        {
            this.CloseReadyToSell();
        }
        else if (flag3)
        {
            this.OpenStockReady();
        }
        else
        {
            this.CloseReadyToSell();
            if (!flag1)
            {
                this.OpenNoStock();
                this.CloseShop();
            }
            else
                this.CloseBubble();
        }
        // Progress is 1 − remaining / total, with the total stored in milliseconds. A 60000 ms job
        // with 15 s left gives 1 − 15/60 = 0.75.
        if (key != -999)
            this.OpenStocking(1f - (float)timeSpan1.TotalSeconds / (float)((double)obscuredDouble / 1000.0), itemSpriteMap[num1]);
        else
            this.CloseStocking();
        this.OpenProduct(spriteList);
    }

    /// <summary>
    /// Leaves the map empty when the profile has no room for this floor. Otherwise it loads one
    /// sprite per item, reading items at keys 1 to Count in turn.
    /// </summary>
    private void getItemSprite()
    {
        this.itemSpriteMap.Clear();
        if (!StaticHelper.GetUserProfile().getUserShopRoomMap().ContainsKey((ObscuredInt)(this.floorNum + 1)))
            return;
        UserShopRoom userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[(ObscuredInt)(this.floorNum + 1)];
        for (int index = 1; index <= userShopRoom.getUserShopRoomItemMap().Count; ++index)
        {
            UserShopItem userShopItem = userShopRoom.getUserShopRoomItemMap()[(ObscuredInt)index];
            Sprite sprite = ShopItemUtils.LoadItemSprites((int)userShopRoom.getUserShopRoomID(), (int)userShopItem.getShopItemID());
            this.itemSpriteMap.Add(index, sprite);
        }
    }

    /// <summary>
    /// Resets the bubble to its base state and puts both overlay canvases at base + 100 and the
    /// money icon at base + 101, above them. Base 600 gives 700 and 701.
    /// </summary>
    private void preSetIcon(int sortingOrder)
    {
        this.Shop_ITL.OnlyOneActive(0);
        this.Shop_ITL.ExtraActive(0, false);
        this.Bubble_rect.gameObject.SetActive(false);
        this.Canvas.GetComponent<Canvas>().sortingOrder = sortingOrder + 100;
        this.Canvas2.GetComponent<Canvas>().sortingOrder = sortingOrder + 100;
        this.GetMoney.GetComponent<Canvas>().sortingOrder = sortingOrder + 101;
        this.getItemSprite();
    }

    /// <summary>
    /// Same reset as preSetIcon, without touching sorting orders or the sprite map.
    /// </summary>
    public void ClearAll()
    {
        this.Shop_ITL.OnlyOneActive(0);
        this.Shop_ITL.ExtraActive(0, false);
        this.Bubble_rect.gameObject.SetActive(false);
    }

    public void CloseDark()
    {
        // Tells the zoom UI that the shop opened only when the dark overlay was actually showing
        // on a shop floor.
        if (this.Shop_ITL.ExtraItem[0].gameObject.activeSelf && this.floorController != null)
            ZoomUIScript.GetInstance().OpenShop();
        this.Shop_ITL.ExtraActive(0, false);
    }

    public void OpenDark()
    {
        this.Shop_ITL.ExtraActive(0, true);
    }

    public void CloseDarkOnly()
    {
        this.Shop_ITL.ExtraActive(0, false);
    }

    public void CloseBubble()
    {
        this.Bubble_rect.gameObject.SetActive(false);
    }

    public void OpenNoStock()
    {
        this.Bubble_Icon.ChangeSpriteWithSize_2D(0);
    }

    public void OpenStockReady()
    {
        this.Bubble_Icon.ChangeSpriteWithSize_2D(1);
        this.OpenReadyToSell();
    }

    public void OpenStocking(float _ratio, Sprite _sp)
    {
        this.Shop_ITL.ExtraActive(2, true);
        this.Shop_ITL.Fillamount(3, _ratio);
        this.Shop_ITL.ChangeSpriteWithSize(4, _sp);
    }

    public void CloseStocking()
    {
        this.Shop_ITL.ExtraActive(2, false);
    }

    public void OpenReadyToSell()
    {
        this.Shop_ITL.ExtraActive(3, true);
    }

    public void CloseReadyToSell()
    {
        this.Shop_ITL.ExtraActive(3, false);
    }

    /// <summary>
    /// Fills at most three product slots in list order; extra entries are ignored. A null sprite
    /// leaves its slot as it was. Two sprites turn on slots 0 and 1 and turn off slot 2.
    /// </summary>
    public void OpenProduct(List<Sprite> _sp_list)
    {
        if (_sp_list.Count > 0)
            this.Shop_ITL.ExtraActive(1, true);
        else
            this.Shop_ITL.ExtraActive(1, false);
        for (int index = 0; index < 3; ++index)
        {
            if (index < _sp_list.Count)
            {
                if ((UnityEngine.Object)_sp_list[index] != (UnityEngine.Object)null)
                {
                    this.Shop_ITL.RectActive(index, true);
                    this.Shop_ITL.ChangeSpriteWithSize(index, _sp_list[index]);
                }
            }
            else
                this.Shop_ITL.RectActive(index, false);
        }
    }

    /// <summary>
    /// In single-floor mode the icon shows only on the floor being viewed; elsewhere it follows
    /// whether the room's pool is positive.
    /// </summary>
    public void CheckHaveMoney()
    {
        if (TowerFloorScript.GetInstance().GetIsSingleFloor() && TowerFloorScript.GetInstance().GetShowingFloor() != floorNum)
        {
            this.GetMoney.gameObject.SetActive(false);
            return;
        }
        UserShopRoom userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[(ObscuredInt)(this.floorNum + 1)];
        if ((double)userShopRoom.getUserShopRoomMoneyPool() > 0.0)
            this.GetMoney.gameObject.SetActive(true);
        else
            this.GetMoney.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cancels any pending call first, so repeated setups do not stack timers. It then redraws the
    /// bubble and reschedules itself 5 seconds later.
    /// </summary>
    private void Timer10s()
    {
        if (this.IsInvoking("Timer10s"))
            this.CancelInvoke("Timer10s");
        this.CheckProduct();
        this.Invoke("Timer10s", 5f);
    }

    /// <summary>
    /// One-shot pulse: alpha falls from 1 to 0 while the scale grows by 1 on each axis over 0.4 s.
    /// Color and scale are then restored and the ring hidden, so the next pulse starts from its
    /// default.
    /// </summary>
    public void FlashOutFlash()
    {
        this.outFlash.SetActive(true);
        Vector3 defaultRingSize = this.outFlash.transform.localScale + Vector3.zero;
        LeanTween.alpha(this.outFlash, 0f, 0.4f).setFrom(1f);
        LeanTween.scale(this.outFlash, new Vector3(defaultRingSize.x + 1f, defaultRingSize.y + 1f, defaultRingSize.z + 1f), 0.4f).setFrom(defaultRingSize).setOnComplete((Action)(() =>
        {
            this.outFlash.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            this.outFlash.transform.localScale = defaultRingSize + Vector3.zero;
            this.outFlash.SetActive(false);
        }));
    }

    public void OpenFlash()
    {
        // A ring already active is left alone, so a second pointer down does not restart its fade.
        if (this.outFlash.activeSelf)
            return;
        this.outFlash.SetActive(true);
        LeanTween.alpha(this.outFlash, 1f, 0.2f);
    }

    public void CloseFlash(bool isImmediate)
    {
        // Roof floors close the roof controller's flash instead and never touch this ring.
        if (this.floorType == 2)
        {
            RoofController.GetInstance().CloseRoofFlash();
            return;
        }
        if (!this.outFlash.activeSelf)
            return;
        // Immediate closes fade over 0.01 s, others over 0.2 s; the ring is deactivated when the
        // fade finishes.
        if (isImmediate)
            LeanTween.alpha(this.outFlash, 0f, 0.01f).setOnComplete((Action)(() => this.outFlash.SetActive(false)));
        else
            LeanTween.alpha(this.outFlash, 0f, 0.2f).setOnComplete((Action)(() => this.outFlash.SetActive(false)));
    }

    /// <summary>
    /// The six buff setters below each forward one factor to the shop's character manager and do
    /// nothing on other floor types.
    /// </summary>
    public void SetCustSpeed(float factor)
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.SetSpeedFactor(factor);
    }

    public void SetCustTips(float factor)
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.SetTipsFactor(factor);
    }

    public void SetCustLike(float factor)
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.SetLikeFactor(factor);
    }

    public void SetCustEnter(float factor)
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.SetEnterSpeed(factor);
    }

    public void SetCustMax(float factor)
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.SetMoreCsut(factor);
    }

    public void SetCustFdPt(float factor)
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.SetFdPtFactor(factor);
    }

    public void SetOnFire(bool _b)
    {
        if ((UnityEngine.Object)this.floorController == (UnityEngine.Object)null)
            return;
        this.floorController.characterManager.SetOnFire(_b);
    }

    private void checkBuff()
    {
        Vector3 floorBuff = (Vector3)TowerFloorScript.GetInstance().GetFloorBuff(this.floorNum);
        // The buff vector's y must be above zero; x picks the factor from 2 to 7 and z is its
        // value. For example, (3, 1, 1.5) calls SetCustMax(1.5).
        if ((double)floorBuff.y <= 0.0)
            return;
        int num = (int)floorBuff.x;
        switch (num)
        {
            case 2:
                this.SetCustSpeed(floorBuff.z);
                break;
            case 3:
                this.SetCustMax(floorBuff.z);
                break;
            case 4:
                this.SetCustTips(floorBuff.z);
                break;
            case 5:
                this.SetCustEnter(floorBuff.z);
                break;
            case 6:
                this.SetCustLike(floorBuff.z);
                break;
            case 7:
                this.SetCustFdPt(floorBuff.z);
                break;
        }
        // Every active buff turns on the fire effect, including buffs whose x matches no case.
        this.SetOnFire(true);
    }

    public FloorController GetFloorController()
    {
        return this.floorController;
    }

    /// <summary>
    /// The three super-button handlers forward to the zoom UI only outside single-floor mode.
    /// </summary>
    public void PressSuperButton_Floor()
    {
        if (TowerFloorScript.GetInstance().GetIsSingleFloor())
            return;
        ZoomUIScript.GetInstance().CallLowerButton(true);
    }

    public void OnPressSuperButton_Floor()
    {
        if (TowerFloorScript.GetInstance().GetIsSingleFloor())
            return;
        ZoomUIScript.GetInstance().OnPressSuperButton_Floor();
    }

    public void QuitPressSuperButton_Floor()
    {
        if (TowerFloorScript.GetInstance().GetIsSingleFloor())
            return;
        ZoomUIScript.GetInstance().QuitPressSuperButton_Floor();
    }

    /// <summary>
    /// Hides the box and its reward icon until MakeDropBox is called.
    /// </summary>
    public void PreSetDropBox()
    {
        this.RandomDropBox.gameObject.SetActive(false);
        this.RandomDropBox.RectActive(1, false);
    }

    public void MakeDropBox()
    {
        this.RandomDropBox.gameObject.SetActive(true);
        // Integer Range excludes its maximum, so the box lands at x from -59 to 58 and y from -29
        // to 28.
        float num1 = UnityEngine.Random.Range(-59, 59);
        float num2 = UnityEngine.Random.Range(-29, 29);
        this.RandomDropBox.RectItem[0].anchoredPosition3D = new Vector3(num1, num2, 0.0f);
        this.RandomDropBox.ImageItem[0].GetComponent<SpriteAnimator2D>().Setup();
    }

    public void PressTheBox()
    {
        this.RandomDropBox.ImageItem[0].GetComponent<SpriteAnimator2D>().Play();
        // The reward kind comes back as 1, 2 or 3 and picks the label, the reward sprite (present
        // − 1) and the grant below.
        int present = RandomDropBoxScript.GetInstance().CalPresent();
        LeanTween.scale(this.RandomDropBox.ImageItem[0].GetComponent<RectTransform>(), Vector3.one, 0.3f).setEase(LeanTweenType.punch);
        this.RandomDropBox.ExtraItem[0].GetComponent<ParticleSystem>().Play();
        if (present == 1)
            this.RandomDropBox.PutText(0, "x100");
        else if (present == 2)
            this.RandomDropBox.PutText(0, "x5");
        else if (present == 3)
            this.RandomDropBox.PutText(0, string.Empty);
        this.RandomDropBox.ChangeSprite(1, present - 1);
        // After 0.6 s the reward icon appears and rises 40 units over 1 s; the reward is granted
        // only when that rise completes, 1.6 s after the tap.
        LeanTween.delayedCall(0.6f, () => this.RandomDropBox.RectActive(1, true));
        LeanTween.moveY(this.RandomDropBox.RectItem[1], 40f, 1f).setFrom(0.0f).setDelay(0.6f).setOnComplete(() =>
        {
            this.RandomDropBox.gameObject.SetActive(false);
            this.RandomDropBox.RectActive(1, false);
            // Kind 1 adds 100 coins, kind 2 adds 5 friend points, kind 3 opens the special firm
            // popup. For example, kind 2 shows "x5" and sprite 1.
            if (present == 1)
                StaticHelper.addUserProfileValue_Coin(100.0);
            else if (present == 2)
                StaticHelper.addUserProfileValue_FriendPt(5.0);
            else if (present == 3)
                PopUpBoxScript.CallSpecialFirmCenter();
        });
        // Reported as opened at once, before the delayed grant runs.
        RandomDropBoxScript.GetInstance().OpenABox(this.floorNum);
    }
}
