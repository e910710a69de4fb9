// Part of the stand-in for the LanviFen care-provider services: the XKMS2 key registration
// (/lanvifen-ws/care-provider/xkms2). A RegisterRequest is accepted when its
// KeyBindingAuthentication signature verifies with the certificate of its KeyInfo and its
// ProofOfPossession signature with the RSAKeyValue of the PrototypeKeyBinding, both over that
// key binding; the key is then kept with the validity asked for. A binding whose validity is
// empty is refused (Sender/Refused); a signature that does not verify gives a SOAP fault.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Web.Services.Protocols;
using System.Xml;

namespace LanviFenServer
{
	public static class Xkms2Service
	{
		public const string XkmsNs = "http://www.w3.org/2002/03/xkms#";

		public static XmlDocument Handle(XmlDocument envelope)
		{
			XmlNamespaceManager ns = new XmlNamespaceManager(envelope.NameTable);
			ns.AddNamespace("soap", Program.SoapNs);
			ns.AddNamespace("xkms", XkmsNs);
			ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);

			XmlElement request = envelope.SelectSingleNode("/soap:Envelope/soap:Body/xkms:RegisterRequest", ns) as XmlElement;
			if (request == null)
				throw ClientFault("No xkms2 RegisterRequest in the SOAP body.");
			XmlElement binding = request.SelectSingleNode("xkms:PrototypeKeyBinding", ns) as XmlElement;
			XmlElement keyValue = binding == null ? null : binding.SelectSingleNode("ds:KeyInfo/ds:KeyValue[ds:RSAKeyValue]", ns) as XmlElement;
			XmlElement authSignature = request.SelectSingleNode("xkms:Authentication/xkms:KeyBindingAuthentication/ds:Signature", ns) as XmlElement;
			XmlElement possessionSignature = request.SelectSingleNode("xkms:ProofOfPossession/ds:Signature", ns) as XmlElement;
			if (keyValue == null || authSignature == null || possessionSignature == null || binding.GetAttribute("Id").Length == 0)
				throw ClientFault("The RegisterRequest lacks its key binding, RSA key value or signatures.");
			string bindingUri = "#" + binding.GetAttribute("Id");

			// KeyBindingAuthentication: signed by the citizen's Authentication certificate.
			SignedXml authentication = Load(envelope, authSignature, bindingUri);
			X509Certificate2 citizen = null;
			foreach (KeyInfoClause clause in authentication.KeyInfo)
			{
				KeyInfoX509Data data = clause as KeyInfoX509Data;
				if (data != null && data.Certificates != null && data.Certificates.Count > 0)
					citizen = (X509Certificate2)data.Certificates[0];
			}
			if (citizen == null)
				throw ClientFault("The KeyBindingAuthentication signature carries no certificate.");
			if (!authentication.CheckSignature(citizen.PublicKey.Key))
				throw ClientFault("The KeyBindingAuthentication signature does not verify.");

			// ProofOfPossession: signed by the session key being registered.
			RSA sessionKey = new RSACryptoServiceProvider();
			RSAKeyValue rsaKeyValue = new RSAKeyValue();
			rsaKeyValue.LoadXml(keyValue);
			sessionKey.ImportParameters(rsaKeyValue.Key.ExportParameters(false));
			if (!Load(envelope, possessionSignature, bindingUri).CheckSignature(sessionKey))
				throw ClientFault("The ProofOfPossession signature does not verify.");

			XmlElement validity = binding.SelectSingleNode("xkms:ValidityInterval", ns) as XmlElement;
			DateTime notBefore, notOnOrAfter;
			if (validity == null
				|| !TryParse(validity.GetAttribute("NotBefore"), out notBefore)
				|| !TryParse(validity.GetAttribute("NotOnOrAfter"), out notOnOrAfter)
				|| notOnOrAfter <= notBefore)
				return Result(request, "Sender", "Refused", null, DateTime.MinValue, DateTime.MinValue);

			SessionKeys.Register(sessionKey, notBefore, notOnOrAfter);
			return Result(request, "Success", null, binding.SelectSingleNode("ds:KeyInfo", ns) as XmlElement, notBefore, notOnOrAfter);
		}

		/// <summary>The signature, which must reference the key binding only.</summary>
		static SignedXml Load(XmlDocument envelope, XmlElement signature, string bindingUri)
		{
			SignedXml signedXml = new SignedXml(envelope);
			signedXml.LoadXml(signature);
			if (signedXml.SignedInfo.References.Count != 1 || ((Reference)signedXml.SignedInfo.References[0]).Uri != bindingUri)
				throw ClientFault("A signature does not cover the PrototypeKeyBinding.");
			return signedXml;
		}

		static bool TryParse(string value, out DateTime time)
		{
			DateTimeOffset offset;
			bool parsed = DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out offset);
			time = parsed ? offset.UtcDateTime : DateTime.MinValue;
			return parsed;
		}

		static SoapException ClientFault(string message)
		{
			return new SoapException(message, SoapException.ClientFaultCode);
		}

		/// <summary>SOAP 1.1 RegisterResult; a success holds the key binding, Valid, with its validity (times with offset).</summary>
		static XmlDocument Result(XmlElement request, string major, string minor, XmlElement keyInfo, DateTime notBefore, DateTime notOnOrAfter)
		{
			XmlElement body;
			XmlDocument reply = Program.Envelope(out body);
			XmlElement result = reply.CreateElement("xkms2", "RegisterResult", XkmsNs);
			body.AppendChild(result);
			result.SetAttribute("Id", "ID-" + Guid.NewGuid());
			result.SetAttribute("Service", request.GetAttribute("Service"));
			result.SetAttribute("RequestId", request.GetAttribute("Id"));
			result.SetAttribute("ResultMajor", XkmsNs + major);
			if (minor != null)
				result.SetAttribute("ResultMinor", XkmsNs + minor);
			if (keyInfo == null)
				return reply;

			XmlElement keyBinding = reply.CreateElement("xkms2", "KeyBinding", XkmsNs);
			result.AppendChild(keyBinding);
			keyBinding.SetAttribute("Id", "ID-" + Guid.NewGuid());
			keyBinding.AppendChild(reply.ImportNode(keyInfo, true));
			XmlElement usage = reply.CreateElement("xkms2", "KeyUsage", XkmsNs);
			usage.InnerText = XkmsNs + "Signature";
			keyBinding.AppendChild(usage);
			XmlElement validity = reply.CreateElement("xkms2", "ValidityInterval", XkmsNs);
			validity.SetAttribute("NotBefore", Time(notBefore));
			validity.SetAttribute("NotOnOrAfter", Time(notOnOrAfter));
			keyBinding.AppendChild(validity);
			XmlElement status = reply.CreateElement("xkms2", "Status", XkmsNs);
			status.SetAttribute("StatusValue", XkmsNs + "Valid");
			keyBinding.AppendChild(status);
			return reply;
		}

		static string Time(DateTime utc)
		{
			return new DateTimeOffset(utc, TimeSpan.Zero).ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture);
		}
	}
}
