// Stand-in for the window-side system functions of the PowerBuilder .NET runtime
// (Sybase.PowerBuilder.Win.PBSystemFunctions): Open, Close, Handle, Post, MessageBox, SetPointer,
// GetFileOpenName, ProfileString (Windows .ini files) and the file functions FileOpen/FileWrite/
// FileClose/FileDelete. The string functions are the other class, Sybase.PowerBuilder.PBSystemFunctions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	public class PBSystemFunctions
	{
		static readonly Dictionary<int, FileEntry> files = new Dictionary<int, FileEntry>();

		class FileEntry
		{
			internal FileStream Stream;
			internal bool LineMode;
		}

		// Files are text in the ANSI code page, as on the machines the program came from.
		static Encoding Ansi
		{
			get { try { return Encoding.GetEncoding(1252); } catch (Exception) { return Encoding.GetEncoding(28591); } }
		}

		// Open(window): creates the window, runs its create and open events, shows it unless open hid it.
		public static PBInt Open<T>(ref T window) where T : PBWindow, new()
		{
			if (window == null) window = new T();
			window.DoOpen();
			return new PBInt(1);
		}

		public static PBInt Close(PBWindow window)
		{
			window.DoClose();
			return new PBInt(1);
		}

		public static PBLong Handle(PBWindow window)
		{
			return new PBLong((int)window.Handle);
		}

		public static PBBoolean Post(PBLong handle, PBUInt message, PBLong wparam, PBLong lparam)
		{
			return new PBBoolean(PBWindowMessages.Post((long)handle, (int)(uint)message, (long)wparam, (long)lparam));
		}

		public static PBInt MessageBox(PBString title, PBString text)
		{
			return MessageBox(title, text, new PBIconValue(PBIcon.Information));
		}

		// The box is modal on the program's UI thread; where no UI loop runs (a test calling a
		// handler directly) nobody could answer it, so the text goes to stderr only.
		public static PBInt MessageBox(PBString title, PBString text, PBIconValue icon)
		{
			Console.Error.WriteLine((string)title + ": " + (string)text);
			if (!Application.MessageLoop) return new PBInt(1);
			MessageBoxIcon i = icon.Value == PBIcon.Exclamation ? MessageBoxIcon.Exclamation : icon.Value == PBIcon.StopSign ? MessageBoxIcon.Stop : MessageBoxIcon.Information;
			System.Windows.Forms.MessageBox.Show((string)text, (string)title, MessageBoxButtons.OK, i);
			return new PBInt(1);
		}

		public static PBPointerValue SetPointer(PBPointerValue pointer)
		{
			PBPointerValue old = new PBPointerValue(Cursor.Current == Cursors.WaitCursor ? PBPointer.HourGlass : PBPointer.Arrow);
			Cursor.Current = pointer.Value == PBPointer.HourGlass ? Cursors.WaitCursor : Cursors.Default;
			return old;
		}

		// The file dialog: 1 with the chosen path and file name, 0 when cancelled. The filter is
		// PowerBuilder's "description,pattern" pairs.
		public static PBInt GetFileOpenName(PBString title, ref PBString pathname, ref PBString filename, PBString extension, PBString filter)
		{
			using (OpenFileDialog d = new OpenFileDialog())
			{
				d.Title = (string)title;
				d.DefaultExt = (string)extension;
				d.Filter = ((string)filter ?? "").Replace(',', '|');
				if (d.ShowDialog() != DialogResult.OK) return new PBInt(0);
				pathname = new PBString(d.FileName);
				filename = new PBString(Path.GetFileName(d.FileName));
				return new PBInt(1);
			}
		}

		// The value of key in [section] of the .ini file, or default when either is missing; names
		// match whatever their case.
		public static PBString ProfileString(PBString file, PBString section, PBString key, PBString @default)
		{
			string path = (string)file;
			if (path == null || !File.Exists(path)) return @default;
			bool inSection = false;
			foreach (string raw in File.ReadAllLines(path, Ansi))
			{
				string line = raw.Trim();
				if (line.StartsWith("["))
				{
					inSection = string.Equals(line.Trim('[', ']').Trim(), (string)section, StringComparison.OrdinalIgnoreCase);
					continue;
				}
				int eq = line.IndexOf('=');
				if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), (string)key, StringComparison.OrdinalIgnoreCase))
					return new PBString(line.Substring(eq + 1).Trim());
			}
			return @default;
		}

		public static PBInt FileOpen(PBString name, PBFileModeValue mode, PBFileAccessValue access, PBFileLockValue lockMode, PBWriteModeValue writeMode)
		{
			try
			{
				FileStream s;
				if (access.Value == PBFileAccess.Read) s = new FileStream((string)name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				else s = new FileStream((string)name, writeMode.Value == PBWriteMode.Append ? FileMode.Append : FileMode.Create, FileAccess.Write,
					lockMode.Value == PBFileLock.Shared ? FileShare.ReadWrite : FileShare.Read);
				lock (files)
				{
					int n = 1;
					while (files.ContainsKey(n)) n++;
					files[n] = new FileEntry { Stream = s, LineMode = mode.Value == PBFileMode.LineMode };
					return new PBInt(n);
				}
			}
			catch (IOException) { return new PBInt(-1); }
			catch (UnauthorizedAccessException) { return new PBInt(-1); }
		}

		// Line mode ends each write with a new line; gives the number of characters written.
		public static PBLong FileWrite(PBInt file, PBString text)
		{
			FileEntry f;
			lock (files) if (!files.TryGetValue((int)file, out f)) return new PBLong(-1);
			string s = ((string)text ?? "") + (f.LineMode ? "\r\n" : "");
			byte[] bytes = Ansi.GetBytes(s);
			f.Stream.Write(bytes, 0, bytes.Length);
			return new PBLong(((string)text ?? "").Length);
		}

		public static PBLong FileWrite(PBInt file, PBBlob blob)
		{
			FileEntry f;
			lock (files) if (!files.TryGetValue((int)file, out f)) return new PBLong(-1);
			byte[] bytes = blob.ToArray();
			f.Stream.Write(bytes, 0, bytes.Length);
			return new PBLong(bytes.Length);
		}

		public static PBInt FileClose(PBInt file)
		{
			FileEntry f;
			lock (files)
			{
				if (!files.TryGetValue((int)file, out f)) return new PBInt(-1);
				files.Remove((int)file);
			}
			f.Stream.Close();
			return new PBInt(1);
		}

		public static PBBoolean FileDelete(PBString name)
		{
			if (!File.Exists((string)name)) return new PBBoolean(false);
			File.Delete((string)name);
			return new PBBoolean(true);
		}
	}
}
