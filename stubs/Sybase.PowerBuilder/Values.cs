// Stand-in for the PowerBuilder .NET runtime: the value types (string, boolean, blob, date, time,
// datetime, any) with PowerBuilder's null state. Values behave as values: operators give new ones;
// AssignFrom copies in place.
using System;
using System.Text;

namespace Sybase.PowerBuilder
{
	public interface IPBValue
	{
		bool IsNull { get; }
		object Value { get; }
	}

	public abstract class PBValue : IPBValue
	{
		internal bool isNull;
		public bool IsNull { get { return isNull; } }
		public abstract object Value { get; }
		public void SetNull() { isNull = true; }
		// Fills the value from a .NET object (a database column, a DataWindow item); null or DBNull makes it null.
		internal abstract void SetFrom(object o);
		internal static PBValue Create(Type t) { return (PBValue)Activator.CreateInstance(t); }
	}

	public sealed class PBString : PBValue
	{
		internal string v = "";
		public PBString() { }
		public PBString(string value) { if (value == null) isNull = true; else v = value; }
		public static PBString DefaultValue { get { return new PBString(""); } }
		public static PBString NullValue { get { return new PBString(null); } }
		public override object Value { get { return isNull ? null : v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) { isNull = true; v = ""; } else { isNull = false; v = o is byte[] ? Encoding.Default.GetString((byte[])o) : Convert.ToString(o).TrimEnd('\0'); } }
		public override string ToString() { return isNull ? null : v; }
		public override bool Equals(object o) { return o is PBString && ((PBString)o).isNull == isNull && ((PBString)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }
		internal static PBString Of(string s, bool nul) { return nul ? NullValue : new PBString(s); }

		public static implicit operator PBString(string value) { return new PBString(value); }
		public static implicit operator string(PBString value) { return (object)value == null || value.isNull ? null : value.v; }
		public static PBString operator +(PBString a, PBString b) { return Of(a.v + b.v, a.isNull || b.isNull); }
		public static PBBoolean operator ==(PBString a, PBString b) { return PBBoolean.Of(a.v == b.v, a.isNull || b.isNull); }
		public static PBBoolean operator !=(PBString a, PBString b) { return PBBoolean.Of(a.v != b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <(PBString a, PBString b) { return PBBoolean.Of(string.CompareOrdinal(a.v, b.v) < 0, a.isNull || b.isNull); }
		public static PBBoolean operator >(PBString a, PBString b) { return PBBoolean.Of(string.CompareOrdinal(a.v, b.v) > 0, a.isNull || b.isNull); }
		public static PBBoolean operator <=(PBString a, PBString b) { return PBBoolean.Of(string.CompareOrdinal(a.v, b.v) <= 0, a.isNull || b.isNull); }
		public static PBBoolean operator >=(PBString a, PBString b) { return PBBoolean.Of(string.CompareOrdinal(a.v, b.v) >= 0, a.isNull || b.isNull); }
	}

	// In a condition a null boolean counts as false, as in PowerBuilder.
	public sealed class PBBoolean : PBValue
	{
		internal bool v;
		public PBBoolean() { }
		public PBBoolean(bool value) { v = value; }
		public static PBBoolean DefaultValue { get { return new PBBoolean(false); } }
		public static PBBoolean True { get { return new PBBoolean(true); } }
		public static PBBoolean NullValue { get { return new PBBoolean() { isNull = true }; } }
		public override object Value { get { return isNull ? null : (object)v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) SetNull(); else { isNull = false; v = Convert.ToBoolean(o); } }
		public override string ToString() { return isNull ? null : (v ? "true" : "false"); }
		public override bool Equals(object o) { return o is PBBoolean && ((PBBoolean)o).isNull == isNull && ((PBBoolean)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }
		internal static PBBoolean Of(bool b, bool nul) { return nul ? NullValue : new PBBoolean(b); }

		public static implicit operator PBBoolean(bool value) { return new PBBoolean(value); }
		public static implicit operator bool(PBBoolean value) { return (object)value != null && !value.isNull && value.v; }
		public static bool operator true(PBBoolean a) { return !a.isNull && a.v; }
		public static bool operator false(PBBoolean a) { return a.isNull || !a.v; }
		public static PBBoolean operator !(PBBoolean a) { return Of(!a.v, a.isNull); }
		// PowerBuilder's AND/OR: false AND null is false, true OR null is true, else null wins.
		public static PBBoolean operator &(PBBoolean a, PBBoolean b)
		{
			if ((!a.isNull && !a.v) || (!b.isNull && !b.v)) return new PBBoolean(false);
			return Of(true, a.isNull || b.isNull);
		}
		public static PBBoolean operator |(PBBoolean a, PBBoolean b)
		{
			if ((!a.isNull && a.v) || (!b.isNull && b.v)) return new PBBoolean(true);
			return Of(false, a.isNull || b.isNull);
		}
		public static PBBoolean operator ==(PBBoolean a, PBBoolean b) { return Of(a.v == b.v, a.isNull || b.isNull); }
		public static PBBoolean operator !=(PBBoolean a, PBBoolean b) { return Of(a.v != b.v, a.isNull || b.isNull); }
	}

	public sealed class PBBlob : PBValue
	{
		internal byte[] v = new byte[0];
		public PBBlob() { }
		public PBBlob(byte[] value) { if (value == null) isNull = true; else v = value; }
		public static PBBlob DefaultValue { get { return new PBBlob(new byte[0]); } }
		public override object Value { get { return isNull ? null : v; } }
		internal override void SetFrom(object o) { if (o == null || o is DBNull) { isNull = true; v = new byte[0]; } else { isNull = false; v = o as byte[] ?? Encoding.Default.GetBytes(Convert.ToString(o)); } }
		public void AssignFrom(PBBlob other) { isNull = other.isNull; v = (byte[])other.v.Clone(); }
		public byte[] ToArray() { return isNull ? null : (byte[])v.Clone(); }

		public static PBBlob operator +(PBBlob a, PBBlob b)
		{
			byte[] r = new byte[a.v.Length + b.v.Length];
			Buffer.BlockCopy(a.v, 0, r, 0, a.v.Length);
			Buffer.BlockCopy(b.v, 0, r, a.v.Length, b.v.Length);
			return a.isNull || b.isNull ? new PBBlob(null) : new PBBlob(r);
		}
	}

	// Date, time and datetime all hold a System.DateTime; a date keeps midnight, a time keeps 1900-01-01.
	public abstract class PBDateTimeBase : PBValue
	{
		internal DateTime v = new DateTime(1900, 1, 1);
		public override object Value { get { return isNull ? null : (object)v; } }
		internal override void SetFrom(object o)
		{
			if (o == null || o is DBNull) { SetNull(); return; }
			isNull = false;
			if (o is TimeSpan) v = new DateTime(1900, 1, 1) + (TimeSpan)o;
			else v = Convert.ToDateTime(o);
			Normalize();
		}
		internal virtual void Normalize() { }
		public override int GetHashCode() { return v.GetHashCode(); }
	}

	public sealed class PBDate : PBDateTimeBase
	{
		public PBDate() { }
		public PBDate(DateTime value) { v = value.Date; }
		public static PBDate DefaultValue { get { return new PBDate(new DateTime(1900, 1, 1)); } }
		public static PBDate NullValue { get { return new PBDate() { isNull = true }; } }
		internal override void Normalize() { v = v.Date; }
		public override string ToString() { return isNull ? null : v.ToString("yyyy-MM-dd"); }
		public override bool Equals(object o) { return o is PBDate && ((PBDate)o).isNull == isNull && ((PBDate)o).v == v; }
		public static implicit operator PBDate(DateTime value) { return new PBDate(value); }
		public static explicit operator DateTime(PBDate value) { return value.v; }
		public static PBBoolean operator ==(PBDate a, PBDate b) { return PBBoolean.Of(a.v == b.v, a.isNull || b.isNull); }
		public static PBBoolean operator !=(PBDate a, PBDate b) { return PBBoolean.Of(a.v != b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <(PBDate a, PBDate b) { return PBBoolean.Of(a.v < b.v, a.isNull || b.isNull); }
		public static PBBoolean operator >(PBDate a, PBDate b) { return PBBoolean.Of(a.v > b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <=(PBDate a, PBDate b) { return PBBoolean.Of(a.v <= b.v, a.isNull || b.isNull); }
		public static PBBoolean operator >=(PBDate a, PBDate b) { return PBBoolean.Of(a.v >= b.v, a.isNull || b.isNull); }
	}

	public sealed class PBTime : PBDateTimeBase
	{
		public PBTime() { }
		public PBTime(TimeSpan value) { v = new DateTime(1900, 1, 1) + value; }
		public static PBTime DefaultValue { get { return new PBTime(TimeSpan.Zero); } }
		public static PBTime NullValue { get { return new PBTime() { isNull = true }; } }
		internal override void Normalize() { v = new DateTime(1900, 1, 1) + v.TimeOfDay; }
		public override string ToString() { return isNull ? null : v.ToString("HH:mm:ss"); }
		public override bool Equals(object o) { return o is PBTime && ((PBTime)o).isNull == isNull && ((PBTime)o).v == v; }
	}

	public sealed class PBDateTime : PBDateTimeBase
	{
		public PBDateTime() { }
		public PBDateTime(DateTime value) { v = value; }
		public PBDateTime(PBDate date, PBTime time) { isNull = date.isNull || time.isNull; v = date.v.Date + time.v.TimeOfDay; }
		public static PBDateTime DefaultValue { get { return new PBDateTime(new DateTime(1900, 1, 1)); } }
		public static PBDateTime NullValue { get { return new PBDateTime() { isNull = true }; } }
		public override string ToString() { return isNull ? null : v.ToString("yyyy-MM-dd HH:mm:ss"); }
		public override bool Equals(object o) { return o is PBDateTime && ((PBDateTime)o).isNull == isNull && ((PBDateTime)o).v == v; }
		public static explicit operator DateTime(PBDateTime value) { return value.v; }
		public static explicit operator PBDate(PBDateTime value) { return value.isNull ? PBDate.NullValue : new PBDate(value.v); }
		public static PBBoolean operator ==(PBDateTime a, PBDateTime b) { return PBBoolean.Of(a.v == b.v, a.isNull || b.isNull); }
		public static PBBoolean operator !=(PBDateTime a, PBDateTime b) { return PBBoolean.Of(a.v != b.v, a.isNull || b.isNull); }
		public static PBBoolean operator <(PBDateTime a, PBDateTime b) { return PBBoolean.Of(a.v < b.v, a.isNull || b.isNull); }
		public static PBBoolean operator >(PBDateTime a, PBDateTime b) { return PBBoolean.Of(a.v > b.v, a.isNull || b.isNull); }
	}
}
