// Stand-in for the application object of the PowerBuilder .NET runtime (Sybase.PowerBuilder.Win.PBApplication):
// the current application, its close event and Halt, which ends the program's message loop.
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	public class PBApplication
	{
		public static PBApplication CurrentApplication;
		public PBBoolean FreeDBLibraries = new PBBoolean(false);

		public PBApplication()
		{
			CurrentApplication = this;
		}

		[PBEvent("close")]
		public virtual void close() { }

		// HALT [CLOSE]: with close, the application's close event runs first; then the program ends
		// at once, also from inside a message box's loop (whose end would keep the program's loop
		// running). Where no loop runs (a test running the window's messages itself) the loops'
		// end is only asked.
		public void Halt(PBBoolean close)
		{
			if ((bool)close) this.close();
			Application.Exit();
			if (Application.MessageLoop) System.Environment.Exit(0);
		}
	}
}
