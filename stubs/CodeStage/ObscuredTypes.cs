// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each one
// behaves as the plain type it wraps (conversions both ways, arithmetic through the plain type,
// ++/--, equality and hashing as dictionary keys, ToString) and is [Serializable] for BinaryFormatter.
// Keeping the value scrambled in memory is not needed here.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable, IFormattable
	{
		readonly int value;

		ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

		public static implicit operator int(ObscuredInt value) { return value.value; }

		public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt((int)(v.value + 1)); }

		public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt((int)(v.value - 1)); }

		public bool Equals(ObscuredInt other) { return value.Equals(other.value); }

		public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }

		public override int GetHashCode() { return value.GetHashCode(); }

		public int CompareTo(ObscuredInt other) { return value.CompareTo(other.value); }

		public int CompareTo(object obj) { return obj is ObscuredInt o ? CompareTo(o) : value.CompareTo(obj); }

		public override string ToString() { return value.ToString(); }

		public string ToString(string format) { return value.ToString(format); }

		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}

	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>, IComparable, IFormattable
	{
		readonly long value;

		ObscuredLong(long value) { this.value = value; }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }

		public static implicit operator long(ObscuredLong value) { return value.value; }

		public static ObscuredLong operator ++(ObscuredLong v) { return new ObscuredLong((long)(v.value + 1)); }

		public static ObscuredLong operator --(ObscuredLong v) { return new ObscuredLong((long)(v.value - 1)); }

		public bool Equals(ObscuredLong other) { return value.Equals(other.value); }

		public override bool Equals(object obj) { return obj is ObscuredLong o && Equals(o); }

		public override int GetHashCode() { return value.GetHashCode(); }

		public int CompareTo(ObscuredLong other) { return value.CompareTo(other.value); }

		public int CompareTo(object obj) { return obj is ObscuredLong o ? CompareTo(o) : value.CompareTo(obj); }

		public override string ToString() { return value.ToString(); }

		public string ToString(string format) { return value.ToString(format); }

		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
	{
		readonly float value;

		ObscuredFloat(float value) { this.value = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }

		public static implicit operator float(ObscuredFloat value) { return value.value; }

		public static ObscuredFloat operator ++(ObscuredFloat v) { return new ObscuredFloat((float)(v.value + 1)); }

		public static ObscuredFloat operator --(ObscuredFloat v) { return new ObscuredFloat((float)(v.value - 1)); }

		public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }

		public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }

		public override int GetHashCode() { return value.GetHashCode(); }

		public int CompareTo(ObscuredFloat other) { return value.CompareTo(other.value); }

		public int CompareTo(object obj) { return obj is ObscuredFloat o ? CompareTo(o) : value.CompareTo(obj); }

		public override string ToString() { return value.ToString(); }

		public string ToString(string format) { return value.ToString(format); }

		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}

	[Serializable]
	public struct ObscuredDouble : IEquatable<ObscuredDouble>, IComparable<ObscuredDouble>, IComparable, IFormattable
	{
		readonly double value;

		ObscuredDouble(double value) { this.value = value; }

		public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }

		public static implicit operator double(ObscuredDouble value) { return value.value; }

		/// <summary>As an int widens to a double.</summary>
		public static implicit operator ObscuredDouble(ObscuredInt value) { return new ObscuredDouble((int)value); }

		/// <summary>The plain value (SpecialFirmCenterScript reads it this way).</summary>
		public double toDouble() { return value; }

		public static ObscuredDouble operator ++(ObscuredDouble v) { return new ObscuredDouble((double)(v.value + 1)); }

		public static ObscuredDouble operator --(ObscuredDouble v) { return new ObscuredDouble((double)(v.value - 1)); }

		public bool Equals(ObscuredDouble other) { return value.Equals(other.value); }

		public override bool Equals(object obj) { return obj is ObscuredDouble o && Equals(o); }

		public override int GetHashCode() { return value.GetHashCode(); }

		public int CompareTo(ObscuredDouble other) { return value.CompareTo(other.value); }

		public int CompareTo(object obj) { return obj is ObscuredDouble o ? CompareTo(o) : value.CompareTo(obj); }

		public override string ToString() { return value.ToString(); }

		public string ToString(string format) { return value.ToString(format); }

		public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
	}

	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>, IComparable<ObscuredBool>, IComparable
	{
		readonly bool value;

		ObscuredBool(bool value) { this.value = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }

		public static implicit operator bool(ObscuredBool value) { return value.value; }

		public bool Equals(ObscuredBool other) { return value.Equals(other.value); }

		public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }

		public override int GetHashCode() { return value.GetHashCode(); }

		public int CompareTo(ObscuredBool other) { return value.CompareTo(other.value); }

		public int CompareTo(object obj) { return obj is ObscuredBool o ? CompareTo(o) : value.CompareTo(obj); }

		public override string ToString() { return value.ToString(); }
	}
}
