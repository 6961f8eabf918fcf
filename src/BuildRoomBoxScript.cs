/*
 * Runs the build-room panel, which holds a row of room-type buttons, a scrolling room list filled
 * by BuildRoomController, and coin and gem readouts. Setup must run first: it fixes the canvas and
 * builds the buttons, then chooses type 1, which fills the list and cross-fades to it. Cross-fades
 * tween two mask rects to opaque and then, after a delay, back to clear. When a list cell is
 * picked, ChangeFloor adds the room to the profile on the next floor, sets its build finish time
 * and saves.
 */
using UnityEngine;
using System.Collections.Generic;

using DataObject;
using AssemblyCSharp;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class BuildRoomBoxScript : MonoBehaviour {
    public TextInputter TI;
	public RectTransform Movable;
	public RectTransform TypeMenu;
	public RectTransform RoomList;
    
    public GameObject Button_pf;

    public BuildRoomController buildRoomController;

    public RectTransform typeMenuBackground;
    private CanvasRenderer typeMenuRender;
    private float currentFade = 1f;
    private bool fadeOut;
    private bool fadeIn;

    public RectTransform mask;
    public RectTransform mask2nd;
    public RectTransform Scroller;

    public RectTransform display_coin;
    public RectTransform display_gem;

    public Text RoomFunction;

    private List<GameObject> button_list = new List<GameObject>();
    private int pageId = -1;

    private SingleFloorScript singleFloorScript;

    /// <summary>
    /// Length of a mask fade in seconds; each open step is scheduled DURATION + 0.05 s after a
    /// close so the masks are fully opaque before they clear.
    /// </summary>
    float DURATION = 0.3f;
    /// <summary>
    /// Offset in UI units applied on the first list opening, moving the scroller right and the coin
    /// and gem readouts down.
    /// </summary>
    float AMOUNT = 10f;
    bool firstTime = true;
    void Start()
    {
    }
    void OnDestroy()
    {
        singleFloorScript = null;
    }
    public void PreSetup()
    {
        // The canvas draws through the shared UI camera and sorts on its own, then the panel is
        // recentred.
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;

        RectTransform rt = GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        typeMenuRender = typeMenuBackground.GetComponent<CanvasRenderer>();
    }
    /// <summary>
    /// Order matters: PreSetup caches components, makeMenu ends by choosing type 1, which already
    /// fills and opens the list, and dataInput then writes the current totals.
    /// </summary>
    public void Setup() {
        PreSetup();
        makeMenu();
        dataInput();
    }
    public void SetRecall(SingleFloorScript _efs) {
        singleFloorScript = _efs;
    }
	public void Opening () {
		Movable.anchoredPosition3D = new Vector3(0,2000,0);
		LeanTween.moveY(Movable,0f,0.4f).setEase(LeanTweenType.easeOutCubic);
	}

	public void Closing () {

        LeanTween.moveY(Movable, 3000f, 0.4f).setEase(LeanTweenType.easeInCubic);
        // The destroy waits the same 0.4 s as the slide-out so the tween can finish.
        Object.Destroy(gameObject, 0.4f);
	}

    public void Exit() {
        // During tutorial stages 1 and 2 the panel cannot be closed here.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2) {
            return;
        }
        BigUIScript.GetInstance().UiCenter("None");
    }
	public void ToList () {
        typeMenu_close();
        // With DURATION at 0.3 the masks cover in 0.3 s and the list is revealed 0.35 s after the
        // call.
        Invoke("roomList_open", (DURATION + 0.05f));
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2) {
            if (LateTutorScript.GetInstance().GetStep() == 80) {
                LateTutorScript.GetInstance().OnClick();
            }
        }
	}

	public void ToMenu () {
        roomList_close();
        Invoke("typeMenu_open", (DURATION + 0.05f));
	}

    public void dataInput() {
        UserProfile up = StaticHelper.GetUserProfile();

        TI.PutText(0, FormatUtils.FormatDPS(up.getUserCoins()));
        TI.PutText(1, FormatUtils.FormatDPS(up.getUserDiamond()));
    }

	private void makeMenu() {
		for (int i = 0; i < 6; ++i) {
            GameObject go = Instantiate(Button_pf);
            go.transform.SetParent(TypeMenu.transform);
            go.transform.localScale = Vector3.one;
            // One row at y 287, spaced 115 apart: i = 0 gives x -325, i = 1 gives -210 and i = 5
            // gives 250.
            go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-210 + (i - 1) * 115, 287, 0);
            // The name holds the 1-based type id that ChooseType parses back.
            go.name = (i + 1).ToString();
            setMenu(go, i);
            button_list.Add(go);
            go.SetActive(false);
		}

        Button_pf.SetActive(false);

        ChooseType(button_list[0]);
	}

    private void setMenu(GameObject _go, int id) {
        ImageTextLinker2D itl = _go.GetComponent<ImageTextLinker2D>();

        itl.PutText(0, GameText.getInstance().GetRoomType(id + 1));

        itl.ChangeSprite(0, id);

    }

	private void typeMenu_open() {
        TypeMenu.gameObject.SetActive(true);
        LeanTween.alpha(mask2nd, 0f, DURATION - 0.1f);
        LeanTween.alpha(mask, 0f, DURATION - 0.1f);
	}

	private void typeMenu_close() {
        LeanTween.alpha(mask2nd, 1f, DURATION);
        LeanTween.alpha(mask, 1f, DURATION).setOnComplete((System.Action)(() => {
        }));
	}

	public void ChooseType(GameObject _go) {

        int id = System.Convert.ToInt32(_go.name);

        if (TowerFloorScript.GetInstance().GetIsTutor()) {
            // During the tutorial only type 1 opens; other types show a message and leave the page
            // unchanged.
            if (id != 1) {
                StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[900030]);
                return;
            }
        }

        pageId = id;

        RoomFunction.text = string.Empty;

        makeRoomList(pageId);

        ToList();

        SoundFXManager.GetInstance().PlayPopBright();
	}

    private void makeRoomList(int pageId) {
        buildRoomController.Setup(pageId);
    }

    private void roomList_open() {
        LeanTween.alpha(mask2nd, 0f, DURATION - 0.1f);
        LeanTween.alpha(mask, 0f, DURATION - 0.1f);

        // firstTime keeps repeated openings from shifting the scroller and readouts again.
        if (firstTime) {
            Scroller.anchoredPosition3D += new Vector3(AMOUNT, 0, 0);
            display_coin.anchoredPosition3D -= new Vector3(0, AMOUNT, 0);
            display_gem.anchoredPosition3D -= new Vector3(0, AMOUNT, 0);

            firstTime = false;
        }
    }

    private void roomList_close() {
        LeanTween.alpha(mask2nd, 1f, DURATION);
        LeanTween.alpha(mask, 1f, DURATION).setOnComplete((System.Action)(() => {
        }));
    }

    public void ChangeFloor(int id) {

        UserProfile up = StaticHelper.GetUserProfile();

        BigUIScript.GetInstance().UiCenter("None");

        if (!TowerFloorScript.GetInstance().GetIsTutor()) {
            TowerFloorScript.GetInstance().StartBuilding_immi();
        }

        // The target floor sits at the index equal to the number of rooms owned; with 3 rooms it
        // is the floor object at index 3.
        singleFloorScript = TowerFloorScript.GetInstance().GetFloorObject(up.getUserShopRoomMap().Count);

        int floorNumber = singleFloorScript.GetFloorNum();
        // A room is created only when that floor number has none, so for an occupied floor this
        // just saves and refreshes.
        if (!up.getUserShopRoomMap().ContainsKey(floorNumber)) {
            UserShopRoom usr = new UserShopRoom();
            // Copies the database template for the picked id, then sets the derived stock maximum
            // and capacity, level 1, build status -1 and the floor number as index.
            usr.copyFrom(ShopRoomDatabase.getInstance().GetShopRoomMap()[id]);
            // stock
            usr.setUserShopRoomStockMax(FormulaUtils.CalculateUserStockMax(usr));
			usr.setUserShopRoomMaxCap(FormulaUtils.CalculateMaxCap(usr));
            usr.setUserShopRoomLevel(1);
            usr.setUserBuildStatus(-1);
			usr.setUserShopRoomIndex(floorNumber);
            ////upgrade finishTime
            System.DateTime n = UnbiasedTime.Instance.Now();
            System.DateTime d;

            // Finish time is 5 s during the main tutorial or stage 1, 10 min in stage 2, and
            // otherwise the room's upgrade time in seconds (90 gives now plus 1 min 30 s). Stages
            // 1 and 2 also advance the late tutorial.
            if (TowerFloorScript.GetInstance().GetIsTutor()) {
                d = n + new System.TimeSpan(0, 0, 5);
            }
            else {
                if (TowerFloorScript.GetInstance().GetTutorNum() == 1) {
                    d = n + new System.TimeSpan(0, 0, 5);
                    LateTutorScript.GetInstance().OnClick();
                }
                else if (TowerFloorScript.GetInstance().GetTutorNum() == 2) {
                    d = n + new System.TimeSpan(0, 10, 0);
                    LateTutorScript.GetInstance().OnClick();
                }
                else {
                    d = n + new System.TimeSpan(0, 0, (int)usr.getUserShopRoomUpgradeTime());
                }
            }

            usr.setUserBuildUpradeFinishTime(StaticHelper.getTimeInJavaLong(d));
            
            up.getUserShopRoomMap().Add(floorNumber,usr);

            // The floor script takes a 0-based index, hence floorNumber - 1.
            singleFloorScript.Setup_Empty_Build(floorNumber - 1, usr);

            InventoryItemDatabase.getInstance().FinishUpgradeFloor();
        }

        StaticHelper.UpdateUserProfile(up);
        TowerFloorScript.GetInstance().RefreshList();

        if (TowerFloorScript.GetInstance().GetIsTutor()) {

            WorldStarterScript.GetInstance().arrow.gameObject.SetActive(false);
        }
    }

    public void GoToStore() {
        BigUIScript.GetInstance().UiCenter("None");
        TheMenuScript.GetInstance().UiCenter("StoreOnly");
        SmallUIScript.GetInstance().OutButton();
    }
}
