using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.IO;
using System.Web.Services.Protocols;
using System.Xml;
using LanviFen.Client.Xkms2;
using LanviFen.Client.Plugin;
using System.Globalization;
using System.Threading;
using LanviFen.Client.Config;
using System.Configuration;
using LanviFen.Properties;
using LanviFen.Client.Config.Element;
using LanviFen.Client.Config.Defaults;
using System.Diagnostics;

namespace LanviFen.Client
{
    public class SessionManager : ISessionManager, IDisposable
    {
        #region Private Members

        /// <summary>
        /// The key is CurrentThreadId. When lifetime is global every caller uses key 0, so the
        /// dictionary then holds at most one entry.
        /// </summary>
        private Dictionary<int, CertEntry> certs = new Dictionary<int, CertEntry>();
        private IKeyFactory factory = null;
        private IRoot config = null;
        private TraceSource trace = new TraceSource(Constants.TraceSourceName);
        /// <summary>
        /// One activity id per instance, so all trace events of this manager correlate under it,
        /// whichever caller's activity was current.
        /// </summary>
        private Guid traceAId = Guid.NewGuid();

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// 
        /// This constructor assumes the use of a windows configuration file (App.config or Web.config)
        /// (is windows forms or ASP.NET websites), or the presence of the content of the
        /// windows configuration file in the AppSettings.
        /// 
        /// This constructor with no arguments is used when the consumer does not create his own configuration instance
        /// 
        /// When a typo exists in the '(App|Web).config' file, this constructor throws a
        /// ConfigurationErrorsException('(App|Web).config' is missing, invalid or empty) 
        /// to notify the consumer of a configuration error.
        /// 
        /// </summary> 
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        /// <exception cref="LanviFen.Properties.LanviFenException.SessionKeyPairFactoryNotInitialized"/>
        public SessionManager()
            : this(null)
		{
		}

