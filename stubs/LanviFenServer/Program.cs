// Stand-in for the LanviFen care-provider services: the host. HTTPS (the test card's tls.pfx,
// issued for pilot/prod.lanvifen.be by the test CA) on 127.0.0.1:9443; each POSTed SOAP 1.1
// envelope goes to the handler of its URL path, whose reply envelope is sent back; a handler
// that throws gives a SOAP fault (HTTP 500). The sync and async services get only envelopes
// whose WS-Security header WsSecurity.Check accepted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;

namespace LanviFenServer
{
	public static class Program
	{
		public const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>The SOAP operations, by URL path (the paths f_get_lanvifen_param names).</summary>
		static readonly Dictionary<string, Func<XmlDocument, XmlDocument>> Routes = new Dictionary<string, Func<XmlDocument, XmlDocument>>
		{
			{ "/lanvifen-ws/care-provider/xkms2", Xkms2Service.Handle },
			{ "/services/care-provider/sync", Secured(SyncService.Handle) },
			{ "/lanvifen-ws/care-provider/async", Secured(AsyncService.Handle) },
		};

		static X509Certificate2 certificate;

		/// <summary>Arguments: [port] [tls.pfx]; by default 9443 and $HOME/.testcard/tls.pfx (password "test").</summary>
		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 9443;
			string pfx = args.Length > 1 ? args[1] : Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".testcard/tls.pfx");
			certificate = new X509Certificate2(pfx, "test");

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Log("listening on https://127.0.0.1:" + port + "/ as " + certificate.Subject);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Thread thread = new Thread(() => Serve(client));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		static Func<XmlDocument, XmlDocument> Secured(Func<XmlDocument, XmlDocument> handler)
		{
			return envelope =>
			{
				WsSecurity.Check(envelope);
				return handler(envelope);
			};
		}

		static void Log(string line)
		{
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + line);
		}

		#region HTTP
		/// <summary>One connection: TLS, then requests until the client closes it.</summary>
		static void Serve(TcpClient client)
		{
			try
			{
				using (client)
				using (SslStream tls = new SslStream(client.GetStream(), false))
				{
					tls.AuthenticateAsServer(certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
					while (ServeRequest(tls))
					{
					}
				}
			}
			catch (Exception ex)
			{
				if (!(ex is IOException))
					Log("connection failed: " + ex.Message);
			}
		}

		static bool ServeRequest(Stream stream)
		{
			string requestLine = ReadLine(stream);
			if (string.IsNullOrEmpty(requestLine))
				return false;
			Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string line;
			while (!string.IsNullOrEmpty(line = ReadLine(stream)))
			{
				int colon = line.IndexOf(':');
				if (colon > 0)
					headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
			}
			string[] parts = requestLine.Split(' ');
			string method = parts[0];
			string path = parts.Length > 1 ? parts[1] : "/";
			int query = path.IndexOf('?');
			if (query >= 0)
				path = path.Substring(0, query);

			string value;
			if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
				Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
			byte[] body = ReadBody(stream, headers);
			bool keepAlive = !(headers.TryGetValue("Connection", out value) && value.Equals("close", StringComparison.OrdinalIgnoreCase));

			Func<XmlDocument, XmlDocument> handler;
			if (method != "POST" || !Routes.TryGetValue(path, out handler))
			{
				Log(method + " " + path + " -> 404");
				Respond(stream, 404, "Not Found", "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("No service at " + path), keepAlive);
				return keepAlive;
			}

			XmlDocument reply;
			int status = 200;
			try
			{
				XmlDocument envelope = new XmlDocument();
				envelope.PreserveWhitespace = true;
				envelope.XmlResolver = null;
				envelope.Load(new MemoryStream(body));
				reply = handler(envelope);
			}
			catch (Exception ex)
			{
				status = 500;
				reply = Fault(ex);
				Log(path + " fault: " + ex.Message);
			}
			Log("POST " + path + " -> " + status);

			MemoryStream output = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(output, settings))
				reply.Save(writer);
			Respond(stream, status, status == 200 ? "OK" : "Internal Server Error", "text/xml; charset=utf-8", output.ToArray(), keepAlive);
			return keepAlive;
		}

		static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
		{
			string value;
			MemoryStream body = new MemoryStream();
			if (headers.TryGetValue("Transfer-Encoding", out value) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				int size;
				while ((size = int.Parse(ReadLine(stream).Split(';')[0].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture)) > 0)
				{
					Copy(stream, body, size);
					ReadLine(stream);
				}
				while (!string.IsNullOrEmpty(ReadLine(stream)))
				{
				}
			}
			else if (headers.TryGetValue("Content-Length", out value))
				Copy(stream, body, int.Parse(value, CultureInfo.InvariantCulture));
			return body.ToArray();
		}

		static void Copy(Stream from, Stream to, int count)
		{
			byte[] buffer = new byte[8192];
			while (count > 0)
			{
				int read = from.Read(buffer, 0, Math.Min(buffer.Length, count));
				if (read <= 0)
					throw new IOException("connection closed in a request body");
				to.Write(buffer, 0, read);
				count -= read;
			}
		}

		static string ReadLine(Stream stream)
		{
			StringBuilder line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				if (b == '\n')
					return line.ToString().TrimEnd('\r');
				line.Append((char)b);
			}
			return line.Length > 0 ? line.ToString() : null;
		}

		static void Respond(Stream stream, int status, string reason, string contentType, byte[] body, bool keepAlive)
		{
			string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
				+ "Content-Type: " + contentType + "\r\n"
				+ "Content-Length: " + body.Length + "\r\n"
				+ "Connection: " + (keepAlive ? "keep-alive" : "close") + "\r\n\r\n";
			MemoryStream response = new MemoryStream();
			response.Write(Encoding.ASCII.GetBytes(head), 0, head.Length);
			response.Write(body, 0, body.Length);
			Write(stream, response.ToArray());
		}

		static void Write(Stream stream, byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}
		#endregion

		#region SOAP
		/// <summary>A SOAP 1.1 envelope whose Body holds the given element (made in the returned document).</summary>
		public static XmlDocument Envelope(out XmlElement body)
		{
			XmlDocument envelope = new XmlDocument();
			XmlElement root = envelope.CreateElement("soap", "Envelope", SoapNs);
			envelope.AppendChild(root);
			body = envelope.CreateElement("soap", "Body", SoapNs);
			root.AppendChild(body);
			return envelope;
		}

		/// <summary>SOAP 1.1 fault: a SoapException keeps its code, anything else is a Server fault.</summary>
		static XmlDocument Fault(Exception ex)
		{
			SoapException soap = ex as SoapException;
			string code = soap != null && soap.Code != null && soap.Code.Name.Length > 0 ? soap.Code.Name
				: ex is System.Security.SecurityException ? "Client" : "Server";
			XmlElement body;
			XmlDocument envelope = Envelope(out body);
			XmlElement fault = envelope.CreateElement("soap", "Fault", SoapNs);
			body.AppendChild(fault);
			XmlElement faultCode = envelope.CreateElement("faultcode");
			faultCode.InnerText = "soap:" + code;
			fault.AppendChild(faultCode);
			XmlElement faultString = envelope.CreateElement("faultstring");
			faultString.InnerText = ex.Message;
			fault.AppendChild(faultString);
			return envelope;
		}
		#endregion
	}
}
