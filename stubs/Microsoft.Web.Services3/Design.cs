// Stand-in for Microsoft WSE 3.0 (Microsoft.Web.Services3.dll): policies, assertions that make
// the filters, the username token provider, and the message protection that writes the
// WS-Security signature.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Design
{
	/// <summary>An ordered list of assertions applied to every message of a proxy.</summary>
	public class Policy
	{
		private readonly Collection<PolicyAssertion> assertions = new Collection<PolicyAssertion>();

		public Policy(PolicyAssertion[] assertions)
		{
			foreach (PolicyAssertion a in assertions)
				this.assertions.Add(a);
		}

		public Collection<PolicyAssertion> Assertions
		{
			get { return assertions; }
		}
	}

	/// <summary>Passed to an assertion when it makes a filter.</summary>
	public class FilterCreationContext
	{
	}

	/// <summary>One requirement of a policy; it makes the filters for each direction and side.</summary>
	public abstract class PolicyAssertion
	{
		public abstract SoapFilter CreateClientInputFilter(FilterCreationContext context);
		public abstract SoapFilter CreateClientOutputFilter(FilterCreationContext context);
		public abstract SoapFilter CreateServiceInputFilter(FilterCreationContext context);
		public abstract SoapFilter CreateServiceOutputFilter(FilterCreationContext context);

		public virtual void ReadXml(XmlReader reader, IDictionary<string, Type> extensions)
		{
		}

		public virtual void WriteXml(XmlWriter writer)
		{
		}
	}

	/// <summary>Gives the username token built from a user name and password.</summary>
	public class UsernameTokenProvider
	{
		private string username;
		private string password;

		public UsernameTokenProvider()
		{
		}

		public UsernameTokenProvider(string username, string password)
		{
			this.username = username;
			this.password = password;
		}

		public string Username
		{
			get { return username; }
			set { username = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public UsernameToken GetToken()
		{
			return new UsernameToken(username, password);
		}
	}

	public enum MessageProtectionOrder
	{
		SignBeforeEncrypt,
		SignBeforeEncryptAndEncryptSignature,
		EncryptBeforeSign
	}

	/// <summary>What is signed (and encrypted) in a message, and the call that does it.</summary>
	public class MessageProtectionRequirements
	{
		private bool encryptBody;
		private SignatureOptions signatureOptions = SignatureOptions.IncludeTimestamp | SignatureOptions.IncludeSoapBody;

		public bool EncryptBody
		{
			get { return encryptBody; }
			set { encryptBody = value; }
		}

		public SignatureOptions SignatureOptions
		{
			get { return signatureOptions; }
			set { signatureOptions = value; }
		}

		/// <summary>
		/// Asks the security header to carry a timestamp (when the options include it) and a
		/// signature made with the client token's private key over the parts the options name and
		/// over the signed supporting tokens. The signature itself is computed when the header is
		/// written, once the message is complete. This stand-in does no encryption: an encrypting
		/// token or EncryptBody is refused.
		/// </summary>
		public void Protect(SoapEnvelope envelope, Security.Security security, SecurityToken clientToken,
			SecurityToken serviceToken, bool requireDerivedKeys, MessageProtectionOrder order,
			bool requireSignatureConfirmation, SecurityToken encryptingToken,
			SecurityToken[] signedSupportingTokens, SecurityToken[] encryptedSupportingTokens)
		{
			if (envelope == null)
				throw new ArgumentNullException("envelope");
			if (security == null)
				throw new ArgumentNullException("security");
			if (encryptBody || serviceToken != null || encryptingToken != null || encryptedSupportingTokens != null)
				throw new NotSupportedException("Encryption is not available in this WSE 3.0 stand-in.");
			if (clientToken == null)
				return;

			if ((signatureOptions & SignatureOptions.IncludeTimestamp) != 0)
				security.IncludeTimestamp = true;
			MessageSignature signature = new MessageSignature(clientToken);
			signature.SignatureOptions = signatureOptions;
			if (signedSupportingTokens != null)
				signature.SignedTokens.AddRange(signedSupportingTokens);
			security.Elements.Add(signature);
		}
	}
}
