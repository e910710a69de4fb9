/*
 * Namespace URIs and prefixes for SOAP 1.1 and XKMS 2. ResultCode and StatusCode strip the XKMS 2
 * URI from incoming codes.
 */
namespace LanviFen.Client.Xkms2
{
    static class XmlNamespaces
    {
        public const string SOAP11_NS = "http://schemas.xmlsoap.org/soap/envelope/";
        public const string XKMS2_NS = "http://www.w3.org/2002/03/xkms#";

        public const string SOAP11_PREFIX = "soap11";
        public const string XKMS2_PREFIX = "xkms2";
    }
}
