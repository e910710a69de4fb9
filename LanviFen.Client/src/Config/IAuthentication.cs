/*
 * Authentication settings: a signature-validation block for eID use and the X509 certificate
 * lookup.
 */
#region Using Directives

using System.Security.Cryptography.X509Certificates;

#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IAuthentication
    {
        IEidSignature Signature { get; }

        IX509 X509 { get; }
    }
}
