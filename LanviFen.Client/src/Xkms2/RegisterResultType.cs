/*
 * Parses an XML response into a DOM with a null resolver and locates the SOAP
 * Envelope/Body/RegisterResult element once. It then compiles XPath queries relative to that
 * element. The Result, Status and Validity properties rerun those queries on every read and wrap
 * the raw attribute text in ResultCode, StatusCode and ValidityInterval. When RegisterResult is
 * absent, the queries stay null and each property builds its result from null strings instead of
 * querying.
 */
#region using
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using LanviFen.Client.Eid;
#endregion

namespace LanviFen.Client.Xkms2
{
	public class RegisterResultType
	{
		private readonly XmlDocument domTree;
		private readonly XPathNavigator registerResult;

		private readonly XPathExpression resultMajorQuery;
		private readonly XPathExpression resultMinorQuery;
		private readonly XPathExpression statusQuery;
		private readonly XPathExpression notBeforeQuery;
		private readonly XPathExpression notOnOrAfterQuery;

		public static RegisterResultType Load(Stream source)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver set, external resources that the document references, such as DTDs,
			// are not fetched during loading.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(source);
			return new RegisterResultType(xmlDocument);
		}

		public static RegisterResultType Load(String source)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(source);
			return new RegisterResultType(xmlDocument);
		}

		private RegisterResultType(XmlDocument domTree)
		{
			//
			// Parse the domTree
			//
			this.domTree = domTree;

			XPathNavigator navigator = domTree.CreateNavigator();
			XmlNamespaceManager manager = new XmlNamespaceManager(navigator.NameTable);
			manager.AddNamespace(XmlNamespaces.SOAP11_PREFIX, XmlNamespaces.SOAP11_NS);
			manager.AddNamespace(XmlNamespaces.XKMS2_PREFIX, XmlNamespaces.XKMS2_NS);

			// The prefixes come from the namespace manager, so matching depends on namespace URIs
			// rather than on the prefixes the document uses. Only the first matching node is kept.
			registerResult = navigator.SelectSingleNode(String.Format(CultureInfo.InvariantCulture, "/{0}:Envelope/{0}:Body/{1}:RegisterResult", XmlNamespaces.SOAP11_PREFIX, XmlNamespaces.XKMS2_PREFIX), manager);
			if (registerResult != null) {
				// SetContext binds the namespace manager to each compiled expression, which lets
				// the prefixed KeyBinding paths below resolve when they are evaluated later.
				resultMajorQuery = registerResult.Compile("@ResultMajor");
				resultMajorQuery.SetContext(manager);

				resultMinorQuery = registerResult.Compile("@ResultMinor");
				resultMinorQuery.SetContext(manager);

				// The path is relative to RegisterResult. If several KeyBinding elements exist,
				// the first match wins.
				statusQuery = registerResult.Compile(String.Format(CultureInfo.InvariantCulture, "{0}:KeyBinding/{0}:Status/@StatusValue", XmlNamespaces.XKMS2_PREFIX));
				statusQuery.SetContext(manager);

				notBeforeQuery = registerResult.Compile(String.Format(CultureInfo.InvariantCulture, "{0}:KeyBinding/{0}:ValidityInterval/@NotBefore", XmlNamespaces.XKMS2_PREFIX));
				notBeforeQuery.SetContext(manager);

				notOnOrAfterQuery = registerResult.Compile(String.Format(CultureInfo.InvariantCulture, "{0}:KeyBinding/{0}:ValidityInterval/@NotOnOrAfter", XmlNamespaces.XKMS2_PREFIX));
				notOnOrAfterQuery.SetContext(manager);
			}
		}

		/// <summary>
		/// Returns the root of the whole SOAP envelope, not the RegisterResult node.
		/// </summary>
		internal XmlElement DocumentElement
		{
			get { return domTree.DocumentElement; }
		}

		#region result
		public ResultCode Result
		{
			get
			{
				// An absent attribute, or an absent RegisterResult, passes null to ResultCode
				// instead of throwing.
				XPathNavigator resultMajorValue = (registerResult == null ? null : registerResult.SelectSingleNode(resultMajorQuery));
				XPathNavigator resultMinorValue = (registerResult == null ? null : registerResult.SelectSingleNode(resultMinorQuery));
				return new ResultCode((resultMajorValue != null ? resultMajorValue.Value : null), (resultMinorValue != null ? resultMinorValue.Value : null));
			}
		}
		#endregion

		#region status
		public StatusCode Status
		{
			get
			{
				XPathNavigator statusValue = (registerResult == null ? null : registerResult.SelectSingleNode(statusQuery));
				return new StatusCode((statusValue != null ? statusValue.Value : null));
			}
		}
		#endregion

		#region validity
		public ValidityInterval Validity
		{
			get
			{
				XPathNavigator notBeforeValue = (registerResult == null ? null : registerResult.SelectSingleNode(notBeforeQuery));
				XPathNavigator notOnOrAfterValue = (registerResult == null ? null : registerResult.SelectSingleNode(notOnOrAfterQuery));
				// Both bounds are handed over as unparsed attribute text, and either one may be
				// null.
				return new ValidityInterval((notBeforeValue != null ? notBeforeValue.Value : null), (notOnOrAfterValue != null ? notOnOrAfterValue.Value : null));
			}
		}
		#endregion
	}
}
