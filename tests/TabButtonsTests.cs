using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LanviFen.Client.MELRALOR.Model;
using Sybase.PowerBuilder;
using Xunit;

// The tab pages' buttons of the program's window (003), opened as the program's start opens it
// (PILOT: dw_1 holds the pilot addresses of the services stand-in and the sender values), clicked
// with their page's fields filled; each answer is read from mle_msg as the handler writes it.
// Needs an X display (xvfb-run) and the services stand-in.
public class TabButtonsTests : IClassFixture<TabButtonsTests.OpenWindow>
{
	public class OpenWindow : IDisposable
	{
		public readonly c__w_lanvifen W;
		public readonly string Dir;
		readonly string previous;

		public OpenWindow()
		{
			SessionTests.EnsureServer();
			previous = Environment.CurrentDirectory;
			Dir = Path.Combine(Path.GetTempPath(), "tabbuttons-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			// the Model keeps its history and archives, and cb_3 its Assurabilité.xml, here
			Environment.CurrentDirectory = Dir;
			// the Model's history is one sender's (dw_1's): none of another test's senders
			ConfigurationActuelle.Instance.History.Clear();
			string ini = Path.Combine(Dir, "lanvifen_dormelor.ini");
			File.WriteAllText(ini, "[LanviFen]\r\nmode=PILOT\r\n");
			c__a_lanvifen app = c__a_lanvifen.GetCurrentApplication();
			app.w_lanvifen = null;
			app.open(new PBString(ini));
			W = app.w_lanvifen;
			// a sender of this run's own typed in dw_1, so that runs made at the same time on the
			// machine do not see each other's documents
			((PBExtObject)W.dw_1.Object)["nihii", 1, new PBUnboundedLongArray(new PBLong[] { 1 })] = new PBAny(new PBString(Nihii));
		}

		public void Dispose()
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.Close(W);
			ConfigurationActuelle.Instance.History.Clear();
			Environment.CurrentDirectory = previous;
		}
	}

	// dw_1's values in PILOT mode, its sender NIHII one of this run's.
	const string Login = "LOGIN_PLACEHOLDER", Pass = "PASSWORD_PLACEHOLDER";
	static readonly string Nihii = "9" + new Random().Next(100000000, 999999999) + "01";
	const string Xkms2 = "https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2";
	const string AsyncUrl = "https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/async";
	readonly OpenWindow window;
	readonly c__w_lanvifen.c__tab_m tab;

	public TabButtonsTests(OpenWindow window)
	{
		this.window = window;
		tab = window.W.tab_m;
	}

	// What the handler wrote after its header line: the text after "RESPONSE : ".
	string Response(string header)
	{
		string text = (string)window.W.mle_msg.Text;
		Assert.StartsWith(header + "\r\nRESPONSE : ", text);
		Assert.EndsWith("\r\n", text);
		return text.Substring(header.Length + "\r\nRESPONSE : ".Length, text.Length - header.Length - "\r\nRESPONSE : ".Length - 2);
	}

