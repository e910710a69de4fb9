// Stand-in for the PowerBuilder .NET runtime: the any type, which holds any value (or an array or
// object) and converts to the type a caller asks for.
using System;

namespace Sybase.PowerBuilder
{
	public sealed class PBAny : IPBValue
	{
		public readonly object Inner;
		public PBAny() { }
		public PBAny(object inner) { Inner = inner is PBAny ? ((PBAny)inner).Inner : inner; }
		public bool IsNull { get { return Inner == null || (Inner is IPBValue && ((IPBValue)Inner).IsNull); } }
		public object Value { get { return Inner is IPBValue ? ((IPBValue)Inner).Value : Inner; } }
		public override string ToString() { return Value == null ? null : Value.ToString(); }

		// Gives the held value as T: the value itself when it is a T, else a T made from its content.
		public T To<T>() where T : PBValue, new()
		{
			if (Inner is T) return (T)Inner;
			T r = new T();
			object v = Value;
			if (v is DateTime && typeof(T) == typeof(PBString)) v = Inner.ToString();
			r.SetFrom(v);
			return r;
		}

		public static implicit operator PBAny(PBString value) { return new PBAny(value); }
		public static explicit operator PBString(PBAny value) { return value.To<PBString>(); }
		public static implicit operator PBAny(PBDate value) { return new PBAny(value); }
		public static explicit operator PBDate(PBAny value) { return value.To<PBDate>(); }
		public static implicit operator PBAny(PBDateTime value) { return new PBAny(value); }
		public static implicit operator PBAny(PBLong value) { return new PBAny(value); }
		public static implicit operator PBAny(PBLongLong value) { return new PBAny(value); }
		public static explicit operator PBAny(PBArray value) { return new PBAny(value); }
		public static explicit operator PBArray(PBAny value) { return (PBArray)value.Inner; }
		public static implicit operator PBAny(string value) { return new PBAny(new PBString(value)); }

		// String + string concatenates, numbers add; a null operand gives null.
		public static PBAny operator +(PBAny a, PBAny b)
		{
			if (a.IsNull || b.IsNull) return new PBAny(null);
			if (a.Value is string || b.Value is string) return new PBAny(new PBString(a.ToString() + b.ToString()));
			return new PBAny(new PBLongLong(Convert.ToInt64(a.Value) + Convert.ToInt64(b.Value)));
		}
	}
}
