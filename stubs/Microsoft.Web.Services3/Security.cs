// Stand-in for Microsoft WSE 3.0 (Microsoft.Web.Services3.dll): the WS-Security header
// (Timestamp, tokens, XML signature) written by the send filter and read and verified by the
// receive filter.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Security
{
	[Flags]
	public enum SignatureOptions
	{
		IncludeNone = 0,
		IncludeSoapBody = 1,
		IncludeTimestamp = 2
	}

	/// <summary>A signature of the header: the token that signs and what it covers.</summary>
	public class MessageSignature
	{
		private readonly SecurityToken signingToken;
		private SignatureOptions signatureOptions;
		private readonly List<SecurityToken> signedTokens = new List<SecurityToken>();

		public MessageSignature(SecurityToken signingToken)
		{
			this.signingToken = signingToken;
		}

		public SecurityToken SigningToken
		{
			get { return signingToken; }
		}

		public SignatureOptions SignatureOptions
		{
			get { return signatureOptions; }
			set { signatureOptions = value; }
		}

		/// <summary>Tokens of the header that the signature also covers.</summary>
		public List<SecurityToken> SignedTokens
		{
			get { return signedTokens; }
		}
	}

	/// <summary>The content of a wsse:Security header.</summary>
	public class Security
	{
		private readonly string actor;
		private readonly SecurityTokenCollection tokens = new SecurityTokenCollection();
		private readonly Collection<MessageSignature> elements = new Collection<MessageSignature>();
		internal bool IncludeTimestamp;
		private DateTime? created;
		private DateTime? expires;

		public Security(string actor)
		{
			this.actor = actor ?? "";
		}

		public SecurityTokenCollection Tokens
		{
			get { return tokens; }
		}

		public Collection<MessageSignature> Elements
		{
			get { return elements; }
		}

		/// <summary>wsu:Timestamp Created (UTC), null when the header has no timestamp.</summary>
		public DateTime? Created
		{
			get { return created; }
		}

		/// <summary>wsu:Timestamp Expires (UTC), null when absent.</summary>
		public DateTime? Expires
		{
			get { return expires; }
		}

		#region Writing
		/// <summary>
		/// Adds the header to the envelope: Timestamp (five minutes), the tokens, then each
		/// signature, computed over the parts it covers with its token's private key.
		/// </summary>
		internal void WriteTo(SoapEnvelope envelope)
		{
			XmlElement header = envelope.CreateElement(WSSecurity.Prefix, "Security", WSSecurity.Namespace);
			header.SetAttribute("xmlns:" + WSSecurity.UtilityPrefix, WSSecurity.UtilityNamespace);
			XmlAttribute mustUnderstand = envelope.CreateAttribute(envelope.Envelope.Prefix, "mustUnderstand", envelope.Envelope.NamespaceURI);
			mustUnderstand.Value = "1";
			header.Attributes.Append(mustUnderstand);
			if (actor.Length > 0)
			{
				XmlAttribute actorAttribute = envelope.CreateAttribute(envelope.Envelope.Prefix, "actor", envelope.Envelope.NamespaceURI);
				actorAttribute.Value = actor;
				header.Attributes.Append(actorAttribute);
			}
			envelope.Header.AppendChild(header);

			string timestampId = null;
			if (IncludeTimestamp)
			{
				created = DateTime.UtcNow;
				expires = created.Value.AddMinutes(5);
				timestampId = "Timestamp-" + Guid.NewGuid().ToString("D");
				XmlElement timestamp = envelope.CreateElement(WSSecurity.UtilityPrefix, "Timestamp", WSSecurity.UtilityNamespace);
				WSSecurity.SetId(timestamp, timestampId);
				AppendTime(timestamp, "Created", created.Value);
				AppendTime(timestamp, "Expires", expires.Value);
				header.AppendChild(timestamp);
			}

			foreach (SecurityToken token in tokens)
				header.AppendChild(token.GetXml(envelope));

			foreach (MessageSignature signature in elements)
				header.AppendChild(Sign(envelope, signature, timestampId));
		}

		private static void AppendTime(XmlElement timestamp, string name, DateTime value)
		{
			XmlElement e = timestamp.OwnerDocument.CreateElement(WSSecurity.UtilityPrefix, name, WSSecurity.UtilityNamespace);
			e.InnerText = XmlConvert.ToString(value, "yyyy-MM-ddTHH:mm:ssZ");
			timestamp.AppendChild(e);
		}

		private XmlElement Sign(SoapEnvelope envelope, MessageSignature signature, string timestampId)
		{
			X509SecurityToken token = signature.SigningToken as X509SecurityToken;
			// This stub signs only with an X.509 token whose certificate holds its private key;
			// WSE 3.0 can also sign with other kinds of token, such as a username token.
			if (token == null || !token.Certificate.HasPrivateKey)
				throw new InvalidOperationException("The signing token must be an X.509 certificate holding its private key.");
			if (!tokens.Contains(token))
				throw new InvalidOperationException("The signing token must be one of the header's tokens.");

			WSSecuritySignedXml signedXml = new WSSecuritySignedXml(envelope);
			signedXml.SigningKey = token.Certificate.PrivateKey;
			signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
			signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

			if ((signature.SignatureOptions & SignatureOptions.IncludeTimestamp) != 0 && timestampId != null)
				AddReference(signedXml, timestampId);
			if ((signature.SignatureOptions & SignatureOptions.IncludeSoapBody) != 0)
			{
				string bodyId = WSSecurity.GetId(envelope.Body);
				if (bodyId.Length == 0)
				{
					bodyId = "Id-" + Guid.NewGuid().ToString("D");
					WSSecurity.SetId(envelope.Body, bodyId);
				}
				AddReference(signedXml, bodyId);
			}
			foreach (SecurityToken signed in signature.SignedTokens)
				AddReference(signedXml, signed.Id);

			XmlElement reference = envelope.CreateElement(WSSecurity.Prefix, "SecurityTokenReference", WSSecurity.Namespace);
			XmlElement uri = envelope.CreateElement(WSSecurity.Prefix, "Reference", WSSecurity.Namespace);
			uri.SetAttribute("URI", "#" + token.Id);
			uri.SetAttribute("ValueType", WSSecurity.X509v3Type);
			reference.AppendChild(uri);
			signedXml.KeyInfo = new KeyInfo();
			signedXml.KeyInfo.AddClause(new KeyInfoNode(reference));

			signedXml.ComputeSignature();
			return (XmlElement)envelope.ImportNode(signedXml.GetXml(), true);
		}

		private static void AddReference(SignedXml signedXml, string id)
		{
			Reference reference = new Reference("#" + id);
			reference.DigestMethod = SignedXml.XmlDsigSHA1Url;
			reference.AddTransform(new XmlDsigExcC14NTransform());
			signedXml.AddReference(reference);
		}
		#endregion

		#region Reading
		/// <summary>
		/// Reads the envelope's security header for the actor: timestamp, tokens and signatures.
		/// Each signature must verify with the X.509 token its KeyInfo refers to. The header is
		/// then taken out of the envelope, as understood. No header gives an empty Security.
		/// </summary>
		internal static Security ReadFrom(SoapEnvelope envelope, string actor)
		{
			Security security = new Security(actor);
			XmlElement header = null;
			foreach (XmlNode soapHeader in envelope.Envelope.ChildNodes)
			{
				if (soapHeader.LocalName != "Header" || soapHeader.NamespaceURI != envelope.Envelope.NamespaceURI)
					continue;
				foreach (XmlNode node in soapHeader.ChildNodes)
				{
					XmlElement e = node as XmlElement;
					if (e != null && e.LocalName == "Security" && e.NamespaceURI == WSSecurity.Namespace
						&& e.GetAttribute("actor", envelope.Envelope.NamespaceURI) == security.actor)
						header = e;
				}
			}
			if (header == null)
				return security;

			string timestampId = null;
			List<XmlElement> signatures = new List<XmlElement>();
			foreach (XmlNode node in header.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null)
					continue;
				if (e.LocalName == "Timestamp" && e.NamespaceURI == WSSecurity.UtilityNamespace)
				{
					timestampId = WSSecurity.GetId(e);
					// This stub only records Created and Expires from the timestamp, so an expired
					// message is still accepted; WSE 3.0 rejects a message whose timestamp has
					// expired.
					security.created = ReadTime(e, "Created");
					security.expires = ReadTime(e, "Expires");
				}
				else if (e.LocalName == "UsernameToken" && e.NamespaceURI == WSSecurity.Namespace)
				{
					// This stub only copies the user name and password into the token; WSE 3.0
					// passes a received username token to its token manager, which by default
					// checks it against a Windows account.
					UsernameToken token = new UsernameToken(ChildText(e, "Username"), ChildText(e, "Password"));
					token.Id = WSSecurity.GetId(e);
					security.tokens.Add(token);
				}
				else if (e.LocalName == "BinarySecurityToken" && e.NamespaceURI == WSSecurity.Namespace
					&& e.GetAttribute("ValueType") == WSSecurity.X509v3Type)
				{
					// This stub accepts the certificate as given and checks only that the
					// signature matches its key; WSE 3.0's X.509 token manager also verifies the
					// certificate's trust chain by default.
					X509SecurityToken token = new X509SecurityToken(new X509Certificate2(Convert.FromBase64String(e.InnerText.Trim())));
					token.Id = WSSecurity.GetId(e);
					security.tokens.Add(token);
				}
				else if (e.LocalName == "Signature" && e.NamespaceURI == SignedXml.XmlDsigNamespaceUrl)
					signatures.Add(e);
			}

			string bodyId = WSSecurity.GetId(envelope.Body);
			foreach (XmlElement e in signatures)
				security.elements.Add(security.Verify(envelope, e, timestampId, bodyId));

			header.ParentNode.RemoveChild(header);
			return security;
		}

		private MessageSignature Verify(SoapEnvelope envelope, XmlElement element, string timestampId, string bodyId)
		{
			WSSecuritySignedXml signedXml = new WSSecuritySignedXml(envelope);
			signedXml.LoadXml(element);

			XmlNamespaceManager ns = new XmlNamespaceManager(envelope.NameTable);
			ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
			ns.AddNamespace("wsse", WSSecurity.Namespace);
			XmlElement uri = element.SelectSingleNode("ds:KeyInfo/wsse:SecurityTokenReference/wsse:Reference", ns) as XmlElement;
			X509SecurityToken token = uri == null ? null : FindToken(uri.GetAttribute("URI").TrimStart('#')) as X509SecurityToken;
			if (token == null)
				throw new System.Security.SecurityException("The signature does not refer to an X.509 token of the header.");
			if (!signedXml.CheckSignature(token.Certificate.PublicKey.Key))
				throw new System.Security.SecurityException("The message signature is not valid.");

			MessageSignature signature = new MessageSignature(token);
			foreach (Reference reference in signedXml.SignedInfo.References)
			{
				string id = reference.Uri.TrimStart('#');
				if (id.Length == 0)
					continue;
				if (id == timestampId)
					signature.SignatureOptions |= SignatureOptions.IncludeTimestamp;
				else if (id == bodyId)
					signature.SignatureOptions |= SignatureOptions.IncludeSoapBody;
			}
			return signature;
		}

		private SecurityToken FindToken(string id)
		{
			foreach (SecurityToken token in tokens)
				if (token.Id == id)
					return token;
			return null;
		}

		private static DateTime? ReadTime(XmlElement timestamp, string name)
		{
			string text = ChildText(timestamp, name);
			if (text == null)
				return null;
			return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}

		private static string ChildText(XmlElement parent, string localName)
		{
			foreach (XmlNode node in parent.ChildNodes)
				if (node is XmlElement && node.LocalName == localName)
					return node.InnerText;
			return null;
		}
		#endregion
	}

	/// <summary>The filter that writes the security header of an outgoing message.</summary>
	public abstract class SendSecurityFilter : SoapFilter
	{
		private readonly string actor;

		protected SendSecurityFilter(string actor, bool clientSide)
		{
			this.actor = actor;
		}

		public abstract void SecureMessage(SoapEnvelope envelope, Security security);

		public override void ProcessMessage(SoapEnvelope envelope)
		{
			Security security = new Security(actor);
			SecureMessage(envelope, security);
			security.WriteTo(envelope);
		}
	}

	/// <summary>The filter that reads and verifies the security header of an incoming message.</summary>
	public abstract class ReceiveSecurityFilter : SoapFilter
	{
		private readonly string actor;

		protected ReceiveSecurityFilter(string actor, bool clientSide)
		{
			this.actor = actor;
		}

		public abstract void ValidateMessageSecurity(SoapEnvelope envelope, Security security);

		public override void ProcessMessage(SoapEnvelope envelope)
		{
			Security security = Security.ReadFrom(envelope, actor);
			ValidateMessageSecurity(envelope, security);
		}
	}

	/// <summary>Names of WS-Security 1.0 and the wsu:Id handling.</summary>
	internal static class WSSecurity
	{
		internal const string Prefix = "wsse";
		internal const string Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
		internal const string UtilityPrefix = "wsu";
		internal const string UtilityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
		internal const string X509v3Type = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";
		internal const string Base64Type = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";
		internal const string PasswordTextType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

		internal static void SetId(XmlElement element, string id)
		{
			XmlAttribute attribute = element.OwnerDocument.CreateAttribute(UtilityPrefix, "Id", UtilityNamespace);
			attribute.Value = id;
			element.Attributes.Append(attribute);
		}

		internal static string GetId(XmlElement element)
		{
			return element == null ? "" : element.GetAttribute("Id", UtilityNamespace);
		}
	}

	/// <summary>SignedXml that also finds the elements a reference names by wsu:Id.</summary>
	internal class WSSecuritySignedXml : SignedXml
	{
		public WSSecuritySignedXml(XmlDocument document) : base(document) { }

		public override XmlElement GetIdElement(XmlDocument document, string idValue)
		{
			XmlElement found = null;
			foreach (XmlNode node in document.SelectNodes("//*[@*[local-name()='Id']]"))
			{
				XmlElement e = (XmlElement)node;
				if (e.GetAttribute("Id", WSSecurity.UtilityNamespace) == idValue)
				{
					if (found != null)
						throw new CryptographicException("The id " + idValue + " is not unique.");
					found = e;
				}
			}
			return found ?? base.GetIdElement(document, idValue);
		}
	}
}
