/*
 * Turns numeric game values into display strings. TimeInMinHour and TimeInMin build zero-padded
 * clock text from a count of seconds, and TimeInMinHour hands anything under an hour to TimeInMin.
 * FormatNoDecimal and FormatNoDecimalPercent use .NET format strings, and the remaining methods
 * delegate to SciValueFormat, some adding a "$" or "x" prefix. Every method is static and none
 * keeps state.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp
{
	public class FormatUtils
	{
		public FormatUtils ()
		{
		}

		/// <summary>
		/// Seconds are split into whole hours, then minutes and seconds of the remainder, each
		/// padded to two digits, and fractions of a second are dropped. Example: 3725 gives hr 1,
		/// remainder 125, min 2 and sec 5, so "01:02:05".
		/// </summary>
		public static string TimeInMinHour(double value) {
			if (value < 3600f) {
				return TimeInMin (value);
			}

			int hr = Mathf.FloorToInt((float)(value / 3600f));
			value = value % 3600f;
			int allsec = (int)value;
			int sec = allsec % 60;
			int min = allsec / 60;
			string hrStr = string.Empty, minStr = string.Empty, secStr = string.Empty;;
			if (min < 10) {
				minStr = "0" + min;
			} else {
				minStr = "" + min;
			}
			if (sec < 10) {
				secStr = "0" + sec;
			} else {
				secStr = "" + sec;
			}
			// Above 24 hours the clock form is replaced by a day count rounded up, with "a"
			// appended: 90000 s gives hr 25, 25/24 ≈ 1.04, so "2a". Exactly 24 hours still prints
			// as "24:mm:ss".
			if (hr > 24) {
				return Mathf.CeilToInt (((float)hr / 24f)) + "a";
			}
			else if (hr < 10) {
				hrStr = "0" + hr;
			} else {
				hrStr = "" + hr;
			}
			string result = hrStr + ":" + minStr + ":" + secStr;
			return result;
		}

		/// <summary>
		/// Minutes are not wrapped at 60, so 3725 here would give "62:05", while 75 gives "01:15".
		/// </summary>
		public static string TimeInMin(double value) {
			int allsec = (int)value;
			int sec = allsec % 60;
			int min = allsec / 60;
			string minStr = string.Empty, secStr = string.Empty;;
			if (min < 10) {
				minStr = "0" + min;
			} else {
				minStr = "" + min;
			}
			if (sec < 10) {
				secStr = "0" + sec;
			} else {
				secStr = "" + sec;
			}
			string result = minStr + ":" + secStr;
			return result;
		}


		public static string FormatTimeInSSss (double time) {
			return time.ToString ("0.00");
		}

		public static string FormatSkillPower (double value) {
			int temp = (int)value;
			return temp.ToString();
		}

		public static string FormatDPS (double value) {
			return SciValueFormat.FormatValue(value);
		}

		public static string FormatDMG (double value) {
			return SciValueFormat.FormatValueDecimal(value);
		}

		/// <summary>
		/// Below 100000 in magnitude the value is rounded to a whole number. Larger values are
		/// shown in thousands with at most one decimal, so 123456 gives "123.5k" and 100000 gives
		/// "100k".
		/// </summary>
		public static string FormatNoDecimal (double value) {
			if (Math.Abs (value) < 100000) {
				return value.ToString ("0.");
			} else {
				return (value/1000).ToString ("0.#") + "k";
			}
		}

		public static string FormatNoDecimalPercent (double value) {
			return value.ToString ("0.") + "%";
		}

		public static string FormatHP (double value) {
			return SciValueFormat.FormatValue (value);
		}

		public static string FormatCostNoSign (double value) {
			return SciValueFormat.FormatShortValue(value);
		}

		public static string FormatCostNoSign_Mid (double value) {
			return SciValueFormat.FormatMiddleValue(value);
		}

		public static string FormatOneDecimal (double value) {
			return SciValueFormat.FormatOneDecimal(value);
		}

		public static string FormatTwoDecimal (double value) {
			return SciValueFormat.FormatTwoDecimal(value);
		}

		public static string FormatPickCoin (double value) {
			return SciValueFormat.FormatPickCoin(value);
		}

		public static string FormatLongCostNoSign (double value) {
			return SciValueFormat.FormatLongValue(value);
		}

		public static string FormatCoinsForRank (double value) {
			return "$" + SciValueFormat.FormatTwoDecimalForRank(value);
		}
		public static string FormatCoins (double value) {
			return "$" + SciValueFormat.FormatLongValue(value);
		}
		public static string FormatKilledEnemy (double value) {
			return "x" + SciValueFormat.FormatValue(value);
		}



	}
}
