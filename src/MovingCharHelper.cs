/*
 * Loads a staff member's animation sprites from Resources folders named after the employee and
 * rearranges them into fixed frame sequences, and holds per-frame head offsets. Awake registers
 * the instance returned by GetInstance, so callers need the component awake before using it. Paths
 * are built as Melsatix/CharImage/Staff_ plus the id, with a minion folder for rarity 1 employees.
 */
using System;
using DataObject;
using UnityEngine;

public class MovingCharHelper : MonoBehaviour
{
	public static MovingCharHelper GetInstance()
	{
		return MovingCharHelper.Instance;
	}

	private void Awake()
	{
		MovingCharHelper.Instance = this;
		// Seven offsets, the same count as the slots of the front walk array built by
		// GetChacterMove_BodyFront.
		this.headPos = new Vector3[7];
		this.headPos[0] = new Vector3(0.002f, 0.315f, 0f);
		this.headPos[1] = new Vector3(0f, 0.312f, 0f);
		this.headPos[2] = new Vector3(0.008f, 0.303f, 0f);
		this.headPos[3] = new Vector3(0f, 0.312f, 0f);
		this.headPos[4] = new Vector3(0.008f, 0.303f, 0f);
		this.headPos[5] = new Vector3(0.008f, 0.312f, 0f);
		this.headPos[6] = new Vector3(0f, 0.303f, 0f);
	}

	public Vector3[] GetChacterMove_HeadPosition()
	{
		return this.headPos;
	}

	public Sprite[] GetChacterMove_BodyFront(UserEmployee _ue)
	{
		int employeeID = (int)_ue.getEmployeeID();
		string text = "Melsatix/CharImage/Staff_" + _ue.getEmployeeID();
		if (_ue.getEmployeeRarity() == 1)
		{
			text = "Melsatix/MinionImage/minion_" + _ue.getEmployeeCommonFaceId();
		}
		// On iPhone or when isIOSCharMode is set, employee 1 is switched to minion_14, overriding
		// both earlier path choices.
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
		{
			if (_ue.getEmployeeID() == 1)
			{
				text = "Melsatix/MinionImage/minion_14";
			}
		}
		UnityEngine.Object[] array = Resources.LoadAll<Sprite>(text + "/WalkFront");
		Sprite[] array2 = new Sprite[7];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = (Sprite)array[i];
		}
		// After the copy, slots 2 to 6 are overwritten so the seven-frame sequence reads loaded
		// frames 0, 1, 0, 2, 3, 0, 5; this needs at least six loaded sprites.
		array2[2] = (Sprite)array[0];
		array2[3] = (Sprite)array[2];
		array2[4] = (Sprite)array[3];
		array2[5] = (Sprite)array[0];
		array2[6] = (Sprite)array[5];
		return array2;
	}

	public Sprite[] GetChacterMove_BodyRear(int ID)
	{
		UnityEngine.Object[] array = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + ID + "/WalkRear");
		Sprite[] array2 = new Sprite[array.Length + 1];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = (Sprite)array[i];
		}
		// The array has one slot more than the loaded frames; slot 6 repeats frame 3, which with
		// six loaded frames fills that extra slot.
		array2[6] = (Sprite)array[3];
		return array2;
	}

	public Sprite[] GetChacterMove_Head(int ID)
	{
		UnityEngine.Object[] array = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + ID + "/Head");
		Sprite[] array2 = new Sprite[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = (Sprite)array[i];
		}
		return array2;
	}

	public Sprite[] GetChacterMove_typing(int ID)
	{
		UnityEngine.Object[] array = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + ID + "/typing");
		Sprite[] array2 = new Sprite[array.Length];
		// Only four slots are filled, from loaded frames 1, 4, 2 and 5 in that order; at least six
		// typing sprites must exist.
		array2[0] = (Sprite)array[1];
		array2[1] = (Sprite)array[4];
		array2[2] = (Sprite)array[2];
		array2[3] = (Sprite)array[5];
		return array2;
	}

	public void GetChacterMove(int ID, Sprite[] bodyAction, Sprite[] bodyAction_back, Sprite[] headAction, Sprite[] handAction)
	{
		// Each non-null argument picks a part to load, with the same frame reordering as the
		// single getters; a null argument skips that part.
		UnityEngine.Object[] array = null;
		if (bodyAction != null)
		{
			array = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + ID + "/BodyFront");
			bodyAction = new Sprite[array.Length + 1];
			for (int i = 0; i < array.Length; i++)
			{
				bodyAction[i] = (Sprite)array[i];
			}
			bodyAction[2] = (Sprite)array[0];
			bodyAction[3] = (Sprite)array[2];
			bodyAction[4] = (Sprite)array[3];
			bodyAction[5] = (Sprite)array[0];
			bodyAction[6] = (Sprite)array[5];
		}
		if (bodyAction_back != null)
		{
			array = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + ID + "/BodyRear");
			bodyAction_back = new Sprite[array.Length + 1];
			for (int j = 0; j < array.Length; j++)
			{
				bodyAction_back[j] = (Sprite)array[j];
			}
			bodyAction_back[6] = (Sprite)array[3];
		}
		if (headAction != null)
		{
			array = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + ID + "/Head");
			headAction = new Sprite[array.Length];
			for (int k = 0; k < array.Length; k++)
			{
				headAction[k] = (Sprite)array[k];
			}
		}
		if (handAction != null)
		{
			array = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + ID + "/typing");
			handAction = new Sprite[4];
			handAction[0] = (Sprite)array[1];
			handAction[1] = (Sprite)array[4];
			handAction[2] = (Sprite)array[2];
			handAction[3] = (Sprite)array[5];
		}
	}

	private static MovingCharHelper Instance;

	private Vector3[] headPos;
}
