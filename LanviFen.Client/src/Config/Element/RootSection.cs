using System.Configuration;

namespace LanviFen.Client.Config.Element
{
	/// <summary>
	/// A configuration section handler for LanviFen.
	/// </summary>
	public class RootSection : BaseSection, IRoot
	{
		#region ISessionKeyPair Members

		/// <summary>
		/// Gets or sets the configuration element for the SessionKeyPair section.
		/// </summary>
		[ConfigurationProperty("sessionKeyPair")]
		public SessionKeyPairElement SessionKeyPair
		{
			get
			{
				// The indexer returns the element the configuration system created for this
				// property, whether or not it appears in the file.
				return (SessionKeyPairElement) base["sessionKeyPair"];
			}
			set
			{
				this["sessionKeyPair"] = value;
			}
		}

		/// <summary>
		/// Explicit implementation exposes the concrete element through IRoot, so callers can swap
		/// RootSection for RootDefaults.
		/// </summary>
		ISessionKeyPair IRoot.SessionKeyPair
		{
			get
			{
				return SessionKeyPair;
			}
		}

		#endregion 

		#region IXkms2Client Members

		/// <summary>
		/// Gets or sets the configuration element for the Xkms2Client section.
		/// </summary>
		[ConfigurationProperty("xkms2Client")]
		public Xkms2ClientElement Xkms2Client
		{
			get
			{
				return (Xkms2ClientElement) base["xkms2Client"];
			}
			set
			{
				this["xkms2Client"] = value;
			}
		}

		IXkms2Client IRoot.Xkms2Client
		{
			get
			{
				return Xkms2Client;
			}
		}

		#endregion
	}
}
