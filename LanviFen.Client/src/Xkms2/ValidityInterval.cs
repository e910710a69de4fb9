using System;
using System.Diagnostics;
using System.Globalization;
using LanviFen.Client.Config.Element;
using LanviFen.Client.Plugin;
using LanviFen.Properties;

namespace LanviFen.Client.Xkms2
{
	/// <summary>
	/// Represents a validity interval for a RegisterService or a ReissueKeyPair operation.
	/// </summary>
	public struct ValidityInterval
	{
		/// <summary>
		/// Both bounds are nullable; null means the bound is not set, and Empty leaves both null.
		/// </summary>
		private DateTime? notBefore;
		private DateTime? notOnOrAfter;
		[NonSerialized]
		private TraceSource trace;

		/// <summary>
		/// Null passes through unchanged, so clearing a bound through a setter stays null instead
		/// of becoming a converted default date.
		/// </summary>
		private static DateTime? ToUniversalTime(DateTime? value)
		{
			if (value == null)
			{
				return value;
			}

			// Convert to Universal time
			return value.Value.ToUniversalTime();
		}

		/// <summary>
		/// ParseExact tries these formats in order. They cover zero to seven fraction digits, each
		/// with a zzz, zz or z offset or with no offset at all. A value with more than seven
		/// fraction digits or another layout fails to parse.
		/// </summary>
		private static readonly string[] dateTimeFormats = new[]
                                                               	{
                                                               		"yyyy/MM/dd\\THH:mm:sszzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fzzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffzzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffzzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffffzzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffffzzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffffffzzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffffffzzz",
                                                               		"yyyy/MM/dd\\THH:mm:sszz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffffzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffffzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffffffzz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffffffzz",
                                                               		"yyyy/MM/dd\\THH:mm:ssz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffffz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffffz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffffffz",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffffffz",
                                                               		"yyyy/MM/dd\\THH:mm:ss",
                                                               		"yyyy/MM/dd\\THH:mm:ss.f",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ff",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fff",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffff",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffff",
                                                               		"yyyy/MM/dd\\THH:mm:ss.ffffff",
                                                               		"yyyy/MM/dd\\THH:mm:ss.fffffff",
                                                               	};

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidityInterval"/> structure from two strings.
		/// </summary>
		/// <param name="notBefore">The <b>NotBefore</b> value.</param>
		/// <param name="notOnOrAfter">The <b>NotOnOrAfter</b> value.</param>
		public ValidityInterval(string notBefore, string notOnOrAfter)
		{
			trace = new TraceSource(Constants.TraceSourceName);
			// The formats use "/" and ":" as placeholders, and this info maps them to "-" and ":".
			// So "2009/01/31\THH:mm:ss" accepts "2009-01-31T10:00:00", independent of the current
			// culture.
			var dateTimeFormatInfo = new DateTimeFormatInfo {DateSeparator = "-", TimeSeparator = ":"};
			try
			{
				// Null or empty input leaves the bound unset. AssumeLocal applies only when no
				// offset is present, and parsed values are converted to UTC as the setters
				// convert them.
				this.notBefore = string.IsNullOrEmpty(notBefore) ? (DateTime?) null : ToUniversalTime(DateTime.ParseExact(notBefore, dateTimeFormats, dateTimeFormatInfo, DateTimeStyles.AssumeLocal));
			}
			catch (FormatException ex)
			{
				// FormatException is rewrapped as ArgumentException naming the bad parameter, with
				// the parse error as the inner exception.
				throw new ArgumentException(Resources.XKMS_ValidityPeriodCtorInvalParam, "notBefore", ex);
			}
			try
			{
				this.notOnOrAfter = string.IsNullOrEmpty(notOnOrAfter) ? (DateTime?) null : ToUniversalTime(DateTime.ParseExact(notOnOrAfter, dateTimeFormats, dateTimeFormatInfo, DateTimeStyles.AssumeLocal));
			}
			catch (FormatException ex)
			{
				throw new ArgumentException(Resources.XKMS_ValidityPeriodCtorInvalParam, "notOnOrAfter", ex);
			}
		}

		/// <summary>
		/// Gets or sets the NotBefore value.
		/// </summary>
		public DateTime? NotBefore
		{
			get
			{
				return this.notBefore;
			}
			set
			{
				// A value set through this property is stored in UTC, as the string constructor
				// stores its values.
				this.notBefore = ToUniversalTime(value);
			}
		}

		/// <summary>
		/// Gets or sets the NotOnOrAfter value.
		/// </summary>
		public DateTime? NotOnOrAfter
		{
			get
			{
				return this.notOnOrAfter;
			}
			set
			{
				this.notOnOrAfter = ToUniversalTime(value);
			}
		}

		/// <summary>
		/// Indicates whether the current instance is equal to a specified ValidityInterval. 
		/// </summary>
		/// <param name="obj">The ValidityInterval to compare to the current instance.</param>
		/// <returns><b>true</b> if the two instances are equal.</returns>
		public override bool Equals(object obj)
		{
			// The as-cast to a nullable struct yields null for null and for any other type, so
			// those compare unequal.
			var other = obj as ValidityInterval?;
			if (other == null)
			{
				return false;
			}
			// Nullable DateTime equality compares ticks only and ignores Kind. Two unset bounds
			// compare equal.
			return this.notBefore == other.Value.notBefore &&
			       this.notOnOrAfter == other.Value.notOnOrAfter;
		}

		/// <summary>
		/// Returns the hash code for this ValidityInterval.
		/// </summary>
		/// <returns>A 32-bit signed integer that is the hash code for this ValidityInterval.</returns>
		public override int GetHashCode()
		{
			// XOR makes the hash symmetric, so swapping the bounds gives the same hash. Equal
			// bounds cancel to 0.
			return (this.notBefore == null ? 0 : this.notBefore.GetHashCode()) ^
			       (this.notOnOrAfter == null ? 0 : this.notOnOrAfter.GetHashCode());
		}

		/// <summary>
		/// Indicates whether two ValidityIntervals are considered equal.
		/// </summary>
		/// <param name="validityInterval1">The first ValidityIntervals.</param>
		/// <param name="validityInterval2">The second ValidityIntervals to compare with the first.</param>
		/// <returns><b>true</b> if the two ValidityIntervals are considered equal.</returns>
		public static bool operator ==(ValidityInterval validityInterval1, ValidityInterval validityInterval2)
		{
			// object.Equals boxes both operands and ends up in the Equals override above.
			return object.Equals(validityInterval1, validityInterval2);
		}

		/// <summary>
		/// Indicates whether two ValidityIntervals are considered unequal.
		/// </summary>
		/// <param name="validityInterval1">The first ValidityIntervals.</param>
		/// <param name="validityInterval2">The second ValidityIntervals to compare with the first.</param>
		/// <returns><b>true</b> if the two ValidityIntervals are considered unequal.</returns>
		public static bool operator !=(ValidityInterval validityInterval1, ValidityInterval validityInterval2)
		{
			return !object.Equals(validityInterval1, validityInterval2);
		}

		/// <summary>
		/// A ValidityInterval instance for which both NotBefore and NotOnOrAfter are not set.
		/// </summary>
		public static readonly ValidityInterval Empty = new ValidityInterval(null, null);
	}
}
