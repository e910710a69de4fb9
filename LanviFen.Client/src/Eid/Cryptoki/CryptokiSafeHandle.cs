/*
 * Owns one PKCS#11 session handle, and all such handles share the library's setup through a static
 * count guarded by a lock. The first Open initializes the library and records the first slot with
 * a token present. Each Open then adds one to the count and opens a session on that slot. A
 * released handle or a failed Open takes one off the count, and the last one finalizes the
 * library.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

using LanviFen.Properties;

namespace LanviFen.Client.Eid.Cryptoki
{
    internal class CryptokiSafeHandle : SafeHandle
    {
        /// <summary>
        /// Guards HandleCount and the first-handle setup, so only one thread initializes the
        /// library and records SlotId.
        /// </summary>
        private static readonly object SyncObject = new object();
        /// <summary>
        /// Handles that counted themselves in Open and have not yet given the count back.
        /// </summary>
        private static int HandleCount;
        /// <summary>
        /// The slot that holds the card, found by the first handle; every session is opened on it.
        /// </summary>
        private static int SlotId;

        /// <summary>
        /// Starts invalid with a zero handle; ownsHandle true makes the runtime call ReleaseHandle
        /// when a valid handle is closed or finalized.
        /// </summary>
        public CryptokiSafeHandle() : base(IntPtr.Zero, true)
        { }

        public virtual void Open()
        {
            int rc, slotCount;
            int[] slotList;

            lock (SyncObject)
            {
                if (HandleCount == 0)
                {
                    rc = NativeMethods.C_Initialize(IntPtr.Zero);
                    // 401 is CKR_CRYPTOKI_ALREADY_INITIALIZED, treated here as success.
                    if (rc != 0 && rc != 401)
                        throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_InitializeError, rc));

                    slotCount = 0;
                    // The first call passes no array and only asks how many slots have a token
                    // present (true); the second call fills an array of that size.
                    rc = NativeMethods.C_GetSlotList(true, null, ref slotCount);
                    if (rc != 0 && rc != 401)
                        throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_SlotListError, rc));

                    slotList = new int[slotCount];
                    rc = NativeMethods.C_GetSlotList(true, slotList, ref slotCount);

                    if (rc != 0 && rc != 401)
                        throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_SlotListError, rc));

                    // When the call returned 401 with no slots, SlotId falls back to 0 instead of
                    // throwing.
                    if (rc != 401 && slotList.Length < 1)
                        throw new EidNotFoundException(Resources.Cryptoki_SlotListEmpty);
                    SlotId = slotList.Length > 0 ? slotList[0] : 0;
                }

                HandleCount++;
            }
                

            // 4 is CKF_SERIAL_SESSION, which every session must set. The session is read-only and
            // uses the card's slot.
            const int SessionFlags = 4;
            // The lock is already released here, so several handles can open sessions on the
            // recorded slot at once.
            rc = NativeMethods.C_OpenSession(SlotId, SessionFlags, IntPtr.Zero, IntPtr.Zero, out handle);
            if (rc != 0)
            {
                // No handle to release later: this one gives back its count now.
                ReleaseCount();
                throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_OpenSessionError, rc));
            }
        }

        public override bool IsInvalid
        {
            get
            {
                return handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            // Return codes are ignored and true is always returned; the search is ended and the
            // user logged out before the session closes and the count is given back.
            NativeMethods.C_FindObjectsFinal(handle);
            NativeMethods.C_Logout(handle);
            NativeMethods.C_CloseSession(handle);
            handle = IntPtr.Zero;
            
            ReleaseCount();

            return true;
        }

        /// <summary>
        /// Gives back one handle's count; the last one finalizes the library.
        /// </summary>
        private static void ReleaseCount()
        {
            lock (SyncObject)
            {
                HandleCount--;
                if (HandleCount == 0)
                    NativeMethods.C_Finalize(IntPtr.Zero);
            }
        }
    }
}
