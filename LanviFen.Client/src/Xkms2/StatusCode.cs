/*
 * Wraps one XKMS 2 status string, dropping the XKMS 2 namespace prefix on construction so that
 * "Valid" read from a message equals StatusCode.Valid. Equality, hashing and ToString all use the
 * stripped string.
 */
#region Using Directives

using System;
using System.Security.Cryptography.X509Certificates;
using LanviFen.Client;

#endregion Using Directives


namespace LanviFen.Client.Xkms2
{
    public struct StatusCode
    {
        private string value;

        public StatusCode(string value)
        {
            this.value = (value != null) && value.StartsWith(XmlNamespaces.XKMS2_NS, StringComparison.Ordinal) ?
                value.Substring(XmlNamespaces.XKMS2_NS.Length) : value;
        }

        public string Value
        {
            get { return this.value; }
        }

        public override bool Equals(object obj)
        {
            // Null and objects that are not StatusCode compare unequal.
            StatusCode? other = obj as StatusCode?;

            if (!other.HasValue)
            {
                return false;
            }

            return Object.Equals(this.Value, other.Value.Value);
        }

        /// <summary>
        /// A null value hashes to 0, matching Equals, which treats two nulls as equal.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.Value != null)
            {
                return this.Value.GetHashCode();
            }

            return 0;
        }

        public static bool operator ==(StatusCode statusCode1, StatusCode statusCode2)
        {
            return Object.Equals(statusCode1, statusCode2);
        }

        public static bool operator !=(StatusCode statusCode1, StatusCode statusCode2)
        {
            return !Object.Equals(statusCode1, statusCode2);
        }

        public override string ToString()
        {
            // Returns null for default(StatusCode), because its value is never set.
            return this.Value;
        }

        public static readonly StatusCode Valid = new StatusCode("Valid");
    }


}
