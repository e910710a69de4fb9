/*
 * Sequential, byte-packed struct for native interop that holds an attribute type, a pointer to its
 * value and the value's length in bytes. The field order defines the native layout. Type can only
 * be written.
 */
#region using
using System;
using System.Runtime.InteropServices;
#endregion

namespace LanviFen.Client.Eid.Cryptoki
{
	/// <summary>
	/// http://msdn.microsoft.com/library/?url=/library/en-us/security/security/attribute_str.asp
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
	internal struct Attribute
	{
		public Int32 Type
		{
			set { type = value; }
		}

		public IntPtr Value
		{
			get { return val; }
			set { val = value; }
		}

		public Int32 ValueLen
		{
			get { return valueLen; }
			set { valueLen = value; }
		}

		#region data
		private Int32 type;
		private IntPtr val;
		private Int32 valueLen;
		#endregion
	}
}
