using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using LanviFen.Client.MELRALOR.Model;
using Xunit;

// The Model jobs of 010 (what the window's buttons and messages call) through the LanviFen
// services stand-in (stubs/LanviFenServer, https://pilot.lanvifen.be:9443), with the values the
// window passes from dw_1 in PILOT mode.
public class ModelTests
{
	const string Login = "LOGIN_PLACEHOLDER";
	const string Pass = "PASSWORD_PLACEHOLDER";
	const string Xkms2 = "https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2";
	const string SyncUrl = "https://pilot.lanvifen.be:9443/services/care-provider/sync";
	const string AsyncUrl = "https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/async";
	// A sender of its own per run, so the stand-in's lists hold only this run's documents.
	static readonly string Nihii = "1" + new Random().Next(100000000, 999999999).ToString() + "0";

	static ModelTests()
	{
		SessionTests.EnsureServer();
		// The Model writes its history (saves/) and archives under the current directory.
		string dir = Path.Combine(Path.GetTempPath(), "modeltests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.CurrentDirectory = dir;
	}

	[Fact]
	public void EchoSyncReturnsTheInput()
	{
		Echo.RetourEcho r = Echo.ExecuterEchoSync("a < b & c > \"d\"", Login, Pass, Xkms2, SyncUrl);
		Assert.True(r.bEffectue, r.sErreur);
		Assert.Equal("a < b & c > \"d\"", r.sReponse);
	}

	[Fact]
	public void EchoASyncReturnsTheInput()
	{
		Echo.RetourEcho r = Echo.ExecuterEchoASync("x < y & z", Login, Pass, Xkms2, AsyncUrl);
		Assert.True(r.bEffectue, r.sErreur);
		Assert.Equal("x < y & z", r.sReponse);
	}

	[Fact]
	public void TamperedOrUnsignedMessageIsRefused()
	{
		foreach (bool unsigned in new bool[] { false, true })
		{
			using (Relay relay = new Relay(SyncUrl, unsigned))
			{
				Echo.RetourEcho r = Echo.ExecuterEchoSync("tamper-me", Login, Pass, Xkms2, relay.Url);
				Assert.False(r.bEffectue);
				Assert.StartsWith("Erreur sur le serveur LanviFen", r.sErreur);
				Assert.True(relay.Forwarded);
			}
		}
	}

	[Fact]
	public void UnreachableXkms2GivesNotDone()
	{
		Echo.RetourEcho r = Echo.ExecuterEchoSync("hello", Login, Pass, "https://pilot.lanvifen.be:9/lanvifen-ws/care-provider/xkms2", SyncUrl);
		Assert.False(r.bEffectue);
		Assert.Equal("", r.sReponse);
	}

	[Fact]
	public void AssurabilitéSyncAnswersTheInsuredPerson()
	{
		Assurabilité.RetourAssurabilité r = Assurabilité.ExecuterDemandeAssurabilitéSync(Login, Pass, Xkms2, SyncUrl, Nihii, "", "", "", "", "", "",
			"71010112345", "", "", DateTime.Today, DateTime.Today, "", "2", "4", true);
		Assert.True(r.bEffectue, r.sErreur);
		Assert.Contains("<LastName>DUPONT</LastName>", r.sReponse);
		Assert.Contains("<CT1>110</CT1>", r.sReponse);
	}

	[Fact]
	public void AssurabilitéASyncPostsAndItsResultDownloadsAsXml()
	{
		Assurabilité.RetourAssurabilité r = Assurabilité.ExecuterDemandeAssurabilitéASync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "",
			"", "00000123456", "101", DateTime.Today, DateTime.Today, "", "1", "1", true);
		Assert.True(r.bEffectue, r.sErreur);
		Assert.Matches("^[0-9]+$", r.sReponse);

		Thread.Sleep(1500);
		Téléchargement.RetourTéléchargement d = Téléchargement.TelechargerDocumentAsync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "", r.sReponse);
		Assert.True(d.bEffectue, d.sErreur);
		XmlDocument x = new XmlDocument();
		x.LoadXml(d.sReponse);
		Assert.Equal("InsurabilityResponseList", x.DocumentElement.LocalName);
		Assert.Contains("<LastName>MARTIN</LastName>", d.sReponse);
	}

	[Fact]
	public void DocumentsASyncPostsASignedFlatFileWhoseResultDownloadsFlat()
	{
		string first = Record("261212100000"), second = Record("261212100001");
		string file = Path.GetTempFileName();
		File.WriteAllText(file, first + "\r\n" + second + "\r\n");
		Documents.RetourDocument r = Documents.ExecuterEnvoiDocumentASync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "", "300", file, true);
		Assert.True(r.bEffectue, r.sErreur);
		Assert.Matches("^[0-9]+$", r.sReponse);

		Thread.Sleep(1500);
		Téléchargement.RetourListeTéléchargement l = Téléchargement.ListeDocumentsTéléchargeables(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "");
		Assert.True(l.bEffectue, l.sErreur);
		Assert.Contains(r.sReponse + "|", l.sReponse);
		Téléchargement.RetourStatutDuFicher s = Téléchargement.VérifierStatutDocument(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "", r.sReponse);
		Assert.True(s.bEffectue, s.sErreur);
		Assert.StartsWith("DOWNLOADABLE|", s.sReponse);

		// Read as pm_document does: 901-character records back to back.
		Téléchargement.RetourTéléchargement d = Téléchargement.TelechargerDocumentFlatAsync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "", r.sReponse);
		Assert.True(d.bEffectue, d.sErreur);
		Assert.Equal("41", d.sReponse.Substring(0, 2));
		Assert.Equal(first.Substring(20, 14), d.sReponse.Substring(20, 14));
		Assert.Equal(second.Substring(20, 14), d.sReponse.Substring(901 + 20, 14));
	}

	[Fact]
	public void DocumentsASyncWithoutTheFileGivesNotDone()
	{
		Documents.RetourDocument r = Documents.ExecuterEnvoiDocumentASync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "", "300",
			Path.Combine(Path.GetTempPath(), "absent-" + Guid.NewGuid().ToString("N") + ".txt"), true);
		Assert.False(r.bEffectue);
		Assert.StartsWith("Erreur inconnue", r.sErreur);
	}

	[Fact]
	public void FacturationASyncPostsTheInvoiceFileAndHistoriqueListsIt()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "920000" + new string('0', 30) + "\r\n");
		Facturation.RetourFacturation r = Facturation.ExecuterEnvoiFactureASync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "", "300", file, true);
		Assert.True(r.bEffectue, r.sErreur);
		Assert.Matches("^[0-9]+$", r.sReponse);

		Historique.RetourHistorique h = Historique.ListeDocumentsEtStatutsAsync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "");
		Assert.True(h.bEffectue, h.sErreur);
		Assert.Matches("(?m)^[-*]" + r.sReponse + @"\|[^|]*\|(PROCESSING|DOWNLOADABLE)\r$", h.sReponse);
	}

	/// <summary>A 410000 record as f_generate_type_410000 starts it, its reference at 21.</summary>
	static string Record(string reference)
	{
		return "41000000020012000000" + reference + "00" + "00" + new string('0', 14) + "00" + new string(' ', 15) + "12345678901";
	}

	/// <summary>
	/// Plain HTTP relay to the stand-in that alters the signed SOAP request on the way: the
	/// body's text changed after signing, or the signature taken out.
	/// </summary>
	class Relay : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string target;
		readonly bool removeSignature;
		public readonly string Url;
		public bool Forwarded;

		public Relay(string target, bool removeSignature)
		{
			this.target = target;
			this.removeSignature = removeSignature;
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Url = "http://localhost:" + port + "/services/care-provider/sync";
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			listener.BeginGetContext(Serve, null);
		}

		void Serve(IAsyncResult ar)
		{
			HttpListenerContext c;
			try { c = listener.EndGetContext(ar); } catch (Exception) { return; }
			XmlDocument soap = new XmlDocument();
			soap.PreserveWhitespace = true;
			soap.Load(c.Request.InputStream);
			if (removeSignature)
			{
				XmlNode sig = soap.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
				sig.ParentNode.RemoveChild(sig);
			}
			else
			{
				soap.LoadXml(soap.OuterXml.Replace(">tamper-me<", ">tampered<"));
			}
			HttpWebRequest forward = (HttpWebRequest)WebRequest.Create(target);
			forward.Method = "POST";
			forward.ContentType = c.Request.ContentType;
			forward.Headers.Add("SOAPAction", c.Request.Headers["SOAPAction"]);
			byte[] body = Encoding.UTF8.GetBytes(soap.OuterXml);
			using (Stream s = forward.GetRequestStream()) s.Write(body, 0, body.Length);
			HttpWebResponse answer;
			try { answer = (HttpWebResponse)forward.GetResponse(); }
			catch (WebException ex) { answer = (HttpWebResponse)ex.Response; }
			Forwarded = true;
			c.Response.StatusCode = (int)answer.StatusCode;
			c.Response.ContentType = answer.ContentType;
			using (Stream from = answer.GetResponseStream()) from.CopyTo(c.Response.OutputStream);
			c.Response.Close();
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
