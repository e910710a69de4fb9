/*
 * Builds and signs an XKMS 2 RegisterRequest inside a SOAP 1.1 envelope, and can later write it
 * out or check it again. The constructor runs four steps in a fixed order. First it builds the
 * envelope and the empty XKMS elements. Then it fills the PrototypeKeyBinding with the public key,
 * key usage and validity interval, signs that binding with a configured X.509 client certificate,
 * and signs it again with the key being registered. Both signatures point at the binding through
 * its generated Id, so the binding must be complete before either signature is computed and must
 * not change afterwards. The element fields are filled during construction and read later by
 * Validate. Every step except the skeleton build switches the trace activity id and restores it
 * when done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;

using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;

using System.Globalization;
using System.Text.RegularExpressions;

using LanviFen.Client.Config;

namespace LanviFen.Client.Xkms2 {
    /// <summary>
    /// An instance is fully built when the constructor returns. No member of this class changes the
    /// tree afterwards, so Serialize and Validate can be called any number of times on the same
    /// result.
    /// </summary>
    public class RegisterRequestType {
        /// <summary>
        /// Key being registered. Its public half goes into the key binding, and it signs the proof
        /// of possession, so SignedXml must be able to sign with it. Only RSA and DSA keys get past
        /// CompleteKeyBinding.
        /// </summary>
        private AsymmetricAlgorithm key;

        /// <summary>
        /// Owns every node of the request. Nodes produced by KeyInfo or SignedXml belong to other
        /// documents and are imported before being appended.
        /// </summary>
        private XmlDocument domTree;
        /// <summary>
        /// The RegisterRequest element. Every SignedXml here is built on it, so '#Id' reference
        /// URIs resolve within this document.
        /// </summary>
        private XmlElement request;
        /// <summary>
        /// The PrototypeKeyBinding element, which is the only content covered by both signatures.
        /// </summary>
        private XmlElement keyBinding;
        /// <summary>
        /// The Id attribute of the key binding. Both signing steps read its value to form the '#'
        /// reference URI, so it is null until CompleteKeyBinding has run.
        /// </summary>
        private XmlAttribute keyBindingId;
        /// <summary>
        /// This and proofOfPossession are the containers that receive the two signatures. They sit
        /// outside the key binding, so appending a signature leaves the signed content unchanged.
        /// </summary>
        private XmlElement keyBindingAuthentication;
        private XmlElement proofOfPossession;
        /// <summary>
        /// The imported Signature elements. Validate reloads them from these fields without
        /// searching the tree.
        /// </summary>
        private XmlElement authSignature;
        private XmlElement possessionSignature;

        /// <summary>
        /// Never null after construction, because a missing configuration is replaced by defaults.
        /// </summary>
        private IXkms2Client config;

        /// <summary>
        /// The SOAP action value for this request type. It is fixed in code and does not depend on
        /// configuration.
        /// </summary>
        public static string SoapAction {
            get { return "http://www.xkms.org/schema/xkms-2001-01-20#Register"; }
        }

        #region Tracing

        /// <summary>
        /// Shared trace source. The four GUIDs below give the whole request and its authentication,
        /// possession and key binding phases separate activity ids. The ids are fixed per instance,
        /// so Validate logs under the same ids as construction did.
        /// </summary>
        private System.Diagnostics.TraceSource trace = new System.Diagnostics.TraceSource(LanviFen.Client.Plugin.Constants.TraceSourceName);
        private Guid traceAId = Guid.NewGuid();
        private Guid traceAuthAId = Guid.NewGuid();
        private Guid tracePossessionAId = Guid.NewGuid();
        private Guid traceKeyBindingAid = Guid.NewGuid();

        #endregion

        /// <summary>
        /// The key must be an RSA or DSA instance that can sign, and notBefore and notOnOrAfter are
        /// written into the binding as given. Any exception from the build steps is traced and
        /// rethrown, so no partially built instance reaches the caller.
        /// </summary>
        public RegisterRequestType(IXkms2Client config, AsymmetricAlgorithm key, DateTime notBefore, DateTime notOnOrAfter) {
            // The caller's activity id, restored in finally whether construction succeeds or
            // fails.
            Guid traceOldAId = System.Diagnostics.Trace.CorrelationManager.ActivityId;
            try {
                trace.TraceTransfer(0, "Transfering to XKMS2 Request", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request");

                domTree = new XmlDocument();
                // With PreserveWhitespace true, XmlDocument.Save writes the tree without added
                // indentation. Indenting would insert whitespace text into the signed key binding
                // and change its canonical form, so the receiver would compute different digests.
                domTree.PreserveWhitespace = true;

                this.config = config;
                // A null configuration is replaced by the defaults, so later steps can read config
                // without null checks.
                if (this.config == null) {
                    this.config = new LanviFen.Client.Config.Defaults.Xkms2ClientDefaults();
                }

                this.key = key;

                // Order matters. CompleteKeyBinding creates keyBindingId, which Authenticate and
                // ProvePossession both reference, and each signature digests the binding as it is
                // at that moment. Running the signing steps earlier would fail on the missing Id
                // or sign an incomplete binding.
                this.GenerateRequest();
                this.CompleteKeyBinding(notBefore, notOnOrAfter);
                this.Authenticate();
                this.ProvePossession();

                trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "XKMS2 Request created");
                // Success is logged as Suspend and failure as Stop. Serialize and Validate later
                // transfer back into this same activity id.
                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request creation finished");
            } catch (Exception e) {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "XKMS2 Request creation failed\n\nException:\n{0}", e);

                // Rethrow keeps the original exception and stack, and the finally block still
                // restores the caller's activity id.
                trace.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0, "XKMS2 Request creation finished");
                throw;
            } finally {
                trace.TraceTransfer(0, "Returning from XKMS2 Request", traceOldAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceOldAId;
            }
        }

        /// <summary>
        /// Writes the entire SOAP envelope, not only the RegisterRequest, to the given stream. Any
        /// error from the stream or the writer is traced and rethrown.
        /// </summary>
        public void Serialize(Stream stream) {
            Guid traceOldAId = System.Diagnostics.Trace.CorrelationManager.ActivityId;
            try {
                trace.TraceTransfer(0, "Transfering to XKMS2 Request (Serialize)", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request serialization");

                // The tree is saved exactly as built. Because PreserveWhitespace is set, no
                // indentation is added that could alter the signed binding.
                domTree.Save(stream);

                trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "XKMS2 Request successfully serialized");
            } catch (Exception e) {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "XKMS2 Request serialization failed\n\nException:\n{0}", e);
                throw;
            } finally {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request serialization finished");

                trace.TraceTransfer(0, "Returning from XKMS2 Request", traceOldAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceOldAId;
            }
        }

        /// <summary>
        /// The root Envelope element. It gives code in the same assembly direct access to the live
        /// tree, and any change inside the key binding made through it would make both signatures
        /// fail on checking.
        /// </summary>
        internal XmlElement DocumentElement {
            get { return domTree.DocumentElement; }
        }

        /// <summary>
        /// Checks both signatures but skips chain verification of the authentication certificate.
        /// </summary>
        public bool Validate() {
            return this.Validate(false);
        }

        /// <summary>
        /// Returns false at the first failed check, in this order: the authentication signature,
        /// then every certificate in its KeyInfo when verifyCert is true, then the proof of
        /// possession signature. Exceptions, for example from CheckSignature on a malformed
        /// signature, are traced and rethrown rather than turned into false.
        /// </summary>
        public bool Validate(bool verifyCert) {
            Guid traceOldAId = System.Diagnostics.Trace.CorrelationManager.ActivityId;
            try {
                trace.TraceTransfer(0, "Transfering to XKMS2 Request (Validate)", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request validation");

                // Built on the request element so the '#Id' reference inside each loaded signature
                // resolves against this document.
                SignedXml validateSign = new SignedXml(request);

                // Loads the authentication signature that Authenticate appended, including its
                // KeyInfo.
                validateSign.LoadXml(authSignature);

                trace.TraceTransfer(0, "Transfering to XKMS2 Request Authentication", traceAuthAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAuthAId;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request Authentication");

                // CheckSignature() without arguments takes the verification key from the
                // signature's own KeyInfo. Here that KeyInfo holds the client certificate added by
                // Authenticate.
                if (!validateSign.CheckSignature()) {
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Authentication signature invalid");

                    return false;
                } else {
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Authentication signature valid");
                }

                // Every certificate in every X509Data clause must pass X509Certificate2.Verify,
                // which builds a chain under the default policy, and one failure returns false.
                // Authenticate adds a single end-entity certificate, so that certificate's chain
                // decides the result.
                if (verifyCert) {
                    IEnumerator x509DataClauses = validateSign.KeyInfo.GetEnumerator(typeof(KeyInfoX509Data));
                    while (x509DataClauses.MoveNext()) {
                        KeyInfoX509Data info = (KeyInfoX509Data)x509DataClauses.Current;
                        foreach (X509Certificate2 cert in info.Certificates) {
                            if (!cert.Verify()) {
                                trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Authentication certificate invalid: {0}", cert);

                                return false;
                            }
                        }
                    }
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "All authentication certificates are valid");
                }

                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request Authentication finished");
                trace.TraceTransfer(0, "Returning from XKMS2 Request Authentication", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;

                trace.TraceTransfer(0, "Transfering to XKMS2 Request Proof Of Possession", tracePossessionAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = tracePossessionAId;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request Proof Of Possession");

                // The same SignedXml object is reused, and LoadXml replaces its loaded signature
                // with the possession signature.
                validateSign.LoadXml(possessionSignature);
                // The possession signature carries no KeyInfo, so the key being registered is
                // passed explicitly to verify it.
                if (!validateSign.CheckSignature(key)) {
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Proof of possession signature invalid");

                    return false;
                }

                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Proof of possession signature valid");

                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request Proof Of Possession finished");
                trace.TraceTransfer(0, "Returning from XKMS2 Request Proof Of Possession", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;

                // Reached only when the authentication signature, any requested certificate checks
                // and the possession signature all passed.
                return true;
            } catch (Exception e) {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "XKMS2 Request validation failed\n\nException:\n{0}", e);

                throw;
            } finally {
                // Runs on every exit, including the early false returns from inside a phase, so
                // the activity id always goes back to the caller's value.
                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request validation finished");

                trace.TraceTransfer(0, "Returning from XKMS2 Request", traceOldAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceOldAId;
            }
        }

        /// <summary>
        /// Builds Envelope/Body/RegisterRequest with three empty children in document order:
        /// PrototypeKeyBinding, Authentication/KeyBindingAuthentication and ProofOfPossession. It
        /// has no try block of its own and runs under the request's activity id, so the constructor
        /// traces its failures.
        /// </summary>
        private void GenerateRequest() {
            XmlElement envelope = domTree.CreateElement(XmlNamespaces.SOAP11_PREFIX, "Envelope", XmlNamespaces.SOAP11_NS);
            domTree.AppendChild(envelope);

            XmlElement body = domTree.CreateElement(XmlNamespaces.SOAP11_PREFIX, "Body", XmlNamespaces.SOAP11_NS);
            envelope.AppendChild(body);

            trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Created SOAP elements");

            request = domTree.CreateElement(XmlNamespaces.XKMS2_PREFIX, "RegisterRequest", XmlNamespaces.XKMS2_NS);
            body.AppendChild(request);

            // Each request gets 'ID-' followed by a new GUID. The key binding and both signatures
            // get their own Ids the same way.
            XmlAttribute id = domTree.CreateAttribute("Id");
            request.Attributes.Append(id);
            id.Value = "ID-" + Guid.NewGuid().ToString();

            // The Service attribute value is fixed in code and is not taken from configuration.
            XmlAttribute service = domTree.CreateAttribute("Service");
            request.Attributes.Append(service);
            service.Value = "urn:be:cin:lanvifen:1.0";

            // prototype key binding
            keyBinding = domTree.CreateElement(XmlNamespaces.XKMS2_PREFIX, "PrototypeKeyBinding", XmlNamespaces.XKMS2_NS);
            // Filled later by CompleteKeyBinding. It must be finished before either signature is
            // computed.
            request.AppendChild(keyBinding);

            // authentication element
            XmlElement authentication = domTree.CreateElement(XmlNamespaces.XKMS2_PREFIX, "Authentication", XmlNamespaces.XKMS2_NS);
            // Only the KeyBindingAuthentication child is created here. Authenticate appends its
            // signature into that child.
            request.AppendChild(authentication);

            keyBindingAuthentication = domTree.CreateElement(XmlNamespaces.XKMS2_PREFIX, "KeyBindingAuthentication", XmlNamespaces.XKMS2_NS);
            authentication.AppendChild(keyBindingAuthentication);

            // proof of possession element
            proofOfPossession = domTree.CreateElement(XmlNamespaces.XKMS2_PREFIX, "ProofOfPossession", XmlNamespaces.XKMS2_NS);
            // Receives the signature made with the registered key in ProvePossession.
            request.AppendChild(proofOfPossession);

            trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Created XKMS2 Request skeleton");
        }

        /// <summary>
        /// Fills the PrototypeKeyBinding in order: Id attribute, KeyInfo with the public key,
        /// KeyUsage, then ValidityInterval. Nothing here checks that notBefore precedes
        /// notOnOrAfter.
        /// </summary>
        private void CompleteKeyBinding(DateTime notBefore, DateTime notOnOrAfter) {
            try {
                trace.TraceTransfer(0, "Transfering to XKMS2 Request Key Binding", traceKeyBindingAid);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceKeyBindingAid;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request Key Binding");

                // add the prototype key binding id
                keyBindingId = domTree.CreateAttribute("Id");
                // Appended first so both signature references can point to this binding by its Id.
                keyBinding.Attributes.Append(keyBindingId);
                keyBindingId.Value = "ID-" + Guid.NewGuid().ToString();

                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Added ID: {0}", keyBindingId.Value);

                // bindingkey info
                KeyInfo keyInfo = new KeyInfo();
                KeyInfoClause keyInfoClause;
                // RSA and DSA are the only types mapped to a KeyValue clause. Any other
                // AsymmetricAlgorithm, such as an elliptic-curve key, is rejected with a
                // LanviFenException before anything more is appended.
                if (key is RSA) {
                    keyInfoClause = new RSAKeyValue((RSA)key);
                } else if (key is DSA) {
                    keyInfoClause = new DSAKeyValue((DSA)key);
                } else {
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Encountered unsupported key type: {0}", key.GetType());
                    throw new LanviFenException(String.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.XKMS_KeyTypeNotSupported,
                        key.GetType()));
                }

                keyInfo.AddClause(keyInfoClause);
                // KeyInfo.GetXml creates its element in a separate document, so it is
                // deep-imported into domTree before being appended.
                keyBinding.AppendChild(domTree.ImportNode(keyInfo.GetXml(), true));

                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Added Key Info Clause:\n{0}", keyInfoClause);

                // add key usage "signature"
                XmlElement keyUsage = domTree.CreateElement(XmlNamespaces.XKMS2_PREFIX, "KeyUsage", XmlNamespaces.XKMS2_NS);
                keyBinding.AppendChild(keyUsage);

                // The text is the XKMS namespace URI with 'Signature' appended, so signing is the
                // only usage requested.
                XmlText keyUsageText = domTree.CreateTextNode(XmlNamespaces.XKMS2_NS + "Signature");
                keyUsage.AppendChild(keyUsageText);

                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Added Key usage: Signature");

                // add key validity interval
                XmlElement keyValidityInterval = domTree.CreateElement(XmlNamespaces.XKMS2_PREFIX, "ValidityInterval", XmlNamespaces.XKMS2_NS);
                keyBinding.AppendChild(keyValidityInterval);

                // A new DateTimeFormatInfo is culture-independent. In the pattern, '/' and ':'
                // print as the DateSeparator and TimeSeparator set here, the escaped T is literal,
                // and fff adds milliseconds.
                DateTimeFormatInfo formatInfo = new DateTimeFormatInfo();
                formatInfo.DateSeparator = "-";
                formatInfo.TimeSeparator = ":";

                XmlAttribute notBeforeAttribute = domTree.CreateAttribute("NotBefore");
                keyValidityInterval.Attributes.Append(notBeforeAttribute);
                // K adds the offset suffix from the value's Kind: 'Z' for Utc, '+hh:mm' or
                // '-hh:mm' for Local, and nothing for Unspecified. The result therefore has the
                // shape yyyy-MM-ddTHH:mm:ss.fff followed by that suffix.
                notBeforeAttribute.Value = notBefore.ToString("yyyy/MM/dd\\THH:mm:ss.fffK", formatInfo);

                XmlAttribute notAfterAttribute = domTree.CreateAttribute("NotOnOrAfter");
                keyValidityInterval.Attributes.Append(notAfterAttribute);
                notAfterAttribute.Value = notOnOrAfter.ToString("yyyy/MM/dd\\THH:mm:ss.fffK", formatInfo);

                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Added validity: NotBefore={0}, NotOnOrAfter={1}", notBeforeAttribute.Value, notAfterAttribute.Value);

                trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "XKMS2 Request Key Binding completed");
            } catch (Exception e) {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "XKMS2 Request Key Binding failed\n\nException:\n{0}", e);
                throw;
            } finally {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request Key Binding finished");

                trace.TraceTransfer(0, "Returning from XKMS2 Request Key Binding", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;
            }
        }

        /// <summary>
        /// Picks the client certificate from the configured thumbprint or subject name. It then
        /// signs the key binding with that certificate's key, or with the eID provider, and appends
        /// the signature under KeyBindingAuthentication. A non-empty thumbprint takes precedence
        /// over the subject name when both are configured.
        /// </summary>
        private void Authenticate() {
            try {
                trace.TraceTransfer(0, "Transfering to XKMS2 Request Authenticate", traceAuthAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAuthAId;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request Request Authenticate");

                // get name of certificate
                string subjectNameString = null;
                // A configured value that starts with '@' is a parameter of the form
                // '@type:locator' and is resolved from an eID card. Any other value is used
                // literally.
                if (!String.IsNullOrEmpty(config.Authentication.X509.SubjectName)) {
                    subjectNameString = config.Authentication.X509.SubjectName;

                    if (subjectNameString[0] == '@') {
                        trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "configured Subject Name is a parameter ({0}), resolving the actual Subject Name", subjectNameString);
                        // Splits on every ':'. For '@eID:Cert[Label='Authentication']/Subject/CN'
                        // this gives exactly two parts, and only the first two are used, while
                        // fewer than two throws.
                        string[] locationParts = subjectNameString.Split(new char[] { ':' });
                        if (locationParts.Length < 2) {
                            trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Encountered an invalid parameter format: {0}", config.Authentication.X509.SubjectName);
                            throw new LanviFenException(
                                String.Format(
                                    CultureInfo.CurrentCulture,
                                    Properties.Resources.XKMS_ParamNotValid,
                                    locationParts));
                        }
                        // '@eID' is the only parameter type handled. Its locator must match one of
                        // the exact strings below, and anything else throws.
                        switch (locationParts[0]) {
                            case "@eID":
                                LanviFen.Client.Eid.Cryptoki.CryptokiHelper cryptoki = new LanviFen.Client.Eid.Cryptoki.CryptokiHelper();
                                switch (locationParts[1]) {
                                    case "Cert[Label='Authentication']/Subject/CN":
                                        using (cryptoki) {
                                            // Loads certificate objects labeled 'Authentication'
                                            // and reads the Subject attribute of the first one
                                            // found, at index 0.
                                            cryptoki.LoadObjects(LanviFen.Client.Eid.Cryptoki.ClassId.Certificate, LanviFen.Client.Eid.Cryptoki.AttributeId.Label, "Authentication");
                                            System.Security.Cryptography.X509Certificates.X500DistinguishedName x500dn = cryptoki.GetObjectX500DNAttribute(0, LanviFen.Client.Eid.Cryptoki.AttributeId.Subject);
                                            String subject = x500dn.Decode(System.Security.Cryptography.X509Certificates.X500DistinguishedNameFlags.None);
                                            Match nameMatch = Regex.Match(subject, @"CN\s?=\s?([^,]+)");
                                            // The regex takes the CN value up to the next comma,
                                            // so 'CN=abc def, O=x' yields 'abc def'. Without a CN,
                                            // Groups[1].Value is an empty string.
                                            subjectNameString = nameMatch.Groups[1].Value;
                                        }
                                        break;
                                    default:
                                        trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Encountered an invalid eID parameter locator: {0}", locationParts[1]);
                                        // This branch never reaches the using block, so the helper
                                        // is disposed here before throwing.
                                        cryptoki.Dispose();
                                        throw new LanviFenException(Properties.Resources.XKMS_ParamLocatorInvalid);
                                }
                                break;
                            default:
                                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Encountered an invalid parameter type: {0}", locationParts[0]);
                                throw new LanviFenException(
                                    String.Format(
                                        CultureInfo.CurrentCulture,
                                        Properties.Resources.XKMS_ParamNotValid,
                                        locationParts));
                        }
                    }
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Determined actual subject name: {0}", subjectNameString);
                }

                string thumbprint = null;
                if (!String.IsNullOrEmpty(config.Authentication.X509.Thumbprint)) {
                    thumbprint = config.Authentication.X509.Thumbprint;

                    // Resolved the same way as the subject name, but the only accepted locator
                    // returns the card certificate's thumbprint.
                    if (thumbprint[0] == '@') {
                        trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "configured Thumbprint is a parameter ({0}), resolving the actual Thumbprint", thumbprint);
                        string[] locationParts = thumbprint.Split(new char[] { ':' });
                        if (locationParts.Length < 2) {
                            trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Encountered an invalid parameter format: {0}", config.Authentication.X509.Thumbprint);
                            throw new LanviFenException(
                                String.Format(
                                    CultureInfo.CurrentCulture,
                                    Properties.Resources.XKMS_ParamNotValid,
                                    locationParts));
                        }
                        switch (locationParts[0]) {
                            case "@eID":
                                LanviFen.Client.Eid.Cryptoki.CryptokiHelper cryptoki = new LanviFen.Client.Eid.Cryptoki.CryptokiHelper();
                                switch (locationParts[1]) {
                                    case "Cert[Label='Authentication']/Thumbprint":
                                        using (cryptoki) {
                                            cryptoki.LoadObjects(LanviFen.Client.Eid.Cryptoki.ClassId.Certificate, LanviFen.Client.Eid.Cryptoki.AttributeId.Label, "Authentication");
                                            // Reads the Value attribute, which holds the
                                            // certificate's encoded bytes, of the first
                                            // 'Authentication' certificate on the card.
                                            byte[] certBytes = cryptoki.GetObjectByteArrayAttribute(0, LanviFen.Client.Eid.Cryptoki.AttributeId.Value);
                                            X509Certificate2 cert = new X509Certificate2(certBytes);
                                            // X509Certificate2 computes the thumbprint as a hex
                                            // string, which is the form FindByThumbprint matches
                                            // against the store.
                                            thumbprint = cert.Thumbprint;
                                        }
                                        break;
                                    default:
                                        trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Encountered an invalid eID parameter locator: {0}", locationParts[1]);
                                        cryptoki.Dispose();
                                        throw new LanviFenException(Properties.Resources.XKMS_ParamLocatorInvalid);
                                }
                                break;
                            default:
                                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Encountered an invalid parameter type: {0}", locationParts[0]);
                                throw new LanviFenException(
                                    String.Format(
                                        CultureInfo.CurrentCulture,
                                        Properties.Resources.XKMS_ParamNotValid,
                                        locationParts));
                        }
                    }
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Determined actual thumbprint: {0}", thumbprint);
                }

                // get client certificate
                X509Store store = new X509Store(config.Authentication.X509.StoreName, config.Authentication.X509.StoreLocation);
                // Store name and location come from configuration. The store is opened read-only
                // and closed in the finally below on every path.
                store.Open(OpenFlags.ReadOnly);
                try {
                    X509Certificate2Collection certs;
                    // validOnly is false in both searches, so expired or untrusted certificates
                    // also match. Only Validate(true) later runs chain checks on the embedded
                    // certificate.
                    if (thumbprint != null) {
                        certs = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                    } else {
                        certs = store.Certificates.Find(X509FindType.FindBySubjectName, subjectNameString, false);
                    }
                    // Exactly one match is required. Zero matches and several matches both throw,
                    // for example when two certificates share the configured subject name.
                    if (certs.Count == 1) {
                        trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Found certificate, placing signature\n\nCertificate:\n{0}", certs[0]);

                        SignedXml signedXml = new SignedXml(request);

                        // This path needs CryptoConfig to map the RSA-SHA1 signature URL to the
                        // LanviFen RSAPKCS1SHA1SignatureDescription. The signing key is then an
                        // EidCryptoServiceProvider rather than the store certificate's private
                        // key.
                        if (config.Authentication.Signature.FixForOldEid) {
                            object sha1Test = CryptoConfig.CreateFromName(SignedXml.XmlDsigRSASHA1Url);

                            // The type check confirms that the custom signature description is the
                            // one registered. With any other registration the request is refused
                            // with a LanviFenException.
                            if (sha1Test is LanviFen.Client.Eid.RSAPKCS1SHA1SignatureDescription) {
                                signedXml.SigningKey = new LanviFen.Client.Eid.EidCryptoServiceProvider();
                                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Signing will be done with the LanviFen Fix for old Belgian eID Middleware");
                            } else {
                                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Requested signature with LanviFen Fix for old Belgian eID,but without registering the LanviFen RSAPKCS1SHA1SignatureDescription.  Registered class: {0}", sha1Test.GetType());
                                throw new LanviFenException(
                                    Properties.Resources.XKMS_CustomRsaPkcs1Sha1DescNotRegistered);
                            }
                        } else {
                            try {
                                // Reading PrivateKey throws CryptographicException when the key is
                                // absent or inaccessible. It is wrapped so callers get a
                                // LanviFenException.
                                signedXml.SigningKey = certs[0].PrivateKey;
                                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Signing will be done with the default .Net methods");
                            } catch (CryptographicException e) {
                                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "The selected certificate doesn't have a private key or the private key isn't assessible\n\nCertificate:\n{0}", certs[0]);
                                throw new LanviFenException(
                                    Properties.Resources.XKMS_CertWithoutValidPrivateKey, e);
                            }
                        }

                        // sign
                        signedXml.Signature.Id = "ID-" + Guid.NewGuid().ToString();
                        // Exclusive canonicalization with comments is used for SignedInfo and for
                        // the reference transform. That way the signed bytes of the binding do not
                        // depend on namespace declarations from the surrounding envelope.
                        signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NWithCommentsTransformUrl;
                        Reference r = new Reference();
                        // The only reference is to the PrototypeKeyBinding by its Id, so the rest
                        // of the request, including the Service attribute, is not covered by this
                        // signature.
                        r.Uri = "#" + keyBindingId.Value;
                        r.AddTransform(new XmlDsigExcC14NTransform(true));
                        signedXml.AddReference(r);
                        // Embeds only the selected certificate. Validate and the receiver take the
                        // verification key from it.
                        signedXml.KeyInfo.AddClause(new KeyInfoX509Data(certs[0]));
                        signedXml.ComputeSignature();
                        trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Signed request with authentication information");

                        // Optional self-check that runs only when the configuration enables
                        // ValidateSignature. It verifies with the key from the embedded
                        // certificate and throws instead of returning false.
                        if (config.Authentication.Signature.ValidateSignature && !signedXml.CheckSignature()) {
                            trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "The authentication signature isn't valid");
                            throw new LanviFenException(Properties.Resources.XKMS_ClientSignatureInvalid);
                        }

                        // import and add to the dom-tree
                        authSignature = (XmlElement)domTree.ImportNode(signedXml.GetXml(), true);
                        // SignedXml.GetXml returns an element of a separate document, so it is
                        // deep-imported first. The imported element is kept in authSignature for
                        // Validate.
                        keyBindingAuthentication.AppendChild(authSignature);
                        trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Imported Authentication signature into XKMS2 Request");
                    } else {
                        trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Could not find the certificate with the configured Subject Name: {0}", subjectNameString);
                        throw new LanviFenException(
                            String.Format(
                                CultureInfo.CurrentCulture,
                                Properties.Resources.XKMS_NoCertificateFound,
                                subjectNameString));
                    }
                } finally {
                    store.Close();
                }
            } catch (Exception e) {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "XKMS2 Request Authenticate failed\n\nException:\n{0}", e);
                throw;
            } finally {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request Authenticate finished");

                trace.TraceTransfer(0, "Returning from XKMS2 Request Authenticate", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;
            }
        }

        /// <summary>
        /// Signs the same key binding with the key being registered, which shows the requester
        /// holds that key's private part. No KeyInfo is added, because the public key is already
        /// inside the binding.
        /// </summary>
        private void ProvePossession() {
            try {
                trace.TraceTransfer(0, "Transfering to XKMS2 Request Proof Of Possession", tracePossessionAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = tracePossessionAId;

                trace.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "XKMS2 Request Request Proof Of Possession");

                // sign
                SignedXml signedXml = new SignedXml(request);
                // No signature method is set here, so SignedXml chooses one from the key type when
                // ComputeSignature runs.
                signedXml.SigningKey = key;
                signedXml.Signature.Id = "ID-" + Guid.NewGuid().ToString();
                signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NWithCommentsTransformUrl;
                Reference possessionReference = new Reference();
                // Same target and transforms as the authentication reference. Both signatures
                // therefore cover identical content, namely the key binding only.
                possessionReference.Uri = "#" + keyBindingId.Value;
                possessionReference.AddTransform(new XmlDsigExcC14NTransform(true));
                signedXml.AddReference(possessionReference);
                signedXml.ComputeSignature();
                trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Signed request with proof of possession information");

                // validate the signature
                if (config.ProofOfPossession.Signature.ValidateSignature && !signedXml.CheckSignature(key)) {
                    // Reached only when the configuration enables the check and CheckSignature
                    // fails, verifying directly with the registered key because this signature
                    // carries no KeyInfo.
                    trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "The proof of possession signature isn't valid");
                    throw new LanviFenException(Properties.Resources.XKMS_ClientSignatureInvalid);
                }

                // import and add to the dom-tree
                possessionSignature = (XmlElement)domTree.ImportNode(signedXml.GetXml(), true);
                // The signature is imported before appending, for the same reason as the
                // authentication signature. It is kept in possessionSignature so Validate can
                // reload it.
                proofOfPossession.AppendChild(possessionSignature);
                trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Imported Proof Of Possession signature into XKMS2 Request");
            } catch (Exception e) {
                trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "XKMS2 Request Proof of Possession failed\n\nException:\n{0}", e);
                throw;
            } finally {
                // Returns the activity id to the request's id rather than the caller's. The
                // constructor's finally restores the caller's id afterwards.
                trace.TraceEvent(System.Diagnostics.TraceEventType.Suspend, 0, "XKMS2 Request Proof Of Possession finished");

                trace.TraceTransfer(0, "Returning from XKMS2 Request Proof Of Possession", traceAId);
                System.Diagnostics.Trace.CorrelationManager.ActivityId = traceAId;
            }
        }
    }
}
