using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using LanviFen.Client.MELRALOR.Model;
using Xunit;

// The queued requests (pm_assurabilite, pm_facturation, pm_mailbox, pm_document, pm_statut_doc) as
// the calling program makes them: the test inserts a mycn_msg row and its mycn_users row, does what
// the example caller stubs/dormelor does against the running program (pm_open, here once for the
// program, then the request with its own handle and the row's key_msg, and waits for the same
// message back) and reads the row back from PostgreSQL.
// The messages go to this run's program by its handle, not its title, and the rows have keys of
// their own, so that runs made at the same time on the machine do not meet.
public class HandlersTests : IClassFixture<HandlersTests.RunningProgram>
{
	const string Connect = "DSN=lanvifen;UID=lanvifen;PWD=<DB_PASSWORD>";
	// dw_1's values in PILOT mode, for documents the tests post themselves.
	const string Login = "LOGIN_PLACEHOLDER", Pass = "PASSWORD_PLACEHOLDER";
	const string Xkms2 = "https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2";
	const string AsyncUrl = "https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/async";
	readonly RunningProgram program;
	readonly int User, MailboxUser, NoUser;
	readonly int[] Keys;
	readonly string Gri, NoGri;

	// The built program under Mono, started once for the class with its own ini (PILOT, the
	// lanvifen DSN) and working directory; a sender NIHII of its own per run.
	public class RunningProgram : IDisposable
	{
		public readonly string Dir, Nihii, MailboxNihii;
		// mycn_users and mycn_msg keys Base to Base + 9, code_gri "H6" + Base.
		public readonly int Base;
		public long Window;
		// The caller's own window, and the answers posted to it (message, key_msg).
		public readonly int Own;
		public readonly List<long[]> Answers = new List<long[]>();
		Process process;

		public RunningProgram()
		{
			SessionTests.EnsureServer();
			Random random = new Random();
			Base = 991000 + 10 * random.Next(0, 899);
			Nihii = "2" + random.Next(100000000, 999999999) + "0";
			MailboxNihii = "3" + random.Next(100000000, 999999999) + "0";
			Dir = Path.Combine(Path.GetTempPath(), "handlerstests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			// The Model writes its history and archives under the current directory.
			Environment.CurrentDirectory = Dir;
			string ini = ProgramTests.ProgramWindow.WriteIni(Dir, "lanvifen_dormelor.ini", "dsn=lanvifen;uid=lanvifen;pwd=***");
			Clean();
			Execute("insert into mycn_users (key_user, nihii_mycn, mand_mycn, org_mycn, orgtype_mycn, orgstype_mycn, mandtype_mycn, mandstype_mycn) values (?, ?, '', '', '', '', '', ''), (?, ?, '', '', '', '', '', '')",
				Base, Nihii, Base + 1, MailboxNihii);
			Own = Sybase.PowerBuilder.Win.PBWindowMessages.Register(null, (message, wparam, lparam) =>
			{
				lock (Answers)
				{
					Answers.Add(new long[] { message, lparam });
					Monitor.PulseAll(Answers);
				}
			});
			try
			{
				Window = Start(ini, Dir, out process);
				Assert.True(Sybase.PowerBuilder.Win.PBWindowMessages.Post(Window, 1026, Own, 0));
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		// The built program under Mono, as the README starts it, in dir; gives its window's handle
		// once the window is open.
		public static long Start(string ini, string dir, out Process process)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "lanvifen_dormelor.exe") + "\" \"" + ini + "\"");
			start.UseShellExecute = false;
			start.WorkingDirectory = dir;
			process = Process.Start(start);
			string registry = Path.Combine(Path.GetTempPath(), "pb_windows");
			for (int i = 0; i < 600; i++)
			{
				Assert.False(process.HasExited, "the program ended");
				int id = process.Id;
				string mine = Directory.Exists(registry) ? Directory.GetFiles(registry).FirstOrDefault(f => File.ReadAllText(f).StartsWith(id + "\n")) : null;
				if (mine != null)
					return long.Parse(Path.GetFileName(mine));
				Thread.Sleep(100);
			}
			throw new TimeoutException("the program's window did not open");
		}

