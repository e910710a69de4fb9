using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Sybase.PowerBuilder.Win;
using Xunit;

public class MessagesTests
{
	// The calling program (stubs/dormelor, another process) finds a window by its title, posts it
	// pm_open and a request with its own handle, and gets the window's answer posted back.
	[Fact]
	public void CallerFindsWindowByTitleAndGetsTheAnswerPostedBack()
	{
		string title = "MessagesTests " + Guid.NewGuid();
		List<long[]> received = new List<long[]>();
		int window = PBWindowMessages.Register(title, (message, wparam, lparam) =>
		{
			lock (received) received.Add(new long[] { message, wparam, lparam });
			if (message == 1037) PBWindowMessages.Post(wparam, message, 0, lparam);
		});
		try
		{
			Assert.Equal(window, PBWindowMessages.FindWindow(title));
			string dormelor = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MessagesTests).Assembly.CodeBase).LocalPath), "dormelor.exe");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + dormelor + "\" --title \"" + title + "\" --connect \"\" --timeout 20 1037 42");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process caller = Process.Start(start))
			{
				string output = caller.StandardOutput.ReadToEnd();
				caller.WaitForExit();
				Assert.Equal(0, caller.ExitCode);
				Assert.Contains("answer 1037 lparam=42", output);
			}
			lock (received)
			{
				Assert.Equal(2, received.Count);
				Assert.Equal(new long[] { 1026, received[0][1], 0 }, received[0]);
				Assert.Equal(new long[] { 1037, received[0][1], 42 }, received[1]);
				Assert.NotEqual(window, received[0][1]);
			}
		}
		finally
		{
			PBWindowMessages.Unregister(window);
		}
		Assert.Equal(0, PBWindowMessages.FindWindow(title));
	}
}
