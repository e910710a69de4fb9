/*
 * Root of the code-side XKMS 2 client settings, combining authentication, proof-of-possession and
 * endpoint defaults. The typed properties let code adjust nested defaults, while the explicit
 * IXkms2Client members hand out the same objects, so consumers can read these defaults exactly
 * like the configuration elements.
 */
#region Using Directives

using LanviFen.Client.Config;

#endregion Using Directives


namespace LanviFen.Client.Config.Defaults
{
    public class Xkms2ClientDefaults : DefaultsBase, IXkms2Client
    {
        /// <summary>
        /// All three children are created with the object and have no setters, so the getters never
        /// return null.
        /// </summary>
        private AuthenticationDefaults authentication = new AuthenticationDefaults();
        private ProofOfPossessionDefaults proofOfPossession = new ProofOfPossessionDefaults();
        private Xkms2EndpointDefaults xkms2Endpoint = new Xkms2EndpointDefaults();

        public AuthenticationDefaults Authentication
        {
            get { return this.authentication; }
        }

        public ProofOfPossessionDefaults ProofOfPossession
        {
            get { return this.proofOfPossession; }
        }

        public Xkms2EndpointDefaults Xkms2Endpoint
        {
            get { return this.xkms2Endpoint; }
        }

        /// <summary>
        /// Each explicit member returns the typed child, upcast to its interface, without copying
        /// it.
        /// </summary>
        IAuthentication IXkms2Client.Authentication
        {
            get { return this.Authentication; }
        }

        IProofOfPossession IXkms2Client.ProofOfPossession
        {
            get { return this.ProofOfPossession; }
        }

        IXkms2Endpoint IXkms2Client.Xkms2Endpoint
        {
            get { return this.Xkms2Endpoint; }
        }
    }
}
