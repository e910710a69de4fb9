using System.Configuration;

namespace LanviFen.Client.Config.Element
{
    /// <summary>
    /// Authentication configuration element.
    /// </summary>
    public class AuthenticationElement : BaseElement, IAuthentication
    {
        /// <summary>
        /// Get or set a value indicating the x509 configuration element.
        /// </summary>       
        [ConfigurationProperty("x509", IsDefaultCollection = false, IsRequired = true)]
        public X509Element X509
        {
            // The x509 element is required, so a configuration section without it fails to load
            // instead of yielding a null X509.
            get
            {
                return ((X509Element)(base["x509"]));
            }
            set
            {
                base["x509"] = value;
            }
        }

        /// <summary>    
        /// Get or set a value indicating the signature configuration element.
        /// </summary>         
        [ConfigurationProperty("signature", IsDefaultCollection = false)]
        public EidSignatureElement Signature
        {
            // The signature element is optional; when it is omitted the configuration system
            // supplies an element holding its declared defaults.
            get
            {
                return ((EidSignatureElement)(base["signature"]));
            }
            set
            {
                base["signature"] = value;
            }
        }

        #region IAuthentication Members

        /// <summary>
        /// Explicit implementations let code that depends only on IAuthentication read either
        /// configuration elements or the built-in defaults.
        /// </summary>
        IEidSignature IAuthentication.Signature
        {
            get { return Signature; }
        }

        IX509 IAuthentication.X509
        {
            get { return X509; }
        }
        #endregion
    }
}
