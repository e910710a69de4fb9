using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using Xunit;

// The program's window messages pm_open, pm_close and the answer to a request, posted to the
// window's handle as the calling program posts them (wparam its own window, lparam key_msg).
public class ProgramTests : IClassFixture<ProgramTests.ProgramWindow>
{
	// The program's window opened as its start opens it, with an ini of its own (the lanvifen
	// data source, PILOT, its own folder as Repertoire_Utilisateur), and a caller's window that
	// records what is posted to it. The window's messages run on this thread: Pump runs them.
	public class ProgramWindow : IDisposable
	{
		public readonly c__w_lanvifen W;
		public readonly string Dir, Ini;
		public readonly int Own;
		public readonly List<long[]> Answers = new List<long[]>();
		readonly string previous = Environment.CurrentDirectory;

		public ProgramWindow()
		{
			SessionTests.EnsureServer();
			Dir = Path.Combine(Path.GetTempPath(), "program-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			// the Model keeps its history and archives in the current directory
			Environment.CurrentDirectory = Dir;
			Ini = WriteIni(Dir, "lanvifen_dormelor.ini", "dsn=lanvifen;uid=lanvifen;pwd=***");
			c__a_lanvifen app = c__a_lanvifen.GetCurrentApplication();
			Disconnect();
			app.w_lanvifen = null;
			app.open(new PBString(Ini));
			W = app.w_lanvifen;
			Own = PBWindowMessages.Register(null, (message, wparam, lparam) => { lock (Answers) Answers.Add(new long[] { message, lparam }); });
		}

		public static string WriteIni(string dir, string name, string dbparm)
		{
			string ini = Path.Combine(dir, name);
			File.WriteAllText(ini, "[Connexion]\r\ndbms=odbc\r\ndbparm=" + dbparm + "\r\n[LanviFen]\r\nmode=PILOT\r\n[Framework]\r\nRepertoire_Utilisateur=" + dir + "\r\n");
			return ini;
		}

		public PBTransaction Sqlca { get { return c__a_lanvifen.GetCurrentApplication().sqlca; } }

		public void Disconnect()
		{
			if (Sqlca.IsConnected) Sybase.PowerBuilder.DB.PBSQL.Stop(IntPtr.Zero, Sqlca);
		}

		// Posts message to the window as the caller does and runs the window's messages until
		// done() or the time is up; gives what the handlers showed (MessageBox writes stderr).
		public string Post(int message, long lparam, Func<bool> done, int seconds)
		{
			TextWriter stderr = Console.Error;
			StringWriter shown = new StringWriter();
			Console.SetError(shown);
			try
			{
				Assert.True(PBWindowMessages.Post(W.Handle, message, Own, lparam));
				DateTime end = DateTime.Now.AddSeconds(seconds);
				while (!done() && DateTime.Now < end)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
				Application.DoEvents();
			}
			finally
			{
				Console.SetError(stderr);
			}
			return shown.ToString();
		}

		public bool Answered(int message, long lparam)
		{
			lock (Answers) return Answers.Any(a => a[0] == message && a[1] == lparam);
		}

		public void Dispose()
		{
			Disconnect();
			PBWindowMessages.Unregister(Own);
			Sybase.PowerBuilder.Win.PBSystemFunctions.Close(W);
			// the documents this program sent leave the Model's history, which is one sender's
			LanviFen.Client.MELRALOR.Model.ConfigurationActuelle.Instance.History.Clear();
			Environment.CurrentDirectory = previous;
		}
	}

	readonly ProgramWindow program;

	public ProgramTests(ProgramWindow program)
	{
		this.program = program;
	}

	[Fact]
	public void PmOpenConnectsAsTheIniSaysAndKeepsTheCallersHandle()
	{
		program.Disconnect();
		string shown = program.Post(1026, 0, () => program.Sqlca.IsConnected, 20);
		Assert.True(program.Sqlca.IsConnected, shown);
		Assert.Equal(0, (int)program.Sqlca.SQLCode);
		Assert.Equal("lanvifen", (string)program.Sqlca.LogID);
		Assert.Equal((uint)program.Own, (uint)program.W.handle_dormelor);
	}

	[Fact]
	public void PmOpenOnAWrongDataSourceShowsErrorConnect()
	{
		c__a_lanvifen app = c__a_lanvifen.GetCurrentApplication();
		program.Disconnect();
		app.pm_ini_file = new PBString(ProgramWindow.WriteIni(program.Dir, "wrong.ini", "dsn=nosuchdsn;uid=lanvifen;pwd=***"));
		try
		{
			string shown = program.Post(1026, 0, () => (int)program.Sqlca.SQLCode < 0, 20);
			Assert.False(program.Sqlca.IsConnected);
			Assert.Contains("LanviFen - DORMELOR: ERROR Connect : ", shown);
		}
		finally
		{
			app.pm_ini_file = new PBString(program.Ini);
		}
	}

	// The built program under Mono, as the README starts it: a request posted to its window
	// runs the event its number names (pm_eid, 1052) and the answer comes back to the caller's
	// window; pm_close (1027) ends the program.
	[Fact]
	public void ProgramAnswersAPostedRequestAndEndsOnPmClose()
	{
		string dir = Path.Combine(program.Dir, "process");
		Directory.CreateDirectory(dir);
		string ini = ProgramWindow.WriteIni(dir, "lanvifen_dormelor.ini", "dsn=lanvifen;uid=lanvifen;pwd=***");
		Process process = null;
		try
		{
			long window = HandlersTests.RunningProgram.Start(ini, dir, out process);
			Assert.True(PBWindowMessages.Post(window, 1026, program.Own, 0));
			Assert.True(PBWindowMessages.Post(window, 1052, program.Own, 0));
			for (int i = 0; i < 300 && !program.Answered(1052, 0); i++) Thread.Sleep(100);
			Assert.True(program.Answered(1052, 0), "no answer 1052");
			Assert.Contains("<pat_nom>", File.ReadAllText(Path.Combine(dir, "eid.xml")));

			// as each run of the example caller posts it: on the connected program, the
			// "Transaction already connected" box, which pm_close does not wait for
			Assert.True(PBWindowMessages.Post(window, 1026, program.Own, 0));
			Assert.True(PBWindowMessages.Post(window, 1027, 0, 0));
			Assert.True(process.WaitForExit(20000), "pm_close did not end the program");
			Assert.False(PBWindowMessages.Post(window, 1026, program.Own, 0));
		}
		finally
		{
			if (process != null)
			{
				if (!process.HasExited) process.Kill();
				process.Dispose();
			}
		}
	}
}
