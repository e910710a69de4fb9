/*
 * Top-level XKMS 2 client configuration element. It nests the endpoint, authentication and
 * proof-of-possession elements and exposes each through IXkms2Client.
 */
#region Using Directives

using LanviFen.Client.Config;
using System.Configuration;

#endregion Using Directives


namespace LanviFen.Client.Config.Element
{
    public class Xkms2ClientElement : BaseElement, IXkms2Client
    {
        /// <summary>
        /// Required: if the xkms2Endpoint element is missing, loading the section fails with a
        /// configuration error.
        /// </summary>
        [ConfigurationProperty("xkms2Endpoint", IsRequired = true)]
        public Xkms2EndpointElement Xkms2Endpoint
        {
            get { return (Xkms2EndpointElement)base["xkms2Endpoint"]; }
            set { base["xkms2Endpoint"] = value; }
        }

        /// <summary>
        /// Optional: when absent, a default element is supplied whose nested settings fall back to
        /// their attribute defaults.
        /// </summary>
        [ConfigurationProperty("authentication", IsRequired = false)]
        public AuthenticationElement Authentication
        {
            get { return (AuthenticationElement)base["authentication"]; }
            set { base["authentication"] = value; }
        }

        [ConfigurationProperty("proofOfPossession", IsRequired = false)]
        public ProofOfPossessionElement ProofOfPossession
        {
            get { return (ProofOfPossessionElement)base["proofOfPossession"]; }
            set { base["proofOfPossession"] = value; }
        }

        /// <summary>
        /// The explicit members return the same element instances, upcast to their interfaces.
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
