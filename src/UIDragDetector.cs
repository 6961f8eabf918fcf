using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The invisible scroll surface over the map. Drags move its content rect, by the ScrollRect or
/// by the map objects that pass their drags on to it; each frame the camera follows the content's
/// movement, held inside the bounds AutoMapMover sets. ResetDragPos puts the content back at its
/// rest position after code has moved the camera, so dragging always has room on every side.
/// </summary>
public class UIDragDetector : MonoBehaviour
{
	public ScrollRect scrollRect;
	public RectTransform rect;

	public float minX;
	public float maxX;
	public float minY;
	public float maxY;

	/// <summary>
	/// Canvas units of a screen height, the scale the map objects convert drags to.
	/// </summary>
	private const float CANVAS_HEIGHT = 670f;

	private Vector2 restPos;
	private Vector2 lastPos;
	private bool canScroll = true;
	private bool isSingleFloor;

	private static UIDragDetector instance;

	public static UIDragDetector GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		restPos = rect.anchoredPosition;
		lastPos = restPos;
	}

	void LateUpdate()
	{
		Vector2 pos = rect.anchoredPosition;
		Vector2 delta = pos - lastPos;
		lastPos = pos;
		if (!canScroll || delta == Vector2.zero || AutoMapMover.GetInstance() == null)
		{
			return;
		}
		// The content moves with the finger, so the camera goes the other way: one screen height
		// of drag moves it one view height (twice the orthographic size).
		float unit = 2f * AutoMapMover.GetInstance().mainCamera.orthographicSize / CANVAS_HEIGHT;
		Transform cam = AutoMapMover.GetInstance().gameObject.transform;
		float x = Mathf.Clamp(cam.position.x - delta.x * unit, minX, maxX);
		// On a single floor the camera keeps the floor's height and only slides sideways.
		float y = isSingleFloor ? cam.position.y : Mathf.Clamp(cam.position.y - delta.y * unit, minY, maxY);
		cam.position = new Vector3(x, y, cam.position.z);
		if (BackViewScript.GetInstance() != null)
		{
			BackViewScript.GetInstance().Run();
		}
	}

	public void ResetDragPos()
	{
		scrollRect.StopMovement();
		rect.anchoredPosition = restPos;
		lastPos = restPos;
	}

	/// <summary>
	/// Off, drags no longer move the camera; the content is still put back by ResetDragPos.
	/// </summary>
	public void SetCanScroll(bool _canScroll)
	{
		canScroll = _canScroll;
		scrollRect.enabled = _canScroll;
		if (!_canScroll)
		{
			scrollRect.StopMovement();
		}
	}

	public void StopScroll()
	{
		scrollRect.StopMovement();
	}

	/// <summary>
	/// The floor's own bounds are already in minY/maxY; only the mode is kept.
	/// </summary>
	public void SetSingleFloor(bool _isSingleFloor, int floorNum)
	{
		isSingleFloor = _isSingleFloor;
	}

	public void OutSingleFloor()
	{
		isSingleFloor = false;
	}
}
