/*
 * Binds the required address attribute of an xkms2 endpoint configuration element to a Uri,
 * exposed through IXkms2Endpoint.
 */
using System.Configuration;

namespace LanviFen.Client.Config.Element
{
    public class Xkms2EndpointElement : BaseElement, IXkms2Endpoint
    {
        /// <summary>
        /// A present element lacking this attribute fails to load, so the null default is not
        /// normally seen.
        /// </summary>
        [ConfigurationProperty("address", DefaultValue = null, IsRequired = true)]
        public System.Uri Address
        {
            get
            {
                return ((System.Uri)(base["address"]));
            }
            set
            {
                base["address"] = value;
            }
        }
    }
}
