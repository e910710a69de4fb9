// Stand-in for eH4WD.Sign, the eID helper that signs with the card's Signature key through the CSP.
// The key is the test card's $HOME/.testcard/signature.pfx (password "test"); the signature is
// RSA PKCS#1 v1.5 over SHA-1 of the data.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace eH4WD
{
    public class Sign
    {
        /// <summary>
        /// Signs data with the private key of the card certificate given (DER bytes, as
        /// ReadData.GetCertificateSignatureFile returns them).
        /// </summary>
        public byte[] CSPsign(byte[] data, byte[] certificate)
        {
            if (data == null) throw new ArgumentNullException("data");
            if (certificate == null) throw new ArgumentNullException("certificate");
            X509Certificate2 wanted = new X509Certificate2(certificate);
            X509Certificate2 card = new X509Certificate2(Path.Combine(ReadData.CardFolder, "signature.pfx"), "test", X509KeyStorageFlags.Exportable);
            if (card.Thumbprint != wanted.Thumbprint)
                throw new CryptographicException("The card holds no private key for certificate " + wanted.Subject);
            RSA key = (RSA)card.PrivateKey;
            return key.SignData(data, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
        }
    }
}
