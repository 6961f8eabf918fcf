/*
 * Routes mouse or single-touch input to 3D objects through SendMessage, and acts only while
 * isBacked is set by SetIsBacked. On press it raycasts, orders the hits from highest renderer
 * sortingOrder down and sends OnTouch down that order until an object that blocks press-through.
 * Along the way it records UIButtonII and ScrollTarget objects in lastPickedObject. In later
 * frames the pointer's offset from the press position decides whether those recorded objects get
 * release, moved release, long press or drag messages, and release empties the list. With two
 * touches it sends second-touch messages to the recorded objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchFunction : MonoBehaviour
{
	public LayerMask touchInputMask;
	public Camera camera;
	private List<GameObject> touchList = new List<GameObject>();
	private GameObject[] touchesOld;
	private RaycastHit hit;
	private Vector3 deltaPosition;
	private Vector3 firstMousePosition;
	private List<Transform> lastPickedObject = new List<Transform>();
	private string preSelectedObject = string.Empty;
	private bool isLongPressing;
	private float touchTimer;
	/// <summary>
	/// Set by the most recent Awake; GetInstance returns it.
	/// </summary>
	private static TouchFunction instance;
	private bool isBacked;

	private void Awake()
	{
		instance = this;
	}

	public static TouchFunction GetInstance()
	{
		return instance;
	}

	private void OnDestroy()
	{
		touchList = null;
		touchesOld = null;
		lastPickedObject = null;
	}

	private void Start()
	{
	}

	private void Update()
	{
		touchFunction();
	}

	public void SetIsBacked(bool _b)
	{
		isBacked = _b;
	}

	/// <summary>
	/// Objects added here get the release, long-press and drag messages of the current press until
	/// release clears the list.
	/// </summary>
	public void AddPickObject(Transform _object)
	{
		lastPickedObject.Add(_object);
	}

	public void RemovePickObject(Transform _object)
	{
		lastPickedObject.Remove(_object);
	}

	/// <summary>
	/// Matches by substring of the object name, so "Btn" matches "BtnOK"; an empty list gives
	/// false.
	/// </summary>
	public bool CheckPickObject(string name)
	{
		bool result = false;
		foreach (Transform item in lastPickedObject)
		{
			if (item.gameObject.name.Contains(name))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	private void touchFunction()
	{
		// Multi-touch is turned on every frame, before the isBacked check, so it is set even while
		// input is ignored.
		Input.multiTouchEnabled = true;
		if (!isBacked)
		{
			return;
		}
		// Zero or one touch is read through the mouse API, which Unity can also feed from a single
		// touch.
		if (Input.touchCount < 2)
		{
			if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0))
			{
				touchesOld = new GameObject[touchList.Count];
				touchList.CopyTo(touchesOld);
				touchList.Clear();
				deltaPosition = Input.mousePosition;
				Ray ray = camera.ScreenPointToRay(deltaPosition);
				if (Input.GetMouseButtonDown(0))
				{
					// Collects every hit within 100 units along the pointer ray; their order is
					// not guaranteed, so they are sorted next.
					RaycastHit[] touches = Physics.RaycastAll(ray, 100f);
					List<Transform> temp = new List<Transform>();
					for (int j = 0; j < touches.Length; j++)
					{
						RaycastHit hitTemp = touches[j];
						// Insertion sort on sortingOrder, highest first; temp2 is a snapshot, so
						// inserting into temp does not disturb the inner loop. After the first
						// hit, hits without a Renderer are dropped, and a stored entry without one
						// counts as -999999. Ties go after existing entries. Example: orders 5,
						// 10, 7 give [10, 7, 5].
						List<Transform> temp2 = new List<Transform>(temp);
						if (temp2.Count != 0)
						{
							if (hitTemp.transform.GetComponent<Renderer>() != null)
							{
								for (int k = 0; k < temp2.Count; k++)
								{
									int _hit = -999999;
									if (temp2[k].GetComponent<Renderer>() != null)
									{
										_hit = temp2[k].GetComponent<Renderer>().sortingOrder;
									}
									if (hitTemp.transform.GetComponent<Renderer>().sortingOrder > _hit)
									{
										// Insert before the first entry with a lower order.
										temp.Insert(k, hitTemp.transform);
										break;
									}
									else
									{
										if (k == temp2.Count - 1)
										{
											temp.Add(hitTemp.transform);
										}
									}
								}
							}
						}
						else
						{
							temp.Add(hitTemp.transform);
						}
					}
					// OnTouch goes from top to bottom; preSelectedObject ends as the name of the
					// last object reached.
					for (int i = 0; i < temp.Count; i++)
					{
						Transform item = temp[i];
						GameObject go = item.gameObject;
						preSelectedObject = go.name;
						go.SendMessage("OnTouch", hit.point, SendMessageOptions.DontRequireReceiver);
						// Buttons are recorded, and have their drag flag reset, only when they
						// listen for release, moved release or drag; every ScrollTarget reached is
						// recorded.
						if (item.gameObject.GetComponent<UIButtonII>() != null)
						{
							if (item.gameObject.GetComponent<UIButtonII>().isOnRelease || item.gameObject.GetComponent<UIButtonII>().isMovedRelease || item.gameObject.GetComponent<UIButtonII>().isOnDrag)
							{
								item.gameObject.GetComponent<UIButtonII>().reNew();
								lastPickedObject.Add(item);
							}
						}
						else if (item.gameObject.GetComponent<ScrollTarget>() != null)
						{
							lastPickedObject.Add(item);
						}
						// Stops at the first button or ScrollTarget that blocks press-through;
						// objects with neither component never stop the loop.
						if (item.gameObject.GetComponent<UIButtonII>() != null && (item.gameObject.GetComponent<UIButtonII>().canPressThrough == false))
						{
							break;
						}
						if (item.gameObject.GetComponent<ScrollTarget>() != null && (item.gameObject.GetComponent<ScrollTarget>().canPressThrough == false))
						{
							break;
						}
					}
					// Offsets in later frames are measured from here, and the long-press timer
					// starts at 0.
					firstMousePosition = Input.mousePosition;
					isLongPressing = true;
					touchTimer = 0f;
				}
				if (Input.GetMouseButtonUp(0))
				{
					foreach (Transform item2 in lastPickedObject)
					{
						GameObject go = item2.gameObject;
						// An offset under 16 pixels on both axes counts as a tap and sends
						// OnRelease. An offset over 17 pixels on either axis sends OnMovedRelease,
						// to buttons only when isMovedRelease is set. An offset between 16 and 17
						// sends neither.
						if ((Input.mousePosition.x - firstMousePosition.x < 16f) && (Input.mousePosition.x - firstMousePosition.x > -16f) && (Input.mousePosition.y - firstMousePosition.y < 16f) && (Input.mousePosition.y - firstMousePosition.y > -16f))
						{
							if (go.GetComponent<UIButtonII>() != null)
							{
								go.SendMessage("OnRelease", hit.point, SendMessageOptions.DontRequireReceiver);
							}
							if (item2.gameObject.GetComponent<ScrollTarget>() != null)
							{
								go.SendMessage("OnRelease", hit.point, SendMessageOptions.DontRequireReceiver);
							}
						}
						if ((Input.mousePosition.x - firstMousePosition.x > 17f) || (Input.mousePosition.x - firstMousePosition.x < -17f) || (Input.mousePosition.y - firstMousePosition.y > 17f) || (Input.mousePosition.y - firstMousePosition.y < -17f))
						{
							if (item2.gameObject.GetComponent<ScrollTarget>() != null)
							{
								go.SendMessage("OnMovedRelease", hit.point, SendMessageOptions.DontRequireReceiver);
							}
							if ((go.GetComponent<UIButtonII>() != null) && (go.GetComponent<UIButtonII>().isMovedRelease))
							{
								go.SendMessage("OnMovedRelease", hit.point, SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					// Clearing here leaves the long-press and drag passes below with an empty list
					// in the release frame.
					lastPickedObject.Clear();
					isLongPressing = false;
				}
				// Once the press has lasted a second, a recorded button with isLongPressed gets
				// OnLongPressed if the pointer is still within 16 pixels. Drifting past 16 pixels
				// while any object is recorded ends the long press instead.
				if (isLongPressing)
				{
					touchTimer += Time.deltaTime;
					if (touchTimer >= 1f)
					{
						for (int i = 0; i < lastPickedObject.Count; i++)
						{
							if ((Input.mousePosition.x - firstMousePosition.x < 16f) && (Input.mousePosition.x - firstMousePosition.x > -16f) && (Input.mousePosition.y - firstMousePosition.y < 16f) && (Input.mousePosition.y - firstMousePosition.y > -16f))
							{
								if ((lastPickedObject[i].gameObject.GetComponent<UIButtonII>() != null) && (lastPickedObject[i].gameObject.GetComponent<UIButtonII>().isLongPressed))
								{
									GameObject gg = lastPickedObject[i].gameObject;
									gg.SendMessage("OnLongPressed", hit.point, SendMessageOptions.DontRequireReceiver);
									i--;
									isLongPressing = false;
								}
							}
							else
							{
								isLongPressing = false;
							}
						}
					}
				}
				// Past 25 pixels on either axis, a recorded drag-enabled button or ScrollTarget
				// gets OnDrag each frame while its GetIsDraged returns false.
				for (int i = 0; i < lastPickedObject.Count; i++)
				{
					if ((Input.mousePosition.x - firstMousePosition.x > 25f) || (Input.mousePosition.x - firstMousePosition.x < -25f) || (Input.mousePosition.y - firstMousePosition.y > 25f) || (Input.mousePosition.y - firstMousePosition.y < -25f))
					{
						if ((lastPickedObject[i].gameObject.GetComponent<UIButtonII>() != null) && (lastPickedObject[i].gameObject.GetComponent<UIButtonII>().isOnDrag) && (!lastPickedObject[i].gameObject.GetComponent<UIButtonII>().GetIsDraged()))
						{
							GameObject gg = lastPickedObject[i].gameObject;
							gg.SendMessage("OnDrag", hit.point, SendMessageOptions.DontRequireReceiver);
						}
						if ((lastPickedObject[i].gameObject.GetComponent<ScrollTarget>() != null) && (!lastPickedObject[i].gameObject.GetComponent<ScrollTarget>().GetIsDraged()))
						{
							GameObject gg = lastPickedObject[i].gameObject;
							gg.SendMessage("OnDrag", hit.point, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		else if (Input.touchCount == 2)
		{
			// No raycast happens here; the messages go to whatever lastPickedObject holds.
			// OnTouchII is sent when either touch begins and OnReleaseII when either ends, each
			// only to buttons with the matching flag set.
			if (Input.GetTouch(1).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Began)
			{
				foreach (Transform item3 in lastPickedObject)
				{
					GameObject go = item3.gameObject;
					if (go.GetComponent<UIButtonII>() != null && (item3.gameObject.GetComponent<UIButtonII>().isOntouchII))
					{
						go.SendMessage("OnTouchII", hit.point, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if (Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				foreach (Transform item4 in lastPickedObject)
				{
					GameObject go = item4.gameObject;
					if (go.GetComponent<UIButtonII>() != null && (item4.gameObject.GetComponent<UIButtonII>().isOnReleaseII))
					{
						go.SendMessage("OnReleaseII", hit.point, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
}
