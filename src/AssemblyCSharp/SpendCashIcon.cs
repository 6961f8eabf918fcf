using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// The "-cost" tag a refill leaves over its button: it shows the coins spent, rises, and
	/// removes itself.
	/// </summary>
	public class SpendCashIcon : MonoBehaviour
	{
		public Text spendText;

		public void ShowSpendInfo(int cost)
		{
			// Same number format as the refill cost label it stands over.
			spendText.text = "-" + FormatUtils.FormatDPS(cost);
			RectTransform rt = GetComponent<RectTransform>();
			LeanTween.moveY(rt, rt.anchoredPosition3D.y + 100f, 0.8f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
				Destroy(gameObject);
			});
		}
	}
}