        /// <summary>
        /// 
        /// This constructor could be used in both WindowsForms and WebSites, but is intended for consumers who
        /// prefer to manage there configurations eldbly in code.
        /// 
        /// When no configuration is provided, the code tries to obtain the LanviFen configuration
        /// element from the '(App|Web).config' configuration file. When this fails, it uses the default
        /// configuration provided in the source of this library.
        /// 
        /// This constructor provides the most limited but at the same time has the most flexible
        /// configuration management possibilities. The configuration element is therefor responsible
        /// to validate the config objects.
        /// 
        /// </summary>
        /// <exception cref="LanviFen.Properties.LanviFenConfigValidationException.XkmsServerEndPointUrlInvalid"/>
        /// <exception cref="LanviFen.Properties.LanviFenConfigValidationException.DescriptionMissing"/>
        /// <exception cref="LanviFen.Properties.LanviFenConfigValidationException.KeySpecAtLeast2Chars"/>
        /// <exception cref="LanviFen.Properties.LanviFenConfigValidationException.KeySpecSpacesNotAllowed"/>
        /// <exception cref="LanviFen.Properties.LanviFenException.SessionKeyPairFactoryNotInitialized"/>
        public SessionManager(IRoot config)
        {
            // remember the activity id so it can be restored before return
            Guid oldActivityId = Trace.CorrelationManager.ActivityId;

            // Every public entry point uses the same pattern: save the caller's activity id,
            // transfer to this instance's id, and restore the caller's id in finally. The caller's
            // id is restored even when an exception escapes.
            try
            {
                // tracing information
                trace.TraceTransfer(0, "Transfering to SessionManager", traceAId);
                Trace.CorrelationManager.ActivityId = traceAId;
                trace.TraceEvent(TraceEventType.Start, 0, "SessionManager");

                // Load Config Information
                this.config = config;
                if (this.config == null) // pickup config from standard config
                {
                    // The "as" cast yields null both when the section is absent and when it is of
                    // another type. Both cases fall back to the assembly defaults.
                    this.config = ConfigurationManager.GetSection(Constants.ConfigSectionGroup + "/core") as RootSection;
                    if (this.config == null)
                    {
                        // When no app.config or web.config is found
                        //  we use the default defined int the assembly
                        this.config = new RootDefaults();
                        trace.TraceEvent(TraceEventType.Verbose, 0, "Using default configuration");
                    }
                    else
                    {
                        // When the app.config or web.config provides the configuration
                        trace.TraceEvent(TraceEventType.Verbose, 0, "Using app.xml or web.xml configuration");
                    }
                }
                else
                {
                    // The provided configuration
                    trace.TraceEvent(TraceEventType.Verbose, 0, "Using provided configuration");
                }

                // Validate the configuration, this could also be done by the consumer, but creates unreadable code, so managed by us LanviFen here
                try
                {
                    // Validation runs before the factory is created, because the factory type name
                    // is read from this configuration.
                    ConfigurationHelper.Validate(this.config);
                    trace.TraceEvent(TraceEventType.Verbose, 0, "The configuration is valid");
                }
                catch (ConfigurationErrorsException ex)
                {
                    trace.TraceEvent(TraceEventType.Error, 0, "The configuration is invalid: {0}", ex);
                    throw;
                }

                // Create the factory functionality using dynamic plugin creation
                Type factoryType;
                try
                {
                    // throwOnError is true, so an unknown type name throws here rather than
                    // returning null. That failure, an activation failure, or a type that is not
                    // an IKeyFactory are all wrapped below.
                    factoryType = Type.GetType(this.config.SessionKeyPair.Factory.FactoryType, true);
                    factory = (IKeyFactory)Activator.CreateInstance(factoryType);
                    trace.TraceEvent(TraceEventType.Verbose, 0, "Initialized the session factory, type={0}", this.config.SessionKeyPair.Factory.FactoryType);
                }
                catch (Exception ex)
                {
                    trace.TraceEvent(TraceEventType.Error, 0,
                        "The session factory plugin could not be initialized, type={0}\n\nException:\n{1}",
                        this.config.SessionKeyPair.Factory.FactoryType, ex);
                    // The original exception is kept as the inner exception. The caller only sees
                    // SessionKeyPairFactoryNotInitialized.
                    throw new LanviFenException(Resources.SessionKeyPairFactoryNotInitialized, ex);
                }

                // finished
                trace.TraceEvent(TraceEventType.Suspend, 0, "SessionManager Creation finished");
            }
            catch (Exception ex)
            {
                // A Stop event is written only when creation fails. Successful creation ends with
                // Suspend, because the activity resumes on each later access.
                trace.TraceEvent(TraceEventType.Error, 0, "SessionManager Creation failed\n\nException:\n{0}", ex);
                trace.TraceEvent(TraceEventType.Stop, 0, "SessionManager Creation ended");
                throw;
            }
            finally
            {
                // return the activity id like we found it before we entered this method
                trace.TraceTransfer(0, "Returning from SessionManager", oldActivityId);
                // Restored last, after the transfer event, so the transfer is still traced under
                // this instance's activity.
                Trace.CorrelationManager.ActivityId = oldActivityId;
            }
        }

        #endregion Constructor

        #region CurrentThreadId

        /// <summary>
        /// Per-thread lifetime gives each managed thread its own certificate. Otherwise every
        /// thread maps to the shared key 0.
        /// </summary>
        private int CurrentThreadId
        {
            get
            {
                if (!config.SessionKeyPair.LifetimeManager.PerThread) // Lifetime is not thread-based, but globaly, so 0
                    return 0;
                return Thread.CurrentThread.ManagedThreadId;
            }
        }

        #endregion CurrentThreadId

        #region ISessionManager

        #region Attributes

        /// <summary>
        /// Does not renew anything. It only reports whether the current key's entry is inside its
        /// validity window.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // remember the activity id so it can be restored before return
                Guid oldActivityId = Trace.CorrelationManager.ActivityId;

