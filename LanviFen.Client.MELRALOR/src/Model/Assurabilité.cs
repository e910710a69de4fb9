/*
 * Builds one patient insurability request from string codes and sends it through a web service
 * proxy, either synchronously or asynchronously. Both methods fill the same
 * SingleInsurabilityRequestType, then diverge. The synchronous one serializes it into an XML
 * element sent inline and returns the detail file extracted from the reply. The asynchronous one
 * wraps it in a one-item list, zips it, encodes it in Base64, posts it and returns the audit
 * number. Exceptions raised inside either try block become a RetourAssurabilité with bEffectue
 * false and a prefixed message in sErreur.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;                       // Nécessaire pour utiliser les StringReader
using System.Xml.Serialization;        // Nécessaire pour utiliser XMLSerializer
using System.Xml.Schema;
using LanviFen.Client.MELRALOR.Domain;
using ICSharpCode.SharpZipLib.Zip;     // Nécessaire pour utiliser le ZipOutputStream
using LanviFen.Client.MELRALOR.Methodes;
using System.Net;

namespace LanviFen.Client.MELRALOR.Model
{
    public class Assurabilité
    {
        /// <summary>
        /// Retour de la fonction Execute
        /// </summary>
        [Serializable]
        public struct RetourAssurabilité
        {
            /// <summary>
            /// true si pas d'exception
            /// </summary>
            public bool bEffectue;

            /// <summary>
            /// Message de réponse
            /// </summary>
            public string sReponse;

            /// <summary>
            /// Message d'erreur
            /// </summary>
            public string sErreur;
        }

        /// <summary>
        /// Empty sINSS, sNumMut, sMut or sRef leave the matching request field unset. An empty or
        /// null sMandate or sOrganisation skips the whole mandate or organisation block, together
        /// with its type and subtype.
        /// </summary>
        public static RetourAssurabilité ExecuterDemandeAssurabilitéSync(string sLogin, string sPass, string sAdrXKMS2, string sAdrSync,
            string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType,
            string sINSS, string sNumMut, string sMut, System.DateTime dDateDebut, System.DateTime dDateFin,
            string sRef, string sTypeDemande, string sTypeContact, bool bTestFlag)
        {
            // Replaces the process-wide protocol setting with TLS 1.2 only, before the proxy is
            // built, so it also applies to any other connection the process opens afterwards.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            XmlDocument DOMDoc = new XmlDocument();
            SingleInsurabilityRequestType insurabilityRequest;
            // Created before the try block, so an exception from this constructor is not turned
            // into a RetourAssurabilité.
            LanviFen.Client.MELRALOR.Model.ExtraireSyncDetailEnChaine DetailSync = new ExtraireSyncDetailEnChaine();
            Random rndNum = new Random();

            RetourAssurabilité retour;
            // sReponse and sErreur start empty, so callers never read null from them; on every
            // failure path sReponse stays empty and only sErreur carries text.
            retour = new RetourAssurabilité();
            retour.sReponse = "";
            retour.sErreur = "";

            try
            {
				// Convert an object to a string encoded in XML:						
				insurabilityRequest = new SingleInsurabilityRequestType();
				insurabilityRequest.Version = "01";
				insurabilityRequest.Duplicate = false;
				insurabilityRequest.TestFlag = bTestFlag;
				insurabilityRequest.MessageName = MessageNameType.M801000;
				// Générer aléatoirement la référence de transaction
				for(int i = 0; i < 14; i++)
				{
					// SenderReference starts null and concatenation treats null as empty. The loop
					// therefore leaves 14 decimal digits, each drawn from 0 to 9, for example
					// 40271938865120.
					insurabilityRequest.SenderReference += rndNum.Next(10).ToString();
				}

				// Référence du patient
				insurabilityRequest.CareReceiverId = new CareReceiverIdType();
				// Each identifier is set only when not empty, so any combination of INSS,
				// registration number and mutuality can be sent.
				if (sINSS != "")		insurabilityRequest.CareReceiverId.Inss = sINSS;
				if (sNumMut != "")		insurabilityRequest.CareReceiverId.RegNrWithMut = sNumMut;
				if (sMut != "")			insurabilityRequest.CareReceiverId.Mutuality = sMut;

				// Données de la demande
				insurabilityRequest.InsurabilityRequestDetail = new InsurabilityRequestDetailType();
				insurabilityRequest.InsurabilityRequestDetail.Period = new PeriodType();
				insurabilityRequest.InsurabilityRequestDetail.Period.PeriodStart = dDateDebut;
				insurabilityRequest.InsurabilityRequestDetail.Period.PeriodEnd = dDateFin;
				if (sRef != "")						insurabilityRequest.InsurabilityRequestDetail.InsurabilityReference = sRef;

				// Type de la demande
				switch (sTypeDemande)
				{
					// Code "1" selects invoicing, while "2" and any other value, including null,
					// fall to information.
					case "1":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityRequestType = InsurabilityRequestTypeType.invoicing;
						break;

					case "2":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityRequestType = InsurabilityRequestTypeType.information;
						break;

					default:
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityRequestType = InsurabilityRequestTypeType.information;
						break;
				}

				// Type du contact
				switch (sTypeContact)
				{
					// "1" and any unknown value give other, while "2", "3" and "4" pick the
					// hospitalised-for-day, hospitalised-elsewhere and ambulatory-care contact
					// types.
					case "1":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.other;
						break;

					case "2":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.hospitalized_for_day;
						break;

					case "3":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.hospitalized_elsewhere;
						break;

					case "4":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.ambulatory_care;
						break;

					default:
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.other;
						break;
				}

				// Me désigner comme réception synchrone
				insurabilityRequest.Synchronous = true;

                LanviFen.Client.MELRALOR.Proxy.Sync.Inline inlineRequest = new LanviFen.Client.MELRALOR.Proxy.Sync.Inline();

                System.IO.StringWriter requestWriter = new System.IO.StringWriter();
                // The request is serialized to text and reparsed into DOMDoc, and its root element
                // is placed in the inline detail. The domain object thus travels as raw XML inside
                // the proxy's own message type.
                XmlSerializer serializer = new XmlSerializer(typeof(LanviFen.Client.MELRALOR.Domain.SingleInsurabilityRequestType));
                serializer.Serialize(requestWriter, insurabilityRequest);
                DOMDoc.LoadXml(requestWriter.ToString());
                inlineRequest.Any = DOMDoc.DocumentElement;

                // Propriétés de la CareProviderDocument
                LanviFen.Client.MELRALOR.Proxy.Sync.CareProviderDocumentType docType = new LanviFen.Client.MELRALOR.Proxy.Sync.CareProviderDocumentType();
                docType.MsgType = LanviFen.Client.MELRALOR.Proxy.Sync.MsgTypeType.INS_REQ;
                docType.MsgTypeVersion = "01";
                // XML_SINGLE describes this one inline request and matches DetailRecordCount set
                // to 1 below.
                docType.DetailFileType = LanviFen.Client.MELRALOR.Proxy.Sync.DetailFileTypeType.XML_SINGLE;
                docType.Sender = new LanviFen.Client.MELRALOR.Proxy.Sync.SenderType();
                docType.Sender.Nihii = sNIHII;

                if (!string.IsNullOrEmpty(sMandate))
                {
                    docType.Sender.Mandate = new LanviFen.Client.MELRALOR.Proxy.Sync.IdentifierType();
                    docType.Sender.Mandate.Id = sMandate;
                    // Enum.Parse is case-sensitive and throws for a null, empty or unknown
                    // sMandType. That exception lands in the general catch as an unknown error.
                    docType.Sender.Mandate.Type = (LanviFen.Client.MELRALOR.Proxy.Sync.TypeType)Enum.Parse(typeof(LanviFen.Client.MELRALOR.Proxy.Sync.TypeType), sMandType);
                    if (!string.IsNullOrEmpty(sMandSousType))
                    {
                        docType.Sender.Mandate.Subtype = sMandSousType;
                    }
                }

                if (!string.IsNullOrEmpty(sOrganisation))
                {
                    docType.Sender.Organisation = new LanviFen.Client.MELRALOR.Proxy.Sync.IdentifierType();
                    docType.Sender.Organisation.Id = sOrganisation;
                    // Same rule as for the mandate: when sOrganisation is given, sOrgType must
                    // name a TypeType member exactly.
                    docType.Sender.Organisation.Type = (LanviFen.Client.MELRALOR.Proxy.Sync.TypeType)Enum.Parse(typeof(LanviFen.Client.MELRALOR.Proxy.Sync.TypeType), sOrgType);
                    if (!string.IsNullOrEmpty(sOrgSousType))
                    {
                        docType.Sender.Organisation.Subtype = sOrgSousType;
                    }
                }

                docType.PreferredLanguage = "en";
                docType.MessageCreationDateTime = System.DateTime.Now;
                docType.TestFlag = bTestFlag;
                docType.DetailRecordCount = 1;
                // With the XmlSerializer Specified pattern, this flag must be true or
                // DetailRecordCount is left out of the message.
                docType.DetailRecordCountSpecified = true;
                docType.DetailFile = inlineRequest;

                LanviFen.Client.MELRALOR.Proxy.Sync.CareProviderDocumentWrapperType docWrappingType = new LanviFen.Client.MELRALOR.Proxy.Sync.CareProviderDocumentWrapperType();
                docWrappingType.CareProviderDocument = docType;
                // The wrapper's lang attribute is copied from PreferredLanguage, so both carry
                // "en".
                docWrappingType.lang = docType.PreferredLanguage;

                // Construire une instance du proxy, lequel servira à l'appel du Webservice
                LanviFen.Client.MELRALOR.Proxy.Sync.LanviFenCareProviderSyncService serviceProxy = CréationProxy.CréerProxySync(sLogin, sPass, sAdrXKMS2, sAdrSync);

                // Appeler le proxy (le Webservice) avec la liste des paramètres d'appel
                docWrappingType = serviceProxy.ProcessCareProviderDocument(docWrappingType);

				DetailSync.CareProviderDocument = docWrappingType.CareProviderDocument;
				// DetailSync is given the reply's document before ExecuteWithoutWS runs, and its
				// DetailFile is read only afterwards.
				DetailSync.ExecuteWithoutWS();

                // sReponse starts empty, so it ends up as the detail file text followed by CRLF.
                retour.sReponse += DetailSync.DetailFile.ToString() + "\r\n";
                retour.bEffectue = true;
                return retour;
            }
            catch (LanviFenException ew3)
            {
                retour.bEffectue = false;
                // Catch clauses are tried in order, so the client's own exception, a rejected
                // response and a SOAP fault each get their own prefix before the general case.
                retour.sErreur = "Erreur du client LanviFen : " + ew3.Message.ToString();
                return retour;
            }
            catch (Microsoft.Web.Services3.ResponseProcessingException respExc)
            {
                // La réponse du webservice n'est pas acceptée
                retour.bEffectue = false;
                retour.sErreur = "Réponse invalide : " + respExc.Message.ToString();
                return retour;
            }
            catch (System.Web.Services.Protocols.SoapException soapExc)
            {
                // Le webservice retourne une exception
                retour.bEffectue = false;
                retour.sErreur = "Erreur sur le serveur LanviFen : " + soapExc.Message.ToString();
                return retour;
            }
            catch (Exception exc)
            {
                retour.bEffectue = false;
                retour.sErreur = "Erreur inconnue : " + exc.Message.ToString();
                return retour;
            }
        }

        /// <summary>
        /// Takes the same arguments as the synchronous method, except sAdrAsync. It returns the
        /// audit number of the posted file instead of the answer.
        /// </summary>
        public static RetourAssurabilité ExecuterDemandeAssurabilitéASync(string sLogin, string sPass, string sAdrXKMS2, string sAdrAsync,
            string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType,
            string sINSS, string sNumMut, string sMut, System.DateTime dDateDebut, System.DateTime dDateFin,
            string sRef, string sTypeDemande, string sTypeContact, bool bTestFlag)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            RetourAssurabilité retour;
            retour = new RetourAssurabilité();
            retour.sReponse = "";
            retour.sErreur = "";

            XmlDocument DOMDoc = new XmlDocument();

			SingleInsurabilityRequestType insurabilityRequest;

			// A new Random is made per call, as in the synchronous method, to draw the 14-digit
			// sender reference.
			Random rndNum = new Random();
			try
			{
				// Convert an object to a string encoded in XML:						
				insurabilityRequest = new SingleInsurabilityRequestType();
				insurabilityRequest.Version = "01";
				insurabilityRequest.Duplicate = false;
				insurabilityRequest.TestFlag = bTestFlag;
				insurabilityRequest.MessageName = MessageNameType.M801000;

				// Générer aléatoirement la référence de transaction
				for(int i = 0; i < 14; i++)
				{
					insurabilityRequest.SenderReference += rndNum.Next(10).ToString();
				}

				// Référence du patient
				insurabilityRequest.CareReceiverId = new CareReceiverIdType();
				if (sINSS != "")		insurabilityRequest.CareReceiverId.Inss = sINSS;
				if (sNumMut != "")		insurabilityRequest.CareReceiverId.RegNrWithMut = sNumMut;
				if (sMut != "")			insurabilityRequest.CareReceiverId.Mutuality = sMut;

				// Données de la demande
				insurabilityRequest.InsurabilityRequestDetail = new InsurabilityRequestDetailType();
				insurabilityRequest.InsurabilityRequestDetail.Period = new PeriodType();
				insurabilityRequest.InsurabilityRequestDetail.Period.PeriodStart = dDateDebut;
				insurabilityRequest.InsurabilityRequestDetail.Period.PeriodEnd = dDateFin;
				if (sRef != "")						insurabilityRequest.InsurabilityRequestDetail.InsurabilityReference = sRef;

				// Type de la demande
				switch (sTypeDemande)
				{
					case "1":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityRequestType = InsurabilityRequestTypeType.invoicing;
						break;

					case "2":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityRequestType = InsurabilityRequestTypeType.information;
						break;

					default:
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityRequestType = InsurabilityRequestTypeType.information;
						break;
				}

				// Type du contact
				switch (sTypeContact)
				{
					case "1":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.other;
						break;

					case "2":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.hospitalized_for_day;
						break;

					case "3":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.hospitalized_elsewhere;
						break;

					case "4":
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.ambulatory_care;
						break;

					default:
						insurabilityRequest.InsurabilityRequestDetail.InsurabilityContactType = InsurabilityContactTypeType.other;
						break;
				}

                // Taken once so that the zip entry date and MessageCreationDateTime carry the same
                // time.
                System.DateTime date = System.DateTime.Now;

                MemoryStream textStream = new MemoryStream();
                byte[] requestBytes;
                // requestStream and textStream are the same stream, and ToArray is read inside the
                // using block, before disposal.
                using (MemoryStream requestStream = textStream)
                {
                    XmlSerializer ser = new XmlSerializer(typeof(InsurabilityRequestListType));

                    InsurabilityRequestListType inRequests = new InsurabilityRequestListType();
                    inRequests.SingleInsurabilityRequest = new SingleInsurabilityRequestType[1];
                    //me designer comme reception asynchrone
                    insurabilityRequest.Synchronous = false;
                    // The asynchronous service takes a request list even for one patient, hence
                    // the one-element array and XML_MULTIPLE below.
                    inRequests.SingleInsurabilityRequest[0] = insurabilityRequest;
                    ser.Serialize(requestStream, inRequests);
                    requestBytes = textStream.ToArray();
                }

                MemoryStream zipMemoryStream = new MemoryStream();
                ZipOutputStream zipFile = new ZipOutputStream(zipMemoryStream);
                // Zip64 is turned off and level 9 asks for maximum compression. The archive holds
                // a single entry named request.xml.
                zipFile.UseZip64 = UseZip64.Off;
                zipFile.SetLevel(9);

                ZipEntry entry = new ZipEntry("request.xml");
                entry.DateTime = date;

                zipFile.PutNextEntry(entry);
                zipFile.Write(requestBytes, 0, requestBytes.Length);
                // Finish writes the zip directory before Close ends the stream.
                // MemoryStream.ToArray still returns the bytes after the stream is closed.
                zipFile.Finish();
                zipFile.Close();

                byte[] bffRequest = zipMemoryStream.ToArray();

                LanviFen.Client.MELRALOR.Proxy.Async.Wrapped wrapped = new LanviFen.Client.MELRALOR.Proxy.Async.Wrapped();
                wrapped.contentType = "application/zip";
                // The zip bytes travel as Base64 text labelled application/zip.
                wrapped.Value = Convert.ToBase64String(bffRequest);

                // Propriétés de la CareProviderDocument
                LanviFen.Client.MELRALOR.Proxy.Async.CareProviderDocumentType docType = new LanviFen.Client.MELRALOR.Proxy.Async.CareProviderDocumentType();
                docType.MsgType = LanviFen.Client.MELRALOR.Proxy.Async.MsgTypeType.INS_REQ;
                docType.MsgTypeVersion = "01";
                docType.DetailFileType = LanviFen.Client.MELRALOR.Proxy.Async.DetailFileTypeType.XML_MULTIPLE;
                docType.Sender = new LanviFen.Client.MELRALOR.Proxy.Async.SenderType();
                docType.Sender.Nihii = sNIHII;

                if (!string.IsNullOrEmpty(sMandate))
                {
                    docType.Sender.Mandate = new LanviFen.Client.MELRALOR.Proxy.Async.IdentifierType();
                    docType.Sender.Mandate.Id = sMandate;
                    docType.Sender.Mandate.Type = (LanviFen.Client.MELRALOR.Proxy.Async.TypeType)Enum.Parse(typeof(LanviFen.Client.MELRALOR.Proxy.Async.TypeType), sMandType);
                    if (!string.IsNullOrEmpty(sMandSousType))
                    {
                        docType.Sender.Mandate.Subtype = sMandSousType;
                    }
                }

                if (!string.IsNullOrEmpty(sOrganisation))
                {
                    docType.Sender.Organisation = new LanviFen.Client.MELRALOR.Proxy.Async.IdentifierType();
                    docType.Sender.Organisation.Id = sOrganisation;
                    docType.Sender.Organisation.Type = (LanviFen.Client.MELRALOR.Proxy.Async.TypeType)Enum.Parse(typeof(LanviFen.Client.MELRALOR.Proxy.Async.TypeType), sOrgType);
                    if (!string.IsNullOrEmpty(sOrgSousType))
                    {
                        docType.Sender.Organisation.Subtype = sOrgSousType;
                    }
                }


                // Without a mutuality, the receiver is the fixed string 000011000100.
                if (String.IsNullOrEmpty(insurabilityRequest.CareReceiverId.Mutuality))
                {
                    docType.Receiver = "000011000100";
                }
                else
                {
                    // Otherwise the receiver is nine zeros, then the first character of Mutuality,
                    // then two zeros, so Mutuality "306" gives "000000000300".
                    docType.Receiver = "000000000" + insurabilityRequest.CareReceiverId.Mutuality.Substring(0, 1) + "00";
                }

                docType.PreferredLanguage = "en";
                docType.MessageCreationDateTime = date;
                docType.TestFlag = bTestFlag;
                docType.DetailRecordCount = 1;
                docType.DetailRecordCountSpecified = true;
                docType.DetailFile = wrapped;

                LanviFen.Client.MELRALOR.Proxy.Async.PostFileRequestType postRequest = new LanviFen.Client.MELRALOR.Proxy.Async.PostFileRequestType();
                postRequest.CareProviderDocument = docType;

                // Construire une instance du proxy, lequel servira à l'appel du Webservice
                LanviFen.Client.MELRALOR.Proxy.Async.LanviFenCareProviderAsyncService serviceProxy = CréationProxy.CréerProxyAsync(sLogin, sPass, sAdrXKMS2, sAdrAsync);

                // Appeler le proxy (le Webservice) avec la liste des paramètres d'appel
                LanviFen.Client.MELRALOR.Proxy.Async.PostFileResultType postFileResultType = serviceProxy.PostFile(postRequest);

                retour.bEffectue = true;
                // Only AuditNumber is kept from the post result. It becomes sReponse and, below,
                // part of the archive file name.
                retour.sReponse = postFileResultType.AuditNumber.ToString();

                // On sauvegarde le fichier en local
                if (ConfigurationActuelle.archivageFichiers)
                {
                    // Both folders are relative to the current working directory, and
                    // CreateDirectory does nothing when the folder already exists.
                    if (!System.IO.File.Exists("envois"))
                    {
                        System.IO.Directory.CreateDirectory("envois");
                    }
                    if (!System.IO.File.Exists("envois/assurabilite"))
                    {
                        System.IO.Directory.CreateDirectory("envois/assurabilite");
                    }

                    // FileMode.Create overwrites an earlier archive with the same audit number. An
                    // exception here reaches the catches below and sets bEffectue to false, while
                    // sReponse keeps the audit number of the file already posted.
                    System.IO.Stream saveDetailFile = new System.IO.FileStream("envois/assurabilite/cpd" + retour.sReponse + ".xml",
                        System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);

                    // Envoi du fichier
                    XmlSerializer serializer2 = new XmlSerializer(docType.GetType());
                    // The saved content is the whole CareProviderDocument, including its Base64
                    // zip, not the plain request XML.
                    serializer2.Serialize(saveDetailFile, docType);
                    saveDetailFile.Close();
                }

                LanviFen.Client.MELRALOR.Domain.RequestEntry tmp = new RequestEntry(postFileResultType.AuditNumber);
                tmp.Status = LanviFen.Client.MELRALOR.Proxy.Async.PostStatusType.PROCESSING;

                return retour;
            }
            catch (LanviFenException ew3)
            {
                // Same catch order and prefixes as the synchronous method. Only a failure after
                // PostFile leaves a non-empty sReponse.
                retour.bEffectue = false;
                retour.sErreur = "Erreur du client LanviFen : " + ew3.Message.ToString();
                return retour;
            }
            catch (Microsoft.Web.Services3.ResponseProcessingException respExc)
            {
                // La réponse du webservice n'est pas acceptée
                retour.bEffectue = false;
                retour.sErreur = "Réponse invalide : " + respExc.Message.ToString();
                return retour;
            }
            catch (System.Web.Services.Protocols.SoapException soapExc)
            {
                // Le webservice retourne une exception
                retour.bEffectue = false;
                retour.sErreur = "Erreur sur le serveur LanviFen : " + soapExc.Message.ToString();
                return retour;
            }
            catch (Exception exc)
            {
                retour.bEffectue = false;
                retour.sErreur = "Erreur inconnue : " + exc.Message.ToString();
                return retour;
            }
        }
    }
} // fin namespace LanviFen.Client.MELRALOR.Model
