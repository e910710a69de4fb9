/*
 * Wraps one PKCS#11 session on an eID card so callers can find objects, read their attributes and
 * sign with a key. A caller first runs LoadObjects. It opens the session when needed, ends any
 * earlier search and stores up to 20 handles of one object class. The attribute getters and Sign
 * then take an index into that stored list. Sign needs the last search to have been for private
 * keys. It can hash the data on the card, or take a SHA-1 hash and wrap a raw one in its DER
 * encoding first.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

using LanviFen.Properties;

namespace LanviFen.Client.Eid.Cryptoki
{
    public class CryptokiHelper : IDisposable
    {
        /// <summary>
        /// Created by Open and set to null by Close; IsOpen checks it before any use.
        /// </summary>
        private CryptokiSafeHandle session;

        /// <summary>
        /// Handles filled by the last search; null means no search is stored, which
        /// HasLoadedObjects and ClearLoadedObjects test. Only LoadObjects assigns it, always with
        /// 20 entries, so entries past the returned count stay zero.
        /// </summary>
        private IntPtr[] loadedObjects;
        /// <summary>
        /// Class the stored handles were searched for; Sign refuses to run unless it is PrivateKey.
        /// </summary>
        private ClassId? loadedObjectsType;

        /// <summary>
        /// Builds the DER DigestInfo that PKCS #1 v1.5 RSA signing expects: SEQUENCE { SEQUENCE {
        /// SHA-1 OID, NULL }, OCTET STRING hash }. The 8 extra bytes are the two-byte headers of
        /// the outer sequence, the inner sequence, the NULL and the octet string. Every length is
        /// written as a single byte, so this short DER form holds only while each length is below
        /// 128.
        /// </summary>
        private static byte[] EncodeHash(byte[] rawHash)
        {
            // EncodeOID returns the OID with its tag and length, 7 bytes for SHA-1, so a 20-byte
            // hash gives 7 + 8 + 20 = 35 bytes, the size Sign requires for an encoded hash.
            byte[] oid = CryptoConfig.EncodeOID(CryptoConfig.MapNameToOID("SHA1"));
            byte[] encoded = new byte[oid.Length + 8 + rawHash.Length];

            encoded[0] = 0x30;
            // The outer length counts everything after its own two-byte header, e.g. 35 - 2 = 33
            // for SHA-1.
            encoded[1] = (byte) (encoded.Length - 2);

            encoded[2] = 0x30;
            // The inner sequence holds the OID plus the two-byte NULL parameter.
            encoded[3] = (byte) (oid.Length + 2);
            Array.Copy(oid, 0, encoded, 4, oid.Length);
            encoded[4 + oid.Length] = 0x05;
            encoded[4 + oid.Length + 1] = 0x00;

            int offset = 4 + oid.Length + 2;
            encoded[offset] = 0x04;
            encoded[offset + 1] = (byte) rawHash.Length;
            Array.Copy(rawHash, 0, encoded, offset + 2, rawHash.Length);

            return encoded;
        }

        /// <summary>
        /// LoadObjects calls this when IsOpen is false; the handle's Open initializes the library
        /// if needed and opens the session on the recorded slot.
        /// </summary>
        public void Open()
        {
            session = new CryptokiSafeHandle();
            session.Open();
        }

        /// <summary>
        /// Searches for objects of classId whose attributeId equals attributeValue and keeps their
        /// handles for the getters and Sign. Returns the number found, at most 20; only indexes
        /// below that count refer to found objects.
        /// </summary>
        public int LoadObjects<TAttributeType>(ClassId classId, AttributeId attributeId, TAttributeType attributeValue)
        {
            if (attributeValue == null)
                throw new ArgumentNullException("attributeValue");

            if (!IsOpen)
                Open();

            // Ends the previous search on this session before C_FindObjectsInit starts a new one.
            ClearLoadedObjects();

            int rc;
            Attribute[] attribs = new Attribute[2];

            // The template has two entries, the class and the requested attribute, and the token
            // matches both.
            attribs[0].Type = (int) AttributeId.Class;
            attribs[0].ValueLen = Marshal.SizeOf(typeof(int));
            attribs[0].Value = Marshal.AllocHGlobal(attribs[0].ValueLen);
            Marshal.WriteInt32(attribs[0].Value, (int) classId);

            try
            {
                byte[] data;
                string valStr = attributeValue as string;
                if (valStr != null)
                {
                    data = Encoding.UTF8.GetBytes(valStr);
                }
                else if (attributeValue is byte)
                {
                    data = new byte[1];
                    data[0] = (byte) (object) attributeValue;
                }
                else if (attributeValue is int)
                {
                    // BitConverter writes the int in the machine's byte order, e.g. 5 becomes 05
                    // 00 00 00 on a little-endian machine.
                    data = BitConverter.GetBytes((int) (object) attributeValue);
                }
                else if (attributeValue is byte[])
                {
                    data = (byte[]) (object) attributeValue;
                }
                else
                    throw new NotSupportedException(
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.Cryptoki_AttributeTypeNotSupported, typeof (TAttributeType)));

                attribs[1].Type = (int) attributeId;
                attribs[1].ValueLen = data.Length;
                attribs[1].Value = Marshal.AllocHGlobal(attribs[1].ValueLen);
                Marshal.Copy(data, 0, attribs[1].Value, data.Length);

                try
                {
                    rc = NativeMethods.C_FindObjectsInit(session, attribs, attribs.Length);

                    // C_FindObjects is called only once, so at most 20 matches are read even if
                    // more exist.
                    int maxObjects = 20;
                    loadedObjects = new IntPtr[maxObjects];

                    int objectsFound;
                    rc = NativeMethods.C_FindObjects(session, loadedObjects, maxObjects, out objectsFound);

                    if (rc != 0)
                        throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_FindCertsError, rc));

                    // Set only after a successful search, so Sign can tell whether the stored
                    // handles are private keys.
                    loadedObjectsType = classId;

                    return objectsFound;
                }
                finally
                {
                    Marshal.FreeHGlobal(attribs[1].Value);
                }
            }
            finally
            {
                // The nested finally blocks free each unmanaged value even when conversion or a
                // native call throws.
                Marshal.FreeHGlobal(attribs[0].Value);
            }
        }

        public string GetObjectStringAttribute(int index, AttributeId attributeId)
        {
            return (string) GetObjectAttribute(index, attributeId, typeof(string));
        }

        public X500DistinguishedName GetObjectX500DNAttribute(int index, AttributeId attributeId)
        {
            return (X500DistinguishedName) GetObjectAttribute(index, attributeId, typeof(X500DistinguishedName));
        }

        public byte GetObjectByteAttribute(int index, AttributeId attributeId)
        {
            return (byte) GetObjectAttribute(index, attributeId, typeof (byte));
        }
        
        public int GetObjectIntAttribute(int index, AttributeId attributeId)
        {
            return (int) GetObjectAttribute(index, attributeId, typeof (int));
        }

        public byte[] GetObjectByteArrayAttribute(int index, AttributeId attributeId)
        {
            return (byte[]) GetObjectAttribute(index, attributeId, typeof (byte[]));
        }

        /// <summary>
        /// Reads one attribute of the object at index into a zeroed 10240-byte unmanaged buffer and
        /// converts it to returnType. C_GetAttributeValue rewrites ValueLen with the attribute's
        /// actual length, and only that many bytes are copied back.
        /// </summary>
        private object GetObjectAttribute(int index, AttributeId attributeId, Type returnType)
        {
            if (!HasLoadedObjects)
                throw new InvalidOperationException(Resources.Cryptoki_NoObjectsLoaded);

            int rc;
            Attribute[] attribs = new Attribute[1];

            attribs[0].Type = (int) attributeId;
            attribs[0].ValueLen = 10240;
            attribs[0].Value = Marshal.AllocHGlobal(attribs[0].ValueLen);
            // Zeroing the buffer puts a terminating zero after a string value that carries none.
            Marshal.Copy(new byte[attribs[0].ValueLen], 0, attribs[0].Value, attribs[0].ValueLen);

            try
            {
                // index selects from the stored array, so any value of 20 or more throws
                // IndexOutOfRangeException here.
                rc = NativeMethods.C_GetAttributeValue(session, loadedObjects[index], attribs, attribs.Length);
                if (rc != 0)
                    throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_GetCertLabelError, rc));

                byte[] buffer = new byte[attribs[0].ValueLen];
                Marshal.Copy(attribs[0].Value, buffer, 0, attribs[0].ValueLen);

                if (returnType == typeof(string))
                {
                    /* We have a string, but it's fixed length, with 0's padding it up to its full length in the buffer.
                     * The length returned by the API is the full buffer length, but we only need the true string length, so
                     * find out the real length by finding the first null char and encoding the string up till the char before that*/
                    int len = 0;
                    // Stops at the first zero byte, e.g. bytes 'A', 'B', 0 give "AB".
                    while (buffer[len] != 0)
                        len++;
                    return Encoding.UTF8.GetString(buffer, 0, len);
                }
                else if (returnType == typeof(X500DistinguishedName))
                {	/* We have a X500DN, but it's fixed length, with 0's padding it up to its full length in the buffer.
                     * The length returned by the API is the full buffer length, and the name itself may hold zero bytes, so
                     * its real length is read from its DER header: the tag, then the length in one byte, or 0x80 + n and n bytes*/
                    int len = buffer[1] & 0x7F, head = 2;
                    if (buffer[1] > 0x80)
                    {
                        head += len;
                        len = 0;
                        for (int i = 2; i < head; i++)
                            len = (len << 8) | buffer[i];
                    }
                    len += head;
                    /* Now copy the relevant data to a new buffer, with the correct length */
                    byte[] data = new byte[len];
                    Array.Copy(buffer, data, len);					
                    
                    return new X500DistinguishedName(data);
                }	
                else if (returnType == typeof(byte[]))
                {
                    // The buffer already has the length the token reported, not 10240 bytes.
                    return buffer;
                }
                else if (returnType == typeof(int))
                {
                    // Read in the machine's byte order, the same order LoadObjects uses to encode
                    // an int.
                    return BitConverter.ToInt32(buffer, 0);
                }
                else if (returnType == typeof(byte))
                {
                    // Only the first byte is read, whatever length the token reported.
                    return buffer[0];
                }
                else
                    throw new NotSupportedException(
                        string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_AttributeTypeNotSupported, returnType));
            }
            finally
            {
                Marshal.FreeHGlobal(attribs[0].Value);
            }
        }

        public byte[] Sign(int index, byte[] data)
        {
            return Sign(index, data, DataType.Clear);
        }

        /// <summary>
        /// Signs with the private key at index from the last search. Clear data uses SHA1_RSA_PKCS,
        /// so the token hashes it. A 20-byte RawHash is DER-wrapped by EncodeHash, then signed like
        /// a 35-byte EncodedHash with plain RSA_PKCS, which pads but does not hash.
        /// </summary>
        public byte[] Sign(int index, byte[] data, DataType dataType)
        {
            if (!HasLoadedObjects)
                throw new InvalidOperationException(Resources.Cryptoki_NoObjectsLoaded);

            int rc;
            Mechanism sha1_mech;

            if (loadedObjectsType != ClassId.PrivateKey)
                throw new InvalidOperationException(Resources.Cryptoki_NoPrivateKeysLoaded);

            sha1_mech = new Mechanism();
            // Neither mechanism takes a parameter.
            sha1_mech.Parameter = IntPtr.Zero;
            sha1_mech.ParameterLen = 0;

            switch (dataType)
            {
                case DataType.RawHash:
                    /* Pre-hashed SHA1, no DER encoding yet */
                    if (data.Length != 20)
                        throw new ArgumentException(Properties.Resources.Cryptoki_InvalidHash, "data");

                    data = EncodeHash(data);
                    // Moves on to the encoded-hash check, which the 35-byte EncodeHash result
                    // passes.
                    goto case DataType.EncodedHash;

                case DataType.EncodedHash:
                    /* Pre-hashed SHA1 with DER encoding */
                    if (data.Length != 35)
                        throw new ArgumentException(Properties.Resources.Cryptoki_InvalidHash, "data");

                    sha1_mech.MechanismType = (int)MechanismId.RSA_PKCS;
                    break;

                default:
                    sha1_mech.MechanismType = (int)MechanismId.SHA1_RSA_PKCS;
                    break;
            }

            rc = NativeMethods.C_SignInit(session, ref sha1_mech, loadedObjects[index]);
            if (rc != 0)
                throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_SignInitError, rc));

            // 1024bits = 128 Bytes is the maxsize of the sign
            int signLength = 128;
            byte[] theSign = new byte[signLength];

            // signLength goes in as the buffer size and comes back as the length of the signature
            // written.
            rc = NativeMethods.C_Sign(session, data, data.Length, theSign, ref signLength);
            if (rc != 0)
                throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_SignError, rc));

            // Any length other than 128 is rejected, so every returned signature fills all of
            // theSign.
            if (signLength != 128)
                throw new LanviFenException(string.Format(CultureInfo.CurrentCulture, Resources.Cryptoki_SignInvalLen, signLength));

            return theSign;
        }

        /// <summary>
        /// Ends the session's find operation and forgets the handles and their class; does nothing
        /// when no search is stored.
        /// </summary>
        private void ClearLoadedObjects()
        {
            if (HasLoadedObjects)
            {
                NativeMethods.C_FindObjectsFinal(session);
                loadedObjects = null;
                loadedObjectsType = null;
            }
        }

        public bool HasLoadedObjects
        {
            get
            {
                return loadedObjects != null;
            }
        }

        public bool IsOpen
        {
            get
            {
                // A session counts as open only when the field is set and its native handle is
                // non-zero.
                return session != null && !session.IsInvalid;
            }
        }

        public void Close()
        {
            if (IsOpen)
            {
                // Closing the SafeHandle releases it, which ends any search, logs out and closes
                // the native session.
                session.Close();
                session = null;
            }
        }

        /// <summary>
        /// Closes the session for instances that were never disposed.
        /// </summary>
        ~CryptokiHelper()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool includeManaged)
        {
            Close();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
