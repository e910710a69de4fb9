using System.Configuration;

namespace LanviFen.Client.Config.Element
{
    /// <summary>
    /// Base signature configuration element.
    /// </summary>
    public class SignatureElement : BaseElement, ISignature
    {
        /// <summary>
        /// Get or set a value indicating if the signature of service response has to be validated.
        /// </summary>          
        [ConfigurationProperty("validateSignature", DefaultValue = false)]
        public bool ValidateSignature
        {
            // When the attribute is absent the configuration system returns the declared default,
            // false, so the cast to bool does not fail.
            get
            {
                return ((bool)(base["validateSignature"]));
            }
            set
            {
                base["validateSignature"] = value;
            }
        }
    }

    /// <summary>
    /// Signature configuration element specifiy for signing with eID.
    /// </summary>
    public class EidSignatureElement : SignatureElement, IEidSignature
    {

        /// <summary>
        /// Get or set a value indicating if the keyvalue is included in the signature for old cards.
        /// </summary>
        [ConfigurationProperty("fixForOldEid", DefaultValue = false)]
        public bool FixForOldEid
        {
            // Defaults to false, so the key value is included only when the configuration turns
            // this on.
            get
            {
                return ((bool)(base["fixForOldEid"]));
            }
            set
            {
                base["fixForOldEid"] = value;
            }
        }

        /// <summary>
        /// Get or set the label that identifies the certificate.
        /// </summary>
        [ConfigurationProperty("labelOfCertificateOnEid", DefaultValue = "Authentication")]
        public string LabelOfCertificateOnEid
        {
            // When the attribute is missing the getter returns "Authentication"; an empty
            // attribute value is returned as an empty string, not as the default.
            get
            {
                return ((string)(base["labelOfCertificateOnEid"]));
            }
            set
            {
                base["labelOfCertificateOnEid"] = value;
            }
        }
    }
}
