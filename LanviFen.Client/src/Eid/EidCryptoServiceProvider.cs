using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using LanviFen.Client.Eid.Cryptoki;
using LanviFen.Properties;

namespace LanviFen.Client.Eid
{
	/// <summary>
	/// Implementation of a crypto service provider for smart card based citizen certificates.
	/// </summary>
	/// <remarks>
	/// <para>This class derives from <see cref="RSA"/>, which gives the opportunity for future cards to implement a new behavior of the RSA methods, as described in the <see cref="RSA"/> documentation, if it is desired/needed.
	/// Until now, the citizen certificates do not implement any RSA methods; it is strictly a sign-only card.</para>
	/// <para>This class has limited CPU capacity and it is therefore desirable to cache it (preferably per thread).</para>
	/// </remarks>
	[Obsolete("This is a workaround for an bug in Belgian eID Middleware v2.x, v3.x of the Middleware has this bug fixed")]
	public class EidCryptoServiceProvider : RSA
	{
		private string label;

		/// <summary>
		/// The comparison is by OID, so every name CryptoConfig maps to the SHA-1 OID is accepted.
		/// Two unknown names that both map to null would also compare equal.
		/// </summary>
		private static bool IsSha1(string hashAlg)
		{
			string expectedOid = CryptoConfig.MapNameToOID("SHA");
			string actualOid = CryptoConfig.MapNameToOID(hashAlg);
			return expectedOid == actualOid;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="EidCryptoServiceProvider"/> class.
		/// </summary>
		public EidCryptoServiceProvider() : this(EidCertType.Authentication)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="EidCryptoServiceProvider"/> class for a particular type of certificate.
		/// </summary>
		/// <param name="certType">The type of the certificate.</param>
		public EidCryptoServiceProvider(EidCertType certType)
		{
			// KeySizeValue is set directly and fixed at 1024 bits; no key is read from the card to
			// determine it.
			base.KeySizeValue = 1024;
			// Any certificate type other than Signature falls back to the "Authentication" label.
			switch (certType)
			{
				case EidCertType.Signature:
					this.label = "Signature";
					break;
				default:
					this.label = "Authentication";
					break;
			}
		}

		/// <summary>
		/// Returns the authentication or signing certificate, whichever was specified by the constructor.
		/// </summary>
		public X509Certificate2 Certificate
		{
			get
			{
				// Every access opens a new card session, so repeated calls are costly and fail
				// when no card is present.
				CryptokiHelper helper = new CryptokiHelper();
				helper.Open();
				using (helper)
				{
					// Certificates are looked up by label, and only the first match (index 0) is
					// used.
					var objIdCount = helper.LoadObjects(ClassId.Certificate, AttributeId.Label, this.label);
					if (objIdCount < 1)
					{
						throw new LanviFenException(Resources.Cryptoki_FindCertsEmpty);
					}
					byte[] certValue = helper.GetObjectByteArrayAttribute(0, AttributeId.Value);
					return new X509Certificate2(certValue);
				}
			}
		}

		/// <summary>
		/// Signs the specified data using the smart card.
		/// </summary>
		/// <remarks>When an exception is thrown, a log entry with all card related states can be written for debugging purposes.</remarks>
		/// <param name="data">The data to be signed.</param>
		/// <param name="hashAlg">The algorithm to use. Only "SHA-1" is supported in this version, y default the OID is returned by <see cref="CryptoConfig"/>.</param>
		/// <returns> A signature for the specified data.</returns>
		/// <exception cref="LanviFenException">Thrown when a (potentially) transient error occured; an immediate retry will not succeed but the retry after a few minutes might.</exception>
		public byte[] Sign(byte[] data, string hashAlg)
		{
			// The algorithm is checked before the card is opened, so an unsupported algorithm
			// never touches the card.
			if (!IsSha1(hashAlg))
			{
				throw new ArgumentException(Resources.EID_OnlySha1Supported, hashAlg);
			}

			int count = 0;
			CryptokiHelper helper = new CryptokiHelper();
			helper.Open();
			using (helper)
			{
				// The private key is not found directly. The certificate with this label is
				// located first, and its Id attribute points to the matching key.
				count = helper.LoadObjects(ClassId.Certificate, AttributeId.Label, this.label);
				if (count < 1)
				{
					throw new LanviFenException(Resources.Cryptoki_FindCertsEmpty);
				}

				// The Id is read as a single byte and then used to match the private key.
				byte id = helper.GetObjectByteAttribute(0, AttributeId.Id);
				count = helper.LoadObjects(ClassId.PrivateKey, AttributeId.Id, id);
				if (count < 1)
				{
					throw new LanviFenException(Resources.Cryptoki_FindKeyEmpty);
				}

				// Signs with the first matching private key, using the helper's default data type,
				// unlike SignHash, which passes RawHash.
				return helper.Sign(0, data);
			}
		}

		/// <summary>
		/// Signs the specified raw hash using the smart card.
		/// </summary>
		/// <remarks>When an exception is thrown, a log entry with all card related states can be written for debugging purposes.</remarks>
		/// <param name="rawHash">The hash to be signed.</param>
		/// <param name="hashAlg">The algorithm that was used create the specified hash. Only SHA-1 is supported.</param>
		/// <returns>A signature for the specified hash.</returns>
		/// <exception cref="LanviFenException">Thrown when a (potentially) transient error occured; an immediate retry will not succeed but the retry after a few minutes might.</exception>
		public byte[] SignHash(byte[] rawHash, string hashAlg)
		{
			if (!IsSha1(hashAlg))
			{
				throw new ArgumentException(Resources.EID_OnlySha1Supported, hashAlg);
			}

			int count = 0;
			CryptokiHelper helper = new CryptokiHelper();
			helper.Open();
			using (helper)
			{
				count = helper.LoadObjects(ClassId.Certificate, AttributeId.Label, this.label);
				if (count < 1)
				{
					throw new LanviFenException(Resources.Cryptoki_FindCertsEmpty);
				}

				Info info;
				// The returned Info is never read, so this call only queries the library.
				NativeMethods.C_GetInfo(out info);

				byte id = helper.GetObjectByteAttribute(0, AttributeId.Id);
				count = helper.LoadObjects(ClassId.PrivateKey, AttributeId.Id, id);
				if (count < 1)
				{
					throw new LanviFenException(Resources.Cryptoki_FindKeyEmpty);
				}

				// RawHash tells the helper that the input is already a digest, so it is signed
				// without hashing it again.
				return helper.Sign(0, rawHash, DataType.RawHash);
			}
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="rgb"></param>
		/// <returns></returns>
		/// <exception cref="NotSupportedException"><b>Always</b>; this method is not implemented for citizen cards.</exception>
		public override byte[] DecryptValue(byte[] rgb)
		{
			// The card only signs. Raw RSA encrypt and decrypt always throw.
			throw new NotSupportedException(Resources.EID_NotSupportedByEid);
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="rgb"></param>
		/// <returns></returns>
		/// <exception cref="NotSupportedException"><b>Always</b>; this method is not implemented for citizen cards.</exception>
		public override byte[] EncryptValue(byte[] rgb)
		{
			throw new NotSupportedException(Resources.EID_NotSupportedByEid);
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="includePrivateParameters"></param>
		/// <returns></returns>
		/// <exception cref="NotImplementedException"><b>Always</b>.</exception>
		public override RSAParameters ExportParameters(bool includePrivateParameters)
		{
            throw new NotImplementedException(Resources.NotImplemented);
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="parameters"></param>
		/// <exception cref="NotImplementedException"><b>Always</b>.</exception>
		public override void ImportParameters(RSAParameters parameters)
		{
            throw new NotImplementedException(Resources.NotImplemented);
		}

		/// <summary>
		/// This method doesn't do anything.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Not applicable.
		/// </summary>
		/// <exception cref="InvalidOperationException"><b>Always</b>.</exception>
		public override string KeyExchangeAlgorithm
		{
			get
			{
				throw new InvalidOperationException(Resources.NotImplemented);
			}
		}

        /// <summary>
        /// The URI of the algorithm.
        /// </summary>
        public override string SignatureAlgorithm
        {
            get
            {
                // URI is taken from RFC 3275.
                return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
            }
        }
	}
}
