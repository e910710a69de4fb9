// Stand-in for the Windows window messages that the PowerBuilder runtime (Sybase.PowerBuilder.Win)
// relies on: window handles, Post, FindWindow. Messages between programs do not exist on Linux,
// so each registered window listens on a TCP socket on 127.0.0.1 and its handle is that port.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Sybase.PowerBuilder.Win
{
	public static class PBWindowMessages
	{
		// title -> handle entries, one file per handle: "pid\ntitle".
		static readonly string registry = Path.Combine(Path.GetTempPath(), "pb_windows");
		static readonly Dictionary<int, TcpListener> listeners = new Dictionary<int, TcpListener>();

		// Opens a window's message queue; deliver(message, wparam, lparam) runs on a background
		// thread, one message at a time, in the order they were posted.
		public static int Register(string title, Action<int, long, long> deliver)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int handle = ((IPEndPoint)listener.LocalEndpoint).Port;
			lock (listeners) listeners[handle] = listener;
			Thread pump = new Thread(() => Pump(listener, deliver));
			pump.IsBackground = true;
			pump.Name = "messages " + handle;
			pump.Start();
			if (!string.IsNullOrEmpty(title))
			{
				Directory.CreateDirectory(registry);
				File.WriteAllText(Path.Combine(registry, handle.ToString()), Process.GetCurrentProcess().Id + "\n" + title);
			}
			return handle;
		}

		static void Pump(TcpListener listener, Action<int, long, long> deliver)
		{
			while (true)
			{
				int message; long wparam, lparam;
				try
				{
					using (TcpClient client = listener.AcceptTcpClient())
					using (BinaryReader reader = new BinaryReader(client.GetStream()))
					{
						message = reader.ReadInt32();
						wparam = reader.ReadInt64();
						lparam = reader.ReadInt64();
					}
				}
				catch (InvalidOperationException) { return; } // stopped (ObjectDisposedException is one too)
				catch (SocketException) { if (!Listening(listener)) return; continue; }
				catch (IOException) { continue; }
				deliver(message, wparam, lparam);
			}
		}

		static bool Listening(TcpListener listener)
		{
			lock (listeners) return listeners.ContainsValue(listener);
		}

		// Queues the message to the window and returns; false when no window has that handle.
		public static bool Post(long handle, int message, long wparam, long lparam)
		{
			if (handle <= 0 || handle > IPEndPoint.MaxPort) return false;
			try
			{
				using (TcpClient client = new TcpClient())
				{
					client.Connect(IPAddress.Loopback, (int)handle);
					using (BinaryWriter writer = new BinaryWriter(client.GetStream()))
					{
						writer.Write(message);
						writer.Write(wparam);
						writer.Write(lparam);
					}
				}
				return true;
			}
			catch (SocketException) { return false; }
			catch (IOException) { return false; }
		}

		// The handle of a live window with this title, or 0, as FindWindow does.
		public static long FindWindow(string title)
		{
			if (!Directory.Exists(registry)) return 0;
			foreach (string file in Directory.GetFiles(registry))
			{
				int handle;
				if (!int.TryParse(Path.GetFileName(file), out handle)) continue;
				string[] entry;
				try { entry = File.ReadAllText(file).Split(new[] { '\n' }, 2); }
				catch (IOException) { continue; }
				if (entry.Length == 2 && entry[1] == title && Alive(entry[0])) return handle;
			}
			return 0;
		}

		static bool Alive(string pid)
		{
			int id;
			if (!int.TryParse(pid, out id)) return false;
			try { return !Process.GetProcessById(id).HasExited; }
			catch (ArgumentException) { return false; }
		}

		// Closes the window's queue and removes its title entry.
		public static void Unregister(long handle)
		{
			TcpListener listener;
			lock (listeners)
			{
				if (!listeners.TryGetValue((int)handle, out listener)) return;
				listeners.Remove((int)handle);
			}
			listener.Stop();
			File.Delete(Path.Combine(registry, handle.ToString()));
		}
	}
}
