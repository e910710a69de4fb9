using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.Win;

/// <summary>
/// The tray icon of a window: the icon taken from a module, its tool tip and the callback message
/// that tray mouse events are posted to the window with (wparam the icon id, lparam the mouse
/// message, as the shell does). Icons live as long as the program, not as this object: close
/// removes through a new instance the icon that open added.
/// </summary>
[PBGroup("n_cst_notifyicon", PBGroupType.UserObject, @"c:\pbf.32\melvitia\pb11\lanvifen\a_lanvifen.pbl", null)]
public class c__n_cst_notifyicon
{
	static readonly Dictionary<long, string> modules = new Dictionary<long, string>();
	static readonly Dictionary<long, Icon> icons = new Dictionary<long, Icon>();
	static readonly Dictionary<string, NotifyIcon> tray = new Dictionary<string, NotifyIcon>();
	static long next_handle = 0;

	public PBLong il_icon = PBLong.DefaultValue;
	public PBUInt ii_callbackmessage = PBUInt.DefaultValue;
	public PBString is_tooltip = PBString.DefaultValue;

	// The module (the program file, found beside the running program); 0 when absent.
	public PBLong loadlibrary(ref PBString as_libname)
	{
		string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)as_libname);
		if (!File.Exists(path)) return new PBLong(0);
		lock (modules) { modules[++next_handle] = path; return new PBLong((int)next_handle); }
	}

	// The module's icon; 32512 is the standard application icon.
	public PBLong loadicon(PBLong al_hinstance, PBInt ai_id)
	{
		string path;
		Icon icon = null;
		lock (modules) modules.TryGetValue((long)al_hinstance, out path);
		if (path != null) icon = Icon.ExtractAssociatedIcon(path);
		if (icon == null && (int)ai_id == 32512) icon = SystemIcons.Application;
		if (icon == null) return new PBLong(0);
		lock (modules) { icons[++next_handle] = icon; return new PBLong((int)next_handle); }
	}

	public PBLong freelibrary(PBLong al_hinstance)
	{
		lock (modules) return new PBLong(modules.Remove((long)al_hinstance) ? 1 : 0);
	}

	public PBLong of_seticon(PBLong al_icon)
	{
		il_icon = al_icon;
		return new PBLong(1);
	}

	public PBLong of_setcallbackmessage(PBUInt aui_message)
	{
		ii_callbackmessage = aui_message;
		return new PBLong(1);
	}

	public PBLong of_settooltip(PBString as_tooltip)
	{
		is_tooltip = as_tooltip;
		return new PBLong(1);
	}

	// Puts the icon in the tray for the window; 1 when added, -1 otherwise.
	public PBLong of_addicon(PBUInt aui_id, PBLong al_hwnd)
	{
		Icon icon;
		lock (modules) if (!icons.TryGetValue((long)il_icon, out icon)) return new PBLong(-1);
		long hwnd = (long)al_hwnd, id = (long)(uint)aui_id, message = (long)(uint)ii_callbackmessage;
		string text = (string)is_tooltip ?? "";
		NotifyIcon ni = new NotifyIcon();
		ni.Icon = icon;
		ni.Text = text.Length > 63 ? text.Substring(0, 63) : text;
		ni.MouseDown += (s, e) => PBWindowMessages.Post(hwnd, (int)message, id, e.Button == MouseButtons.Right ? 0x204 : 0x201);
		ni.MouseUp += (s, e) => PBWindowMessages.Post(hwnd, (int)message, id, e.Button == MouseButtons.Right ? 0x205 : 0x202);
		ni.DoubleClick += (s, e) => PBWindowMessages.Post(hwnd, (int)message, id, 0x203);
		ni.Visible = true;
		lock (tray) tray[hwnd + "/" + id] = ni;
		return new PBLong(1);
	}

	// Takes the window's icon out of the tray; 1 when removed, -1 when there was none.
	public PBLong of_deleteicon(PBUInt aui_id, PBLong al_hwnd)
	{
		NotifyIcon ni;
		string key = (long)al_hwnd + "/" + (long)(uint)aui_id;
		lock (tray)
		{
			if (!tray.TryGetValue(key, out ni)) return new PBLong(-1);
			tray.Remove(key);
		}
		ni.Visible = false;
		ni.Dispose();
		return new PBLong(1);
	}

}
