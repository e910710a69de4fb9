// Stand-in for eH4WD.ReadData, the eID helper that reads the card's Signature certificate.
// The "card" is the test card made by the setup script: $HOME/.testcard/signature.der.
using System;
using System.IO;

namespace eH4WD
{
    public class ReadData
    {
        /// <summary>Folder of the test card's files.</summary>
        internal static string CardFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".testcard"); }
        }

        /// <summary>DER bytes of the card's Signature certificate.</summary>
        public byte[] GetCertificateSignatureFile()
        {
            string path = Path.Combine(CardFolder, "signature.der");
            if (!File.Exists(path))
                throw new IOException("No eID card: " + path + " not found");
            return File.ReadAllBytes(path);
        }
    }
}
