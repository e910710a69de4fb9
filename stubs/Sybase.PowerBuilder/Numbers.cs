// Stand-in for the PowerBuilder .NET runtime: the integer value types (PB int, uint, long, ulong,
// longlong) with PowerBuilder's null state; arithmetic and comparisons with a null operand give null.
using System;

namespace Sybase.PowerBuilder
{
	public sealed class PBInt : PBValue
	{
		internal short v;
		public PBInt() { }
		public PBInt(int value) { v = unchecked((short)value); }
		public PBInt(long value) { v = unchecked((short)value); }
		public PBInt(short value) { v = unchecked((short)value); }

		public static PBInt DefaultValue { get { return new PBInt(0); } }
		public static PBInt NullValue { get { return new PBInt() { isNull = true }; } }
		public override object Value { get { return isNull ? null : (object)v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) SetNull(); else { isNull = false; v = unchecked((short)Convert.ToInt64(o)); } }
		public override string ToString() { return isNull ? null : v.ToString(); }
		public override bool Equals(object o) { return o is PBInt && (((PBInt)o).isNull == isNull) && ((PBInt)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }
		static PBInt Of(long value, bool nul) { return nul ? NullValue : new PBInt(value); }

		public static implicit operator PBInt(int value) { return new PBInt(value); }

		public static explicit operator long(PBInt value) { return value.v; }
		public static explicit operator int(PBInt value) { return unchecked((int)value.v); }
		public static explicit operator PBInt(PBLong value) { return Of((long)value, value.IsNull); }
		public static PBInt operator +(PBInt a, PBInt b) { return Of((long)a.v + b.v, a.isNull || b.isNull); }
		public static PBBoolean operator ==(PBInt a, PBInt b) { return PBBoolean.Of(a.v == b.v, a.isNull || b.isNull); }
		public static PBBoolean operator !=(PBInt a, PBInt b) { return PBBoolean.Of(a.v != b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <(PBInt a, PBInt b) { return PBBoolean.Of(a.v < b.v, a.isNull || b.isNull); }
		public static PBBoolean operator >(PBInt a, PBInt b) { return PBBoolean.Of(a.v > b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <=(PBInt a, PBInt b) { return PBBoolean.Of(a.v <= b.v, a.isNull || b.isNull); }
		public static PBBoolean operator >=(PBInt a, PBInt b) { return PBBoolean.Of(a.v >= b.v, a.isNull || b.isNull); }
	}

	public sealed class PBUInt : PBValue
	{
		internal ushort v;
		public PBUInt() { }
		public PBUInt(int value) { v = unchecked((ushort)value); }
		public PBUInt(long value) { v = unchecked((ushort)value); }
		public PBUInt(ushort value) { v = unchecked((ushort)value); }
		public PBUInt(uint value) { v = unchecked((ushort)value); }

		public static PBUInt DefaultValue { get { return new PBUInt(0); } }
		public static PBUInt NullValue { get { return new PBUInt() { isNull = true }; } }
		public override object Value { get { return isNull ? null : (object)v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) SetNull(); else { isNull = false; v = unchecked((ushort)Convert.ToInt64(o)); } }
		public override string ToString() { return isNull ? null : v.ToString(); }
		public override bool Equals(object o) { return o is PBUInt && (((PBUInt)o).isNull == isNull) && ((PBUInt)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }
		static PBUInt Of(long value, bool nul) { return nul ? NullValue : new PBUInt(value); }

		public static implicit operator PBUInt(int value) { return new PBUInt(value); }
		public static explicit operator ushort(PBUInt value) { return value.v; }

		public static implicit operator PBUInt(uint value) { return new PBUInt(value); }
		public static explicit operator PBUInt(PBInt value) { return Of((long)value, value.IsNull); }
	}

	public sealed class PBLong : PBValue
	{
		internal int v;
		public PBLong() { }
		public PBLong(int value) { v = unchecked((int)value); }
		public PBLong(long value) { v = unchecked((int)value); }
		public PBLong(PBInt value) { isNull = value.IsNull; v = unchecked((int)(long)value); }

		public static PBLong DefaultValue { get { return new PBLong(0); } }
		public static PBLong NullValue { get { return new PBLong() { isNull = true }; } }
		public override object Value { get { return isNull ? null : (object)v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) SetNull(); else { isNull = false; v = unchecked((int)Convert.ToInt64(o)); } }
		public override string ToString() { return isNull ? null : v.ToString(); }
		public override bool Equals(object o) { return o is PBLong && (((PBLong)o).isNull == isNull) && ((PBLong)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }
		static PBLong Of(long value, bool nul) { return nul ? NullValue : new PBLong(value); }

		public static implicit operator PBLong(int value) { return new PBLong(value); }
		public static explicit operator int(PBLong value) { return value.v; }

		public static explicit operator long(PBLong value) { return value.v; }
		public static implicit operator PBLong(PBInt value) { return Of((long)value, value.IsNull); }
		public static explicit operator PBLong(PBULong value) { return Of((long)value, value.IsNull); }
		public static PBLong operator +(PBLong a, PBLong b) { return Of((long)a.v + b.v, a.isNull || b.isNull); }
		public static PBLong operator -(PBLong a, PBLong b) { return Of((long)a.v - b.v, a.isNull || b.isNull); }
		public static PBLong operator ++(PBLong a) { return Of((long)a.v + 1, a.isNull); }
		public static PBBoolean operator ==(PBLong a, PBLong b) { return PBBoolean.Of(a.v == b.v, a.isNull || b.isNull); }
		public static PBBoolean operator !=(PBLong a, PBLong b) { return PBBoolean.Of(a.v != b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <(PBLong a, PBLong b) { return PBBoolean.Of(a.v < b.v, a.isNull || b.isNull); }
		public static PBBoolean operator >(PBLong a, PBLong b) { return PBBoolean.Of(a.v > b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <=(PBLong a, PBLong b) { return PBBoolean.Of(a.v <= b.v, a.isNull || b.isNull); }
		public static PBBoolean operator >=(PBLong a, PBLong b) { return PBBoolean.Of(a.v >= b.v, a.isNull || b.isNull); }
	}

	public sealed class PBULong : PBValue
	{
		internal uint v;
		public PBULong() { }
		public PBULong(int value) { v = unchecked((uint)value); }
		public PBULong(long value) { v = unchecked((uint)value); }
		public PBULong(uint value) { v = unchecked((uint)value); }

		public static PBULong DefaultValue { get { return new PBULong(0); } }
		public static PBULong NullValue { get { return new PBULong() { isNull = true }; } }
		public override object Value { get { return isNull ? null : (object)v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) SetNull(); else { isNull = false; v = unchecked((uint)Convert.ToInt64(o)); } }
		public override string ToString() { return isNull ? null : v.ToString(); }
		public override bool Equals(object o) { return o is PBULong && (((PBULong)o).isNull == isNull) && ((PBULong)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }
		static PBULong Of(long value, bool nul) { return nul ? NullValue : new PBULong(value); }

		public static explicit operator uint(PBULong value) { return value.v; }

		public static explicit operator long(PBULong value) { return value.v; }
		public static explicit operator PBULong(PBInt value) { return Of((long)value, value.IsNull); }
		public static explicit operator PBULong(PBLong value) { return Of((long)value, value.IsNull); }
	}

	public sealed class PBLongLong : PBValue
	{
		internal long v;
		public PBLongLong() { }
		public PBLongLong(int value) { v = unchecked((long)value); }
		public PBLongLong(long value) { v = unchecked((long)value); }

		public static PBLongLong DefaultValue { get { return new PBLongLong(0); } }
		public static PBLongLong NullValue { get { return new PBLongLong() { isNull = true }; } }
		public override object Value { get { return isNull ? null : (object)v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) SetNull(); else { isNull = false; v = unchecked((long)Convert.ToInt64(o)); } }
		public override string ToString() { return isNull ? null : v.ToString(); }
		public override bool Equals(object o) { return o is PBLongLong && (((PBLongLong)o).isNull == isNull) && ((PBLongLong)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }
	}

}
