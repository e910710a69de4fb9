// Stand-in for the session object of the PowerBuilder .NET runtime (Sybase.PowerBuilder.PBSessionBase,
// Sybase.PowerBuilder.Win.PBSession): the current session that creates and destroys objects; rtthis is the
// handle the embedded SQL calls pass along.
using System;

namespace Sybase.PowerBuilder
{
	public interface IPBSession
	{
		void DestroyObject(object o);
	}

	public class PBSessionBase : IPBSession
	{
		static PBSessionBase current;
		public nint rtthis = 1;

		public static PBSessionBase GetCurrentSession()
		{
			if (current == null) current = new Sybase.PowerBuilder.Win.PBSession();
			return current;
		}

		// CREATE of a nonvisual class.
		public object CreateInstance(Type type)
		{
			return Activator.CreateInstance(type);
		}

		// DESTROY: runs the object's destroy event and releases what it draws.
		public void DestroyObject(object o)
		{
			Sybase.PowerBuilder.Win.PBGraphicObject g = o as Sybase.PowerBuilder.Win.PBGraphicObject;
			if (g == null) return;
			g.destroy();
			g.WinControl.Dispose();
		}
	}
}

namespace Sybase.PowerBuilder.Win
{
	public class PBSession : PBSessionBase
	{
		public static PBSession CurrentSession
		{
			get { return (PBSession)GetCurrentSession(); }
		}
	}
}
