/*
 * Code-side proof-of-possession settings, holding one signature block created with the object. The
 * typed property and the IProofOfPossession view both return that same instance.
 */
#region Using Directives

using LanviFen.Client.Config;

#endregion Using Directives


namespace LanviFen.Client.Config.Defaults
{
    public class ProofOfPossessionDefaults : DefaultsBase, IProofOfPossession
    {
        private readonly SignatureDefaults signature = new SignatureDefaults();

        public SignatureDefaults Signature
        {
            get { return this.signature; }
        }

        /// <summary>
        /// Returns the concrete SignatureDefaults, so changes made through either property are
        /// visible to both.
        /// </summary>
        ISignature IProofOfPossession.Signature
        {
            get { return this.Signature; }
        }
    }
}