		// pm_close ends the program; killed when it does not.
		public void Dispose()
		{
			if (process != null)
			{
				if (Window != 0) Sybase.PowerBuilder.Win.PBWindowMessages.Post(Window, 1027, 0, 0);
				if (!process.WaitForExit(15000))
				{
					process.Kill();
					process.WaitForExit();
				}
				process.Dispose();
			}
			Sybase.PowerBuilder.Win.PBWindowMessages.Unregister(Own);
			Clean();
		}

		void Clean()
		{
			Execute("delete from mycn_msg_det where key_msg between ? and ?", Base, Base + 9);
			Execute("delete from mycn_msg where key_msg between ? and ?", Base, Base + 9);
			Execute("delete from mycn_mailbox where code_gri in (?, ?)", "H6" + Base, "H6" + (Base + 1));
			Execute("delete from mycn_users where key_user between ? and ?", Base, Base + 9);
		}
	}

	public HandlersTests(RunningProgram program)
	{
		this.program = program;
		User = program.Base;
		MailboxUser = program.Base + 1;
		NoUser = program.Base + 9;
		Keys = Enumerable.Range(program.Base, 9).ToArray();
		Gri = "H6" + program.Base;
		NoGri = "H6" + (program.Base + 1);
	}

	static string Bin
	{
		get { return Path.GetDirectoryName(new Uri(typeof(HandlersTests).Assembly.CodeBase).LocalPath); }
	}

