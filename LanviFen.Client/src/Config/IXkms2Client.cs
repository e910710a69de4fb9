/*
 * Client settings grouping authentication, proof of possession and the XKMS 2 endpoint.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IXkms2Client
    {
        IAuthentication Authentication { get; }
        IProofOfPossession ProofOfPossession { get; }
        IXkms2Endpoint Xkms2Endpoint { get; }
    }
}
