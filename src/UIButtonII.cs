/*
 * Turns the input messages that TouchFunction sends into a call on a target GameObject. Each
 * handler returns unless its own flag is set and isWorking is false; sendSignal then chooses the
 * method name and the argument form for SendMessage. onTouchListener fires on every OnTouch,
 * before the flag check, while onReleaseListener fires only after a passing OnRelease or
 * OnMovedRelease.
 */
using System;
using UnityEngine;

public class UIButtonII : MonoBehaviour
{
	public GameObject target;

	public bool customeMethodName;

	public string methodName;

	public callMethod callInfo;

	public int ID;

	public bool isOntouch;

	public bool isOnRelease;

	public bool isLongPressed;

	public bool isMovedRelease;

	public bool isOnDrag;

	public bool isOntouchII;

	public bool isOnReleaseII;

	public bool canPressThrough;

	private bool touched;

	private bool draged;

	private bool isWorking;

	private float original_X = 1f;

	private float original_Y = 1f;

	/// <summary>
	/// Starting with empty delegates lets the handlers invoke these without a null check.
	/// </summary>
	public event Action onTouchListener = delegate {};
	public event Action onReleaseListener = delegate {};
	
	private void OnDestroy()
	{
		target = null;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Clears the drag flag at press time; TouchFunction keeps sending OnDrag while GetIsDraged
	/// returns false.
	/// </summary>
	public void reNew()
	{
		draged = false;
	}

	public bool GetIsDraged()
	{
		return draged;
	}

	private void OnTouch()
	{
		Debug.Log("OnTouch");
        onTouchListener();

		if (!isOntouch || isWorking)
		{
			return;
		}
		sendSignal("OnTouch");
	}

	private void OnRelease()
	{
		if (!isOnRelease || isWorking)
		{
			return;
		}
		sendSignal("OnRelease");
        onReleaseListener();
		playClick();
	}

	private void OnLongPressed()
	{
		if (!isLongPressed || isWorking)
		{
			return;
		}
		sendSignal("OnLongPressed");
	}

	private void OnMovedRelease()
	{
		if (!isMovedRelease || isWorking)
		{
			return;
		}
		sendSignal("OnMovedRelease");
        onReleaseListener();
	}

	private void OnTouchII()
	{
		if (!isOntouchII || isWorking)
		{
			return;
		}
		sendSignal("OnTouchII");
	}

	private void OnReleaseII()
	{
		if (!isOnReleaseII || isWorking)
		{
			return;
		}
		sendSignal("OnReleaseII");
	}

	private void OnDrag()
	{
		if (!isOnDrag || isWorking)
		{
			return;
		}
		sendSignal("OnDrag");
	}

	
	private void sendSignal(string _type)
	{
		// Without a custom name, the method is the event name plus "TP", such as OnReleaseTP, and
		// this overwrites methodName.
		if (!customeMethodName)
		{
			methodName = _type + "TP";
		}
		if (callInfo == callMethod.None)
		{
			target.SendMessage(methodName);
		}
		else if (callInfo == callMethod.NameOnly)
		{
			target.SendMessage(methodName, gameObject.name);
		}
		else if (callInfo == callMethod.IdOnly)
		{
			target.SendMessage(methodName, ID);
		}
		else
		{
			// Any other callInfo value sends the event type, object name and ID as a three-string
			// array.
			string[] _value = new string[3] { _type, gameObject.name, ID.ToString() };
			target.SendMessage(methodName, _value);
		}
	}

	private void ScaleEffect()
	{
	}

	private void stopWorking()
	{
		isWorking = false;
	}

	private void playClick()
	{
	}

	public enum callMethod
	{
		None,	// Send nothing
		NameOnly,	// Only send name of the button
		IdOnly,	// Only send id of the button
	}
}
