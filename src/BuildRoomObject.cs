/*
 * Shows one row of the build-room list and handles picking it. Setup stores the room template and
 * fills in the name, the owned count against the limit, visitors, cost and icon, then decides
 * whether the row can be picked. PickRoom checks the drag flag, a one-build lock and the coin
 * total before asking BuildRoomBoxScript to build and then charging the cost. OnPointerDown and
 * OnDrag set the drag flag that PickRoom reads, so a dragged row does not build.
 */
using UnityEngine;

using DataObject;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;

public class BuildRoomObject : EnhancedScrollerCellView {

	public ScrollRect scrollRect;
	public BuildRoomController controller;
    public BuildRoomBoxScript buildRoomBoxScript;

    public Image icon;
    public Material material_Gray;

    public GameObject All;

    public LinkRect2D LR;
    public ImageTextLinker2D ITL;

    private int dataIndex;
    private SingleFloorScript singleFloorScript;

    private UserShopRoom userShopRoom;

    private bool canPick;

    public ParticleSystem onBuildParticle;

    void OnDestroy() {
        userShopRoom = null;
        singleFloorScript = null;
        buildRoomBoxScript = null;

    }
	public void Setup(int _dataIndex, UserShopRoom _userShopRoom)
	{
        if (!All.activeSelf) {
            All.SetActive(true);
        }

        dataIndex = _dataIndex;
        userShopRoom = _userShopRoom;
        // A recycled cell receives a new room, so the one-build lock from its earlier use is
        // cleared.
        repeatLock = false;

        dataInput( _userShopRoom);

        
    }

    public void Setup_Disable() {
        All.SetActive(false);
    }

    void dataInput(UserShopRoom _usr) { 	
		// name
        UserProfile up = StaticHelper.GetUserProfile();

        string shopName = GameText.getInstance().GetRoomName(_usr.getUserShopRoomID());
        if (shopName != null) {
			ITL.PutText(0,shopName);
		} else {
			ITL.PutText(0,"shop_name?");
		}
        
		// buildCount
		int buildCount = calSameRoom(_usr.getUserShopRoomID());
		string buildCountText = buildCount.ToString();

        int roomLimit = 0;
        if (OtherDataScript.GetRoomList().ContainsKey(_usr.getUserShopRoomID())) {
            roomLimit = OtherDataScript.GetRoomList()[_usr.getUserShopRoomID()];
        }
        buildCountText = buildCountText + "/" + roomLimit.ToString();

        ITL.PutText(1, buildCountText);
        ITL.PutText(2, "+" + _usr.getUserShopRoomVisitor());

        // cost
        ITL.PutText(3,FormatUtils.FormatCostNoSign_Mid(_usr.getUserShopRoomUpgradeCost()));

        ITL.PutText(5, string.Empty);

        Sprite iconSprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.roomSignSC).GetSprite(_usr.getUserShopRoomID() - 1);
        ITL.ChangeSpriteWithSize(0, iconSprite);

        CorrectPicScale();

        // During the tutorial the second row is locked whatever the level.
        if (dataIndex == 1 && TowerFloorScript.GetInstance().GetIsTutor()) {
            ITL.OnlyOneActive(1);
            ITL.RectActive(0, true);
            ITL.RectActive(1, false);
            canPick = false;
            ITL.TextColor(1, Color.white);
            LR.DisableButton_WithColor();
        }
        else if (up.getUserOfficeLv() >= _usr.getUserShopRoomUnlockLevel() - 1) {
            ITL.OnlyOneActive(0);
			canPick = true;
            ITL.RectActive(1, true);
            icon.material = null;
            LR.EnableButton_WithColor();
        }
        else {
            ITL.OnlyOneActive(1);
            ITL.RectActive(0, true);
            ITL.RectActive(1, false);
            canPick = false;
            ITL.TextColor(1, Color.white);
            LR.DisableButton_WithColor();
        }


        // An owned room overrides the state above: it shows state 2 and cannot be picked, though
        // its button keeps the enabled colouring.
        if (buildCount > 0) {
            ITL.OnlyOneActive(2);
            canPick = false;
            ITL.TextColor(1, Color.white);
            LR.EnableButton_WithColor();
        }

