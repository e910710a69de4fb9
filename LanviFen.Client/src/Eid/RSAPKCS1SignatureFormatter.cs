#region using
using System;
using System.Security.Cryptography;
#endregion

namespace LanviFen.Client.Eid
{
	/// <summary>
	/// This is a workaround for an bug in Belgian eID Middleware v2.x 
	/// v3.x of the Middleware has this bug fixed.
	/// </summary>
	[Obsolete("This is a workaround for an bug in Belgian eID Middleware v2.x, v3.x of the Middleware has this bug fixed")]
	public class RSAPKCS1SignatureFormatter : System.Security.Cryptography.RSAPKCS1SignatureFormatter
	{
		/// <summary>
		/// Kept alongside the base class's own copies so the card path receives the same key and
		/// hash name.
		/// </summary>
		private RSA rsaKey;
		private String hashAlgo;

		public override Byte[] CreateSignature(Byte[] rgbHash)
		{
			// Card keys sign through their own provider with the remembered hash name; any other
			// RSA key uses the standard formatter.
			if (rsaKey is EidCryptoServiceProvider) {
				return ((EidCryptoServiceProvider) rsaKey).SignHash(rgbHash, hashAlgo);
			} else {
				return base.CreateSignature(rgbHash);
			}
		}

		public override void SetHashAlgorithm(String strName)
		{
			hashAlgo = strName;
			base.SetHashAlgorithm(strName);
		}

		public override void SetKey(AsymmetricAlgorithm key)
		{
			// Non-RSA keys throw InvalidCastException here before the base class sees them.
			rsaKey = (RSA) key;
			base.SetKey(key);
		}
	}
}
