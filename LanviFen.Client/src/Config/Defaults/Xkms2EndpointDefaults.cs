using System;

namespace LanviFen.Client.Config.Defaults
{
    /// <summary>
    /// Defaults for the xkms2 endpoint configuration.
    /// </summary>
    public class Xkms2EndpointDefaults : DefaultsBase, IXkms2Endpoint
    {
        /// <summary>
        /// Unlike the configuration element, nothing here requires an address, so it stays null
        /// until a value is set.
        /// </summary>
        private Uri address;

        /// <summary>
        /// Get or set the XKMS service address.
        /// </summary>
        public Uri Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }
    }
}