        // The cost text turns red when the user lacks the coins.
        if (up.getUserCoins() < _usr.getUserShopRoomUpgradeCost()) {
            ITL.TextColor(3, Color.red);
        }
        else {
            ITL.TextColor(3, Color.white);
        }
    }

	private int calSameRoom (int id) {
		int count = 0;
        UserProfile up = StaticHelper.GetUserProfile();
		foreach (UserShopRoom usr in up.getUserShopRoomMap().Values) {
			if (usr.getUserShopRoomID() == id) {
				count += 1;
			}
		}
		return count;
	}

    /// <summary>
    /// Scales the icon so its longer side spans FIXFACTOR * 0.5 = 105 units; a 300 x 150 icon gets
    /// 210 / 300 * 0.5 = 0.35, and a square icon counts as portrait.
    /// </summary>
    void CorrectPicScale() {

        bool portrait = false;
        RectTransform rt = ITL.ImageItem[0].GetComponent<RectTransform>();
        if (rt.sizeDelta.x > rt.sizeDelta.y) {
            portrait = false;
        }
        else {
            portrait = true;
        }

        float scale = 1f;
        if (portrait) {
            scale = FIXFACTOR / rt.sizeDelta.y * 0.5f;
        }
        else {
            scale = FIXFACTOR / rt.sizeDelta.x * 0.5f;
        }

        rt.localScale = new Vector3(scale, scale, 1);
    }

	public void PickRoom() {
        // A pointer that dragged after going down counts as a scroll, not a pick.
        if (isMoved) {
            return;
        }

        // Only one build per cell: after a build the cell ignores further taps until it is
        // set up again.
        if (repeatLock) {
            return;
        }

		if(canPick) {

            ObscuredInt buildCost = userShopRoom.getUserShopRoomUpgradeCost();

            if (StaticHelper.GetUserProfile().getUserCoins() < buildCost) {
                // Without enough coins, the coin exchange prompt opens and its callback refreshes
                // the panel's readouts.
                PopUpBoxScript.CallAnyToCoind((int)buildCost, delegate 
                {
                    buildRoomBoxScript.dataInput();
                });
                SoundFXManager.GetInstance().PlayPopUpCute();
            }
            else {
                SoundFXManager.GetInstance().PlayStartConstruction();
                // ChangeFloor creates the room and saves the profile before the cost is taken
                // here.
                buildRoomBoxScript.ChangeFloor(userShopRoom.getUserShopRoomID());
                onBuildParticle.Play();

                StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[80002]);
                StaticHelper.addUserProfileValue_Coin(0 - userShopRoom.getUserShopRoomUpgradeCost());

                if (!TowerFloorScript.GetInstance().GetIsTutor()) {
                    // The camera moves to the visual floor minus 3, resetting the drag position,
                    // when that floor is above 2, and otherwise to the visual floor minus 2.
                    if (TowerFloorScript.GetInstance().GetVisualFloorNumber() > 2) {
                        TowerFloorScript.GetInstance().MoveCameraToTargetFloor(TowerFloorScript.GetInstance().GetVisualFloorNumber() - 3);
                        UIDragDetector.GetInstance().ResetDragPos();
                    }
                    else {
                        TowerFloorScript.GetInstance().MoveCameraToTargetFloor(TowerFloorScript.GetInstance().GetVisualFloorNumber() - 2);
                    }

                    


                }
                repeatLock = true;
            }
		}
	}

    bool isMoved = false;
    bool firstFrame = true;
    Vector3 lastPos;
    bool repeatLock;

    int FIXFACTOR = 210;

    public void OnPointerDown() {
        isMoved = false;
        firstFrame = true;
    }

    public void OnDrag() {
        isMoved = true;

        // The first drag event only records the position and pulls an overscrolled list just
        // inside its bounds, 1.0 to 0.99 and 0 to 0.01.
        if (firstFrame) {
            firstFrame = false;
            lastPos = Input.mousePosition;

            if (scrollRect.horizontalNormalizedPosition > 1.000f) {
                scrollRect.horizontalNormalizedPosition = 0.990f;
            }
            else if (scrollRect.horizontalNormalizedPosition < 0.000f) {
                scrollRect.horizontalNormalizedPosition = 0.010f;
            }
        }
        else {
            Vector3 nowPos = Input.mousePosition;

            // Movement since the last event, in thousandths of the screen width, times 25 sets the
            // velocity, so 10 px on a 1000-px screen gives 250.
            float velX = (nowPos.x - lastPos.x) / Screen.width * 1000;

            scrollRect.velocity = new Vector2(velX * 25, 0);

            lastPos = Input.mousePosition;
        }

    }
}
