using System;
using System.IO;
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
	public void UnreachableXkms2GivesNotDone()
	{
		Echo.RetourEcho r = Echo.ExecuterEchoSync("hello", Login, Pass, "https://pilot.lanvifen.be:9/lanvifen-ws/care-provider/xkms2", SyncUrl);
		Assert.False(r.bEffectue);
		Assert.Equal("", r.sReponse);
	}

	[Fact]
	public void DocumentsASyncWithoutTheFileGivesNotDone()
	{
		Documents.RetourDocument r = Documents.ExecuterEnvoiDocumentASync(Login, Pass, Xkms2, AsyncUrl, Nihii, "", "", "", "", "", "", "300",
			Path.Combine(Path.GetTempPath(), "absent-" + Guid.NewGuid().ToString("N") + ".txt"), true);
		Assert.False(r.bEffectue);
		Assert.StartsWith("Erreur inconnue", r.sErreur);
	}

	// The invoice or document file that a send reads is closed at once: the practice program
	// can write it again.
	[Fact]
	public void FileReadForASendCanBeWrittenAgainAtOnce()
	{
		string file = Path.Combine(Path.GetTempPath(), "sent-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(file, "920000");
		Assert.Equal(6, Facturation.FichierVersByteArray(file).Length);
		File.WriteAllText(file, "410000");
		Assert.Equal(6, Documents.FichierVersByteArray(file).Length);
		File.WriteAllText(file, "");
	}

	// An async document's plain-text detail is its text as it stands.
	[Fact]
	public void PlainTextDetailOfAnAsyncDocumentIsItsText()
	{
		ExtraireAsyncDetailEnChaine detail = new ExtraireAsyncDetailEnChaine();
		detail.CareProviderDocument = new LanviFen.Client.MELRALOR.Proxy.Async.CareProviderDocumentType();
		detail.CareProviderDocument.DetailFile = new LanviFen.Client.MELRALOR.Proxy.Async.DetailFileType();
		detail.CareProviderDocument.DetailFile.Value = "Réponse 410000";
		detail.ExecuteWithoutWS();
		Assert.Equal("Réponse 410000", detail.DetailFile);
	}
}
