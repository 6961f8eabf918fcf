/*
 * Checks the game's number formatters through FormatUtils against fixed expected strings, one fact
 * per family of formats: unit steps and truncation, letter-pair unit names past trillions, the
 * three-digit short form, digit grouping below the first unit, fixed decimals and trailing-zero
 * trimming. The constructor runs the shared start first, so the unit names are in place before any
 * format is called.
 */
using AssemblyCSharp;
using Xunit;

// The number formats every money label rests on, called through FormatUtils as the labels call them.
public class SciValueFormatTests
{
	public SciValueFormatTests()
	{
		// GameText's table load (the first step of the start) sets up the unit map.
		TestGame.Start();
	}

	[Fact]
	public void UnitsStepEveryThousandAndDigitsAreCutNotRounded()
	{
		// 999.99 gives 999, not 1k: the fraction is cut, so a value never rounds up into the next
		// unit.
		Assert.Equal("999", FormatUtils.FormatDPS(999.99));
		Assert.Equal("1k", FormatUtils.FormatDPS(1000));
		// 999999 is 999.999 thousands; cut at two decimals it stays 999.99k rather than rounding
		// up to 1M.
		Assert.Equal("999.99k", FormatUtils.FormatDPS(999999));
		Assert.Equal("1M", FormatUtils.FormatDPS(1000000));
		Assert.Equal("1T", FormatUtils.FormatDPS(1e12));
		// Scaling in binary floating point would show these as 2.29k and 1.14M.
		Assert.Equal("2.3k", FormatUtils.FormatDPS(2300));
		Assert.Equal("1.15M", FormatUtils.FormatDPS(1150000));
		Assert.Equal("-1.5k", FormatUtils.FormatDPS(-1500));
		// -0.4 is cut to zero, and the expected text carries no minus sign.
		Assert.Equal("0", FormatUtils.FormatDPS(-0.4));
	}

	[Fact]
	public void UnitNamesGoOnInLetterPairsAfterTrillions()
	{
		// Past T the units are letter pairs, each a thousand apart: 1e15 is aa, 25 steps later
		// 1e90 is az, and 1e93 rolls over to ba.
		Assert.Equal("1aa", FormatUtils.FormatDPS(1e15));
		Assert.Equal("1az", FormatUtils.FormatDPS(1e90));
		Assert.Equal("1ba", FormatUtils.FormatDPS(1e93));
	}

	[Fact]
	public void ShortValueShowsAtMostThreeDigits()
	{
		Assert.Equal("999", FormatUtils.FormatCostNoSign(999));
		// Decimals shrink as integer digits grow, so three digits remain: 1234 gives 1.23k, 12345
		// gives 12.3k and 123456 gives 123k.
		Assert.Equal("1.23k", FormatUtils.FormatCostNoSign(1234));
		Assert.Equal("12.3k", FormatUtils.FormatCostNoSign(12345));
		Assert.Equal("123k", FormatUtils.FormatCostNoSign(123456));
		Assert.Equal("999k", FormatUtils.FormatCostNoSign(999999));
	}

	[Fact]
	public void MiddleAndLongValuesGroupDigitsBelowTheirFirstUnit()
	{
		// The mid form keeps grouped digits up to 999,999 and takes a unit only from a million;
		// the long form waits until a billion and then shows three decimals.
		Assert.Equal("999,999", FormatUtils.FormatCostNoSign_Mid(999999));
		Assert.Equal("1.23M", FormatUtils.FormatCostNoSign_Mid(1234567));
		Assert.Equal("999,999,999", FormatUtils.FormatLongCostNoSign(999999999));
		Assert.Equal("1.234B", FormatUtils.FormatLongCostNoSign(1234567890));
		// 1234.9 shows as $1,234: the coin form groups digits, drops the fraction without rounding
		// and adds a dollar sign.
		Assert.Equal("$1,234", FormatUtils.FormatCoins(1234.9));
	}

	[Fact]
	public void FixedDecimalFormatsPadWithZeros()
	{
		Assert.Equal("4.99", FormatUtils.FormatTwoDecimal(4.99));
		Assert.Equal("5.00", FormatUtils.FormatTwoDecimal(5));
		Assert.Equal("1.20k", FormatUtils.FormatTwoDecimal(1200));
		Assert.Equal("5.0", FormatUtils.FormatOneDecimal(5));
		// 1299 gives 1.2k, again cut rather than rounded up to 1.3k.
		Assert.Equal("1.2k", FormatUtils.FormatOneDecimal(1299));
		Assert.Equal("$500", FormatUtils.FormatCoinsForRank(500));
		// Rank coins stay plain below a unit but take two padded decimals once scaled: 330000000
		// becomes $330.00M.
		Assert.Equal("$330.00M", FormatUtils.FormatCoinsForRank(330000000));
	}

	[Fact]
	public void TrimmedFormatsDropTrailingZeros()
	{
		// 12.345 gives 12.34: cut at two decimals, then trailing zeros dropped, as 12.5 and 12
		// show.
		Assert.Equal("12.34", FormatUtils.FormatDMG(12.345));
		Assert.Equal("12.5", FormatUtils.FormatDMG(12.5));
		Assert.Equal("12", FormatUtils.FormatDMG(12));
		Assert.Equal("12.5k", FormatUtils.FormatPickCoin(12549));
		Assert.Equal("12k", FormatUtils.FormatPickCoin(12000));
	}
}
