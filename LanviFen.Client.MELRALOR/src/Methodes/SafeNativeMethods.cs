using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace LanviFen.Client.MELRALOR.Methodes
{
    /// <summary>
    /// Appels CryptoAPI (advapi32, crypt32) utilisés pour donner le code PIN à la clé privée
    /// d'un certificat de carte.
    /// </summary>
    internal static class SafeNativeMethods
    {
        #region Constantes
        internal enum CryptContextFlags : uint
        {
            Silent = 0x40
        }

        internal enum CryptParameter : uint
        {
            KeyExchangePin = 32
        }

        internal enum CertificateProperty : uint
        {
            CryptoProviderHandle = 1
        }
        #endregion

        #region Appels natifs
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, int dwProvType, CryptContextFlags dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool CryptSetProvParam(IntPtr hProv, CryptParameter dwParam, [In] byte[] pbData, uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        internal static extern bool CertSetCertificateContextProperty(IntPtr pCertContext, CertificateProperty propertyId, uint dwFlags, IntPtr pvData);
        #endregion

        /// <summary>
        /// Exécute un appel natif et lève une Win32Exception quand il échoue.
        /// </summary>
        internal static void Execute(Func<bool> action)
        {
            if (!action())
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }
    }
}