                try
                {
                    // tracing information
                    trace.TraceTransfer(0, "Transfering to SessionManager", traceAId);
                    Trace.CorrelationManager.ActivityId = traceAId;
                    trace.TraceEvent(TraceEventType.Resume, 0, "Accessing SessionManager (IsActive)");

                    // validate the active state of the sessionManager current certificate
                    return InternalIsActive(CurrentThreadId);
                }
                catch (Exception ex)
                {
                    trace.TraceEvent(TraceEventType.Error, 0, "IsActive from session manager could not be retreived\n\nException:\n{0}", ex);
                    throw;
                }
                finally
                {
                    // tracing information
                    trace.TraceEvent(TraceEventType.Suspend, 0, "IsActive retreival from SessionManager finished");

                    // return the activity id like we found it before we entered this method
                    trace.TraceTransfer(0, "Returning from SessionManager", oldActivityId);
                    Trace.CorrelationManager.ActivityId = oldActivityId;
                }
            }
        }

        /// <summary>
        /// Returns the stored notOnOrAfter as the service gave it, in UTC. It applies no 10-minute margin
        /// and does not check that the entry is still active. It is null only when this key has no
        /// entry.
        /// </summary>
        public DateTime? Expires
        {
            get
            {
                // remember the activity id so it can be restored before return
                Guid oldActivityId = Trace.CorrelationManager.ActivityId;

                try
                {
                    // tracing information
                    trace.TraceTransfer(0, "Transfering to SessionManager", traceAId);
                    Trace.CorrelationManager.ActivityId = traceAId;
                    trace.TraceEvent(TraceEventType.Resume, 0, "Accessing SessionManager (Expires)");

                    // Retreive the current session certificate entry
                    CertEntry entry = certs.ContainsKey(CurrentThreadId) ? certs[CurrentThreadId] : null;
                    
                    // If notOnOrAfter is available (meaning a valid certificate is presend, then return it) else return NULL
                    return (entry != null && entry.notOnOrAfter.HasValue) ? new DateTime?(entry.notOnOrAfter.Value) : null;
                }
                catch (Exception ex)
                {
                    trace.TraceEvent(TraceEventType.Error, 0, "Expires from session manager could not be retreived\n\nException:\n{0}", ex);
                    throw;
                }
                finally
                {
                    // tracing information
                    trace.TraceEvent(TraceEventType.Suspend, 0, "Expires retreival from SessionManager finished");
                    
                    // return the activity id like we found it before we entered this method
                    trace.TraceTransfer(0, "Returning from SessionManager", oldActivityId);
                    Trace.CorrelationManager.ActivityId = oldActivityId;
                }
            }
        }

        public IRoot Config
        {
            // Returns the configuration actually in use: the one passed in, the one from the
            // config file, or the defaults.
            get { return config; }
        }

        #endregion Attributes

        #region Helper Methods

        /// <summary>
        /// The public IsActive is about the current thread, we need a method that validates per threadId (in case of a close)
        /// </summary>
        private bool InternalIsActive(int threadId)
        {
            // determine time now
            DateTime now = DateTime.UtcNow;

            // Retreive the current session certificate entry
            CertEntry entry = certs.ContainsKey(threadId) ? certs[threadId] : null;

            // DateTime? notBefore be the session start
            // - If there is no session cert, it is DateTime? NULL
            DateTime? notBefore = (entry != null && entry.notBefore.HasValue) ? new DateTime?(entry.notBefore.Value.ToUniversalTime()) : null;
            
            
            // DateTime? notOnOrAfter from the string could be DateTime? NULL when no valid cert present
            DateTime? notOnOrAfter = (entry != null && entry.notOnOrAfter.HasValue) ? new DateTime?(entry.notOnOrAfter.Value.ToUniversalTime().AddMinutes(-10)) : null;

            // Write debug info,verbose trace
            trace.TraceEvent(TraceEventType.Verbose, 0,
                "Validating if cert is active.\nCertificate present: {0}\nNow: {1}\nStart: {2}\nEnd: {3}",
                entry != null, now, notBefore, notOnOrAfter);

            // Returns false when no certificate present
            if (entry == null)
                return false;

            // Returns false when NotBefore (in UTC) is later than now, or has no value!
            if (!notBefore.HasValue || now < notBefore)
                return false;

            // Returns false when NotOnOrAfter is earlier than now, or has no value!
            if (!notOnOrAfter.HasValue || now >= notOnOrAfter)
                return false;

            // So the current cert is not null, not before and on or after is OK (Active)
            return true;
        }

        #endregion Helper Methods

        #region Manipulations

        /// <summary>
        /// Returns this thread's certificate, or the shared one when lifetime is global. It renews
        /// the certificate when it is missing or no longer active. Because the active check ends 10
        /// minutes before notOnOrAfter, a certificate that expires at 12:00 UTC is replaced from
        /// 11:50 UTC onward.
        /// </summary>
        public X509Certificate2 CurrentCertificate
        {
            get {
                // remember the activity id so it can be restored before return
                Guid oldActivityId = Trace.CorrelationManager.ActivityId;

                try
                {
                    // tracing information
                    trace.TraceTransfer(0, "Transfering to SessionManager", traceAId);
                    Trace.CorrelationManager.ActivityId = traceAId;
                    trace.TraceEvent(TraceEventType.Resume, 0, "Accessing SessionManager (CurrentCertificate)");

                    // One caller at a time checks, renews and reads the entries, so callers that come at
                    // once share the one certificate that the first of them registered.
                    lock (certs)
                    {
                        // Retreive the threads identifier, there is a cert for each thread!
                        int threadId = CurrentThreadId;

                        // Process according the state
                        if (!InternalIsActive(threadId))
                        {
                            // first remove the old cert
                            CertEntry entry;
                            if (certs.ContainsKey(threadId))
                            {
                                entry = certs[threadId];
                                // The old key is removed locally and its entry dropped before the new
                                // key is registered. If registration then fails, this key has no
                                // entry, and the next call simply tries again.
                                factory.RemoveKey(entry.cert);
                                certs.Remove(threadId);
                            }

                            // register the new key
                            CertEntry newEntry = RegisterNewKey();
                            // The entry is only added after registration succeeded. The key was
                            // removed above, so Add cannot hit a duplicate.
                            certs.Add(threadId, newEntry);

                            // return the new registered cert
                            return newEntry.cert;
                        }
                        else
                            return certs[threadId].cert;
                    }
                }
                catch (Exception ex)
                {
                    trace.TraceEvent(TraceEventType.Error, 0, "CurrentCertificate from session manager could not be retreived\n\nException:\n{0}", ex);
                    throw;
                }
                finally
                {
                    // tracing information
                    trace.TraceEvent(TraceEventType.Suspend, 0, "CurrentCertificatre value retrieved from SessionManager");

                    // return the activity id like we found it before we entered this method
                    trace.TraceTransfer(0, "Returning from SessionManager", oldActivityId);
                    Trace.CorrelationManager.ActivityId = oldActivityId;
                }
            }
        }

        /// <summary>
        /// Generates a key pair, registers it with the xkms2 service by a hand-built SOAP POST, and
        /// checks the result and the validity interval. It returns an entry only when the service
        /// answered Success with status Valid. Every failure path throws a LanviFenException.
        /// </summary>
        private CertEntry RegisterNewKey()
        {
            X509Certificate2 cert = factory.GenerateNewKey();
            // Everything after key generation is inside this try, so any failure, including a
            // rejected or malformed response, removes the generated key before the exception is
            // rethrown.
            try
            {
                trace.TraceEvent(TraceEventType.Verbose, 0, "Generated new key-pair");

                // This is local time. The stored times come from the response and are converted to
                // UTC when the active check reads them.
                DateTime notBefore = DateTime.Now;
                // This is only the lifetime requested from the service. The entry stores the
                // interval the service returns, which may differ, so the requested times are never
                // used for the active check.
                DateTime notOnOrAfter = notBefore.Add(config.SessionKeyPair.LifetimeManager.RequestedLifetime);
                trace.TraceEvent(TraceEventType.Verbose, 0, "Determined lifetime: NotBefore='{0}', NotOnOrAfter='{1}'", notBefore, notOnOrAfter);

                RegisterRequestType req = new RegisterRequestType(
                    config.Xkms2Client,
                    cert.PrivateKey,
                    notBefore,
                    notOnOrAfter
                );

                WebRequest webReq = WebRequest.Create(config.Xkms2Client.Xkms2Endpoint.Address);
                webReq.Method = "POST";
                webReq.ContentType = "text/xml; charset=utf-8";
                webReq.Headers.Add("SOAPAction", RegisterRequestType.SoapAction);
                trace.TraceEvent(TraceEventType.Verbose, 0, "Created web request object: Address='{0}'", config.Xkms2Client.Xkms2Endpoint.Address);
                try
                {
                    // The using block closes the request stream after serializing. That closing
                    // ends the request body, so it must happen before GetResponse is called.
                    using (Stream outStream = webReq.GetRequestStream())
                    {
                        req.Serialize(outStream);
                        trace.TraceEvent(TraceEventType.Verbose, 0, "Serialized the xkms2 request into the web request object");

                        // xml trace
                        if (trace.Switch.ShouldTrace(TraceEventType.Verbose))
                            trace.TraceData(TraceEventType.Verbose, 0, TraceHelper.Create(req, webReq));
                    }

                    // A non-success HTTP status makes this throw a WebException, which is handled
                    // below by reading the error body.
                    WebResponse webResp = webReq.GetResponse();
                    trace.TraceEvent(TraceEventType.Verbose, 0, "Sent the xkms2 request to the xkms2 service, accepted response");
                    using (Stream inStream = webResp.GetResponseStream())
                    {
                        // deserialize the response
                        RegisterResultType result = RegisterResultType.Load(inStream);
                        trace.TraceEvent(TraceEventType.Verbose, 0, "Deserialized the xkms2 response");

                        // xml trace
                        if (trace.Switch.ShouldTrace(TraceEventType.Verbose))
                            trace.TraceData(TraceEventType.Verbose, 0, TraceHelper.Create(result, webResp));

                        // Test the response result code
                        if (result.Result == ResultCode.Empty)
                        {
                            trace.TraceEvent(TraceEventType.Error, 0, "The xkms2 returned an invalid response, no Result codes are found");
                            throw new LanviFenException(Resources.XKMS_InvalidRespSeeTrace);
                        }

                        trace.TraceEvent(TraceEventType.Verbose, 0, "Processing the xkms2 response result and status: Result='{0}', Status='{1}'", result.Result, result.Status);

                        // Test the return codes of the response, must be Success and Valid
                        if (result.Result != ResultCode.Success || result.Status != StatusCode.Valid)
                        {
                            trace.TraceEvent(TraceEventType.Error, 0, "The xkms2 response indicated an error in with the result codes");
                            throw new LanviFenException(
                                String.Format(CultureInfo.CurrentCulture, Resources.XKMS_InvalidResultCode,
                                    result.Result.Major, result.Result.Minor, result.Status)
                            );
                        }

                        // test the return time of the certificate is filled in
                        trace.TraceEvent(TraceEventType.Verbose, 0, "Processing xkms2 response validity: NotBefore='{0}', NotOnOrAfter='{1}'", result.Validity.NotBefore, result.Validity.NotOnOrAfter);
                        // The check must come before the entry is built, because the entry reads
                        // the Value of both validity bounds.
                        if (result.Validity == ValidityInterval.Empty)
                        {
                            trace.TraceEvent(TraceEventType.Error, 0, "The xkms2 response does not contain a correct validity section");
                            throw new LanviFenException(
                                String.Format(CultureInfo.CurrentCulture, Resources.XKMS_NoValidityPeriodProvided,
                                    result.Validity.NotBefore, result.Validity.NotOnOrAfter)
                            );
                        }

                        // construct new CertEntry
                        CertEntry entry = new CertEntry();
                        entry.cert = cert;

                        // notBefore never can become an undefined value, yet can become more true!
                        entry.notBefore = result.Validity.NotBefore.Value;

                        // notOnOrAfter could become undefined, but can also be more true! The * is managed in the IsActive by defining the buffertime
                        entry.notOnOrAfter = result.Validity.NotOnOrAfter.Value;

                        // Everything is OK
                        trace.TraceEvent(TraceEventType.Information, 0, "A new session key pair is generated and registered");
                        return entry;
                    }
                }
                catch (WebException ex)
                {
                    // error during the communication
                    trace.TraceEvent(TraceEventType.Verbose, 0, "Web exception encounterd");

                    // determine the source of the connection problem
                    if (ex.Response != null)
                    {
                        trace.TraceEvent(TraceEventType.Verbose, 0, "Processing the web exception response");

                        // pick up respones
                        using (Stream responseStream = ex.Response.GetResponseStream())
                        using (MemoryStream inStream = new MemoryStream())
                        {
                            // buffer the response so it can be read a second time
                            byte[] buffer = new byte[4096];
                            int read;
                            // The error body is copied into memory so it can be read a second
                            // time. If parsing it as XML fails, the stream is rewound and the same
                            // bytes are read again as plain text.
                            while ((read = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                                inStream.Write(buffer, 0, read);
                            inStream.Position = 0;

                            XmlDocument xml = new XmlDocument();
                            // With no resolver, the parser fetches no external resources that the
                            // error body refers to.
                            xml.XmlResolver = null;
                            try
                            {
                                trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to parse the error message as xml");

                                // try to parse the Stream has XML
                                xml.Load(inStream);
                            }
                            catch (XmlException)
                            {
                                // The failed XML load has moved the position, so rewind before
                                // reading the body as text.
                                inStream.Position = 0;
                                string error = new StreamReader(inStream).ReadToEnd();

                                // Exception happened in the webserver and not a SoapFault produced, expection to be plain text!
                                trace.TraceEvent(TraceEventType.Error, 0, "The xkms2 service returned a text (probably html) error: {0}", error);

                                // pass thrue generic exception (done like this in the webservices tools)
                                throw new LanviFenException(Resources.XKMS_InvalidRespSeeTrace, new ApplicationException(error));
                            }

                            // Exception happend in the XKMS processing and not a standard SoapFault, expection to be plain xml!
                            trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to retreive the SOAP-Fault from the xml error message");

                            // Parse error
                            XmlNamespaceManager nsm = new XmlNamespaceManager(xml.NameTable);
                            // Only the SOAP 1.1 envelope namespace is registered. A fault in any
                            // other envelope namespace is not matched and is reported as an XML
                            // error that is not a SOAP-Fault.
                            nsm.AddNamespace(XmlNamespaces.SOAP11_PREFIX, XmlNamespaces.SOAP11_NS);
                            XmlNode fault = xml.SelectSingleNode(
                                String.Format(CultureInfo.InvariantCulture, "{0}:Envelope/{0}:Body/{0}:Fault", XmlNamespaces.SOAP11_PREFIX),
                                nsm
                            );
                            if (fault == null)
                            {
                                // pass thrue generic exception (done like this in the webservices tools)
                                trace.TraceEvent(TraceEventType.Error, 0, "The xkms2 service returned a XML error that is not a SOAP-Fault", xml.OuterXml);
                                throw new LanviFenException(Resources.XKMS_InvalidRespSeeTrace, new ApplicationException(xml.OuterXml));
                            }

                            // Parse the very much simplified SOAP Exception!
                            trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to parse the SOAP-Fault");

                            // Get fault code
                            XmlNode faultCodeElem = fault.SelectSingleNode("faultcode");
                            // Only the part after the first colon is kept as the fault code name,
                            // so "soap:Client" becomes "Client". A code without a colon is kept
                            // whole, because IndexOf returns -1 and the substring starts at 0. The
                            // namespace is always the SOAP 1.1 envelope, whatever prefix the
                            // service used.
                            XmlQualifiedName faultCode = new XmlQualifiedName(
                                faultCodeElem.InnerText.Substring(faultCodeElem.InnerText.IndexOf(':') + 1),
                                XmlNamespaces.SOAP11_NS
                            );

                            // Get other fields of exception
                            XmlNode faultStringElem = fault.SelectSingleNode("faultstring");
                            XmlNode faultActorElem = fault.SelectSingleNode("faultactor");
                            // faultcode, faultstring and detail are looked up without a namespace,
                            // so they must be unqualified children of Fault. Only the first child
                            // element of detail is passed on.
                            XmlNode detailElem = fault.SelectSingleNode("detail/*");

                            // construct SoapException and throw it
                            SoapException soapEx = new SoapException(
                                faultStringElem.InnerXml,
                                faultCode,
                                faultActorElem == null ? null : faultActorElem.InnerXml,
                                detailElem
                            );
                            trace.TraceEvent(TraceEventType.Error, 0, "The xkms2 service returned a SOAP-Fault:" + fault.OuterXml);

                            // pass thrue generic exception (done like this in the webservices tools)
                            throw new LanviFenException(Resources.XKMS_InvalidRespSeeTrace, soapEx);
                        }
                    }
                    else
                    {
                        // no error properties found
                        trace.TraceEvent(TraceEventType.Error, 0, "The xkms2 service returned an error, but did not indicate the cause of that error\n\nException:\n{0}", ex);

                        // pass thrue generic exception (done like this in the webservices tools)
                        throw new LanviFenException(Resources.XKMS_InvalidRespSeeTrace, ex);
                    }
                }
            }
            catch
            {
                // remove cert when not registered
                if (cert != null)
                    factory.RemoveKey(cert);

                // allways throw the ecception
                throw; 
            }
        }

        #endregion Manipulations

        #endregion ISessionManager

        #region CertEntry Class, XkmsClient Instance

        /// <summary>
        /// a per Cert instance
        /// </summary>
        class CertEntry
        {
            /// <summary>
            /// The certificate and the validity interval as returned by the service, not as
            /// requested.
            /// </summary>
            public X509Certificate2 cert = null;
            public DateTime? notBefore = null;
            public DateTime? notOnOrAfter = null;
        }

        #endregion CertEntry Class, XkmsClient Instance

        #region IDisposable Members

        /// <summary>
        /// Removes the local key of every entry, active or not. Registrations at the service are
        /// left in place. The active check here only adds a trace line.
        /// </summary>
        protected virtual void Dispose(bool includeManaged)
        {
            // remember the activity id so it can be restored before return
            Guid oldActivityId = Trace.CorrelationManager.ActivityId;

            try
            {
                // tracing information
                trace.TraceTransfer(0, "Transfering to SessionManager", traceAId);
                Trace.CorrelationManager.ActivityId = traceAId;
                trace.TraceEvent(TraceEventType.Start, 0, "Disposing the SessionManager");

                // clear all active certs
                foreach (int threadId in certs.Keys)
                {
                    if (InternalIsActive(threadId))
                        trace.TraceEvent(TraceEventType.Verbose, 0, "Unregistering the session key-pair for thread '{0}', not yet implemented (not mandatory)", threadId);

                    // The dictionary is not changed inside the loop, since that would break the
                    // enumeration. Clearing happens after it.
                    factory.RemoveKey(certs[threadId].cert);
                    trace.TraceEvent(TraceEventType.Verbose, 0, "Destroyed the session key-pair for thread '{0}' localy", threadId);
                }

                // clear cert list
                if (includeManaged)
                    certs.Clear();
            }
            catch (Exception ex)
            {
                trace.TraceEvent(TraceEventType.Error, 0, "Dispose from session manager could not be executed\n\nException:\n{0}", ex);
                throw;
            }
            finally
            {
                // tracing information
                trace.TraceEvent(TraceEventType.Stop, 0, "Dispose of SessionManager finished");

                // return the activity id like we found it before we entered this method
                trace.TraceTransfer(0, "Returning from SessionManager", oldActivityId);
                Trace.CorrelationManager.ActivityId = oldActivityId;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the keys, so no finalizer needs to run for this
            // instance.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
