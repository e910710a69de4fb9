/*
 * Builds a standalone XML trace record for one outgoing registration request or one incoming
 * result, and returns an XPathNavigator over it. Both paths start from CreateBase, which makes a
 * MessageLogTraceRecord root carrying the local time, a Source of TransportSend or
 * TransportReceive, and the SOAP 1.1 namespace as Type. The HTTP details are appended next, if a
 * web request or response is given. Last comes a copy of the message's root element, made with
 * ImportNode so the source document keeps its own node.
 */
using System;
using System.Xml;
using System.Net;
using System.Xml.XPath;
using System.Globalization;

namespace LanviFen.Client.Xkms2
{
    static internal class TraceHelper
    {
        public static XPathNavigator Create(RegisterRequestType request, WebRequest webRequest)
        {
            XmlDocument doc = CreateBase("TransportSend");

            // A null webRequest only leaves out the HttpRequest block; the envelope is still
            // added.
            if (webRequest != null)
            {
                // adds a new element: HttpRequest
                XmlElement httpRequest = doc.CreateElement("HttpRequest");
                doc.DocumentElement.AppendChild(httpRequest);

                XmlElement method = doc.CreateElement("Method");
                httpRequest.AppendChild(method);
                method.AppendChild(doc.CreateTextNode(webRequest.Method));

                XmlElement headers = doc.CreateElement("WebHeaders");
                httpRequest.AppendChild(headers);

                // transform WebRequest headers to XmlElements
                foreach (string headerKey in webRequest.Headers)
                {
                    // Each header becomes an element named after the header key, with the header
                    // value as its text, in the order the collection enumerates them.
                    XmlElement newHeader = doc.CreateElement(headerKey);
                    headers.AppendChild(newHeader);
                    newHeader.AppendChild(doc.CreateTextNode(webRequest.Headers[headerKey]));
                }
            }

            // add the Envelope
            doc.DocumentElement.AppendChild(doc.ImportNode(request.DocumentElement, true));
            return doc.CreateNavigator();
        }

        public static XPathNavigator Create(RegisterResultType result, WebResponse webResponse)
        {
            XmlDocument doc = CreateBase("TransportReceive");

            // Responses get headers only, with no Method element.
            if (webResponse != null)
            {
                // adds a new element: HttpResponse
                XmlElement httpResponse = doc.CreateElement("HttpResponse");
                doc.DocumentElement.AppendChild(httpResponse);

                XmlElement headers = doc.CreateElement("WebHeaders");
                httpResponse.AppendChild(headers);

                // transform WebResponse headers to XmlElements
                foreach (string headerKey in webResponse.Headers)
                {
                    XmlElement newHeader = doc.CreateElement(headerKey);
                    headers.AppendChild(newHeader);
                    newHeader.AppendChild(doc.CreateTextNode(webResponse.Headers[headerKey]));
                }
            }

            // add the result
            doc.DocumentElement.AppendChild(doc.ImportNode(result.DocumentElement, true));
            return doc.CreateNavigator();
        }

        private static XmlDocument CreateBase(string sourceText)
        {
            XmlDocument doc = new XmlDocument();
            // Without this, saving the record would reindent it and add whitespace around the
            // copied message.
            doc.PreserveWhitespace = true;
            doc.AppendChild(doc.CreateElement("MessageLogTraceRecord"));

            XmlAttribute time = doc.CreateAttribute("Time");
            // A freshly constructed DateTimeFormatInfo does not depend on the current culture. In
            // the custom format, '/' and ':' are replaced by these separators, so the stamp reads
            // year-month-day, a literal T, then hours:minutes:seconds.milliseconds and the local
            // UTC offset.
            DateTimeFormatInfo dateTimeFormatInfo = new DateTimeFormatInfo();
            dateTimeFormatInfo.DateSeparator = "-";
            dateTimeFormatInfo.TimeSeparator = ":";
            time.Value = DateTime.Now.ToString("yyyy/MM/ddTHH:mm:ss.fffzzz", dateTimeFormatInfo);
            doc.DocumentElement.Attributes.Append(time);

            XmlAttribute source = doc.CreateAttribute("Source");
            source.Value = sourceText;
            doc.DocumentElement.Attributes.Append(source);

            XmlAttribute type = doc.CreateAttribute("Type");
            // Type is the SOAP 1.1 namespace whatever message is being recorded.
            type.Value = XmlNamespaces.SOAP11_NS;
            doc.DocumentElement.Attributes.Append(type);

            return doc;
        }
    }
}
