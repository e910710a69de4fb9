using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Mono.Security.X509;

namespace LanviFen.Client.Plugin.CryptoApi
{
    /// <summary>
    /// Session keys held in memory: each new RSA key pair comes with a self-signed certificate
    /// that holds its private key. The key is never written to a key container, so removing it
    /// forgets it for good.
    /// </summary>
    public class KeyFactory : IKeyFactory
    {
        #region Private Members

        private const int KeySize = 2048;
        private readonly Dictionary<string, RSA> keys = new Dictionary<string, RSA>();
        private TraceSource trace = new TraceSource(Constants.TraceSourceName);

        #endregion Private Members

        #region IKeyFactory

        /// <summary>
        /// Makes a new key pair and its certificate (subject = issuer, valid from one hour ago for
        /// one year, SHA-256 signature made with the key itself).
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 GenerateNewKey()
        {
            RSACryptoServiceProvider rsa;
            X509Certificate2 cert;
            // Under Mono a certificate at times does not give its private key back (PrivateKey is
            // null); such a pair is dropped and another one made.
            do
                cert = NewCertificate(out rsa);
            while (cert.PrivateKey == null);
            lock (keys)
                keys[cert.Thumbprint] = rsa;

            trace.TraceEvent(TraceEventType.Verbose, 0, "Generated a session key pair: Thumbprint='{0}'", cert.Thumbprint);
            return cert;
        }

        private static X509Certificate2 NewCertificate(out RSACryptoServiceProvider rsa)
        {
            rsa = new RSACryptoServiceProvider(KeySize);
            // The key lives only in this process.
            rsa.PersistKeyInCsp = false;

            string name = "CN=LanviFen session key " + Guid.NewGuid().ToString("N");
            byte[] serial = Guid.NewGuid().ToByteArray();
            // A positive serial number: the high bit of the first (most significant) byte is 0.
            serial[0] &= 0x7F;

            X509CertificateBuilder builder = new X509CertificateBuilder(3);
            builder.SerialNumber = serial;
            builder.IssuerName = name;
            builder.SubjectName = name;
            builder.NotBefore = DateTime.UtcNow.AddHours(-1);
            builder.NotAfter = DateTime.UtcNow.AddYears(1);
            builder.SubjectPublicKey = rsa;
            builder.Hash = "SHA256";
            byte[] raw = builder.Sign(rsa);

            return new X509Certificate2(raw).CopyWithPrivateKey(rsa);
        }

        /// <summary>
        /// Forgets the key of the certificate; a certificate this factory did not make is ignored.
        /// </summary>
        public void RemoveKey(X509Certificate2 cert)
        {
            if (cert == null)
                throw new ArgumentNullException("cert");

            RSA rsa;
            lock (keys)
            {
                if (!keys.TryGetValue(cert.Thumbprint, out rsa))
                    return;
                keys.Remove(cert.Thumbprint);
            }
            rsa.Clear();
            trace.TraceEvent(TraceEventType.Verbose, 0, "Removed the session key pair: Thumbprint='{0}'", cert.Thumbprint);
        }

        #endregion IKeyFactory
    }
}
