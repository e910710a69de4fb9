using System;
using System.Security.Cryptography;

namespace LanviFen.Client.Eid
{
	/// <summary>
	/// Represents a workaround for an bug in Belgian eID Middleware v2.x, v3.x of the Middleware has this bug fixed
	/// </summary>
	[Obsolete("This is a workaround for an bug in Belgian eID Middleware v2.x, v3.x of the Middleware has this bug fixed")]
	public class RSAPKCS1SHA1SignatureDescription : SignatureDescription
	{
		/// <summary>
		/// Represents a workaround for an bug in Belgian eID Middleware v2.x, v3.x of the Middleware has this bug fixed
		/// </summary>
		public RSAPKCS1SHA1SignatureDescription()
		{
			// These are CryptoConfig type names. CreateDeformatter resolves DeformatterAlgorithm
			// by name.
			KeyAlgorithm = "System.Security.Cryptography.RSACryptoServiceProvider";
			DigestAlgorithm = "System.Security.Cryptography.SHA1CryptoServiceProvider";
			DeformatterAlgorithm = "System.Security.Cryptography.RSAPKCS1SignatureDeformatter";
			// CreateFormatter below builds its formatter directly and never reads this name.
			FormatterAlgorithm = "LanviFen.Client.eID.RSAPKCS1SignatureFormatter";
		}

		/// <summary>
		/// Work around for Belgian eid
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
		{
			// The hash is fixed to SHA1 whatever algorithm the key was created with, to match this
			// SHA1 signature description.
			AsymmetricSignatureFormatter item = new RSAPKCS1SignatureFormatter();
			item.SetKey(key);
			item.SetHashAlgorithm("SHA1");
			return item;
		}

		/// <summary>
		/// Work around for Belgian eid
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
		{
			AsymmetricSignatureDeformatter item = (AsymmetricSignatureDeformatter) CryptoConfig.CreateFromName(DeformatterAlgorithm);
			item.SetKey(key);
			item.SetHashAlgorithm("SHA1");
			return item;
		}
	}
}
