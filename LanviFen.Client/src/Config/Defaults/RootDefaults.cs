using LanviFen.Client.Config.Element;

namespace LanviFen.Client.Config.Defaults
{
	/// <summary>
	/// Represents the default values of the RootSection configuration section.
	/// </summary>
	public class RootDefaults : DefaultsBase, IRoot
	{
		/// <summary>
		/// Readonly instances: callers change default values through these objects, but cannot
		/// replace them.
		/// </summary>
		private readonly SessionKeyPairDefaults sessionKeyPair = new SessionKeyPairDefaults();

		/// <summary>
		/// Gets the session keypair defaults.
		/// </summary>
		public SessionKeyPairDefaults SessionKeyPair
		{
			get { return this.sessionKeyPair; }
		}

		private readonly Xkms2ClientDefaults xkms2Client = new Xkms2ClientDefaults();

		/// <summary>
		/// Gets the XKMS2 client defaults.
		/// </summary>
		public Xkms2ClientDefaults Xkms2Client
		{
			get { return this.xkms2Client; }
		}

		/// <summary>
		/// Explicit IRoot members return the same instances as the public properties.
		/// </summary>
		ISessionKeyPair IRoot.SessionKeyPair
		{
			get { return this.sessionKeyPair; }
		}

		IXkms2Client IRoot.Xkms2Client
		{
			get
			{
				return Xkms2Client;
			}
		}
	}
}