	// The file dialog a pick button opens, answered as by hand: the file name typed, Open.
	// Each window an earlier test closed ended the message loop (Application.Exit): the quits
	// left on this thread end the dialogs' loops before they show, one each (two seen); the
	// button is then clicked again.
	static void Pick(string title, string file, Func<PBLong> click)
	{
		bool answered = false;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
		timer.Tick += (s, e) =>
		{
			// tried again on each tick until the dialog, shown, takes the name and closes
			Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
			ComboBox name = dialog == null ? null : dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.*)"));
			if (name == null) return;
			name.Text = file;
			answered = true;
			dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
		};
		timer.Start();
		for (int i = 0; i < 5 && !answered; i++) click();
		timer.Dispose();
	}

	// An invoice of two records, posted as the invoice page posts it; its audit number.
	string PostedInvoice()
	{
		string file = Path.Combine(window.Dir, "3" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(file, "920000000000000001\r\n950000000000000002\r\n");
		Facturation.RetourFacturation r = Facturation.ExecuterEnvoiFactureASync(Login, Pass, Xkms2, AsyncUrl, Nihii, "987654321", "CBE", "", "12345678", "NIHII", "GROUP", "3", file, true);
		Assert.True(r.bEffectue, r.sErreur);
		// the stand-in processes a posted document for a second
		Thread.Sleep(1100);
		return r.sReponse;
	}

	[Fact]
	public void EchoSyncAnswersTheTypedText()
	{
		tab.tp_echo.sle_echo.Text = "Echo sync <1> & co";
		tab.tp_echo.cb_1.clicked();
		Assert.Equal("Echo sync <1> & co", Response("ECHO SYNC : Echo sync <1> & co"));
	}

	[Fact]
	public void EchoAsyncAnswersTheTypedText()
	{
		tab.tp_echo.sle_echo.Text = "Echo async 2";
		tab.tp_echo.cb_2.clicked();
		Assert.Equal("Echo async 2", Response("ECHO ASYNC : Echo async 2"));
	}

	[Fact]
	public void InsurabilitySyncShowsTheInsuredAndWritesAssurabiliteXml()
	{
		string saved = Path.Combine(window.Dir, "Assurabilité.xml");
		File.Delete(saved);
		tab.tp_ass.sle_nat.Text = "71010112345";
		tab.tp_ass.sle_mat.Text = "";
		tab.tp_ass.sle_mut.Text = "";
		tab.tp_ass.cb_3.clicked();
		string answer = Response("ASSURABILITE SYNC");
		Assert.Contains("<Inss>71010112345</Inss>", answer);
		Assert.Contains("<LastName>DUPONT</LastName>", answer);
		Assert.Contains("<InsurabilityReference>TEST DORMELOR</InsurabilityReference>", answer);
		Assert.Equal(answer, File.ReadAllText(saved));
	}

	// The request by mutuality and registration number, posted; then downloaded as XML (cb_6).
	[Fact]
	public void InsurabilityAsyncIsPostedAndItsAnswerDownloadsAsXml()
	{
		tab.tp_ass.sle_nat.Text = "";
		tab.tp_ass.sle_mat.Text = "00000123456";
		tab.tp_ass.sle_mut.Text = "101";
		tab.tp_ass.cb_4.clicked();
		string audit = Response("ASSURABILITE ASYNC");
		Assert.Matches("^[0-9]+$", audit);

		Thread.Sleep(1100);
		tab.tp_doc.sle_doc.Text = audit;
		tab.tp_doc.cb_6.clicked();
		string xml = Response("TELECHARGER DOCUMENT XML N° " + audit + " : ");
		Assert.StartsWith("<InsurabilityResponseList ", xml);
		Assert.Contains("<LastName>MARTIN</LastName>", xml);
	}

	// Status (cb_5), list of downloadable documents (cb_7), list with statuses (cb_8).
	[Fact]
	public void PostedDocumentShowsInStatusAndLists()
	{
		string audit = PostedInvoice();
		tab.tp_doc.sle_doc.Text = audit;
		tab.tp_doc.cb_5.clicked();
		Assert.Equal("DOWNLOADABLE|FAC_REQ processed, 2 record(s), result response.txt ready", Response("STATUT DOCUMENT N° " + audit + " : "));

		tab.tp_doc.cb_7.clicked();
		Assert.Contains("|" + audit + "|", "|" + Response("LISTE DOCUMENTS TELECHARGEABLES : "));

		tab.tp_doc.cb_8.clicked();
		Assert.Contains(audit + "|FAC_REQ processed, 2 record(s), result response.txt ready|DOWNLOADABLE", Response("LISTE STATUTS DOCUMENTS : "));
	}

	// The file picked (cb_10: path and insurer code from the file name), sent (cb_9), and its
	// result downloaded flat (cb_13): each record back with its response code 01.
	[Fact]
	public void InvoicePickedIsSentAndItsResultDownloadsFlat()
	{
		string file = Path.Combine(window.Dir, "300_fac.txt");
		File.WriteAllText(file, "920000000000000001\r\n950000000000000002\r\n");
		tab.tp_fact.sle_union.Text = "";
		Pick("Fichier facturation", file, tab.tp_fact.cb_10.clicked);
		Assert.Equal(file, (string)tab.tp_fact.sle_file.Text);
		Assert.Equal("3", (string)tab.tp_fact.sle_union.Text);

		tab.tp_fact.cb_9.clicked();
		string audit = Response("ENVOI FACTURATION " + file + " : ");
		Assert.Matches("^[0-9]+$", audit);

		Thread.Sleep(1100);
		tab.tp_doc.sle_doc.Text = audit;
		tab.tp_doc.cb_13.clicked();
		string flat = Response("TELECHARGER DOCUMENT FLAT N° " + audit + " : ");
		Assert.StartsWith("920000000001000001", flat);
		Assert.Contains("950000000001000002", flat);
		// the two 901-character records as they are, their trailing spaces kept
		Assert.Equal(2 * 901, flat.Length);
	}

	[Fact]
	public void InvoiceSendWithNoFileChosenShowsTheError()
	{
		tab.tp_fact.sle_file.Text = "";
		tab.tp_fact.cb_9.clicked();
		Assert.StartsWith("ENVOI FACTURATION  : \r\nERREUR : Erreur inconnue : ", (string)window.W.mle_msg.Text);
	}

	// The medico-administrative file picked (cb_11) and sent (cb_12) to the insurer typed.
	[Fact]
	public void MedicoFilePickedIsSent()
	{
		string file = Path.Combine(window.Dir, "410000.txt");
		File.WriteAllText(file, "410000000000000001\r\n");
		Pick("Fichier document", file, tab.tp_medico.cb_11.clicked);
		Assert.Equal(file, (string)tab.tp_medico.sle_medico.Text);

		tab.tp_medico.sle_union2.Text = "3";
		tab.tp_medico.cb_12.clicked();
		string audit = Response("ENVOI DOC MEDICO ADMIN. " + file + " : ");
		Assert.Matches("^[0-9]+$", audit);
		Thread.Sleep(1100);
		Téléchargement.RetourStatutDuFicher status = Téléchargement.VérifierStatutDocument(Login, Pass, Xkms2, AsyncUrl, Nihii, "987654321", "CBE", "", "12345678", "NIHII", "GROUP", audit);
		Assert.Equal("DOWNLOADABLE|M4A_REQ processed, 1 record(s), result response.txt ready", status.sReponse);
	}
}
