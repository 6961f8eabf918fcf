using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// Sits on a Text and counts the number it shows from the value it showed last to the value
	/// assigned, over countTime seconds. The text reads preFix + number + postFix, the number in
	/// the long money format, so a postFix such as "/5,000" or "%" stays put while the number
	/// runs.
	/// </summary>
	public class SelfTextCountingLabel : MonoBehaviour
	{
		public string preFix = string.Empty;
		public string postFix = string.Empty;
		public float countTime = 0.5f;

		private Text label;
		private double fromValue;
		private double toValue;
		private double shownValue;
		private float passedTime;
		private bool isCounting;

		public void AssignValue(double value)
		{
			StartCount(shownValue, value);
		}

		public void AssignValueFromZero(double value)
		{
			StartCount(0, value);
		}

		public void AssignColor(Color color)
		{
			GetLabel().color = color;
		}

		/// <summary>
		/// Replaces the whole text, fixes included, and stops a running count; the next
		/// AssignValue counts on from the last number shown.
		/// </summary>
		public void AssignFullText(string text)
		{
			isCounting = false;
			GetLabel().text = text;
		}

		protected void StartCount(double from, double to)
		{
			fromValue = from;
			toValue = to;
			passedTime = 0f;
			isCounting = true;
			ShowValue(from);
		}

		void Update()
		{
			if (!isCounting)
			{
				return;
			}
			passedTime += Time.deltaTime;
			float rate = (countTime > 0f) ? Mathf.Min(1f, passedTime / countTime) : 1f;
			// The last step writes the target itself, so the label ends on the exact value.
			ShowValue(rate >= 1f ? toValue : fromValue + (toValue - fromValue) * rate);
			if (rate >= 1f)
			{
				isCounting = false;
			}
		}

		void ShowValue(double value)
		{
			shownValue = value;
			GetLabel().text = preFix + FormatUtils.FormatLongCostNoSign(value) + postFix;
		}

		Text GetLabel()
		{
			if (label == null)
			{
				label = GetComponent<Text>();
			}
			return label;
		}
	}
}
