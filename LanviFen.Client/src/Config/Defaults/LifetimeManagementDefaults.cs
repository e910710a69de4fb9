using System;

namespace LanviFen.Client.Config.Defaults
{
	/// <summary>
	/// Represents the default values of the ILifetimeManagement configuration section.
	/// </summary>
	public class LifetimeManagementDefaults : DefaultsBase, ILifetimeManagement
	{
		/// <summary>
		/// Defaults to false. RequestedLifetime defaults to 12 hours.
		/// </summary>
		private bool perThread;

		private TimeSpan requestedLifetime = new TimeSpan(12, 0, 0);

		/// <summary>
		/// Gets or sets the PerThread variable.
		/// </summary>
		public bool PerThread
		{
			get { return this.perThread; }
			set { this.perThread = value; }
		}

		/// <summary>
		/// Gets or sets the RequestedLifetime variable.
		/// </summary>
		public TimeSpan RequestedLifetime
		{
			get { return this.requestedLifetime; }
			set { this.requestedLifetime = value; }
		}
	}
}