	internal static void Execute(string sql, params object[] values)
	{
		using (OdbcConnection db = new OdbcConnection(Connect))
		using (OdbcCommand cmd = new OdbcCommand(sql, db))
		{
			foreach (object v in values) cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, v ?? DBNull.Value);
			db.Open();
			cmd.ExecuteNonQuery();
		}
	}

	internal static List<object[]> Rows(string sql, params object[] values)
	{
		List<object[]> rows = new List<object[]>();
		using (OdbcConnection db = new OdbcConnection(Connect))
		using (OdbcCommand cmd = new OdbcCommand(sql, db))
		{
			foreach (object v in values) cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, v);
			db.Open();
			using (OdbcDataReader rd = cmd.ExecuteReader())
			{
				while (rd.Read())
				{
					object[] row = new object[rd.FieldCount];
					rd.GetValues(row);
					rows.Add(row.Select(o => o is DBNull ? null : o).ToArray());
				}
			}
		}
		return rows;
	}

	// A queued request row, and the message posted for it by the example caller.
	void Request(int key, int user, string type, string requ, string gri = null, string file = null, string numdoc = null)
	{
		Execute("insert into mycn_msg (key_msg, key_user, type_msg, requ_msg, code_gri, file_msg, numdoc_msg) values (?, ?, ?, ?, ?, ?, ?)",
			key, user, type, requ, gri, file, numdoc == null ? (object)null : long.Parse(numdoc));
	}

	// The request posted with the caller's handle; the window answers with the same message.
	void Call(int message, int key)
	{
		Assert.True(Sybase.PowerBuilder.Win.PBWindowMessages.Post(program.Window, message, program.Own, key));
		DateTime end = DateTime.Now.AddSeconds(90);
		lock (program.Answers)
		{
			while (!program.Answers.Any(a => a[0] == message && a[1] == key))
			{
				Assert.True(DateTime.Now < end, "no answer to " + message + " for " + key);
				Monitor.Wait(program.Answers, 1000);
			}
		}
	}

	// stat_msg, resp_msg (the text the driver stored), numdoc_msg, typdoc_msg, refe_msg.
	static object[] Row(int key)
	{
		object[] row = Rows("select stat_msg, resp_msg, numdoc_msg, typdoc_msg, refe_msg from mycn_msg where key_msg = ?", key).Single();
		row[1] = row[1] == null ? null : Encoding.UTF8.GetString((byte[])row[1]);
		return row;
	}

	// A 410000 record of 901 characters, its reference (characters 21-34) given.
	static string Record(string reference)
	{
		return ("410000" + new string('0', 14) + reference).PadRight(901, '9');
	}

	// Posts a flat file for the sender as an invoice and waits until its result is downloadable.
	string PostFlat(string nihii, params string[] records)
	{
		string file = Path.Combine(program.Dir, Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(file, string.Join("\r\n", records) + "\r\n");
		Facturation.RetourFacturation r = Facturation.ExecuterEnvoiFactureASync(Login, Pass, Xkms2, AsyncUrl, nihii, "", "", "", "", "", "", "300", file, true);
		Assert.True(r.bEffectue, r.sErreur);
		// Out of this process's request history again: other tests list it for their own sender.
		ConfigurationActuelle.Instance.History.Remove(new LanviFen.Client.MELRALOR.Domain.RequestEntry(r.sReponse));
		Thread.Sleep(1200);
		return r.sReponse;
	}

	[Fact]
	public void AssurabiliteByNissStoresOkAndTheAnswer()
	{
		Request(Keys[0], User, "ASS_2", "NISS=71010112345");
		Call(1037, Keys[0]);
		object[] row = Row(Keys[0]);
		Assert.Equal("OK", row[0]);
		Assert.Contains("<LastName>DUPONT</LastName>", (string)row[1]);
		// Without FROM= the period starts on 1 January 2009.
		Assert.Contains("<PeriodStart>2009-01-01</PeriodStart>", (string)row[1]);
	}

	[Fact]
	public void AssurabiliteByMutualityFromADateStoresTheInsuredPerson()
	{
		Request(Keys[1], User, "ASS_1", "MUT=101/XXXXXXXXX00000123456;FROM=01/02/2024");
		Call(1037, Keys[1]);
		object[] row = Row(Keys[1]);
		Assert.Equal("OK", row[0]);
		Assert.Contains("<LastName>MARTIN</LastName>", (string)row[1]);
		Assert.Contains("<PeriodStart>2024-02-01</PeriodStart>", (string)row[1]);
		Assert.Contains("<InsurabilityRequestType>invoicing</InsurabilityRequestType>", (string)row[1]);
	}

	[Fact]
	public void FacturationSendsTheFileAndStoresItsAuditNumber()
	{
		string file = Path.Combine(program.Dir, "facture.txt");
		File.WriteAllText(file, "920000" + new string('0', 30) + "\r\n" + "950000" + new string('0', 30) + "\r\n");
		Request(Keys[2], User, "FAC", "INSUR=300/2026", Gri, file);
		Call(1038, Keys[2]);
		object[] row = Row(Keys[2]);
		Assert.Equal("OK", row[0]);
		Assert.Equal(long.Parse((string)row[1]), (long)row[2]);
		Téléchargement.RetourStatutDuFicher s = Téléchargement.VérifierStatutDocument(Login, Pass, Xkms2, AsyncUrl, program.Nihii, "", "", "", "", "", "", (string)row[1]);
		Assert.True(s.bEffectue, s.sErreur);
		Assert.Contains("FAC_REQ", s.sReponse);
		Assert.Contains(" 2 record(s)", s.sReponse);
	}

	[Fact]
	public void MailboxAddsEachDownloadableDocumentNotYetThere()
	{
		string first = PostFlat(program.MailboxNihii, Record("26121300000001")), second = PostFlat(program.MailboxNihii, Record("26121300000002"));
		int known = (int)Rows("select coalesce(max(key_mai), 0) + 1 from mycn_mailbox")[0][0];
		Execute("insert into mycn_mailbox (key_mai, code_gri, numdoc_mai, stat_mai, date_mai) values (?, ?, ?, 'SEEN', ?)", known, Gri, long.Parse(first), new DateTime(2020, 1, 1));
		Request(Keys[3], MailboxUser, "MAIL", "", Gri);
		Call(1039, Keys[3]);
		Assert.Equal("OK", Row(Keys[3])[0]);
		List<object[]> mailbox = Rows("select key_mai, numdoc_mai, stat_mai, date_mai from mycn_mailbox where code_gri = ? order by key_mai", Gri);
		Assert.Equal(2, mailbox.Count);
		Assert.Equal(new object[] { known, long.Parse(first), "SEEN", new DateTime(2020, 1, 1) }, mailbox[0]);
		Assert.Equal(new object[] { known + 1, long.Parse(second), "DOWNLOADABLE", DateTime.Today }, mailbox[1]);
		Assert.Contains(second + "\tDOWNLOADABLE\r\n", (string)Row(Keys[3])[1]);
	}

	[Fact]
	public void DocumentOfABatchFillsTheDetailRows()
	{
		string audit = PostFlat(program.Nihii, Record("26121300000011"), Record("26121300000012"));
		Request(Keys[4], User, "DOC", "", null, null, audit);
		Call(1040, Keys[4]);
		object[] row = Row(Keys[4]);
		Assert.Equal(new object[] { "OK", long.Parse(audit), "MEDICO_ADM", "26121300000011" }, new[] { row[0], row[2], row[3], row[4] });
		Assert.StartsWith("41", (string)row[1]);
		List<object[]> details = Rows("select inde_msd, numdoc_msd, typdoc_msd, memo_msd, length(resp_msd) from mycn_msg_det where key_msg = ? order by inde_msd", Keys[4]);
		Assert.Equal(2, details.Count);
		Assert.Equal(new object[] { 1, long.Parse(audit), "410000", "26121300000011", 901 }, details[0]);
		Assert.Equal(new object[] { 2, long.Parse(audit), "410000", "26121300000012", 901 }, details[1]);
	}

	[Fact]
	public void DocumentInXmlIsStoredAsTheBlob()
	{
		Assurabilité.RetourAssurabilité posted = Assurabilité.ExecuterDemandeAssurabilitéASync(Login, Pass, Xkms2, AsyncUrl, program.Nihii, "", "", "", "", "", "",
			"", "00000123456", "101", DateTime.Today, DateTime.Today, "", "1", "1", true);
		Assert.True(posted.bEffectue, posted.sErreur);
		Thread.Sleep(1200);
		Request(Keys[5], User, "DOC", "", null, null, posted.sReponse);
		Call(1040, Keys[5]);
		object[] row = Rows("select stat_msg, resp_msg, typdoc_msg, refe_msg from mycn_msg where key_msg = ?", Keys[5]).Single();
		Assert.Equal("OK", row[0]);
		// UPDATEBLOB stores the blob of the text: PowerBuilder's Blob(string) is UTF-16.
		string xml = Encoding.Unicode.GetString((byte[])row[1]);
		Assert.StartsWith("<InsurabilityResponseList", xml);
		Assert.Contains("<LastName>MARTIN</LastName>", xml);
		Assert.Equal(xml.Substring(423, 6), row[2]);
		Assert.Equal(xml.Substring(443, 14), row[3]);
		Assert.Empty(Rows("select inde_msd from mycn_msg_det where key_msg = ?", Keys[5]));
	}

	// A single flat document that is no XML: its XML download fails, and so does the request.
	[Fact]
	public void DocumentThatIsNoXmlStoresNokAndTheError()
	{
		string audit = PostFlat(program.Nihii, ("920000" + new string('0', 30)).PadRight(901, '9'));
		Request(Keys[8], User, "DOC", "", null, null, audit);
		Call(1040, Keys[8]);
		object[] row = Row(Keys[8]);
		Assert.Equal("NOK", row[0]);
		Assert.StartsWith("Erreur inconnue : ", (string)row[1]);
	}

	[Fact]
	public void StatutDocStoresTheDocumentsStatus()
	{
		string audit = PostFlat(program.Nihii, Record("26121300000021"));
		Request(Keys[6], User, "STAT", "", null, null, audit);
		Call(1041, Keys[6]);
		Assert.Equal("DOWNLOADABLE|FAC_REQ processed, 1 record(s), result response.txt ready", Row(Keys[6])[1]);
	}

	[Fact]
	public void RequestWhoseUserRowIsMissingGetsNokAndTheErrorAndIsAnswered()
	{
		Request(Keys[7], NoUser, "MAIL", "", NoGri);
		Call(1039, Keys[7]);
		object[] row = Row(Keys[7]);
		Assert.Equal("NOK", row[0]);
		Assert.Equal("Erreur sur le serveur LanviFen : Request without sender NIHII", row[1]);
		Assert.Empty(Rows("select key_mai from mycn_mailbox where code_gri = ?", NoGri));
	}
}
