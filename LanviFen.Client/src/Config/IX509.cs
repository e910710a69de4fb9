/*
 * Locates an X509 certificate by store location, store name, subject name or thumbprint.
 */
#region Using Directives

using System.Security.Cryptography.X509Certificates;

#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IX509
    {
        StoreLocation StoreLocation { get; }
        string StoreName { get; }
        string SubjectName { get; }
        string Thumbprint { get; }
    }
}
