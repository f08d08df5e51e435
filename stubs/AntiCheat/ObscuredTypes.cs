// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types: each holds its value and gives it back.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		/// <summary>
		/// The value is held as it is, unlike the Anti-Cheat Toolkit, whose ObscuredInt keeps it
		/// encrypted in memory with a key and checks it for tampering.
		/// </summary>
		private int value;
		private ObscuredInt(int value) { this.value = value; }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.value; }
		public static ObscuredInt operator ++(ObscuredInt v) { return v.value + 1; }
		public static ObscuredInt operator --(ObscuredInt v) { return v.value - 1; }
		public bool Equals(ObscuredInt other) { return value == other.value; }
		public int CompareTo(ObscuredInt other) { return value.CompareTo(other.value); }
		public override bool Equals(object obj) { return obj is ObscuredInt o ? Equals(o) : value.Equals(obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>
	{
		/// <summary>
		/// Held unencrypted here as well, unlike the toolkit's ObscuredLong.
		/// </summary>
		private long value;
		private ObscuredLong(long value) { this.value = value; }
		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.value; }
		public static ObscuredLong operator ++(ObscuredLong v) { return v.value + 1; }
		public static ObscuredLong operator --(ObscuredLong v) { return v.value - 1; }
		public bool Equals(ObscuredLong other) { return value == other.value; }
		public int CompareTo(ObscuredLong other) { return value.CompareTo(other.value); }
		public override bool Equals(object obj) { return obj is ObscuredLong o ? Equals(o) : value.Equals(obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>
	{
		/// <summary>
		/// Held as a plain float, unlike the toolkit, which stores an encrypted form of the float's
		/// bits.
		/// </summary>
		private float value;
		private ObscuredFloat(float value) { this.value = value; }
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.value; }
		public static ObscuredFloat operator ++(ObscuredFloat v) { return v.value + 1; }
		public static ObscuredFloat operator --(ObscuredFloat v) { return v.value - 1; }
		public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
		public int CompareTo(ObscuredFloat other) { return value.CompareTo(other.value); }
		public override bool Equals(object obj) { return obj is ObscuredFloat o ? Equals(o) : value.Equals(obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	[Serializable]
	public struct ObscuredByte : IEquatable<ObscuredByte>, IComparable<ObscuredByte>
	{
		/// <summary>
		/// Held unencrypted here, unlike the toolkit's ObscuredByte.
		/// </summary>
		private byte value;
		private ObscuredByte(byte value) { this.value = value; }
		public static implicit operator ObscuredByte(byte value) { return new ObscuredByte(value); }
		public static implicit operator byte(ObscuredByte value) { return value.value; }
		public static ObscuredByte operator ++(ObscuredByte v) { return (byte)(v.value + 1); }
		public static ObscuredByte operator --(ObscuredByte v) { return (byte)(v.value - 1); }
		public bool Equals(ObscuredByte other) { return value == other.value; }
		public int CompareTo(ObscuredByte other) { return value.CompareTo(other.value); }
		public override bool Equals(object obj) { return obj is ObscuredByte o ? Equals(o) : value.Equals(obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		/// <summary>
		/// Held unencrypted here, unlike the toolkit's ObscuredBool.
		/// </summary>
		private bool value;
		private ObscuredBool(bool value) { this.value = value; }
		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.value; }
		public bool Equals(ObscuredBool other) { return value == other.value; }
		public override bool Equals(object obj) { return obj is ObscuredBool o ? Equals(o) : value.Equals(obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		/// <summary>
		/// The string is held as it is, unlike the toolkit's ObscuredString, which keeps its
		/// characters encrypted.
		/// </summary>
		private readonly string value;
		private ObscuredString(string value) { this.value = value; }
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value is null ? null : value.value; }
		public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }
		public bool Equals(ObscuredString other) { return !(other is null) && value == other.value; }
		public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : value.Equals(obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value; }
	}
}
