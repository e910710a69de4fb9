/*
 * An XKMS 2 result as a major/minor pair of strings. Either part has the XKMS 2 namespace URI
 * stripped on construction, so codes parsed from messages compare equal to short names such as
 * Success. Equality compares both parts as ordinal strings, and null is allowed in each part.
 */
using System;


namespace LanviFen.Client.Xkms2
{
    public struct ResultCode
    {
        public static readonly ResultCode Empty = new ResultCode(null, null);
        public static readonly ResultCode Success = new ResultCode("Success", null);
        private string major;
        private string minor;

        /// <summary>
        /// For example, the namespace URI followed by "Success" becomes "Success". A value without
        /// that exact prefix, or null, is kept unchanged.
        /// </summary>
        public ResultCode(string major, string minor)
        {
            this.major = (major != null) && major.StartsWith(XmlNamespaces.XKMS2_NS, StringComparison.Ordinal) ?
                major.Substring(XmlNamespaces.XKMS2_NS.Length) : major;
            this.minor = (minor != null) && minor.StartsWith(XmlNamespaces.XKMS2_NS, StringComparison.Ordinal) ?
                minor.Substring(XmlNamespaces.XKMS2_NS.Length) : minor;
        }

        public string Major
        {
            get { return this.major; }
        }

        public string Minor
        {
            get { return this.minor; }
        }

        public override bool Equals(object obj)
        {
            // Null and any object that is not a boxed ResultCode give false.
            ResultCode? otherResultCode = obj as ResultCode?;

            if (!otherResultCode.HasValue)
            {
                return false;
            }

            if (Object.Equals(this.Major, otherResultCode.Value.Major))
            {
                return Object.Equals(this.Minor, otherResultCode.Value.Minor);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Part hashes are combined with XOR, a null part counting as 0, so equal codes hash
            // alike. default(ResultCode) equals Empty and hashes to 0.
            return (this.Major == null ? 0 : this.Major.GetHashCode()) ^
                (this.Minor == null ? 0 : this.Minor.GetHashCode());
        }

        public static bool operator ==(ResultCode resultCode1, ResultCode resultCode2)
        {
            return Object.Equals(resultCode1, resultCode2);
        }

        public static bool operator !=(ResultCode resultCode1, ResultCode resultCode2)
        {
            return !Object.Equals(resultCode1, resultCode2);
        }

        public override string ToString()
        {
            // A null part prints as nothing, so Success prints as "Success/".
            return this.Major + "/" + this.Minor;
        }
    }

}
