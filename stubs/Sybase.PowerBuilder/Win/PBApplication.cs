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

		// HALT [CLOSE]: with close, the application's close event runs first; then the program ends.
		public void Halt(PBBoolean close)
		{
			if ((bool)close) this.close();
			Application.Exit();
		}
	}
}
