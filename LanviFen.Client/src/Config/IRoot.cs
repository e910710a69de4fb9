/*
 * Top of the configuration tree: session key pair and XKMS 2 client.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IRoot
    {
        ISessionKeyPair SessionKeyPair { get; }
        IXkms2Client Xkms2Client { get; }
    }
}
