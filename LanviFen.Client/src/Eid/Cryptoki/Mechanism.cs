#region using
using System;
using System.Runtime.InteropServices;
#endregion

namespace LanviFen.Client.Eid.Cryptoki
{
	/// <summary>
	/// Sequential layout with Pack=1 makes the fields below the exact native layout, so their order
	/// and sizes must not change.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Unicode)]
	internal struct Mechanism
	{
		#region Mechanism
		/// <summary>
		/// Mechanism list
		/// From: http://www.opensc-project.org/opensc-dist/pkcs11-v2.20.pdf 
		/// </summary>
		public Int32 MechanismType
		{
			get { return mechanism; }
			set { mechanism = value; }
		}
		#endregion

		#region Parameter
		/// <summary>
		/// pointer to parameter buffer
		/// </summary>
		public IntPtr Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}
		#endregion

		#region ParameterLen
		/// <summary>
		/// parameter length in bytes 
		/// </summary>
		public Int32 ParameterLen
		{
			// Must match the size of the buffer at Parameter; zero with a null pointer means the
			// mechanism takes no parameter.
			get { return parameterLen; }
			set { parameterLen = value; }
		}
		#endregion

		private Int32 mechanism;
		private IntPtr parameter;
		private Int32 parameterLen;
	}
}
