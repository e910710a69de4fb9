using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using LanviFen.Client;
using LanviFen.Client.Config.Defaults;
using Xunit;

// The session certificate: SessionManager registers a key of the CryptoApi key factory
// at the XKMS2 service stand-in (stubs/LanviFenServer, started here when not running), signed
// with the test card's Authentication certificate (stubs/setup.sh).
public class SessionTests
{
	const string Xkms2 = "https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2";

	/// <summary>Starts the services stand-in with its start.sh unless 127.0.0.1:9443 already answers.</summary>
	public static void EnsureServer()
	{
		try
		{
			using (new TcpClient("127.0.0.1", 9443))
				return;
		}
		catch (SocketException)
		{
		}
		string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/LanviFenServer/start.sh"));
		using (Process start = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\"") { UseShellExecute = false }))
		{
			start.WaitForExit();
			Assert.True(start.ExitCode == 0, "stubs/LanviFenServer/start.sh failed");
		}
	}

	static RootDefaults Parametres()
	{
		RootDefaults parametres = new RootDefaults();
		parametres.Xkms2Client.Xkms2Endpoint.Address = new Uri(Xkms2);
		return parametres;
	}

	[Fact]
	public void CurrentCertificateIsASessionKeyTheServiceRegistered()
	{
		EnsureServer();
		X509Certificate2 certificate = new SessionManager(Parametres()).CurrentCertificate;

		Assert.True(certificate.HasPrivateKey);
		Assert.NotNull(LanviFenServer.SessionKeys.Valid((RSA)certificate.PublicKey.Key));
	}

	// Callers on several threads at once share the one certificate of a global lifetime.
	[Fact]
	public void CallersAtOnceShareOneCertificate()
	{
		EnsureServer();
		SessionManager manager = new SessionManager(Parametres());
		object[] got = new object[3];
		Thread[] threads = new Thread[got.Length];
		for (int i = 0; i < threads.Length; i++)
		{
			int n = i;
			threads[n] = new Thread(() =>
			{
				try { got[n] = manager.CurrentCertificate; }
				catch (Exception e) { got[n] = e; }
			});
		}
		foreach (Thread t in threads) t.Start();
		foreach (Thread t in threads) t.Join();
		foreach (object o in got)
			Assert.Equal(((X509Certificate2)got[0]).Thumbprint, Assert.IsType<X509Certificate2>(o).Thumbprint);
	}

	[Fact]
	public void RegistrationTheServiceRefusesEndsInLanviFenException()
	{
		EnsureServer();
		// The request is altered on its way after it was signed, so its signatures no longer
		// verify and the service answers with a SOAP fault.
		const string tampered = "https://prod.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2?tampered";
		WebRequest.RegisterPrefix(tampered, new TamperingRequestCreator());
		RootDefaults parametres = new RootDefaults();
		parametres.Xkms2Client.Xkms2Endpoint.Address = new Uri(tampered);

		LanviFenException ex = Assert.Throws<LanviFenException>(() => new SessionManager(parametres).CurrentCertificate);
		Assert.IsType<SoapException>(ex.InnerException);
		Assert.Contains("does not verify", ex.InnerException.Message);
	}

	/// <summary>An HTTP request that changes the key usage of the request body before sending it.</summary>
	class TamperingRequestCreator : IWebRequestCreate
	{
		public WebRequest Create(Uri uri)
		{
			return new TamperingRequest(WebRequest.CreateHttp(uri));
		}
	}

	class TamperingRequest : WebRequest
	{
		readonly HttpWebRequest inner;
		readonly MemoryStream body = new MemoryStream();

		public TamperingRequest(HttpWebRequest inner)
		{
			this.inner = inner;
		}

		public override string Method { get { return inner.Method; } set { inner.Method = value; } }
		public override string ContentType { get { return inner.ContentType; } set { inner.ContentType = value; } }
		public override WebHeaderCollection Headers { get { return inner.Headers; } set { inner.Headers = value; } }
		public override Uri RequestUri { get { return inner.RequestUri; } }
		public override Stream GetRequestStream() { return body; }

		public override WebResponse GetResponse()
		{
			string xml = Encoding.UTF8.GetString(body.ToArray()).Replace("xkms#Signature<", "xkms#Encryption<");
			byte[] bytes = Encoding.UTF8.GetBytes(xml);
			using (Stream stream = inner.GetRequestStream())
				stream.Write(bytes, 0, bytes.Length);
			return inner.GetResponse();
		}
	}
}
