/*
 * Opens the application's main window from a PILOT-mode ini file and checks three things: that it
 * is hidden, that dw_1 holds one row of connection and sender parameters, and that the tab shows
 * its pages with their buttons. Start writes the ini file and returns the window it opens, and Dw1
 * reads one column back. The test closes the window in its finally block whichever assertion
 * fails.
 */
using System.IO;
using System.Linq;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;
using Xunit;

// The program's window (003), opened as the program's start opens it: needs an X display (xvfb-run).
public class WindowTests
{
	static string Dw1(c__w_lanvifen w, string column)
	{
		// Reads row 1, the only row the test expects. The value is cast to PBString and then to
		// string so it can be compared with plain literals.
		return (string)(PBString)((PBExtObject)w.dw_1.Object)[column, 1, new PBUnboundedLongArray(new PBLong[] { 1 }), true];
	}

	static c__w_lanvifen Start()
	{
		string ini = Path.Combine(Path.GetTempPath(), "lanvifen_window_test.ini");
		File.WriteAllText(ini, "[LanviFen]\r\nmode=PILOT\r\n");
		c__a_lanvifen app = c__a_lanvifen.GetCurrentApplication();
		// Cleared before open, so that the field read afterwards does not still hold a window from
		// an earlier call.
		app.w_lanvifen = null;
		app.open(new PBString(ini));
		return app.w_lanvifen;
	}

	[Fact]
	public void StartOpensTheHiddenWindowWithItsPagesAndItsParameters()
	{
		c__w_lanvifen w = Start();
		try
		{
			Assert.False((bool)w.Visible);
			Assert.Equal(1, w.dw_1.RowCount().Value);
			Assert.Equal("LOGIN_PLACEHOLDER", Dw1(w, "login"));
			Assert.Equal("PASSWORD_PLACEHOLDER", Dw1(w, "pass"));
			Assert.Equal("https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/xkms2", Dw1(w, "xkms2"));
			Assert.Equal("https://pilot.lanvifen.be:9443/services/care-provider/sync", Dw1(w, "wsesync"));
			Assert.Equal("https://pilot.lanvifen.be:9443/lanvifen-ws/care-provider/async", Dw1(w, "wseasync"));
			Assert.Equal("012345678001", Dw1(w, "nihii"));
			Assert.Equal("12345678", Dw1(w, "mandate"));
			Assert.Equal("NIHII", Dw1(w, "mandtype"));
			Assert.Equal("GROUP", Dw1(w, "mandsoustype"));
			Assert.Equal("987654321", Dw1(w, "organisation"));
			Assert.Equal("CBE", Dw1(w, "orgtype"));
			Assert.Equal("", Dw1(w, "orgsoustype"));
			// The five pages, in the tab as drawn, each with its buttons.
			string[] pages = w.tab_m.Control.Items.Cast<PBUserObject>().Select(p => (string)p.Text).ToArray();
			Assert.Equal(new[] { "Echo", "Assurabilité", "Documents", "Facturation", "Medico-Admin" }, pages);
			string[][] buttons = w.tab_m.Control.Items.Cast<PBUserObject>()
				.Select(p => p.Control.Items.OfType<PBCommandButton>().Select(b => b.GetType().Name).OrderBy(n => n).ToArray()).ToArray();
			Assert.Equal(new[] { "c__cb_1", "c__cb_2" }, buttons[0]);
			Assert.Equal(new[] { "c__cb_3", "c__cb_4" }, buttons[1]);
			Assert.Equal(new[] { "c__cb_13", "c__cb_5", "c__cb_6", "c__cb_7", "c__cb_8" }, buttons[2]);
			Assert.Equal(new[] { "c__cb_10", "c__cb_9" }, buttons[3]);
			Assert.Equal(new[] { "c__cb_11", "c__cb_12" }, buttons[4]);
		}
		finally
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.Close(w);
		}
	}
}
