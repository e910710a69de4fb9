/*
 * Defines a WSE 3 policy assertion that stores license credentials as a lanviFenSecurity XML
 * element and builds the four SOAP filters. ReadXml fills the license provider from policy XML and
 * WriteXml emits the same shape, so the two round-trip. Outgoing client messages are secured in
 * the client output filter. It adds the license username token and the caller's X.509 token to the
 * security header, then signs the timestamp and body.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;

namespace LanviFen.Client.Wse3
{
  public class LanviFenAssertion : PolicyAssertion
  {
    /// <summary>
    /// Set by ReadXml or the property setter; it must be non-null before CreateClientOutputFilter,
    /// because that filter calls GetToken on it.
    /// </summary>
    private UsernameTokenProvider licenseProvider;

    #region Public Properties
    public UsernameTokenProvider LicenseProvider
    {
      get { return licenseProvider; }
      set { licenseProvider = value; }
    }
    #endregion

    #region Public Methods
    public override SoapFilter CreateClientInputFilter(FilterCreationContext context)
    {
      if (context == null)
        throw new ArgumentNullException("context");
      ValidateConfiguration();

      return new ClientInputFilter(this);
    }

    public override SoapFilter CreateClientOutputFilter(FilterCreationContext context)
    {
      if (context == null)
        throw new ArgumentNullException("context");
      ValidateConfiguration();

      // Building this filter reads the license token at once, so a null LicenseProvider fails here
      // rather than when a message is sent.
      return new ClientOutputFilter(this);
    }

    public override SoapFilter CreateServiceInputFilter(FilterCreationContext context)
    {
      if (context == null)
        throw new ArgumentNullException("context");
      ValidateConfiguration();

      return new ServiceInputFilter(this);
    }

    public override SoapFilter CreateServiceOutputFilter(FilterCreationContext context)
    {
      if (context == null)
        throw new ArgumentNullException("context");
      ValidateConfiguration();

      return new ServiceOutputFilter(this);
    }

    public override void ReadXml(XmlReader reader, IDictionary<string, Type> extensions)
    {
      if (reader == null)
        throw new ArgumentNullException("reader");
      if (extensions == null)
        throw new ArgumentNullException("extensions");

      // Captured before ReadStartElement moves past the start tag; an empty element such as
      // <lanviFenSecurity /> has no end tag, so ReadEndElement must then be skipped.
      bool isEmpty = reader.IsEmptyElement;
      reader.ReadStartElement("lanviFenSecurity");

      if (!isEmpty)
      {
        // Only the first child is examined; if it is not license, the reader stays on that element
        // and ReadEndElement throws an XmlException.
        if (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "license")
        {
          // LicenseProvider
          string username = reader.GetAttribute("username");
          string password = reader.GetAttribute("password");
          licenseProvider = new UsernameTokenProvider(username, password);
          // Skip moves past the whole license element, leaving the reader on the parent's end tag
          // when license is the only child.
          reader.Skip();
        }
        reader.ReadEndElement();
      }
    }

    public override void WriteXml(XmlWriter writer)
    {
      if (writer == null)
        throw new ArgumentNullException("writer");

      writer.WriteStartElement("lanviFenSecurity");
      // License
      if (licenseProvider != null)
      {
        writer.WriteStartElement("license");
        writer.WriteAttributeString("username", licenseProvider.Username);
        writer.WriteAttributeString("password", licenseProvider.Password);
        writer.WriteEndElement();
      }
      writer.WriteEndElement();
    }
    #endregion

    #region Private Methods
    private void ValidateConfiguration()
    {
    }
    #endregion

    #region Private class ClientInputFilter : ReceiveSecurityFilter
    private class ClientInputFilter : ReceiveSecurityFilter
    {
      public ClientInputFilter(LanviFenAssertion assertion)
        : base(string.Empty, true)
      {
      }

      public override void ValidateMessageSecurity(SoapEnvelope envelope, Security security)
      {
      }
    }
    #endregion

    #region Private class ClientOutputFilter : SendSecurityFilter
    private class ClientOutputFilter : SendSecurityFilter
    {
      /// <summary>
      /// Obtained once when the filter is created and reused for every message this filter secures.
      /// </summary>
      private UsernameToken licence;
      private MessageProtectionRequirements requestProtection;

      public ClientOutputFilter(LanviFenAssertion assertion)
        : base(string.Empty, true)
      {
        licence = assertion.licenseProvider.GetToken();
        requestProtection = new MessageProtectionRequirements();
        // Only signing is requested: the timestamp and SOAP body are signed while the body stays
        // unencrypted.
        requestProtection.EncryptBody = false;
        requestProtection.SignatureOptions = SignatureOptions.IncludeTimestamp | SignatureOptions.IncludeSoapBody;
      }

      public override void SecureMessage(SoapEnvelope envelope, Security security)
      {
        if (envelope == null)
          throw new ArgumentNullException("envelope");
        if (security == null)
          throw new ArgumentNullException("security");

        // The client's certificate token comes from the credentials set for the ultimate receiver
        // on the message context.
        X509SecurityToken clientToken = envelope.Context.Credentials.UltimateReceiver.GetClientToken<X509SecurityToken>();

        if (clientToken == null)
          throw new InvalidOperationException("Client cert must be provided");

        // Both tokens go into the security header before Protect, which receives clientToken
        // directly and the license token in the array argument.
        security.Tokens.Add(licence);
        security.Tokens.Add(clientToken);
        requestProtection.Protect(
            envelope,
            security,
            clientToken,
            null,
            false,
            MessageProtectionOrder.EncryptBeforeSign,
            false,
            null,
            new SecurityToken[] { licence },
            null);
      }
    }
    #endregion

    #region Private class ServiceInputFilter : ReceiveSecurityFilter
    private class ServiceInputFilter : ReceiveSecurityFilter
    {
      public ServiceInputFilter(LanviFenAssertion assertion)
        : base(string.Empty, false)
      {
      }

      public override void ValidateMessageSecurity(SoapEnvelope envelope, Security security)
      {
      }
    }
    #endregion

    #region Private class ServiceOutputFilter : SendSecurityFilter
    private class ServiceOutputFilter : SendSecurityFilter
    {
      public ServiceOutputFilter(LanviFenAssertion assertion)
        : base(string.Empty, false)
      {
      }

      public override void SecureMessage(SoapEnvelope envelope, Security security)
      {
      }
    }
    #endregion
  }
}
