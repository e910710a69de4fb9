/*
 * Configuration element holding a nested signature element, exposed both as SignatureElement and
 * as ISignature.
 */
#region Using Directives

using LanviFen.Client.Config;
using System.Configuration;

#endregion Using Directives


namespace LanviFen.Client.Config.Element
{
    public class ProofOfPossessionElement : BaseElement, IProofOfPossession
    {
        /// <summary>
        /// If the child element is missing, System.Configuration supplies a default-constructed
        /// one, so ValidateSignature then reads true.
        /// </summary>
        [ConfigurationProperty("signature")]
        public SignatureElement Signature
        {
            get { return (SignatureElement)base["signature"]; }
            set { base["signature"] = value; }
        }

        ISignature IProofOfPossession.Signature
        {
            get { return this.Signature; }
        }
    }
}
