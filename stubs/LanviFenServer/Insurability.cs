// Part of the stand-in for the LanviFen care-provider services (sync and async): the insured
// persons of assures.txt and the answers to insurability requests built from them, plus the XML
// and zip helpers that SyncService and AsyncService share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace LanviFenServer
{
	public static class Insurability
	{
		public const string CarenetNs = "urn:be:cin:lanvifen:1.0:carenet:types";
		public const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
		public const string XmimeNs = "http://www.w3.org/2005/05/xmlmime";

		class Person
		{
			public string Inss, Mutuality, RegNr, LastName, FirstName, BirthDate, Sex, CT1, CT2, PaymentByIo;
			public DateTime From, To;
		}

		static List<Person> persons;

		static List<Person> Persons
		{
			get
			{
				if (persons == null)
				{
					List<Person> list = new List<Person>();
					foreach (string raw in File.ReadAllLines(DataFile(), Encoding.UTF8))
					{
						string line = raw.Trim();
						if (line.Length == 0 || line.StartsWith("#")) continue;
						string[] f = line.Split(';');
						list.Add(new Person { Inss = f[0], Mutuality = f[1], RegNr = f[2], LastName = f[3], FirstName = f[4], BirthDate = f[5], Sex = f[6],
							CT1 = f[7], CT2 = f[8], PaymentByIo = f[9],
							From = DateTime.ParseExact(f[10], "yyyy-MM-dd", CultureInfo.InvariantCulture), To = DateTime.ParseExact(f[11], "yyyy-MM-dd", CultureInfo.InvariantCulture) });
					}
					persons = list;
				}
				return persons;
			}
		}

		/// <summary>assures.txt beside the server, else beside this source file.</summary>
		static string DataFile([CallerFilePath] string source = "")
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "assures.txt");
			return File.Exists(path) ? path : Path.Combine(Path.GetDirectoryName(source), "assures.txt");
		}

		/// <summary>
		/// The answer (SingleInsurabilityResponse) to one SingleInsurabilityRequest element: the person
		/// found by INSS, or by mutuality and registration number, and the insurability over the
		/// period asked; a MessageFault when the person is unknown or not insured then.
		/// </summary>
		public static XmlElement Answer(XmlDocument doc, XmlElement request)
		{
			XmlElement response = doc.CreateElement("SingleInsurabilityResponse", CarenetNs);
			foreach (XmlAttribute a in request.Attributes)
			{
				if (a.NamespaceURI == "" && a.LocalName != "ReceiverReference") response.SetAttribute(a.LocalName, a.Value);
			}
			response.SetAttribute("ReceiverReference", DateTime.Now.ToString("yyyyMMddHHmmssff"));

			XmlElement id = Child(request, "CareReceiverId");
			string inss = Text(id, "Inss"), mut = Text(id, "Mutuality"), regNr = Text(id, "RegNrWithMut");
			XmlElement detail = Child(request, "InsurabilityRequestDetail");
			XmlElement period = Child(detail, "Period");
			DateTime start = ParseDate(Text(period, "PeriodStart")), end = ParseDate(Text(period, "PeriodEnd"));

			Person found = null;
			foreach (Person p in Persons)
			{
				if ((!string.IsNullOrEmpty(inss) && p.Inss == inss)
					|| (string.IsNullOrEmpty(inss) && !string.IsNullOrEmpty(mut) && !string.IsNullOrEmpty(regNr) && p.Mutuality == mut && p.RegNr == regNr))
				{
					found = p;
					break;
				}
			}

			string fault = null;
			if (found == null)
				fault = "Unknown care receiver: INSS " + inss + ", mutuality " + mut + ", registration " + regNr;
			else if (found.From > end || found.To < start)
				fault = "Care receiver " + found.Inss + " not insured from " + start.ToString("yyyy-MM-dd") + " to " + end.ToString("yyyy-MM-dd");

			if (found != null)
			{
				XmlElement person = Add(response, "CareReceiverDetail");
				Add(person, "Inss", found.Inss);
				Add(person, "RegNrWithMut", found.RegNr);
				Add(person, "Mutuality", found.Mutuality);
				Add(person, "LastName", found.LastName);
				Add(person, "FirstName", found.FirstName);
				Add(person, "BirthDate", found.BirthDate);
				Add(person, "Sex", found.Sex);
			}
			if (id != null) response.AppendChild(doc.ImportNode(id, true));
			if (fault == null)
			{
				XmlElement rd = Add(response, "InsurabilityResponseDetail");
				Add(Add(rd, "Payment"), "PaymentByIo", found.PaymentByIo);
				XmlElement item = Add(Add(rd, "InsurabilityList"), "InsurabilityItem");
				Add(item, "RegNrWithMut", found.RegNr);
				Add(item, "Mutuality", found.Mutuality);
				XmlElement ip = Add(item, "Period");
				Add(ip, "PeriodStart", (found.From > start ? found.From : start).ToString("yyyy-MM-dd"));
				Add(ip, "PeriodEnd", (found.To < end ? found.To : end).ToString("yyyy-MM-dd"));
				Add(item, "CT1", found.CT1);
				Add(item, "CT2", found.CT2);
				Add(item, "PaymentApproval", found.PaymentByIo == "true" ? "approved" : "none");
				Add(item, "InsurabilityDate", DateTime.Today.ToString("yyyy-MM-dd"));
			}
			else
			{
				XmlElement mf = Add(response, "MessageFault");
				Add(mf, "FaultCode", found == null ? "UNKNOWN_CARE_RECEIVER" : "NOT_INSURED");
				Add(mf, "Message", fault);
			}
			if (detail != null) response.AppendChild(doc.ImportNode(detail, true));
			return response;
		}

		static DateTime ParseDate(string s)
		{
			if (string.IsNullOrEmpty(s)) throw new Exception("Insurability request without period");
			return DateTime.Parse(s.Substring(0, Math.Min(10, s.Length)), CultureInfo.InvariantCulture);
		}

		#region XML and zip helpers
		public static XmlElement Child(XmlElement parent, string localName)
		{
			if (parent == null) return null;
			foreach (XmlNode n in parent.ChildNodes)
			{
				if (n is XmlElement && n.LocalName == localName) return (XmlElement)n;
			}
			return null;
		}

		public static string Text(XmlElement parent, string localName)
		{
			XmlElement e = Child(parent, localName);
			return e == null ? null : e.InnerText;
		}

		/// <summary>New child element in the parent's namespace.</summary>
		public static XmlElement Add(XmlElement parent, string localName, string text = null)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(localName, parent.NamespaceURI);
			if (text != null) e.InnerText = text;
			parent.AppendChild(e);
			return e;
		}

		/// <summary>soap:Envelope whose Body holds one element, returned for filling.</summary>
		public static XmlElement Reply(out XmlDocument envelope, string localName, string ns)
		{
			XmlElement body;
			envelope = Program.Envelope(out body);
			XmlElement e = envelope.CreateElement(localName, ns);
			body.AppendChild(e);
			return e;
		}

		/// <summary>The first element of soap:Body.</summary>
		public static XmlElement BodyElement(XmlDocument envelope)
		{
			foreach (XmlNode n in envelope.DocumentElement.ChildNodes)
			{
				if (n is XmlElement && n.LocalName == "Body" && n.NamespaceURI == Program.SoapNs)
				{
					foreach (XmlNode c in n.ChildNodes)
					{
						if (c is XmlElement) return (XmlElement)c;
					}
				}
			}
			throw new Exception("SOAP message without body element");
		}

		public static byte[] Zip(byte[] content, string entryName)
		{
			MemoryStream ms = new MemoryStream();
			using (ZipOutputStream zip = new ZipOutputStream(ms))
			{
				zip.UseZip64 = UseZip64.Off;
				zip.PutNextEntry(new ZipEntry(entryName) { DateTime = DateTime.Now });
				zip.Write(content, 0, content.Length);
				zip.Finish();
			}
			return ms.ToArray();
		}

		/// <summary>Content of the first entry of a zip; throws when the bytes are no zip.</summary>
		public static byte[] Unzip(byte[] zipped)
		{
			using (ZipInputStream zip = new ZipInputStream(new MemoryStream(zipped)))
			{
				if (zip.GetNextEntry() == null) throw new Exception("Detail file is no zip or is empty");
				MemoryStream content = new MemoryStream();
				zip.CopyTo(content);
				return content.ToArray();
			}
		}

		/// <summary>DetailFile element (xsi:type Wrapped, application/zip) holding content zipped.</summary>
		public static void AddWrappedZip(XmlElement parent, byte[] content, string entryName)
		{
			XmlElement df = Add(parent, "DetailFile", Convert.ToBase64String(Zip(content, entryName)));
			df.SetAttribute("xmlns:xsi", XsiNs);
			df.SetAttribute("type", XsiNs, "Wrapped");
			df.SetAttribute("contentType", XmimeNs, "application/zip");
		}
		#endregion
	}
}
