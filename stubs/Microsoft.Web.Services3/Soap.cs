// Stand-in for Microsoft WSE 3.0 (Microsoft.Web.Services3.dll): the SOAP envelope that the
// filters work on, its context with the client credentials, the filter base and the exception
// raised when a reply cannot be processed.
using System;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
	/// <summary>A SOAP message held as an XML document, with the context of the call.</summary>
	public class SoapEnvelope : XmlDocument
	{
		private readonly SoapContext context = new SoapContext();

		public SoapEnvelope()
		{
			PreserveWhitespace = true;
		}

		public SoapContext Context
		{
			get { return context; }
		}

		public XmlElement Envelope
		{
			get { return DocumentElement; }
		}

		public XmlElement Body
		{
			get { return Child("Body"); }
		}

		/// <summary>The soap:Header element, made (before the Body) when absent.</summary>
		public XmlElement Header
		{
			get
			{
				XmlElement header = Child("Header");
				if (header == null)
				{
					header = CreateElement(Envelope.Prefix, "Header", Envelope.NamespaceURI);
					Envelope.InsertBefore(header, Envelope.FirstChild);
				}
				return header;
			}
		}

		private XmlElement Child(string localName)
		{
			foreach (XmlNode node in Envelope.ChildNodes)
				if (node is XmlElement && node.LocalName == localName && node.NamespaceURI == Envelope.NamespaceURI)
					return (XmlElement)node;
			return null;
		}
	}

	/// <summary>What a filter knows of the call besides the envelope.</summary>
	public class SoapContext
	{
		private readonly SoapCredentials credentials = new SoapCredentials();

		public SoapCredentials Credentials
		{
			get { return credentials; }
		}
	}

	/// <summary>The tokens given to the proxy for the parties of the message.</summary>
	public class SoapCredentials
	{
		private readonly PartyCredentials ultimateReceiver = new PartyCredentials();

		public PartyCredentials UltimateReceiver
		{
			get { return ultimateReceiver; }
		}
	}

	public class PartyCredentials
	{
		internal SecurityToken ClientToken;

		public T GetClientToken<T>() where T : SecurityToken
		{
			return ClientToken as T;
		}
	}

	/// <summary>A step that reads or changes a SOAP envelope on its way out or in.</summary>
	public abstract class SoapFilter
	{
		public abstract void ProcessMessage(SoapEnvelope envelope);
	}

	/// <summary>Raised by the proxy when the filters reject or cannot read a reply.</summary>
	[Serializable]
	public class ResponseProcessingException : Exception
	{
		public ResponseProcessingException(string message, Exception inner) : base(message, inner) { }
	}
}
