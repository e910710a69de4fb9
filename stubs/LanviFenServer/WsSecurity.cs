// Part of the stand-in for the LanviFen care-provider services: the WS-Security check of the
// sync and async requests (username token, session certificate registered through XKMS2 and
// valid now, signature made with it over Timestamp and Body, timestamp not expired).
using System;
using System.Security;
using System.Security.Cryptography;
using System.Xml;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;

namespace LanviFenServer
{
	public static class WsSecurity
	{
		/// <summary>Accepted clock difference between client and service.</summary>
		static readonly TimeSpan Skew = TimeSpan.FromMinutes(5);

		/// <summary>
		/// Throws unless the envelope's WS-Security header is valid. The envelope must have been
		/// loaded with whitespace preserved, as signed.
		/// </summary>
		public static void Check(XmlDocument envelope)
		{
			SoapEnvelope copy = new SoapEnvelope();
			copy.XmlResolver = null;
			copy.LoadXml(envelope.OuterXml);
			new ServiceInputFilter().ProcessMessage(copy);
		}

		class ServiceInputFilter : ReceiveSecurityFilter
		{
			public ServiceInputFilter() : base(string.Empty, false)
			{
			}

			public override void ValidateMessageSecurity(SoapEnvelope envelope, Security security)
			{
				bool username = false;
				foreach (SecurityToken token in security.Tokens)
					username |= token is UsernameToken;
				if (!username)
					throw new SecurityException("WS-Security: no UsernameToken.");

				if (!security.Created.HasValue || !security.Expires.HasValue)
					throw new SecurityException("WS-Security: no Timestamp.");
				DateTime now = DateTime.UtcNow;
				if (security.Created.Value > now + Skew || security.Expires.Value < now - Skew)
					throw new SecurityException("WS-Security: the message has expired.");

				const SignatureOptions required = SignatureOptions.IncludeTimestamp | SignatureOptions.IncludeSoapBody;
				foreach (MessageSignature signature in security.Elements)
				{
					X509SecurityToken x509 = signature.SigningToken as X509SecurityToken;
					if (x509 == null || (signature.SignatureOptions & required) != required)
						continue;
					if (SessionKeys.Valid((RSA)x509.Certificate.PublicKey.Key) == null)
						throw new SecurityException("WS-Security: the certificate's key is not a registered session key, or no longer valid.");
					return;
				}
				throw new SecurityException("WS-Security: no signature over Timestamp and Body with an X.509 token.");
			}
		}
	}
}
