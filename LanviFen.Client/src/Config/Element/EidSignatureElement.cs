/*
 * Maps the eID signature options onto configuration attributes. Each property reads and writes the
 * element's own property bag under the attribute name, and values absent from the file come back
 * as the declared defaults.
 */
#region Using Directives

using LanviFen.Client.Config;
using System.Configuration;

#endregion Using Directives


namespace LanviFen.Client.Config.Element
{
    public class EidSignatureElement : BaseElement, IEidSignature
    {
        /// <summary>
        /// Off unless the attribute is given.
        /// </summary>
        [ConfigurationProperty("fixForOldEid", DefaultValue = false)]
        public bool FixForOldEid
        {
            get { return (bool)base["fixForOldEid"]; }
            set { base["fixForOldEid"] = value; }
        }

        /// <summary>
        /// This uses the same attribute name and default as SignatureElement, so validation is on
        /// when the attribute is omitted.
        /// </summary>
        [ConfigurationProperty("validateSignature", DefaultValue = true)]
        public bool ValidateSignature
        {
            get { return (bool)base["validateSignature"]; }
            set { base["validateSignature"] = value; }
        }

        /// <summary>
        /// The default label matches the label named in the default X509 thumbprint string.
        /// </summary>
        [ConfigurationProperty("labelOfCertificateOnEid", DefaultValue = "Authentication")]
        public string LabelOfCertificateOnEid
        {
            get { return (string)base["labelOfCertificateOnEid"]; }
            set { base["labelOfCertificateOnEid"] = value; }
        }
    }
}
