/*
 * Default session key pair settings. One FactoryDefaults and one LifetimeManagementDefaults are
 * created with each instance and never replaced. They are exposed as concrete types for editing,
 * and the explicit ISessionKeyPair members return those same objects.
 */
#region using
#endregion

namespace LanviFen.Client.Config.Defaults
{
	// single-threaded use only
	public class SessionKeyPairDefaults : DefaultsBase, ISessionKeyPair
	{
		//
		// Public members
		//
		private readonly FactoryDefaults factory = new FactoryDefaults();

		public FactoryDefaults Factory
		{
			get { return factory; }
		}

		IFactory ISessionKeyPair.Factory
		{
			get { return Factory; }
		}

		private readonly LifetimeManagementDefaults lifetimeManager = new LifetimeManagementDefaults();

		public LifetimeManagementDefaults LifetimeManager
		{
			get { return lifetimeManager; }
		}

		ILifetimeManagement ISessionKeyPair.LifetimeManager
		{
			get { return LifetimeManager; }
		}
	}
}
