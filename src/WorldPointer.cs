/*
 * While switched on, raycasts from the pointer each frame the mouse button is held. It keeps the
 * hit whose name contains "Box" as the pointed object and stores the hit point on an object named
 * MapHandler. SwitchoOn clears the pointed objects and enables updates; SwitchoOff stops them but
 * leaves the last pointed object for GetGameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldPointer : MonoBehaviour
{
	public LayerMask touchInputMask;
	public Camera camera;
	public bool isSwitchOn;
	private List<GameObject> touchList = new List<GameObject>();
	private GameObject[] touchesOld;
	private RaycastHit hit;
	private Vector3 deltaPosition;
	private Vector3 firstMousePosition;
	private List<Transform> lastPickedObject = new List<Transform>();
	private string preSelectedObject = string.Empty;
	private bool isLongPressing;
	private float touchTimer;
	private Vector3 touchedWorldPos;
	private GameObject Pointed_GO;
	private GameObject Pointed_Building_GO;
	private static WorldPointer instance;
	private bool isPointedBuildingNow = true;

	private void Awake()
	{
		instance = this;
	}

	public static WorldPointer GetInstance()
	{
		return instance;
	}

	private void Update()
	{
		if (isSwitchOn)
		{
			touchFunction();
		}
	}

	private void touchFunction()
	{
		Input.multiTouchEnabled = true;
		if (Input.touchCount < 2)
		{
			if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0))
			{
				touchesOld = new GameObject[touchList.Count];
				touchList.CopyTo(touchesOld);
				touchList.Clear();
				deltaPosition = Input.mousePosition;
				Ray ray = camera.ScreenPointToRay(deltaPosition);
				if (Input.GetMouseButton(0))
				{
					RaycastHit[] touches = Physics.RaycastAll(ray, 100f);
					List<Transform> temp = new List<Transform>();
					RaycastHit[] array = touches;
					// Cleared before each raycast, so the pointed object is null on frames that
					// hit nothing named Box; with several Box hits, the last in the array wins.
					ClearObject();
					foreach (RaycastHit hitTemp in array)
					{
						if (hitTemp.transform.gameObject.name.Contains("Box"))
						{
							Pointed_GO = hitTemp.transform.gameObject;
						}
						if (hitTemp.transform.gameObject.name == "MapHandler")
						{
							// touchedWorldPos keeps its previous value on frames that miss
							// MapHandler.
							touchedWorldPos = hitTemp.point + Vector3.zero;
						}
					}
					firstMousePosition = Input.mousePosition;
					isLongPressing = true;
					touchTimer = 0f;
				}
			}
		}
	}

	public void SwitchoOn()
	{
		Pointed_GO = null;
		Pointed_Building_GO = null;
		isSwitchOn = true;
	}

	public void SwitchoOff()
	{
		isSwitchOn = false;
	}

	public GameObject GetGameObject()
	{
		return Pointed_GO;
	}

	public void ClearObject()
	{
		Pointed_GO = null;
	}
}
