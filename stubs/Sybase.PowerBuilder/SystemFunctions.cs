// Stand-in for the PowerBuilder .NET runtime: the system functions on strings, blobs, dates and
// values, with PowerBuilder's rules: positions are 1-based, Pos returns 0 when the text is absent,
// a null argument gives a null result. (The window, file, profile and message functions are in
// the other class, Sybase.PowerBuilder.Win.PBSystemFunctions.)
using System;
using System.Globalization;
using System.Text;

namespace Sybase.PowerBuilder
{
	public class PBFunction_Object { }

	public class PBSystemFunctions
	{
		protected PBSystemFunctions() { }

		public static PBBoolean IsNull(PBAny value) { return new PBBoolean(value == null || value.IsNull); }

		// --- strings (the A variants count bytes in PowerBuilder; the program's texts are single-byte, so both count characters)
		public static PBLong Len(PBString s) { return s.isNull ? PBLong.NullValue : new PBLong(s.v.Length); }
		public static PBLong Len(PBBlob b) { return b.isNull ? PBLong.NullValue : new PBLong(b.v.Length); }
		public static PBLong LenA(PBString s) { return Len(s); }
		public static PBLong LenA(PBBlob b) { return Len(b); }

		public static PBLong Pos(PBString s, PBString find) { return Pos(s, find, 1); }
		public static PBLong Pos(PBString s, PBString find, PBLong start)
		{
			if (s.isNull || find.isNull || start.isNull) return PBLong.NullValue;
			int st = (int)start;
			if (st < 1 || st > s.v.Length) return new PBLong(0);
			return new PBLong(s.v.IndexOf(find.v, st - 1, StringComparison.Ordinal) + 1);
		}
		public static PBLong PosA(PBString s, PBString find) { return Pos(s, find, 1); }
		public static PBLong PosA(PBString s, PBString find, PBLong start) { return Pos(s, find, start); }

		public static PBLong LastPos(PBString s, PBString find)
		{
			if (s.isNull || find.isNull) return PBLong.NullValue;
			return new PBLong(s.v.LastIndexOf(find.v, StringComparison.Ordinal) + 1);
		}

		public static PBString Mid(PBString s, PBLong start) { return Mid(s, start, new PBLong(int.MaxValue)); }
		// A start past the end or a length of 0 or less gives "".
		public static PBString Mid(PBString s, PBLong start, PBLong length)
		{
			if (s.isNull || start.isNull || length.isNull) return PBString.NullValue;
			long st = (int)start, len = (int)length;
			if (st < 1 || st > s.v.Length || len <= 0) return new PBString("");
			return new PBString(s.v.Substring((int)st - 1, (int)Math.Min(len, s.v.Length - st + 1)));
		}
		public static PBString MidA(PBString s, PBLong start) { return Mid(s, start); }
		public static PBString MidA(PBString s, PBLong start, PBLong length) { return Mid(s, start, length); }

		public static PBString Left(PBString s, PBLong n)
		{
			if (s.isNull || n.isNull) return PBString.NullValue;
			int k = Math.Max(0, Math.Min((int)n, s.v.Length));
			return new PBString(s.v.Substring(0, k));
		}
		public static PBString Right(PBString s, PBLong n)
		{
			if (s.isNull || n.isNull) return PBString.NullValue;
			int k = Math.Max(0, Math.Min((int)n, s.v.Length));
			return new PBString(s.v.Substring(s.v.Length - k));
		}

		// Replaces length characters from start (1-based) with the new text.
		public static PBString Replace(PBString s, PBLong start, PBLong length, PBString with)
		{
			if (s.isNull || start.isNull || length.isNull || with.isNull) return PBString.NullValue;
			int st = (int)start - 1, len = (int)length;
			if (st < 0 || len < 0) return PBString.NullValue;
			if (st > s.v.Length) st = s.v.Length;
			len = Math.Min(len, s.v.Length - st);
			return new PBString(s.v.Substring(0, st) + with.v + s.v.Substring(st + len));
		}
		public static PBString ReplaceA(PBString s, PBLong start, PBLong length, PBString with) { return Replace(s, start, length, with); }

		public static PBString Upper(PBString s) { return s.isNull ? s : new PBString(s.v.ToUpper(CultureInfo.InvariantCulture)); }
		public static PBString Lower(PBString s) { return s.isNull ? s : new PBString(s.v.ToLower(CultureInfo.InvariantCulture)); }
		public static PBString Trim(PBString s) { return s.isNull ? s : new PBString(s.v.Trim(' ')); }
		public static PBString Space(PBLong n) { return n.isNull ? PBString.NullValue : new PBString(new string(' ', Math.Max(0, (int)n))); }
		// Repeats chars until the result is n characters long.
		public static PBString Fill(PBString chars, PBLong n)
		{
			if (chars.isNull || n.isNull) return PBString.NullValue;
			if (chars.v.Length == 0 || (int)n <= 0) return new PBString("");
			var sb = new StringBuilder();
			while (sb.Length < (int)n) sb.Append(chars.v);
			return new PBString(sb.ToString(0, (int)n));
		}

