/*
 * Creates a new key with its certificate, and removes a key given its certificate.
 */
using System.Security.Cryptography.X509Certificates;

namespace LanviFen.Client.Plugin
{
    public interface IKeyFactory
    {
        X509Certificate2 GenerateNewKey();
        void RemoveKey(X509Certificate2 cert);
    }
}
