// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each one
// behaves as the plain type it wraps (conversions both ways, arithmetic through the plain type, and
// the ++, ToString and equality and hashing as dictionary keys that the game uses) and is [Serializable]
// for BinaryFormatter.
// Keeping the value scrambled in memory is not needed here.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
	{
		readonly int value;

		ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

		public static implicit operator int(ObscuredInt value) { return value.value; }

		public static implicit operator ObscuredDouble(ObscuredInt value) { return value.value; }

		public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt((int)(v.value + 1)); }

		public bool Equals(ObscuredInt other) { return value.Equals(other.value); }

		public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }

		public override int GetHashCode() { return value.GetHashCode(); }

		public override string ToString() { return value.ToString(); }

		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}

	/// <summary>
	/// ToString is not overridden here, so it gives the struct's type name rather than the number,
	/// unlike the Anti-Cheat Toolkit's ObscuredLong, which gives the value as text.
	/// </summary>
	[Serializable]
	public struct ObscuredLong
	{
		readonly long value;

		ObscuredLong(long value) { this.value = value; }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }

		public static implicit operator long(ObscuredLong value) { return value.value; }
	}

	[Serializable]
	public struct ObscuredFloat
	{
		readonly float value;

		ObscuredFloat(float value) { this.value = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }

		public static implicit operator float(ObscuredFloat value) { return value.value; }

		public override string ToString() { return value.ToString(); }
	}

	[Serializable]
	public struct ObscuredDouble : IFormattable
	{
		readonly double value;

		ObscuredDouble(double value) { this.value = value; }

		public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }

		public static implicit operator double(ObscuredDouble value) { return value.value; }

		public double toDouble() { return value; }

		public static ObscuredDouble operator ++(ObscuredDouble v) { return new ObscuredDouble((double)(v.value + 1)); }

		public override string ToString() { return value.ToString(); }

		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}

	/// <summary>
	/// ToString likewise gives the type name here, not True or False as the toolkit's ObscuredBool
	/// does.
	/// </summary>
	[Serializable]
	public struct ObscuredBool
	{
		readonly bool value;

		ObscuredBool(bool value) { this.value = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }

		public static implicit operator bool(ObscuredBool value) { return value.value; }
	}
}
