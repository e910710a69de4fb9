using System;
using System.IO;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;

/// <summary>
/// The application object: holds the transaction (sqlca) that every handler and function uses,
/// the ini file the program runs with and the LanviFen mode (PILOT or PROD) read from it.
/// </summary>
[PBGroup("a_lanvifen", PBGroupType.Application, "c:\\pbf.32\\melvitia\\pb11\\lanvifen\\a_lanvifen.pbl", null)]
public class c__a_lanvifen : PBApplication
{
	[PBVariable(VariableTypeKind.Global, "sqlca", null, "a_lanvifen", null, null, PBModifier.None, "")]
	public PBTransaction sqlca = new PBTransaction();
	[PBVariable(VariableTypeKind.Global, "pm_ini_file", null, "a_lanvifen", null, null, PBModifier.None, "")]
	public PBString pm_ini_file = PBString.DefaultValue;
	[PBVariable(VariableTypeKind.Global, "pm_mycn_mode", null, "a_lanvifen", null, null, PBModifier.None, "")]
	public PBString pm_mycn_mode = PBString.DefaultValue;
	[PBVariable(VariableTypeKind.Global, "w_lanvifen", null, "a_lanvifen", null, null, PBModifier.None, "")]
	public c__w_lanvifen w_lanvifen = null;

	// The program runs the application's open event, then its windows until Halt.
	[STAThread]
	public static void Main(string[] args)
	{
		GetCurrentApplication().open(new PBString(string.Join(" ", args)));
		System.Windows.Forms.Application.Run();
	}

	// External function SetWindowPos (user32), done on the window the handle names: after -1 it
	// stays above the other windows, -2 ends that; flag 1 keeps its size, 2 its position.
	[PBFunction("setwindowpos", new string[] {"long", "int", "int", "int", "int", "int", "int"}, PBModifier.None, PBFunctionType.Public)]
	public static PBBoolean setwindowpos(PBLong hwnd, PBInt hwndinsertafter, PBInt x, PBInt y, PBInt cx, PBInt cy, PBInt uflags)
	{
		PBWindow lw_window = PBWindow.FromHandle((long)hwnd);
		if (lw_window == null) return new PBBoolean(false);
		if ((int)hwndinsertafter == -1) lw_window.Form.TopMost = true;
		if ((int)hwndinsertafter == -2) lw_window.Form.TopMost = false;
		if (((int)uflags & 2) == 0) lw_window.Form.Location = new System.Drawing.Point((int)x, (int)y);
		if (((int)uflags & 1) == 0) lw_window.Form.Size = new System.Drawing.Size((int)cx, (int)cy);
		return new PBBoolean(true);
	}

	public static c__a_lanvifen GetCurrentApplication()
	{
		if (!(PBApplication.CurrentApplication is c__a_lanvifen))
		{
			new c__a_lanvifen();
		}
		return (c__a_lanvifen)PBApplication.CurrentApplication;
	}

	// The command line names the ini file; without it the program reads the lanvifen_dormelor.ini
	// beside it. The mode comes from [LanviFen] mode.
	[PBEventToken(PBEventTokens.Open)]
	[PBEvent("open")]
	public virtual void open(PBString commandline)
	{
		if (Sybase.PowerBuilder.PBSystemFunctions.Trim(commandline) != new PBString(""))
		{
			pm_ini_file = Sybase.PowerBuilder.PBSystemFunctions.Trim(commandline);
		}
		else
		{
			pm_ini_file = new PBString(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lanvifen_dormelor.ini"));
		}
		pm_mycn_mode = Sybase.PowerBuilder.Win.PBSystemFunctions.ProfileString(pm_ini_file, new PBString("LanviFen"), new PBString("mode"), new PBString(""));
		Sybase.PowerBuilder.Win.PBSystemFunctions.Open(ref w_lanvifen);
	}

	public c__a_lanvifen()
	{
	}
}
