using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A task pop-up: a description, optional parts shown in its left slot, and confirm and cancel
/// buttons that run the caller's actions and close the box. StaticHelper.CallTaskBox builds it and
/// scales it in.
/// </summary>
public class TaskBox : MonoBehaviour
{
	public Text taskText;
	public Transform leftPart;

	private Action confirmAction;
	private Action cancelAction;

	/// <summary>
	/// LeftParts may be null; the given parts are moved into the left slot as they are.
	/// </summary>
	public void SetupTask(GameObject[] LeftParts, string taskDescibe, Action _confirmAction, Action _cancelAction)
	{
		taskText.text = taskDescibe;
		confirmAction = _confirmAction;
		cancelAction = _cancelAction;
		if (LeftParts != null)
		{
			foreach (GameObject part in LeftParts)
			{
				part.transform.SetParent(leftPart, false);
			}
		}
	}

	public void Confirm()
	{
		if (confirmAction != null)
		{
			confirmAction();
		}
		Close();
	}

	public void Cancel()
	{
		if (cancelAction != null)
		{
			cancelAction();
		}
		Close();
	}

	private void Close()
	{
		confirmAction = null;
		cancelAction = null;
		LeanTween.scale(gameObject, Vector3.zero, 0.3f).setOnComplete(() => {
			Destroy(gameObject);
		});
	}
}
