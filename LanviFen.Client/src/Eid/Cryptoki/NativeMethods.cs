/*
 * Declares P/Invoke entry points into the beidpkcs11.dll Cryptoki library, plus the Info structure
 * filled by C_GetInfo. Every function returns the Cryptoki result code as an int, with 0 meaning
 * success, so callers must check it rather than expect exceptions. The usual call order applies:
 * C_Initialize, slot listing, C_OpenSession and C_Login, then FindObjectsInit, FindObjects and
 * FindObjectsFinal, then attribute reads or SignInit followed by Sign, and finally Logout,
 * CloseSession and C_Finalize.
 */
using System;
using System.Runtime.InteropServices;

namespace LanviFen.Client.Eid.Cryptoki
{
    /// <summary>
    /// The field order and the two 32-character fixed strings follow the Cryptoki CK_INFO layout,
    /// so reordering fields breaks marshalling.
    /// </summary>
    struct Info
    {
        Version cryptokiVersion;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        string manufacturerID;

        int flags;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        string libraryDescription;

        Version libraryVersion;
    }

    static class NativeMethods
    {
        [DllImport("beidpkcs11.dll")]
        public static extern int C_Initialize(
            IntPtr initInfo
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_GetInfo(
            out Info info
            );

        /// <summary>
        /// With slotList null, the library writes only the slot count to slotListLen. This is how
        /// the array is sized before a second call.
        /// </summary>
        [DllImport("beidpkcs11.dll")]
        public static extern int C_GetSlotList(
            [MarshalAs(UnmanagedType.Bool)] bool tokenPresent,
            [Out]Int32[] slotList,
            ref Int32 slotListLen
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_OpenSession(
            [MarshalAs(UnmanagedType.U4)]Int32 slotId,
            [MarshalAs(UnmanagedType.U4)]Int32 flags,
            IntPtr application,
            IntPtr callback,
            out IntPtr sessionhandle
            );

        /// <summary>
        /// The PIN is sent as ANSI text with its length passed separately. Characters with no ANSI
        /// mapping throw instead of being best-fit replaced.
        /// </summary>
        [DllImport("beidpkcs11.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int C_Login(
            IntPtr sessionHandle,
            Int32 userType,
            String pin,
            Int32 pinLen
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_Logout(
            IntPtr sessionHandle
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_FindObjectsInit(
            CryptokiSafeHandle sessionHandle,
            [In] Attribute[] attributes,
            Int32 attributesLen
            );

        /// <summary>
        /// Writes at most maxObjects handles and reports the actual count in objectsLen. A count of
        /// 0 means no further objects match.
        /// </summary>
        [DllImport("beidpkcs11.dll")]
        public static extern int C_FindObjects(
            CryptokiSafeHandle sessionHandle,
            [Out]IntPtr[] objects,
            Int32 maxObjects,
            out Int32 objectsLen
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_FindObjectsFinal(
            CryptokiSafeHandle sessionHandle
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_FindObjectsFinal(
            IntPtr sessionHandle
            );

        /// <summary>
        /// Per Cryptoki, an attribute with a null value buffer gets only its needed length written
        /// back, which is why the array is marshalled in and out.
        /// </summary>
        [DllImport("beidpkcs11.dll")]
        public static extern int C_GetAttributeValue(
            CryptokiSafeHandle sessionHandle,
            IntPtr objectHandle,
            [In, Out] Attribute[] attributes,
            Int32 attributesLen
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_SignInit(
            CryptokiSafeHandle sessionHandle,
            ref Mechanism mechanism,
            IntPtr key
            );

        /// <summary>
        /// Per Cryptoki, a null signature buffer returns the needed length in signatureLen. The
        /// call must follow a successful C_SignInit on the same session.
        /// </summary>
        [DllImport("beidpkcs11.dll")]
        public static extern int C_Sign(
            CryptokiSafeHandle sessionHandle,
            Byte[] data,
            int dataLen,
            Byte[] signature,
            ref int signatureLen
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_CloseSession(
            IntPtr sessionHandle
            );

        [DllImport("beidpkcs11.dll")]
        public static extern int C_Finalize(
          IntPtr reserved
          );
    }
}
