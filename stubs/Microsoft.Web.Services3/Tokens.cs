// Stand-in for Microsoft WSE 3.0 (Microsoft.Web.Services3.dll): the security tokens a
// WS-Security header carries (username token, X.509 certificate as BinarySecurityToken).
using System;
using System.Collections.ObjectModel;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Microsoft.Web.Services3.Security;

namespace Microsoft.Web.Services3.Security.Tokens
{
	public abstract class SecurityToken
	{
		private string id = "SecurityToken-" + Guid.NewGuid().ToString("D");

		/// <summary>The wsu:Id of the token's element in the security header.</summary>
		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>The token's element for a security header of the document.</summary>
		internal abstract XmlElement GetXml(XmlDocument document);
	}

	public class SecurityTokenCollection : Collection<SecurityToken>
	{
	}

	/// <summary>A user name with its password, sent as text.</summary>
	public class UsernameToken : SecurityToken
	{
		private readonly string username;
		private readonly string password;

		public UsernameToken(string username, string password)
		{
			this.username = username;
			this.password = password;
		}

		public string Username
		{
			get { return username; }
		}

		public string Password
		{
			get { return password; }
		}

		internal override XmlElement GetXml(XmlDocument document)
		{
			XmlElement token = document.CreateElement(WSSecurity.Prefix, "UsernameToken", WSSecurity.Namespace);
			WSSecurity.SetId(token, Id);
			XmlElement user = document.CreateElement(WSSecurity.Prefix, "Username", WSSecurity.Namespace);
			user.InnerText = username ?? "";
			token.AppendChild(user);
			XmlElement pass = document.CreateElement(WSSecurity.Prefix, "Password", WSSecurity.Namespace);
			pass.SetAttribute("Type", WSSecurity.PasswordTextType);
			pass.InnerText = password ?? "";
			token.AppendChild(pass);
			return token;
		}
	}

	/// <summary>An X.509 certificate; when it holds its private key, it can sign.</summary>
	public class X509SecurityToken : SecurityToken
	{
		private readonly X509Certificate2 certificate;

		public X509SecurityToken(X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			this.certificate = certificate;
		}

		public X509Certificate2 Certificate
		{
			get { return certificate; }
		}

		internal override XmlElement GetXml(XmlDocument document)
		{
			XmlElement token = document.CreateElement(WSSecurity.Prefix, "BinarySecurityToken", WSSecurity.Namespace);
			token.SetAttribute("ValueType", WSSecurity.X509v3Type);
			token.SetAttribute("EncodingType", WSSecurity.Base64Type);
			WSSecurity.SetId(token, Id);
			token.InnerText = Convert.ToBase64String(certificate.RawData);
			return token;
		}
	}
}
