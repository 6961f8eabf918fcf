using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Number formats behind FormatUtils. A number from a format's threshold up is cut into steps of
/// 1000 and gets a unit: k, M, B, T, then aa, ab ... zz. Digits past the shown ones are cut off,
/// never rounded up, so a label never shows more than the value: 999999 gives "999.99k", not "1M".
/// Units come from the map InitSciValueMap builds, so GameText must have loaded first.
/// </summary>
public class SciValueFormat {

	private static Dictionary<int, string> sciValueMap = new Dictionary<int, string>();

	/// <summary>
	/// Unit name by power of 1000; power 0 has none.
	/// </summary>
	public static void InitSciValueMap() {
		sciValueMap = new Dictionary<int, string>();
		sciValueMap.Add(0, string.Empty);
		sciValueMap.Add(1, "k");
		sciValueMap.Add(2, "M");
		sciValueMap.Add(3, "B");
		sciValueMap.Add(4, "T");
		for (int i = 0; i < 26 * 26; i++) {
			sciValueMap.Add(5 + i, string.Empty + (char)('a' + i / 26) + (char)('a' + i % 26));
		}
	}

	/// <summary>
	/// Whole below 1000, then up to two decimals: 1500 gives "1.5k", 1234567 gives "1.23M".
	/// </summary>
	public static string FormatValue(double value) {
		return Format(value, 1, 0, "0", 2, "0.##");
	}

	/// <summary>
	/// As FormatValue, but small numbers keep up to two decimals too: 12.345 gives "12.34".
	/// </summary>
	public static string FormatValueDecimal(double value) {
		return Format(value, 1, 2, "0.##", 2, "0.##");
	}

	/// <summary>
	/// At most three digits for narrow labels: "999", "1.23k", "12.3k", "123k".
	/// </summary>
	public static string FormatShortValue(double value) {
		int power;
		decimal mantissa = Split(value, out power);
		int decimals = mantissa >= 100 ? 0 : (mantissa >= 10 ? 1 : 2);
		return Format(value, 1, 0, "0", decimals, "0.##");
	}

	/// <summary>
	/// Whole with thousands separators below a million ("999,999"), then as FormatValue ("1.23M").
	/// </summary>
	public static string FormatMiddleValue(double value) {
		return Format(value, 2, 0, "#,0", 2, "0.##");
	}

	/// <summary>
	/// Whole with thousands separators below a billion ("123,456,789"), then up to three decimals
	/// ("1.234B").
	/// </summary>
	public static string FormatLongValue(double value) {
		return Format(value, 3, 0, "#,0", 3, "0.###");
	}

	/// <summary>
	/// Always one decimal: "5.0", "1.2k".
	/// </summary>
	public static string FormatOneDecimal(double value) {
		return Format(value, 1, 1, "0.0", 1, "0.0");
	}

	/// <summary>
	/// Always two decimals, as for a price: "4.99", "1.20k".
	/// </summary>
	public static string FormatTwoDecimal(double value) {
		return Format(value, 1, 2, "0.00", 2, "0.00");
	}

	/// <summary>
	/// Whole below 1000, then always two decimals, so the rows of the rich list line up: "330.00M".
	/// </summary>
	public static string FormatTwoDecimalForRank(double value) {
		return Format(value, 1, 0, "0", 2, "0.00");
	}

	/// <summary>
	/// Coins picked up: whole below 1000, then at most one decimal: "12.5k".
	/// </summary>
	public static string FormatPickCoin(double value) {
		return Format(value, 1, 0, "0", 1, "0.#");
	}

	/// <summary>
	/// Units start at power unitFrom of 1000; below that the whole number is shown with the small
	/// pattern.
	/// </summary>
	private static string Format(double value, int unitFrom, int smallDecimals, string smallPattern, int decimals, string pattern) {
		int power;
		decimal number = Split(value, out power);
		if (power < unitFrom) {
			for (; power > 0; power--) {
				number *= 1000;
			}
			decimals = smallDecimals;
			pattern = smallPattern;
		}
		number = Cut(number, decimals);
		string sign = (value < 0 && number != 0) ? "-" : string.Empty;
		return sign + number.ToString(pattern, CultureInfo.InvariantCulture) + sciValueMap[power];
	}

	/// <summary>
	/// Splits the size of the value into a mantissa below 1000 and its power of 1000. The mantissa
	/// is read from the 15-digit decimal form, so 1230000 gives exactly 1.23, not 1.2299999.
	/// </summary>
	private static decimal Split(double value, out int power) {
		double size = Math.Abs(value);
		power = 0;
		if (size < 1000) {
			return (decimal)size;
		}
		string[] parts = size.ToString("E14", CultureInfo.InvariantCulture).Split('E');
		int exponent = int.Parse(parts[1], CultureInfo.InvariantCulture);
		power = exponent / 3;
		decimal mantissa = decimal.Parse(parts[0], CultureInfo.InvariantCulture);
		for (int i = power * 3; i < exponent; i++) {
			mantissa *= 10;
		}
		return mantissa;
	}

	private static decimal Cut(decimal number, int decimals) {
		decimal scale = 1;
		for (int i = 0; i < decimals; i++) {
			scale *= 10;
		}
		return decimal.Truncate(number * scale) / scale;
	}
}
