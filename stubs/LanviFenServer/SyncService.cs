// Stand-in for the LanviFen synchronous care-provider service (/services/care-provider/sync):
// Echo sends back the element it was sent; ProcessCareProviderDocument answers an insurability
// request (INS_REQ) from the insured persons of assures.txt.
using System;
using System.Text;
using System.Xml;

namespace LanviFenServer
{
	public static class SyncService
	{
		public const string TypesNs = "urn:be:cin:lanvifen:1.0:sync:types";

		/// <summary>Reply envelope for a request envelope whose WS-Security was checked; throws to give a SOAP fault.</summary>
		public static XmlDocument Handle(XmlDocument envelope)
		{
			XmlElement request = Insurability.BodyElement(envelope);
			XmlDocument reply;
			switch (request.LocalName)
			{
				case "EchoRequest":
				{
					XmlElement response = Insurability.Reply(out reply, "EchoResponse", TypesNs);
					CopyLang(request, response);
					foreach (XmlNode n in request.ChildNodes)
					{
						if (n is XmlElement) response.AppendChild(reply.ImportNode(n, true));
					}
					return reply;
				}
				case "ProcessCareProviderDocumentRequest":
				{
					XmlElement document = Insurability.Child(request, "CareProviderDocument");
					if (document == null) throw new Exception("ProcessCareProviderDocument without CareProviderDocument");
					if (Insurability.Text(document, "MsgType") != "INS_REQ")
						throw new Exception("Message type not processed synchronously: " + Insurability.Text(document, "MsgType"));
					XmlElement single = SingleRequest(Insurability.Child(document, "DetailFile"));

					XmlElement response = Insurability.Reply(out reply, "ProcessCareProviderDocumentResponse", TypesNs);
					CopyLang(request, response);
					XmlElement answer = Insurability.Add(response, "CareProviderDocument");
					Insurability.Add(answer, "MsgType", "INS_RES");
					Insurability.Add(answer, "MsgTypeVersion", Insurability.Text(document, "MsgTypeVersion") ?? "01");
					Insurability.Add(answer, "DetailFileType", "XML_SINGLE");
					XmlElement sender = Insurability.Child(document, "Sender");
					if (sender != null) answer.AppendChild(reply.ImportNode(sender, true));
					Insurability.Add(answer, "PreferredLanguage", Insurability.Text(document, "PreferredLanguage") ?? "en");
					Insurability.Add(answer, "MessageCreationDateTime", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
					Insurability.Add(answer, "TestFlag", Insurability.Text(document, "TestFlag") ?? "false");
					Insurability.Add(answer, "DetailRecordCount", "1");
					XmlDocument detail = new XmlDocument();
					detail.AppendChild(detail.CreateXmlDeclaration("1.0", "UTF-8", null));
					detail.AppendChild(Insurability.Answer(detail, single));
					Insurability.AddWrappedZip(answer, Encoding.UTF8.GetBytes(detail.OuterXml), "response.xml");
					return reply;
				}
				default:
					throw new Exception("Unknown operation " + request.LocalName);
			}
		}

		/// <summary>The SingleInsurabilityRequest element of a DetailFile, inline or zipped.</summary>
		static XmlElement SingleRequest(XmlElement detailFile)
		{
			if (detailFile == null) throw new Exception("CareProviderDocument without DetailFile");
			XmlElement single = Insurability.Child(detailFile, "SingleInsurabilityRequest");
			if (single == null)
			{
				XmlDocument unzipped = new XmlDocument();
				unzipped.LoadXml(Encoding.UTF8.GetString(Insurability.Unzip(Convert.FromBase64String(detailFile.InnerText.Trim()))).TrimStart('\uFEFF'));
				single = unzipped.DocumentElement;
			}
			if (single.LocalName != "SingleInsurabilityRequest" || single.NamespaceURI != Insurability.CarenetNs)
				throw new Exception("Detail file holds no SingleInsurabilityRequest");
			return single;
		}

		static void CopyLang(XmlElement from, XmlElement to)
		{
			string lang = from.GetAttribute("lang", "http://www.w3.org/XML/1998/namespace");
			if (lang != "") to.SetAttribute("xml:lang", lang);
		}
	}
}
