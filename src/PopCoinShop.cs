/*
 * Pops up a confirmation that shows a cost and runs a supplied action only when the player's
 * diamonds cover it. Setup stores the callback and cost that Confirm uses, and scales in the panel
 * that Awake hid.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopCoinShop : MonoBehaviour 
{
	public RectTransform Movable;
	public TextInputter TI;
	public SpriteChooser SC;

	public delegate void DispatchCallback();

	private ObscuredDouble cost;
	private DispatchCallback callback;

	void Awake()
	{
		Movable.localScale = Vector3.zero;
	}

	public void Setup(int type, double coinNum, DispatchCallback action)
	{
		callback = action;

		LeanTween.scale(Movable, Vector3.one, 0.6f);
		cost = coinNum;
		TI.PutText(1, coinNum);

		// Shown in thousands, truncated: 2500 gives 2.
		int tempRandom1000 = (int) (coinNum/1000);

		TI.PutText(2, tempRandom1000);
	}

	public void Exit()
	{
	}

	public void Confirm()
	{
		DataObject.UserProfile tempUP = StaticHelper.GetUserProfile();
		// With enough diamonds the callback runs first, then the cost is subtracted; otherwise
		// nothing happens.
		if (tempUP.getUserDiamond() >= cost)
		{
			callback.Invoke();
			StaticHelper.addUserProfileValue_Gem(-cost);
		}
    }
}
