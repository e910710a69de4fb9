/*
 * Proof-of-possession settings consisting of a single signature block.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IProofOfPossession
    {
        ISignature Signature { get; }
    }
}
