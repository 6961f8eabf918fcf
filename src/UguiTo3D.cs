/*
 * Links UI callbacks to 3D picking. PassBackOpen turns on TouchFunction and starts WorldPointer,
 * while PassBackClose stops the pointer and turns TouchFunction off two Update calls later through
 * a countdown.
 */
using UnityEngine;

public class UguiTo3D : MonoBehaviour
{
	private TouchFunction touchFunction;

	private bool isDraging;

	private int counter = -1;
	
	private void Awake()
	{
		Init();
	}

	private void Update()
	{
		// counter steps 1, 0, -1, so SetIsBacked(false) runs on the second Update after
		// PassBackClose and TouchFunction stays on through the next frame.
		if (counter == 1)
		{
			counter = 0;
		}
		else if (counter == 0)
		{
			counter = -1;
			touchFunction.SetIsBacked(false);
		}
		if (isDraging)
		{
			pickObject();
		}
	}

	private void Init()
	{
		touchFunction = GameObject.Find("_Main Camera").GetComponent<TouchFunction>();
	}

	public void PassBackOpen()
	{
		touchFunction.SetIsBacked(true);
		LowMenuScript.GetInstance().BeTouch();
		StartDrag();
	}

	public void PassBackClose()
	{
		counter = 1;
		EndDrag();
	}

	public void StartDrag()
	{
		isDraging = true;
		WorldPointer.GetInstance().SwitchoOn();
	}

	public void EndDrag()
	{
		isDraging = false;
		WorldPointer.GetInstance().SwitchoOff();
	}

	private void pickObject()
	{
		if (WorldPointer.GetInstance().GetGameObject() != null)
		{
			Debug.Log(WorldPointer.GetInstance().GetGameObject().name);
		}
	}

	public void OnClickBackground()
	{
	}
}
