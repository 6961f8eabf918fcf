/*
 * Drives an orthographic map camera. Each frame ZoomCamera applies two-finger pinch and
 * mouse-wheel zoom within a size band that depends on single-floor mode, and, while edge scrolling
 * is on, ScrollSide pans MainCamera_Map when the held mouse is near a screen edge.
 * SetWholeBuildingEdge and SetSingleFloorEdge rebuild the shared X/Y limit fields from a floor
 * number and write drag bounds into UIDragDetector. cameraEdgeAdjust reads whatever limits were
 * last built, scales them by zoom into camera_st, pulls the camera back inside and rescales
 * BlackCover. OnReady fires only after Start subscribes, so it uses the the_camera and
 * FLOOR_HEIGHT that Start set.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityEngine.UI;


public class AutoMapMover : MonoBehaviour, IReadyListener {

    public GameObject MainCamera_Map;

    public Camera mainCamera;
    public Camera secondCamera;

    public ScrollTarget camera_st;

    private Camera the_camera;
    public GameObject BlackCover;
    private int leanId;
    private Vector3 BlackCover_v3;

    private bool isScrollSideMoving = false;
    private bool isScaledCamera = false;

    /// <summary>
    /// Each axis has a base pair (XLimit/XLimit_N, YLimit/YLimit_N) and a _B pair; limits are built
    /// as base - (base - _B) * rate with rate = (size - 5) / 1.5, so size 5 yields the base values,
    /// size 6.5 yields the _B values, and other sizes extrapolate linearly.
    /// </summary>
    float XLimit = 10.0f;
    float YLimit_N = -4.9f;
    float XLimit_N = -7.0f;
    float YLimit = 2.45f;
    float XLimit_B = 7.5f;
    float YLimit_N_B = -1.7f;
    float XLimit_N_B = -5.5f;
    float YLimit_B = -0.4f;
    float STANDARD_ZOOM_WHOLE_MAP = 13.0f;
    /// <summary>
    /// Start overwrites these two with 5.6 and 1.3; the examples below use those values.
    /// </summary>
    float FLOOR_HEIGHT = 5.0f;
    float FLOORY_ADJUST = 5.0f;
    float X_MoveScale = 0.05f;
    float Y_MoveScale = 0.05f;
    bool canZoom = true;

    /// <summary>
    /// Set in Awake; with several instances, GetInstance returns whichever woke last.
    /// </summary>
    static AutoMapMover instance;
    void Awake()
    {
        instance = this;
        mainCamera = MainCamera_Map.GetComponent<Camera>();
        // Parks the cover far to the left and records its starting scale, which cameraEdgeAdjust
        // multiplies by (1 + rate) on every adjustment.
        BlackCover.transform.localPosition = new Vector3(-2000f, 0, 1);
        BlackCover_v3 = BlackCover.transform.localScale + Vector3.zero;

    }
	void Start () {
        the_camera = gameObject.GetComponent<Camera>();
        FLOOR_HEIGHT = 5.6f;
        FLOORY_ADJUST = 1.3f;
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
        camera_st.isXAxisMove = false;

	}
    public static AutoMapMover GetInstance() { return instance; }

    /// <summary>
    /// Runs once the game has started and applies whole-building limits for the tower's current
    /// floor count.
    /// </summary>
    public void OnReady()
    {
        SetWholeBuildingEdge(TowerFloorScript.GetInstance().GetFloorNumber());
    }
	
	// Update is called once per frame
	void Update () {
        ZoomCamera();
        if (isScrollSideMoving)
        {
            ScrollSide();
        }
	}
    public void SetIsScrollSideMoving(bool _b)
    {
        isScrollSideMoving = _b;
    }
    /// <summary>
    /// Resets zoom to the whole-map size and sets drag bounds with rate fixed at 1, so maxY equals
    /// YLimit_B and minY equals YLimit_N_B minus 81. With floor_num 3: YLimit_B = 0.4 + 16.8 = 17.2
    /// gives maxY 17.2, and YLimit_N_B = -1.7 - 5.6 = -7.3 gives minY -88.3. X bounds stay
    /// -47.8..118 whatever the floor count.
    /// </summary>
    public void SetWholeBuildingEdge(int floor_num)
    {
        the_camera.orthographicSize = STANDARD_ZOOM_WHOLE_MAP;
        UIDragDetector ut = UIDragDetector.GetInstance();
        floor_num++;
        floor_num--;
        YLimit = 2.45f + FLOOR_HEIGHT * (float)floor_num;
        YLimit_N = -4.9f - FLOOR_HEIGHT;
        YLimit_B = 0.4f + FLOOR_HEIGHT * (float)floor_num;
        YLimit_N_B = -1.7f - FLOOR_HEIGHT;
        float _outY = YLimit - YLimit_B;
        float _outY_N = YLimit_N - YLimit_N_B;
        float rate = 1;
        ut.maxY = YLimit - _outY * rate;
        ut.minY = YLimit_N - _outY_N * rate - 26 - 55;
        ut.maxX = 118;
        ut.minX = -47.8f;
        ut.OutSingleFloor();

    }
    /// <summary>
    /// Zooms to size 5 before deriving bounds, so rate comes out 0 and the bounds are the base
    /// limits themselves: for floor 2, YLimit = 2.45 + 11.2 - 1.3 = 12.35, giving maxY 13.15 after
    /// the +0.8, minY 5.0, and X -7..10.
    /// </summary>
    public void SetSingleFloorEdge(int floor_num)
    {
        the_camera.orthographicSize = 5f;
        UIDragDetector ut = UIDragDetector.GetInstance();
        // Floor -1 gets much wider bounds: maxY -4.45, minY -11.8 - 53.7 = -65.5, X -11.4..27.5;
        // specialAdjust then also widens camera_st when floor -1 is the one being shown.
        if (floor_num == -1)
        {
            float _out = XLimit - XLimit_B;
            float _out_N = XLimit_N - XLimit_N_B;
            YLimit = 2.45f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            YLimit_N = -4.9f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            YLimit_B = 0.4f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            YLimit_N_B = -1.7f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            float _outY = YLimit - YLimit_B;
            float _outY_N = YLimit_N - YLimit_N_B;
            float rate = 1f;
            if (the_camera != null)
            {
                rate = (the_camera.orthographicSize - 5f) / 1.5f;
            }
            ut.maxY = YLimit - _outY * rate;
            ut.minY = YLimit_N - _outY_N * rate - 13.7f- 40f;
            ut.maxX = XLimit - _out * rate + 17.5f;
            ut.minX = XLimit_N - _out_N * rate - 4.4f;
            specialAdjust();
        }
        else
        {
            float _out = XLimit - XLimit_B;
            float _out_N = XLimit_N - XLimit_N_B;
            YLimit = 2.45f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            YLimit_N = -4.9f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            YLimit_B = 0.4f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            YLimit_N_B = -1.7f + FLOOR_HEIGHT * (float)floor_num - FLOORY_ADJUST;
            float _outY = YLimit - YLimit_B;
            float _outY_N = YLimit_N - YLimit_N_B;
            float rate = 1f;
            if (the_camera != null)
            {
                rate = (the_camera.orthographicSize - 5f) / 1.5f;
            }
            ut.maxY = YLimit - _outY * rate + 0.8f;
            ut.minY = YLimit_N - _outY_N * rate;
            ut.maxX = XLimit - _out * rate;
            ut.minX = XLimit_N - _out_N * rate;
        }
        ut.SetSingleFloor(true, floor_num);
    }

    public void SetCanZoome(bool _b)
    {
        canZoom = _b;
    }
    /// <summary>
    /// Pinch and wheel both set mainCamera's size, which secondCamera copies so both cameras share
    /// the zoom; a running settle tween is cancelled so it cannot overwrite the new size.
    /// </summary>
    private void ZoomCamera()
    {
        if (!canZoom)
        {
            return;
        }
        // Zoom stays off until the tower singleton exists, because the size band comes from its
        // single-floor state.
        if (TowerFloorScript.GetInstance() == null)
        {
            return;
        }


        if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 zeroBeforePos = touchZero.position - touchZero.deltaPosition;
            Vector2 oneBeforePos = touchOne.position - touchOne.deltaPosition;

            float beforemagnitude = (zeroBeforePos - oneBeforePos).magnitude;
            float currentmagnitude = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move together, so pinching in enlarges the size (zooms
            // out); after the 0.05 scale a 40-pixel pinch-in adds 2.
            float magnitudeDif = beforemagnitude - currentmagnitude;

            if (magnitudeDif > 0.01f || magnitudeDif < -0.01f)
            {
                magnitudeDif *= 0.05f;

                float _ortho = mainCamera.orthographicSize + magnitudeDif;

                if (TowerFloorScript.GetInstance().GetIsSingleFloor())
                {
                    mainCamera.orthographicSize = Mathf.Clamp(_ortho, 5.0f, 6.5f);
                }
                else
                {
                    mainCamera.orthographicSize = Mathf.Clamp(_ortho, 8.0f, 27.0f);
                }
                secondCamera.orthographicSize = mainCamera.orthographicSize;
                if (LeanTween.isTweening(leanId))
                {
                    LeanTween.cancel(leanId);
                }
                isScaledCamera = true;
            }
        }
        if (isScaledCamera)
        {
            if (LeanTween.isTweening(leanId))
            {
                LeanTween.cancel(leanId);
            }
            cameraOverAdjust();
            isScaledCamera = false;
        }
        float scrollWheelChange = Input.GetAxis("Mouse ScrollWheel");

        if (scrollWheelChange < -0.01f || scrollWheelChange > 0.01f)
        {
            // Subtracted, so rolling the wheel forward (positive axis) shrinks the size and zooms
            // in; the whole-building cap here is 23.5 against 27 for pinch.
            float _ortho = mainCamera.orthographicSize - scrollWheelChange;
            if (TowerFloorScript.GetInstance().GetIsSingleFloor())
            {
                mainCamera.orthographicSize = Mathf.Clamp(_ortho, 5.0f, 6.5f);
            }
            else
            {
                mainCamera.orthographicSize = Mathf.Clamp(_ortho, 8.0f, 23.5f);
            }
            secondCamera.orthographicSize = mainCamera.orthographicSize;
            if (LeanTween.isTweening(leanId))
            {
                LeanTween.cancel(leanId);
            }
            cameraOverAdjust();
        }


    }
    /// <summary>
    /// Rebuilds scroll limits for the current zoom: at size 5 X runs -7..10, at 6.5 it runs
    /// -5.5..7.5, at 8 (rate 2) -4..5. The limits are assigned before specialAdjust, so its offsets
    /// land once on fresh values.
    /// </summary>
    public void cameraEdgeAdjust()
    {
        int floor_num = TowerFloorScript.GetInstance().GetFloorNumber() - 1;
        float _out = XLimit - XLimit_B;
        float _out_N = XLimit_N - XLimit_N_B;
        float _outY = YLimit - YLimit_B;
        float _outY_N = YLimit_N - YLimit_N_B;
        // At whole-building sizes (8..27) rate exceeds 1, so the limits can cross. The checks on
        // XMaximum and YMaximum keep the ranges non-inverted.
        float rate = (the_camera.orthographicSize - 5f) / 1.5f;
        // At size 27 rate is about 14.67, giving XMaximum about -26.7 against XMinmum 15, which
        // the check below collapses to 15.
        camera_st.XMaximum = XLimit - _out * rate;
        camera_st.XMinmum = XLimit_N - _out_N * rate;
        if (camera_st.XMaximum < camera_st.XMinmum)
        {
            camera_st.XMaximum = camera_st.XMinmum;
        }

        camera_st.YMaximum = YLimit - _outY * rate;
        camera_st.YMinmum = YLimit_N - _outY_N * rate;
        if (camera_st.YMaximum < camera_st.YMinmum)
        {
            camera_st.YMaximum = camera_st.YMinmum;
        }
        specialAdjust();
        //Overflow Adjust
        float newX = MainCamera_Map.transform.position.x;
        float newY = MainCamera_Map.transform.position.y;
        // A camera past a limit is placed 0.05 inside it rather than on it; z is forced to -10
        // every time.
        if (MainCamera_Map.transform.position.x > camera_st.XMaximum)
        {
            newX = camera_st.XMaximum - 0.05f;
        }
        else if (MainCamera_Map.transform.position.x < camera_st.XMinmum)
        {
            newX = camera_st.XMinmum + 0.05f;
        }
        if (MainCamera_Map.transform.position.y > camera_st.YMaximum)
        {
            newY = camera_st.YMaximum - 0.05f;
        }
        else if (MainCamera_Map.transform.position.y < camera_st.YMinmum)
        {
            newY = camera_st.YMinmum + 0.05f;
        }
        MainCamera_Map.transform.position = new Vector3(newX, newY, -10);
        // At rate 2 the cover becomes three times its Awake scale.
        BlackCover.transform.localScale = new Vector3(BlackCover_v3.x * (1f + rate), BlackCover_v3.y * (1f + rate), 1);
    }
    /// <summary>
    /// Tweens the_camera's size back into the current mode's band over 0.4 s; inside the band no
    /// tween starts and leanId keeps its previous id.
    /// </summary>
    private void cameraOverAdjust()
    {
        if (TowerFloorScript.GetInstance().GetIsSingleFloor())
        {
            if (the_camera.orthographicSize < 5f)
            {
                leanId = LeanTween.value(gameObject, cameraAdjusting, the_camera.orthographicSize, 5f, 0.4f).setEase(LeanTweenType.easeOutCubic).id;
            }
            else if (the_camera.orthographicSize > 6.5f)
            {
                leanId = LeanTween.value(gameObject, cameraAdjusting, the_camera.orthographicSize, 6.5f, 0.4f).setEase(LeanTweenType.easeOutCubic).id;
            }
        }
        else
        {
            if (the_camera.orthographicSize < 8f)
            {
                leanId = LeanTween.value(gameObject, cameraAdjusting, the_camera.orthographicSize, 8f, 0.4f).setEase(LeanTweenType.easeOutCubic).id;

            }
            else if (the_camera.orthographicSize > 27f)
            {
                leanId = LeanTween.value(gameObject, cameraAdjusting, the_camera.orthographicSize, 27f, 0.4f).setEase(LeanTweenType.easeOutCubic).id;
            }
        }

    }

    public void cameraAdjusting(float size)
    {
        the_camera.orthographicSize = size;
    }

    public Camera getCamera()
    {
        return the_camera;
    }
    /// <summary>
    /// Acts only in single-floor mode showing floor -1; it adds to the current camera_st values
    /// rather than setting them, so each call shifts XMaximum up 10.7 and YMinmum down 8.7 again.
    /// </summary>
    private void specialAdjust()
    {
        if (!(TowerFloorScript.GetInstance().GetIsSingleFloor() && TowerFloorScript.GetInstance().GetShowingFloor() == -1))
        {
            return;
        }
        camera_st.XMaximum += 10.7f;
        camera_st.YMinmum -= 8.7f;
    }
    /// <summary>
    /// Pans per frame with no time scaling, only while the left button is held: on a
    /// 1000-pixel-wide screen x above 920 moves +0.1 and 851..920 moves +0.05. The outer 8% bands
    /// are tested first; otherwise the 15% tests would catch them and halve the speed.
    /// </summary>
    private void ScrollSide()
    {
        if (Input.GetMouseButton(0))
        {
            float movingX = MainCamera_Map.transform.position.x;
            float movingY = MainCamera_Map.transform.position.y;
            if (Input.mousePosition.x > Screen.width * 0.92f)
            {
                movingX += 1.0f * X_MoveScale * 2.0f;
            }
            else if (Input.mousePosition.x < Screen.width * 0.08f)
            {
                movingX -= 1.0f * X_MoveScale * 2.0f;
            }
            else if (Input.mousePosition.x > Screen.width * 0.85f)
            {
                movingX += 1.0f * X_MoveScale;
            }
            else if (Input.mousePosition.x < Screen.width * 0.15f)
            {
                movingX -= 1.0f * X_MoveScale;
            }

            if (Input.mousePosition.y > Screen.height * 0.92f)
            {
                movingY += 1.0f * Y_MoveScale * 2.0f;
            }
            else if (Input.mousePosition.y < Screen.height * 0.08f)
            {
                movingY -= 1.0f * Y_MoveScale * 2.0f;
            }
            else if (Input.mousePosition.y > Screen.height * 0.85f)
            {
                movingY += 1.0f * Y_MoveScale;
            }
            else if (Input.mousePosition.y < Screen.height * 0.15f)
            {
                movingY -= 1.0f * Y_MoveScale;
            }
            MainCamera_Map.transform.position = new Vector3(movingX, movingY, MainCamera_Map.transform.position.z);
        }
    }
}
