/*
 * Drags a target object along one or both local axes by following the mouse, then lets it glide to
 * a stop. A drag starts in pickScrollList, which records the mouse position. While isScrolling is
 * set, Update calls moveScrollList every frame to move the object by the mouse delta and to store
 * that delta as momentum. A release clears isScrolling and starts continueScrolling, which
 * reschedules itself every 0.02 s and bleeds momentum away until it is near zero. Both phases
 * notify the optional response object and every subscribed callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollTarget : MonoBehaviour {

	public bool isXAxisMove;
	public float XMomentumRatio = 0.75f;
	public float XScreenScale = 1.0f;

	public float XMaximum;
	public float XMinmum;

	public bool isYAxisMove;
	public float YMomentumRatio = 0.75f;
	public float YScreenScale = 1.0f;

	public float YMaximum;
	public float YMinmum;

	public GameObject moving_Object;

    public bool canPressThrough;

    private bool draged;
    private bool isPreScrolling;
	private bool isScrolling;
	private bool isRolling;

	private float deltaX, deltaY;
	private float scrollMomentumX, scrollMomentumY;

	/// <summary>
	/// Pixels of mouse travel per local unit of movement; Awake rescales both values to the current
	/// screen height.
	/// </summary>
	private float XRatio = 55f;
	private float YRatio = 55f;

	/// <summary>
	/// One object is shared by both notifications, so setOnScrolling and setOnMoving overwrite each
	/// other's target and the last call wins.
	/// </summary>
	private GameObject responseObject;
	private bool needMoveResponse;
	private bool needScrollResponse;

    private bool isPaused;

	void Awake()
	{
        float ratioX = 55f / 650f;
		// Keeps drag speed the same across resolutions: at a screen height of 1300, XRatio =
		// 55/650 × 1300 = 110 pixels per unit.
		XRatio = ratioX * Screen.height;

        float ratioY = 55f / 650f;
        YRatio = ratioY * Screen.height;
	}

    public bool GetIsDraged()
    {
        return draged;
    }

    public void LockDraged(bool _b)
    {
        draged = _b;
    }

    void OnTouch()
    {
        draged = false;
    }

    void OnDrag()
    {
        draged = true;
        pickScrollList();
    }

	void OnRelease()
	{
		releaseScrollList();
	}

	void OnMovedRelease()
	{
        releaseScrollList();
	}

    public void RunRelease()
    {
        releaseScrollList();
    }

    void Update()
    {
        // Pausing only stops the per-frame drag movement; a glide already scheduled by Invoke
        // keeps running.
        if (isPaused) { return; }
        if (isScrolling) { moveScrollList(); }
    }

    public Vector2 getMomentum()
    {
        Vector2 returnTarget = new Vector2(scrollMomentumX, scrollMomentumY);
        return returnTarget;
    }

	public void setOnScrolling(GameObject _go)
	{
		responseObject = _go;
		needScrollResponse = true;
	}

	public void setOnMoving(GameObject _go)
	{
		responseObject = _go;
		needMoveResponse = true;
	}

	public void setPause(bool isPause)
	{
		isPaused = isPause;
	}

	public bool getIsScrolling()
	{
		return isScrolling;
	}

	public bool getIsRolling()
	{
		return isRolling;
	}

	private void pickScrollList()
	{
		// Stops any glide left over from the previous release, so grabbing the object halts it at
		// once.
		CancelInvoke("continueScrolling");
		isRolling = true;
		isScrolling = true;

		deltaX = Input.mousePosition.x;
		deltaY = Input.mousePosition.y;
	}

	private void moveScrollList()
	{
		if (moving_Object != null)
		{
			if (isXAxisMove)
			{
				// Momentum is the last frame's movement in local units: a 22-pixel mouse move with
				// XRatio 110 and scale 1 gives 0.2.
				scrollMomentumX = XScreenScale * ((Input.mousePosition.x - deltaX) / (XRatio));

				float new_Object_X = moving_Object.transform.localPosition.x
                    + XScreenScale * ((Input.mousePosition.x - deltaX) / (XRatio));
				// A step that would leave the bounds is skipped entirely rather than clamped, so
				// the object stops at its last in-range position while the drag continues.
				if (new_Object_X >= XMinmum && new_Object_X <= XMaximum)
				{
					moving_Object.transform.localPosition = new Vector3(new_Object_X, moving_Object.transform.localPosition.y, moving_Object.transform.localPosition.z);
				}

				// The reference point moves on every frame, even when the step was skipped, so
				// each frame measures only its own delta.
				deltaX = Input.mousePosition.x;
			}

			if (isYAxisMove)
			{
				scrollMomentumY = YScreenScale * (Input.mousePosition.y - deltaY) / (YRatio);

				float new_Object_Y = moving_Object.transform.localPosition.y
					+ YScreenScale * ((Input.mousePosition.y - deltaY) / (YRatio));
				if (new_Object_Y >= YMinmum && new_Object_Y <= YMaximum)
				{
					moving_Object.transform.localPosition = new Vector3(moving_Object.transform.localPosition.x, new_Object_Y, moving_Object.transform.localPosition.z);
				}

				deltaY = Input.mousePosition.y;
			}

			if (needScrollResponse)
			{
				responseObject.SendMessage("OnScrolling");
			}

			if (needMoveResponse)
			{
				responseObject.SendMessage("OnMoving");
			}
		}

        foreach (DispatchCallback myDel in scrollAction)
        {
            myDel();
        }
    }

	/// <summary>
	/// Clears isScrolling so Update stops following the mouse, then runs the first glide step at
	/// once.
	/// </summary>
	private void releaseScrollList()
	{
		isScrolling = false;
		
		continueScrolling();
	}

	/// <summary>
	/// Each step moves momentum 0.03 toward zero before applying it. A momentum of 0.2 moves by
	/// 0.17 × 0.75, then 0.14 × 0.75, and so on, until it reaches 0.02, which falls within ±0.03
	/// and ends the glide.
	/// </summary>
	private void continueScrolling()
	{
		float decelrate = 0.03f;

		if (scrollMomentumX > 0)
		{
			scrollMomentumX -= decelrate;
		}
		else if (scrollMomentumX < 0)
		{
			scrollMomentumX += decelrate;
		}

		if (scrollMomentumY > 0)
		{
			scrollMomentumY -= decelrate;
		}
		else if (scrollMomentumY < 0)
		{
			scrollMomentumY += decelrate;
		}

		if (isXAxisMove)
		{
			float scroll_localPosX  = moving_Object.transform.localPosition.x + scrollMomentumX * XMomentumRatio;

			// A maximum below the minimum is pushed to minimum + 0.02, so the range keeps some
			// width for the 0.01 insets below.
			if (XMaximum < XMinmum) { XMaximum = XMinmum + 0.02f; }

			// Clamping here places the object 0.01 inside the bound instead of skipping the step,
			// as the drag path does.
			if (scroll_localPosX <= XMinmum)
			{
				moving_Object.transform.localPosition = new Vector3(XMinmum + 0.01f, moving_Object.transform.localPosition.y, moving_Object.transform.localPosition.z);
			}
			else if (scroll_localPosX >= XMaximum)
			{
				moving_Object.transform.localPosition = new Vector3(XMaximum - 0.01f, moving_Object.transform.localPosition.y, moving_Object.transform.localPosition.z);
			}
			else if (scroll_localPosX > XMinmum && scroll_localPosX < XMaximum)
			{
				moving_Object.transform.localPosition = new Vector3(scroll_localPosX, moving_Object.transform.localPosition.y, moving_Object.transform.localPosition.z);
			}

			deltaX = Input.mousePosition.x;
		}

		if (isYAxisMove)
		{
			float scroll_localPosY = moving_Object.transform.localPosition.y + scrollMomentumY * YMomentumRatio;

			if (YMaximum < YMinmum) { YMaximum = YMinmum + 0.02f; }
			

			if (scroll_localPosY <= YMinmum)
			{
				moving_Object.transform.localPosition = new Vector3(moving_Object.transform.localPosition.x, YMinmum + 0.01f, moving_Object.transform.localPosition.z);
			}
			else if (scroll_localPosY >= YMaximum)
			{
				moving_Object.transform.localPosition = new Vector3(moving_Object.transform.localPosition.x, YMaximum - 0.01f, moving_Object.transform.localPosition.z);
			}
			else if (scroll_localPosY > YMinmum && scroll_localPosY < YMaximum)
			{
				moving_Object.transform.localPosition = new Vector3(moving_Object.transform.localPosition.x, scroll_localPosY, moving_Object.transform.localPosition.z);
			}

			deltaY = Input.mousePosition.y;
		}

		if (needMoveResponse)
		{
			responseObject.SendMessage("OnMoving");
		}

		// The next step is queued before the stop checks, so those checks can still cancel it in
		// this same call.
		Invoke("continueScrolling", 0.02f);

		if (scrollMomentumX <= 0.0f + decelrate && scrollMomentumX >= 0.0f - decelrate)
		{
			scrollMomentumX = 0;

			// A single-axis glide ends on that axis alone; when both axes move, only the combined
			// check below ends it.
			if (isXAxisMove && !isYAxisMove)
			{
				CancelInvoke("continueScrolling");
				isRolling = false;
			}
		}

		if (scrollMomentumY <= 0.0f + decelrate && scrollMomentumY >= 0.0f - decelrate)
		{
			scrollMomentumY = 0;

			if (!isXAxisMove && isYAxisMove)
			{
				CancelInvoke("continueScrolling");
				isRolling = false;
			}
		}

		if (scrollMomentumX <= 0.0f + decelrate && scrollMomentumX >= 0.0f - decelrate
			&& scrollMomentumY <= 0.0f + decelrate && scrollMomentumY >= 0.0f - decelrate)
		{
			CancelInvoke("continueScrolling");
			isRolling = false;
		}

        foreach (DispatchCallback myDel in scrollAction)
        {
            myDel();
        }
	}

    /// <summary>
    /// Subscribers are only added, never removed. They run on every drag frame and every glide
    /// step.
    /// </summary>
    public delegate void DispatchCallback();
    List<DispatchCallback> scrollAction = new List<DispatchCallback>();
    public void SubScrolling(DispatchCallback _dc)
    {
        scrollAction.Add(_dc);
    }
}