		// --- blobs
		public static PBBlob Blob(PBAny value)
		{
			if (value.IsNull) return new PBBlob(null);
			if (value.Inner is PBBlob) return (PBBlob)value.Inner;
			return new PBBlob(Encoding.Unicode.GetBytes(value.ToString()));
		}
		public static PBBlob Blob(PBString s, PBEncodingValue encoding)
		{
			if (s.isNull) return new PBBlob(null);
			return new PBBlob(EncodingOf(encoding).GetBytes(s.v));
		}
		internal static Encoding EncodingOf(PBEncoding e)
		{
			switch (e)
			{
				case PBEncoding.UTF8: return new UTF8Encoding(false);
				case PBEncoding.UTF16LE: return Encoding.Unicode;
				case PBEncoding.UTF16BE: return Encoding.BigEndianUnicode;
				default: return Encoding.GetEncoding(1252);
			}
		}
		// length bytes from start (1-based); a start past the end gives an empty blob.
		public static PBBlob BlobMid(PBBlob b, PBULong start, PBULong length)
		{
			if (b.isNull || start.isNull || length.isNull) return new PBBlob(null);
			long st = (long)start, len = (long)length;
			if (st < 1 || st > b.v.Length || len == 0) return new PBBlob(new byte[0]);
			int n = (int)Math.Min(len, b.v.Length - st + 1);
			byte[] r = new byte[n];
			Buffer.BlockCopy(b.v, (int)st - 1, r, 0, n);
			return new PBBlob(r);
		}

		// --- arrays
		public static PBLong UpperBound(PBAny array) { return new PBLong(((PBArray)array).UpperBound); }

		// --- conversions
		public static PBLongLong LongLong(PBAny value)
		{
			if (value.IsNull) return PBLongLong.NullValue;
			long r;
			string s = value.ToString().Trim();
			if (value.Value is string) return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? new PBLongLong(r) : new PBLongLong(0);
			return new PBLongLong(Convert.ToInt64(value.Value));
		}

		public static PBString String(PBAny value)
		{
			if (value.IsNull) return PBString.NullValue;
			object v = value.Value;
			// Without a format, dates, times and datetimes always come out in the fixed patterns
			// below, while PowerBuilder uses the short date and time formats of the Windows
			// regional settings.
			if (value.Inner is PBDate) return new PBString(((System.DateTime)v).ToString("dd/MM/yyyy"));
			if (value.Inner is PBTime) return new PBString(((System.DateTime)v).ToString("HH:mm:ss"));
			if (value.Inner is PBDateTime) return new PBString(((System.DateTime)v).ToString("dd/MM/yyyy HH:mm:ss"));
			if (v is byte[]) return new PBString(Encoding.Unicode.GetString((byte[])v));
			return new PBString(Convert.ToString(v, CultureInfo.InvariantCulture));
		}
		// Date/time formats as PowerBuilder writes them: yyyy, yy, mm (month, or minutes after h), dd, hh, ss, ff.
		public static PBString String(PBAny value, PBString format)
		{
			if (value.IsNull || format.isNull) return PBString.NullValue;
			// Numbers and strings ignore the format in this stub and come out as the one-argument
			// String gives them, while PowerBuilder applies a display format such as "#,##0.00" to
			// numbers.
			if (!(value.Value is System.DateTime)) return String(value);
			System.DateTime d = (System.DateTime)value.Value;
			string f = format.v.ToLowerInvariant();
			var sb = new StringBuilder();
			bool afterHour = false;
			for (int i = 0; i < f.Length;)
			{
				int n = 1;
				while (i + n < f.Length && f[i + n] == f[i]) n++;
				string tok = f.Substring(i, n);
				switch (f[i])
				{
					// Three or four m or d letters still give digits here, while PowerBuilder
					// writes month and day names for mmm, mmmm, ddd and dddd. Hours are always
					// 24-hour, and am/pm markers are not recognised.
					case 'y': sb.Append(n >= 4 ? d.ToString("yyyy") : d.ToString("yy")); break;
					case 'd': sb.Append(d.ToString(n >= 2 ? "dd" : "%d")); break;
					case 'h': sb.Append(d.ToString(n >= 2 ? "HH" : "%H")); afterHour = true; break;
					case 'm': sb.Append(afterHour ? d.ToString(n >= 2 ? "mm" : "%m") : d.ToString(n >= 2 ? "MM" : "%M")); afterHour = false; break;
					case 's': sb.Append(d.ToString(n >= 2 ? "ss" : "%s")); break;
					case 'f': sb.Append(d.ToString(new string('f', Math.Min(n, 7)))); break;
					default: sb.Append(tok); break;
				}
				i += n;
			}
			return new PBString(sb.ToString());
		}

		// --- dates (texts as the program writes them: dd/mm/yyyy, else ISO; an invalid text gives 1900-01-01)
		static readonly string[] dateFormats = { "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yy", "yyyy-MM-dd", "yyyy/MM/dd", "dd-MM-yyyy", "dd.MM.yyyy" };
		public static PBDate Date(PBString s)
		{
			if (s.isNull) return PBDate.NullValue;
			System.DateTime d;
			if (System.DateTime.TryParseExact(s.v.Trim(), dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return new PBDate(d);
			return new PBDate(new System.DateTime(1900, 1, 1));
		}
		public static PBTime Time(PBString s)
		{
			if (s.isNull) return PBTime.NullValue;
			TimeSpan t;
			if (TimeSpan.TryParse(s.v.Trim(), CultureInfo.InvariantCulture, out t)) return new PBTime(t);
			return new PBTime(TimeSpan.Zero);
		}
		public static PBDateTime DateTime(PBDate date, PBTime time) { return new PBDateTime(date, time); }
		public static PBDate Today() { return new PBDate(System.DateTime.Today); }
		public static PBTime Now() { return new PBTime(System.DateTime.Now.TimeOfDay); }
	}
}
