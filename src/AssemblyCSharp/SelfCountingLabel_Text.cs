using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	/// <summary>
	/// The counting label of the friend-chip indicator and of the flying resource icons; it counts
	/// as SelfTextCountingLabel does.
	/// </summary>
	public class SelfCountingLabel_Text : SelfTextCountingLabel
	{
		/// <summary>
		/// wholeNumber drops the fraction first, as the icons' plain labels do; punch pops the
		/// label while it counts.
		/// </summary>
		public void AssignValueFromZero(ObscuredDouble value, bool wholeNumber, bool punch)
		{
			StartCount(0, wholeNumber ? System.Math.Truncate((double)value) : (double)value);
			if (punch)
			{
				LeanTween.scale(gameObject, Vector3.one, countTime).setEase(LeanTweenType.punch);
			}
		}
	}
}
