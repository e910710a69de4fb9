using System;
using System.Security;

namespace LanviFen.Client.Eid.Cryptoki
{
	/// <summary>
	/// Natural version number.
	/// </summary>
	internal struct Version
	{
		/// <summary>
		/// Both fields are only read through the getters here; nothing in this type assigns them.
		/// </summary>
		private byte major;
		private byte minor;

		/// <summary>
		/// Major Pkcs#11 version.
		/// </summary>
		public byte Major
		{
			get
			{
				return this.major;
			}
		}

		/// <summary>
		/// Minor Pkcs#11 version.
		/// </summary>
		public byte Minor
		{
			get
			{
				return this.minor;
			}
		}
	}
}
