namespace LanviFen.Client.Config.Defaults
{
    /// <summary>
    /// Defaults for the item authentication defaults.
    /// </summary>
    public class AuthenticationDefaults : DefaultsBase, IAuthentication
    {
        /// <summary>
        /// Built once in the constructor and never replaced, so callers always get a non-null
        /// signature defaults object.
        /// </summary>
        private readonly EidSignatureDefaults signature;

        /// <summary>
        /// Get the signature defaults.
        /// </summary>
        public EidSignatureDefaults Signature
        {
            get { return signature; }
        }

        private readonly X509Defaults x509;

        /// <summary>
        /// Get the X509 defaults.
        /// </summary>
        public X509Defaults X509
        {
            get { return x509; }
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        public AuthenticationDefaults()
        {
            // Both nested defaults are created eagerly so that neither explicit interface property
            // ever returns null.
            signature = new EidSignatureDefaults();
            x509 = new X509Defaults();
        }

        #region IAuthentication Members

        /// <summary>
        /// Explicit implementations expose the concrete defaults through the interface types shared
        /// with the configuration elements.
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
