// Stand-in for Microsoft WSE 3.0 (Microsoft.Web.Services3.dll): the SOAP client proxy base that
// runs its policy's client output filters on the outgoing envelope and the client input filters
// on the reply.
using System;
using System.IO;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		private Policy policy;
		private SecurityToken clientToken;

		public void SetPolicy(Policy policy)
		{
			this.policy = policy;
		}

		public void SetClientCredential<T>(T token) where T : SecurityToken
		{
			clientToken = token;
		}

		private SoapEnvelope NewEnvelope()
		{
			SoapEnvelope envelope = new SoapEnvelope();
			envelope.XmlResolver = null;
			envelope.Context.Credentials.UltimateReceiver.ClientToken = clientToken;
			return envelope;
		}

		/// <summary>The message is serialized into a buffer; once complete it goes through the output filters.</summary>
		protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
		{
			// Without a policy, this stub sends the message as plain SOAP with nothing added; a
			// WSE 3.0 proxy still adds WS-Addressing headers to the message.
			if (policy == null)
				return base.GetWriterForMessage(message, bufferSize);
			return new EnvelopeWriter(this, message);
		}

		private void SendEnvelope(MemoryStream buffer, SoapClientMessage message)
		{
			SoapEnvelope envelope = NewEnvelope();
			buffer.Position = 0;
			envelope.Load(buffer);
			foreach (PolicyAssertion assertion in policy.Assertions)
			{
				SoapFilter filter = assertion.CreateClientOutputFilter(new FilterCreationContext());
				if (filter != null)
					filter.ProcessMessage(envelope);
			}
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = RequestEncoding ?? new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(message.Stream, settings))
				envelope.Save(writer);
		}

		/// <summary>The reply goes through the input filters before it is deserialized; a failure there is a ResponseProcessingException.</summary>
		protected override XmlReader GetReaderForMessage(SoapClientMessage message, int bufferSize)
		{
			if (policy == null)
				return base.GetReaderForMessage(message, bufferSize);
			SoapEnvelope envelope = NewEnvelope();
			try
			{
				envelope.Load(message.Stream);
				foreach (PolicyAssertion assertion in policy.Assertions)
				{
					SoapFilter filter = assertion.CreateClientInputFilter(new FilterCreationContext());
					if (filter != null)
						filter.ProcessMessage(envelope);
				}
			}
			catch (Exception ex)
			{
				throw new ResponseProcessingException("The response could not be processed: " + ex.Message, ex);
			}
			MemoryStream filtered = new MemoryStream();
			envelope.Save(filtered);
			filtered.Position = 0;
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			return XmlReader.Create(filtered, settings);
		}

		/// <summary>Buffers what the serializer writes; the end of the envelope element sends it.</summary>
		private class EnvelopeWriter : XmlWriter
		{
			private readonly WebServicesClientProtocol owner;
			private readonly SoapClientMessage message;
			private readonly MemoryStream buffer = new MemoryStream();
			private readonly XmlWriter inner;
			private int depth;
			private bool started;
			private bool sent;

			public EnvelopeWriter(WebServicesClientProtocol owner, SoapClientMessage message)
			{
				this.owner = owner;
				this.message = message;
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Encoding = new UTF8Encoding(false);
				inner = XmlWriter.Create(buffer, settings);
			}

			private void SendIfComplete()
			{
				if (started && depth == 0 && !sent)
				{
					sent = true;
					inner.Flush();
					owner.SendEnvelope(buffer, message);
				}
			}

			public override void Flush()
			{
				inner.Flush();
				SendIfComplete();
			}

			public override void Close()
			{
				Flush();
			}

			public override WriteState WriteState { get { return inner.WriteState; } }
			public override string LookupPrefix(string ns) { return inner.LookupPrefix(ns); }
			public override void WriteStartDocument() { inner.WriteStartDocument(); }
			public override void WriteStartDocument(bool standalone) { inner.WriteStartDocument(standalone); }
			public override void WriteEndDocument() { inner.WriteEndDocument(); depth = 0; }
			public override void WriteDocType(string name, string pubid, string sysid, string subset) { inner.WriteDocType(name, pubid, sysid, subset); }

			public override void WriteStartElement(string prefix, string localName, string ns)
			{
				inner.WriteStartElement(prefix, localName, ns);
				depth++;
				started = true;
			}

			public override void WriteEndElement() { inner.WriteEndElement(); depth--; }
			public override void WriteFullEndElement() { inner.WriteFullEndElement(); depth--; }
			public override void WriteStartAttribute(string prefix, string localName, string ns) { inner.WriteStartAttribute(prefix, localName, ns); }
			public override void WriteEndAttribute() { inner.WriteEndAttribute(); }
			public override void WriteCData(string text) { inner.WriteCData(text); }
			public override void WriteComment(string text) { inner.WriteComment(text); }
			public override void WriteProcessingInstruction(string name, string text) { inner.WriteProcessingInstruction(name, text); }
			public override void WriteEntityRef(string name) { inner.WriteEntityRef(name); }
			public override void WriteCharEntity(char ch) { inner.WriteCharEntity(ch); }
			public override void WriteWhitespace(string ws) { inner.WriteWhitespace(ws); }
			public override void WriteString(string text) { inner.WriteString(text); }
			public override void WriteSurrogateCharEntity(char lowChar, char highChar) { inner.WriteSurrogateCharEntity(lowChar, highChar); }
			public override void WriteChars(char[] buffer, int index, int count) { inner.WriteChars(buffer, index, count); }
			public override void WriteRaw(char[] buffer, int index, int count) { inner.WriteRaw(buffer, index, count); }
			public override void WriteRaw(string data) { inner.WriteRaw(data); }
			public override void WriteBase64(byte[] buffer, int index, int count) { inner.WriteBase64(buffer, index, count); }
		}
	}
}
