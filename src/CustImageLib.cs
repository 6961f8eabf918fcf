/*
 * Serves one character's body-part sprites assigned on the component: head, walk, sit, eat, typing
 * and spoon frames. Each getter returns either a fixed slot or a slot looked up through a frame
 * order array. The walk getters pass a step number through FrontWalkOrder or RearWalkOrder into
 * the walk arrays, so the order arrays set the sequence.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;

public class CustImageLib : MonoBehaviour
{
	public Sprite GetFrontHead()
	{
		return this.Head[0];
	}

	public Sprite GetRearHead()
	{
		return this.Head[1];
	}

	public Sprite GetTypeHand(int id)
	{
		return this.Typing[id];
	}

	public Sprite GetFrontWalk(int _id)
	{
		// An id past the order array logs an error and falls back to frame 0 instead of throwing;
		// e.g. with FrontWalkOrder {0,1,0,2}, id 3 gives BodyWalkFront[2] and id 4 gives
		// BodyWalkFront[0].
		if (_id >= this.FrontWalkOrder.Length)
		{
			Debug.LogError("Walk Order Too big?");
			return this.BodyWalkFront[0];
		}
		return this.BodyWalkFront[this.FrontWalkOrder[_id]];
	}

	public Sprite[] GetFrontWalk_Array()
	{
		Sprite[] array = new Sprite[this.FrontWalkOrder.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.BodyWalkFront[this.FrontWalkOrder[i]];
		}
		return array;
	}

	public Sprite GetRearWalk(int _id)
	{
		if (_id >= this.RearWalkOrder.Length)
		{
			Debug.LogError("Walk Order Too big?");
			return this.BodyWalkRear[0];
		}
		return this.BodyWalkRear[this.RearWalkOrder[_id]];
	}

	public Sprite[] GetRearWalk_Array()
	{
		Sprite[] array = new Sprite[this.RearWalkOrder.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.BodyWalkRear[this.RearWalkOrder[i]];
		}
		return array;
	}

	public Sprite GetBackStand()
	{
		return this.BackStand;
	}

	public Sprite GetSpoon()
	{
		return this.Spoon;
	}

	public Sprite GetFrontEat()
	{
		return this.Eat_Only[0];
	}

	public Sprite GetBackEat()
	{
		return this.Eat_Only[1];
	}

	public Sprite GetBackEat_NoPan()
	{
		return this.Eat_Only[2];
	}

	public Sprite GetBackEat_Leg()
	{
		return this.Eat_Only[3];
	}

	public Sprite GetBackEat_LeftHand()
	{
		return this.Eat_Only[4];
	}

	public Sprite GetEatHandOrder(int _id)
	{
		return this.Eat_Hand[_id];
	}

	public Sprite GetEatHand_Steady()
	{
		return this.Eat_Only[5];
	}

	public Sprite[] GetEatHand_Array()
	{
		// Hands back the field array itself, so changes made by a caller change this library's
		// frames.
		return this.Eat_Hand;
	}

	public Sprite GetFrontSit()
	{
		return this.Sit_Only[0];
	}

	public Sprite GetBackSit()
	{
		return this.Sit_Only[1];
	}

	public Sprite GetBackSit_NoPan()
	{
		return this.Sit_Only[2];
	}

	public Sprite GetBackSit_Leg()
	{
		return this.Sit_Only[3];
	}

	public Sprite[] Head;

	public Sprite[] BodyWalkFront;

	public Sprite[] BodyWalkRear;

	public Sprite BackStand;

	public Sprite[] Sit_Only;

	public Sprite[] Eat_Only;

	public Sprite[] Eat_Hand;

	public Sprite[] Typing;

	public Sprite Spoon;

	/// <summary>
	/// Each entry must be a valid index into BodyWalkFront; its length sets the number of walk
	/// steps.
	/// </summary>
	public int[] FrontWalkOrder;

	public int[] RearWalkOrder;
}
