/*
 * Reads the certificate lookup settings from attributes: store name, store location, subject name
 * and thumbprint. The defaults match X509Defaults, so an empty element behaves like the code
 * defaults.
 */
#region Using Directives

using LanviFen.Client.Config;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

#endregion Using Directives


namespace LanviFen.Client.Config.Element
{
    public class X509Element : BaseElement, IX509
    {
        [ConfigurationProperty("storeName", DefaultValue = "My")]
        public string StoreName
        {
            get { return (string)base["storeName"]; }
            set { base["storeName"] = value; }
        }

        /// <summary>
        /// The attribute text is converted to the enum by name, for example "LocalMachine". Text
        /// that matches no member fails when the configuration is read.
        /// </summary>
        [ConfigurationProperty("storeLocation", DefaultValue = StoreLocation.CurrentUser)]
        public StoreLocation StoreLocation
        {
            get { return (StoreLocation)base["storeLocation"]; }
            set { base["storeLocation"] = value; }
        }

        /// <summary>
        /// An omitted subject name reads as an empty string, not null.
        /// </summary>
        [ConfigurationProperty("subjectName", DefaultValue = "")]
        public string SubjectName
        {
            get { return (string)base["subjectName"]; }
            set { base["subjectName"] = value; }
        }

        /// <summary>
        /// The default points at the certificate labelled Authentication, matching
        /// EidSignatureElement's default label.
        /// </summary>
        [ConfigurationProperty("thumbprint", DefaultValue = "@eID:Cert[Label='Authentication']/Thumbprint")]
        public string Thumbprint
        {
            get { return (string)base["thumbprint"]; }
            set { base["thumbprint"] = value; }
        }
    }
}
