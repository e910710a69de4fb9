// Stand-in for the calling program (the practice software DORMELOR): the README's example of a
// caller. It finds the LanviFen window by its title, posts it pm_open with its own window handle,
// then the request message with the key_msg of a mycn_msg row, waits for the same message number
// to come back and prints the row's stat_msg and resp_msg (read over ODBC, --connect; an empty
// connect string prints the answer alone). "close" posts pm_close instead.
using System;
using System.Data.Odbc;
using System.Text;
using System.Threading;
using Sybase.PowerBuilder.Win;

static class Program
{
	const int PM_OPEN = 1026, PM_CLOSE = 1027;

	static int Main(string[] args)
	{
		string title = "LanviFen - DORMELOR";
		string connect = "DSN=lanvifen;UID=lanvifen;PWD=<DB_PASSWORD>";
		int timeout = 120;
		int n = 0;
		for (; n + 1 < args.Length && args[n].StartsWith("--"); n += 2)
		{
			if (args[n] == "--title") title = args[n + 1];
			else if (args[n] == "--connect") connect = args[n + 1];
			else if (args[n] == "--timeout") timeout = int.Parse(args[n + 1]);
			else return Usage();
		}
		bool close = args.Length == n + 1 && args[n] == "close";
		if (!close && args.Length != n + 2) return Usage();

		long window = PBWindowMessages.FindWindow(title);
		if (window == 0)
		{
			Console.Error.WriteLine("no window titled \"" + title + "\"");
			return 2;
		}
		if (close) return PBWindowMessages.Post(window, PM_CLOSE, 0, 0) ? 0 : 2;

		int message = int.Parse(args[n]);
		long key = long.Parse(args[n + 1]);
		ManualResetEvent answered = new ManualResetEvent(false);
		long reply = 0;
		int own = PBWindowMessages.Register(null, (msg, wparam, lparam) =>
		{
			if (msg != message) return;
			reply = lparam;
			answered.Set();
		});
		try
		{
			if (!PBWindowMessages.Post(window, PM_OPEN, own, 0) || !PBWindowMessages.Post(window, message, own, key))
			{
				Console.Error.WriteLine("the window does not take messages");
				return 2;
			}
			if (!answered.WaitOne(TimeSpan.FromSeconds(timeout)))
			{
				Console.Error.WriteLine("no answer to message " + message + " within " + timeout + " s");
				return 1;
			}
		}
		finally
		{
			PBWindowMessages.Unregister(own);
		}
		Console.WriteLine("answer " + message + " lparam=" + reply);
		if (connect == "") return 0;
		try
		{
			return PrintRow(connect, key);
		}
		catch (OdbcException e)
		{
			Console.Error.WriteLine(e.Message);
			return 3;
		}
	}

	// The row the answer is about, read by its key_msg.
	static int PrintRow(string connect, long key)
	{
		using (OdbcConnection db = new OdbcConnection(connect))
		using (OdbcCommand select = new OdbcCommand("select stat_msg, resp_msg from mycn_msg where key_msg = ?", db))
		{
			select.Parameters.Add("key_msg", OdbcType.BigInt).Value = key;
			db.Open();
			using (OdbcDataReader row = select.ExecuteReader())
			{
				if (!row.Read())
				{
					Console.WriteLine("key_msg=" + key + " has no mycn_msg row");
					return 0;
				}
				Console.WriteLine("key_msg=" + key);
				Console.WriteLine("stat_msg=" + Text(row.GetValue(0)));
				Console.WriteLine("resp_msg=" + Text(row.GetValue(1)));
			}
		}
		return 0;
	}

	// resp_msg is a blob column: the text updates store the answer in UTF-8, pm_document's
	// UPDATEBLOB of a single document's XML stores PowerBuilder's UTF-16, whose bytes hold zeros.
	static string Text(object value)
	{
		byte[] bytes = value as byte[];
		if (bytes == null) return value == DBNull.Value ? "" : value.ToString();
		return (Array.IndexOf(bytes, (byte)0) >= 0 ? Encoding.Unicode : Encoding.UTF8).GetString(bytes);
	}

	static int Usage()
	{
		Console.Error.WriteLine("usage: dormelor [--title T] [--connect ODBC|\"\"] [--timeout S] MESSAGE KEY_MSG\n       dormelor [--title T] close");
		return 64;
	}
}
