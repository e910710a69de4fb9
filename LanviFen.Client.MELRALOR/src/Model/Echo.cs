/*
 * Checks connectivity with the service by sending a text and returning what it echoes back,
 * through either the synchronous or the asynchronous proxy from CréationProxy. Both methods set
 * TLS 1.2 process-wide and build a proxy from the same login, password and addresses. Each
 * exception kind is mapped to bEffectue false with a French-prefixed message in sErreur, so
 * callers never see an exception. The synchronous call wraps the text in XML; the asynchronous one
 * passes the string as is.
 */
using System;

using LanviFen.Client.MELRALOR.Proxy.Sync;
using LanviFen.Client.MELRALOR.Proxy.Async;

namespace LanviFen.Client.MELRALOR.Model
{
    public class Echo
    {
        #region Classe de la réponse à l'envoi de l'Echo
        /// <summary>
        /// Same shape as the other result structs: a success flag, the echoed text, and an error
        /// message.
        /// </summary>
        [Serializable()]
        public struct RetourEcho
        {
            public bool bEffectue;
            public string sReponse;
            public string sErreur;
        }
        #endregion

        #region Synchrone
        /// <summary>
        /// Wraps input as the text of a &lt;msg/&gt; element and sends it to the synchronous Echo
        /// operation; the echoed text comes back in sReponse. Exceptions are caught and
        /// returned as bEffectue false.
        /// </summary>
        public static RetourEcho ExecuterEchoSync(string input, string sLogin, string sPass, string sAdrXKMS2, string sAdrSync)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            RetourEcho réponse;
            
            // CreateTextNode escapes markup, so the input a<b is sent as a&lt;b and InnerText on
            // the reply gives it back unescaped. PreserveWhitespace keeps the input's leading and
            // trailing spaces.
            System.Xml.XmlDocument inputDocument = new System.Xml.XmlDocument();
            inputDocument.PreserveWhitespace = true;
            inputDocument.LoadXml("<msg />");
            inputDocument.DocumentElement.AppendChild(inputDocument.CreateTextNode(input));

            try
            {
                #region Invocation du service WebService
                LanviFen.Client.MELRALOR.Proxy.Sync.XmlDocumentWrapperType message = new LanviFen.Client.MELRALOR.Proxy.Sync.XmlDocumentWrapperType();
                message.lang = "en";
                message.Any = inputDocument.DocumentElement;
                #endregion

                #region création des proxy
                LanviFenCareProviderSyncService ProxySyncLanviFen = CréationProxy.CréerProxySync(sLogin, sPass, sAdrXKMS2, sAdrSync);
                #endregion

                // The reply's Any element is read as text; a reply without Any throws
                // NullReferenceException, which the generic catch reports.
                LanviFen.Client.MELRALOR.Proxy.Sync.XmlDocumentWrapperType r = ProxySyncLanviFen.Echo(message);
                réponse.bEffectue = true;
                réponse.sReponse = r.Any.InnerText;
                réponse.sErreur = "";

                return réponse;
            }
            catch (LanviFenException ex)
            {
                réponse.bEffectue = false;
                réponse.sReponse = "";
                // This message repeats ex.Message twice and then adds the stack trace, unlike the
                // other branches.
                réponse.sErreur = "Erreur du client LanviFen : " + ex.Message.ToString() + " " + ex.Message + " " + ex.StackTrace;
                return réponse;
            }
            catch (Microsoft.Web.Services3.ResponseProcessingException ex)
            {
                réponse.bEffectue = false;
                réponse.sReponse = "";
                réponse.sErreur = "Réponse invalide : " + ex.Message.ToString();
                return réponse;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                réponse.bEffectue = false;
                réponse.sReponse = "";
                réponse.sErreur = "Erreur sur le serveur LanviFen : " + ex.Message.ToString();
                return réponse;
            }
            catch (Exception ex)
            {
                réponse.bEffectue = false;
                réponse.sReponse = "";
                réponse.sErreur = "Erreur inconnue : " + ex.Message.ToString();
                return réponse;
            }
        }
        #endregion

        #region ASynchrone
        /// <summary>
        /// Mirrors ExecuterEchoSync against the asynchronous endpoint; any exception, from proxy
        /// creation or from the call itself, comes back as an error result.
        /// </summary>
        public static RetourEcho ExecuterEchoASync(string input, string sLogin, string sPass, string sAdrXKMS2, string sAdrAsync)
        {
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                #region création des proxy
                LanviFenCareProviderAsyncService ProxyASyncLanviFen = CréationProxy.CréerProxyAsync(sLogin, sPass, sAdrXKMS2, sAdrAsync);
                #endregion

                // The asynchronous Echo takes and returns a plain string with no XML wrapper, and
                // the object initializer fills every field.
                return new RetourEcho { bEffectue = true, sReponse = ProxyASyncLanviFen.Echo(input), sErreur = "" };
            }
            catch (LanviFenException ex)
            {
                return new RetourEcho { bEffectue = false, sReponse = "", sErreur = "Erreur du client LanviFen : " + ex.Message.ToString() };
            }
            catch (Microsoft.Web.Services3.ResponseProcessingException ex)
            {
                return new RetourEcho { bEffectue = false, sReponse = "", sErreur = "Réponse invalide : " + ex.Message.ToString() };
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                return new RetourEcho { bEffectue = false, sReponse = "", sErreur = "Erreur sur le serveur LanviFen : " + ex.Message.ToString() };
            }
            catch (Exception ex)
            {
                return new RetourEcho { bEffectue = false, sReponse = "", sErreur = "Erreur inconnue : " + ex.Message.ToString() };
            }
        }
        #endregion
    }
}
