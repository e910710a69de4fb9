// Stand-in for the LanviFen asynchronous care-provider service (/lanvifen-ws/care-provider/async):
// Echo sends back the string it was sent; PostFile checks a posted document (zip, and its
// signature with the certificate it carries), keeps it in memory under a new audit number and
// makes its result; QueryDownloadable, GetStatus and Download serve the sender's results.
// A posted document is PROCESSING for one second, then DOWNLOADABLE, then RESULT once downloaded.
// Posted documents are kept in ${TMPDIR:-/tmp}/lanvifenserver.docs, so they outlive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace LanviFenServer
{
	public static class AsyncService
	{
		public const string TypesNs = "urn:be:cin:lanvifen:1.0:async:types";
		static readonly TimeSpan ProcessingTime = TimeSpan.FromSeconds(1);

		class Posted
		{
			public string AuditNumber, Nihii, MsgType, ResultName;
			public int Records;
			public DateTime PostedAt;
			public bool Downloaded;
			public byte[] Result;
			public bool Ready { get { return DateTime.Now - PostedAt >= ProcessingTime; } }
		}

		static readonly object sync = new object();
		static readonly Dictionary<string, Posted> posted = new Dictionary<string, Posted>();
		static long lastAuditNumber = long.Parse(DateTime.Now.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture)) * 100;
		static readonly string folder = Path.Combine(Path.GetTempPath(), "lanvifenserver.docs");

		static AsyncService()
		{
			Directory.CreateDirectory(folder);
			foreach (string meta in Directory.GetFiles(folder, "*.txt"))
			{
				string[] f = File.ReadAllLines(meta);
				Posted p = new Posted { AuditNumber = Path.GetFileNameWithoutExtension(meta), Nihii = f[0], MsgType = f[1], ResultName = f[2],
					Records = int.Parse(f[3], CultureInfo.InvariantCulture), PostedAt = new DateTime(long.Parse(f[4], CultureInfo.InvariantCulture)),
					Downloaded = f[5] == "True", Result = File.ReadAllBytes(Path.ChangeExtension(meta, ".result")) };
				posted[p.AuditNumber] = p;
				lastAuditNumber = Math.Max(lastAuditNumber, long.Parse(p.AuditNumber, CultureInfo.InvariantCulture));
			}
		}

		static void Save(Posted p)
		{
			string meta = Path.Combine(folder, p.AuditNumber + ".txt");
			File.WriteAllBytes(Path.ChangeExtension(meta, ".result"), p.Result);
			File.WriteAllLines(meta, new string[] { p.Nihii, p.MsgType, p.ResultName, p.Records.ToString(CultureInfo.InvariantCulture),
				p.PostedAt.Ticks.ToString(CultureInfo.InvariantCulture), p.Downloaded.ToString() });
		}

		/// <summary>Reply envelope for a request envelope whose WS-Security was checked; throws to give a SOAP fault.</summary>
		public static XmlDocument Handle(XmlDocument envelope)
		{
			XmlElement request = Insurability.BodyElement(envelope);
			XmlDocument reply;
			XmlElement response;
			switch (request.LocalName)
			{
				case "EchoRequest":
					response = Insurability.Reply(out reply, "EchoResponse", TypesNs);
					response.InnerText = request.InnerText;
					return reply;

				case "PostFileRequest":
				{
					Posted p = Post(Insurability.Child(request, "CareProviderDocument"));
					response = Insurability.Reply(out reply, "PostFileResponse", TypesNs);
					Insurability.Add(response, "AuditNumber", p.AuditNumber);
					return reply;
				}

				case "QueryDownloadableRequest":
				{
					string nihii = SenderNihii(request);
					response = Insurability.Reply(out reply, "QueryDownloadableResponse", TypesNs);
					lock (sync)
					{
						foreach (Posted p in posted.Values)
						{
							if (p.Nihii != nihii || !p.Ready || p.Downloaded) continue;
							XmlElement audit = Insurability.Add(response, "Audit");
							Insurability.Add(audit, "AuditNumber", p.AuditNumber);
							XmlElement file = Insurability.Add(audit, "FileInfo");
							Insurability.Add(file, "FileName", p.ResultName);
							Insurability.Add(file, "MsgType", ResultType(p.MsgType));
						}
					}
					return reply;
				}

				case "GetStatusRequest":
				{
					Posted p = Find(request);
					response = Insurability.Reply(out reply, "GetStatusResponse", TypesNs);
					string status = !p.Ready ? "PROCESSING" : p.Downloaded ? "RESULT" : "DOWNLOADABLE";
					string details = !p.Ready ? p.MsgType + " received, " + p.Records + " record(s) being processed"
						: p.Downloaded ? p.MsgType + " processed, result " + p.ResultName + " downloaded"
						: p.MsgType + " processed, " + p.Records + " record(s), result " + p.ResultName + " ready";
					Insurability.Add(response, "PostStatus", status);
					XmlElement d = Insurability.Add(response, "Details", details);
					d.SetAttribute("xml:lang", "en");
					return reply;
				}

				case "DownloadRequest":
				{
					Posted p = Find(request);
					if (!p.Ready) throw new Exception("Document " + p.AuditNumber + " is still being processed");
					response = Insurability.Reply(out reply, "DownloadResponse", TypesNs);
					XmlElement doc = Insurability.Add(response, "CareProviderDocument");
					Insurability.Add(doc, "MsgType", ResultType(p.MsgType));
					Insurability.Add(doc, "MsgTypeVersion", "01");
					Insurability.Add(doc, "DetailFileType", p.MsgType == "INS_REQ" ? "XML_MULTIPLE" : "FLAT_SINGLE");
					Insurability.Add(Insurability.Add(doc, "Sender"), "Nihii", p.Nihii);
					Insurability.Add(doc, "PreferredLanguage", "en");
					Insurability.Add(doc, "MessageCreationDateTime", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
					Insurability.Add(doc, "TestFlag", "false");
					Insurability.Add(doc, "DetailRecordCount", p.Records.ToString(CultureInfo.InvariantCulture));
					Insurability.AddWrappedZip(doc, p.Result, p.ResultName);
					lock (sync)
					{
						p.Downloaded = true;
						Save(p);
					}
					return reply;
				}

				default:
					throw new Exception("Unknown operation " + request.LocalName);
			}
		}

		/// <summary>Checks and keeps a posted CareProviderDocument, with its result.</summary>
		static Posted Post(XmlElement document)
		{
			if (document == null) throw new Exception("PostFile without CareProviderDocument");
			string msgType = Insurability.Text(document, "MsgType");
			XmlElement sender = Insurability.Child(document, "Sender");
			string nihii = Insurability.Text(sender, "Nihii");
			if (string.IsNullOrEmpty(nihii)) throw new Exception("PostFile without sender NIHII");

			XmlElement detailFile = Insurability.Child(document, "DetailFile");
			if (detailFile == null) throw new Exception("PostFile without DetailFile");
			if (detailFile.GetAttribute("contentType", Insurability.XmimeNs) != "application/zip")
				throw new Exception("Detail file content type not supported: " + detailFile.GetAttribute("contentType", Insurability.XmimeNs));
			byte[] content;
			try
			{
				content = Insurability.Unzip(Convert.FromBase64String(detailFile.InnerText.Trim()));
			}
			catch (Exception ex)
			{
				throw new Exception("Detail file is no valid zip: " + ex.Message);
			}

			XmlElement signature = Insurability.Child(document, "Signature");
			if (signature != null)
			{
				byte[] value = Convert.FromBase64String(Insurability.Text(signature, "SignatureValue") ?? "");
				string certText = Insurability.Text(Insurability.Child(Insurability.Child(signature, "KeyInfo"), "X509Data"), "X509Certificate");
				if (string.IsNullOrEmpty(certText)) throw new Exception("Signature without certificate");
				X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(certText));
				RSA key = (RSA)cert.PublicKey.Key;
				if (!key.VerifyData(content, value, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1))
					throw new Exception("Invalid signature of the detail file (certificate " + cert.Subject + ")");
			}

			Posted p = new Posted { Nihii = nihii, MsgType = msgType, PostedAt = DateTime.Now };
			switch (msgType)
			{
				case "INS_REQ":
					p.Result = InsurabilityResult(content, out p.Records);
					p.ResultName = "response.xml";
					break;
				case "M4A_REQ":
				case "FAC_REQ":
					p.Result = FlatResult(content, out p.Records);
					p.ResultName = "response.txt";
					break;
				default:
					throw new Exception("Message type not supported: " + msgType);
			}
			lock (sync)
			{
				p.AuditNumber = (++lastAuditNumber).ToString(CultureInfo.InvariantCulture);
				posted.Add(p.AuditNumber, p);
				Save(p);
			}
			return p;
		}

		/// <summary>InsurabilityResponseList answering each request of an InsurabilityRequestList (or a single request).</summary>
		static byte[] InsurabilityResult(byte[] content, out int records)
		{
			XmlDocument requests = new XmlDocument();
			requests.LoadXml(Encoding.UTF8.GetString(content).TrimStart('\uFEFF'));
			XmlDocument result = new XmlDocument();
			result.AppendChild(result.CreateXmlDeclaration("1.0", "UTF-8", null));
			XmlElement list = result.CreateElement("InsurabilityResponseList", Insurability.CarenetNs);
			result.AppendChild(list);
			records = 0;
			XmlElement root = requests.DocumentElement;
			if (root.LocalName == "SingleInsurabilityRequest")
			{
				list.AppendChild(Insurability.Answer(result, root));
				records++;
			}
			else
			{
				foreach (XmlNode n in root.ChildNodes)
				{
					if (n is XmlElement && n.LocalName == "SingleInsurabilityRequest")
					{
						list.AppendChild(Insurability.Answer(result, (XmlElement)n));
						records++;
					}
				}
			}
			if (records == 0) throw new Exception("Insurability document without request");
			return Encoding.UTF8.GetBytes(result.OuterXml);
		}

		/// <summary>
		/// Result of a flat file: each record sent, as a 901-character record, the records back to
		/// back, with its request/response field (characters 11-12) set to the response value 01.
		/// </summary>
		static byte[] FlatResult(byte[] content, out int records)
		{
			StringBuilder result = new StringBuilder();
			records = 0;
			foreach (string raw in Encoding.GetEncoding("ISO-8859-1").GetString(content).Split('\n'))
			{
				string record = raw.TrimEnd('\r');
				if (record.Trim().Length == 0) continue;
				record = record.PadRight(901).Substring(0, 901);
				record = record.Substring(0, 10) + "01" + record.Substring(12);
				result.Append(record);
				records++;
			}
			if (records == 0) throw new Exception("Flat file without record");
			return Encoding.UTF8.GetBytes(result.ToString());
		}

		static string ResultType(string msgType)
		{
			return msgType.Replace("_REQ", "_RES");
		}

		static string SenderNihii(XmlElement request)
		{
			string nihii = Insurability.Text(Insurability.Child(request, "Sender"), "Nihii");
			if (string.IsNullOrEmpty(nihii)) throw new Exception("Request without sender NIHII");
			return nihii;
		}

		/// <summary>The sender's posted document named by the request's AuditNumber.</summary>
		static Posted Find(XmlElement request)
		{
			string nihii = SenderNihii(request);
			string audit = Insurability.Text(request, "AuditNumber");
			Posted p;
			lock (sync)
			{
				if (audit == null || !posted.TryGetValue(audit, out p) || p.Nihii != nihii)
					throw new Exception("Unknown audit number " + audit + " for sender " + nihii);
			}
			return p;
		}
	}
}
