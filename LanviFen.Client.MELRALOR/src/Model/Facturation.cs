/*
 * Sends one invoice file to the asynchronous service as a FAC_REQ PostFile request and reports the
 * outcome in a RetourFacturation rather than throwing. ExecuterEnvoiFactureASync follows the same
 * steps as the administrative document send. It reads the file, zips it as a single request.xml
 * entry, Base64-wraps it, fills in sender, receiver and test flag, signs the raw bytes, and posts
 * through a CréationProxy proxy. It then optionally archives the request under envois/facturation
 * and adds a PROCESSING history entry. Failures clear certificatExiste and the PIN held in
 * X509Certificate2Extension, and two of the catch blocks keep more detail than the others.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;

using LanviFen.Client.MELRALOR.Proxy.Async;
using LanviFen.Client.MELRALOR.Methodes;
using ICSharpCode.SharpZipLib.Zip;
using eH4WD;


namespace LanviFen.Client.MELRALOR.Model
{
    public class Facturation
    {
        #region Classe de réponse pour l'envoi des factures
        /// <summary>
        /// Result of a send: bEffectue tells whether it succeeded, sReponse holds the audit number,
        /// and sErreur holds the message built in a catch block.
        /// </summary>
        [Serializable()]
        public struct RetourFacturation
        {
            public bool bEffectue;
            public string sReponse;
            public string sErreur;
        }
        #endregion

        public static System.Security.Cryptography.X509Certificates.X509Certificate2 certificatSign = new System.Security.Cryptography.X509Certificates.X509Certificate2();

        public static bool certificatExiste = false;
        // mise en place d'un flag POUR indiquer que le certificat est dispo
        public static string codePin;


        #region méthode de conversion du fichier de byte en tableau
        /// <summary>
        /// Reads the whole file into memory; the FileInfo length is cast to int, so ReadBytes gets
        /// the full size for files under 2 GB. A missing file throws FileNotFoundException, which
        /// the send turns into an error result.
        /// </summary>
        public static byte[] FichierVersByteArray(string fileName)
        {
            byte[] buff = null;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (BinaryReader br = new BinaryReader(fs))
            {
                long numBytes = new FileInfo(fileName).Length;
                buff = br.ReadBytes((int)numBytes);
            }
            return buff;
        }
        #endregion

        #region appel du PostFile asynchrone
        public static RetourFacturation ExecuterEnvoiFactureASync(string sLogin,
                                                                    string sPass,
                                                                    string sAdrXKMS2,
                                                                    string sAdrAsync,
                                                                    string sNIHII,
                                                                    string sOrganisation,
                                                                    string sOrgType,
                                                                    string sOrgSousType,
                                                                    string sMandate,
                                                                    string sMandType,
                                                                    string sMandSousType,
                                                                    string sOrganismeAssureur,
                                                                    string sCheminFichierFacture,
                                                                    bool bTestFlag
            )
        {
            // ServicePointManager settings are process-wide, so this forces TLS 1.2 for every
            // later connection, not just this call.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The struct local starts unassigned; each path sets bEffectue before returning, as C#
            // requires. Both strings start empty, so the += below yields just the audit number.
            RetourFacturation réponse;
            réponse.sReponse = "";
            réponse.sErreur = "";
            

            try
            {
                DateTime dt;
                // One timestamp serves both the zip entry and MessageCreationDateTime, so the two
                // always match.
                dt = DateTime.Now;

                #region création des proxy
                LanviFenCareProviderAsyncService ProxyASyncLanviFen = CréationProxy.CréerProxyAsync(sLogin, sPass, sAdrXKMS2, sAdrAsync);
                #endregion

                #region preparation des donnees du PostFile

                //1.3.2 Encoding and compression of the payload

                // 1.3.1.7 The test flag

                byte[] bytes = FichierVersByteArray(sCheminFichierFacture);

                MemoryStream ms = new MemoryStream();
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(ms);
                // With Zip64 off the archive keeps classic zip headers, and level 9 is the
                // strongest Deflate setting. The entry below is always named request.xml, whatever
                // the invoice file is called.
                s.UseZip64 = ICSharpCode.SharpZipLib.Zip.UseZip64.Off;
                s.SetLevel(9);

                ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry("request.xml");
                entry.DateTime = dt;

                s.PutNextEntry(entry);
                s.Write(bytes, 0, bytes.Length);
                // Finish writes the central directory; ToArray below still works even though Close
                // has also closed the MemoryStream.
                s.Finish();
                s.Close();

                byte[] result = ms.ToArray();

                // A Base64 value with content type application/zip is the form ExtraireDétail
                // decodes and unzips for an asynchronous Wrapped detail.
                Wrapped oWrapped = new Wrapped();
                oWrapped.contentType = "application/zip";
                oWrapped.Value = Convert.ToBase64String(result);

                //fill in all the required info for the PostFile
                CareProviderDocumentType detailedPostFileRequest = new CareProviderDocumentType();

                // Within the request, this message type is the only value that differs from the
                // administrative document send, which uses M4A_REQ.
                detailedPostFileRequest.MsgType = MsgTypeType.FAC_REQ;
                detailedPostFileRequest.MsgTypeVersion = "01";
                detailedPostFileRequest.DetailFileType = DetailFileTypeType.FLAT_SINGLE;
                detailedPostFileRequest.Sender = new SenderType();

                detailedPostFileRequest.Sender.Nihii = sNIHII;

                // The mandate block is added only when its id is non-empty, and the subtype
                // likewise; the organisation block below follows the same rule. Enum.Parse is
                // case-sensitive and throws on a null type or a name that is not a TypeType
                // member, which the generic catch reports as an unknown error.
                if (!String.IsNullOrEmpty(sMandate))
                {
                    detailedPostFileRequest.Sender.Mandate = new IdentifierType();
                    detailedPostFileRequest.Sender.Mandate.Id = sMandate;
                    detailedPostFileRequest.Sender.Mandate.Type = (TypeType)Enum.Parse(typeof(TypeType), sMandType);
                    if (!String.IsNullOrEmpty(sMandSousType))
                    {
                        detailedPostFileRequest.Sender.Mandate.Subtype = sMandSousType;
                    }
                }

                if (!String.IsNullOrEmpty(sOrganisation))
                {
                    detailedPostFileRequest.Sender.Organisation = new IdentifierType();
                    detailedPostFileRequest.Sender.Organisation.Id = sOrganisation;
                    detailedPostFileRequest.Sender.Organisation.Type = (TypeType)Enum.Parse(typeof(TypeType), sOrgType);
                    if (!String.IsNullOrEmpty(sOrgSousType))
                    {
                        detailedPostFileRequest.Sender.Organisation.Subtype = sOrgSousType;
                    }
                }

                // The receiver is the insurer code with nine zeros before it and two after; for
                // example, 300 gives 00000000030000.
                detailedPostFileRequest.Receiver = "000000000" + sOrganismeAssureur + "00";

                detailedPostFileRequest.MessageCreationDateTime = dt;
                detailedPostFileRequest.TestFlag = bTestFlag;

                detailedPostFileRequest.DetailRecordCount = 1;

                //1.3.3
                //Signature par certificat
                ReadData myReadData = new ReadData();
                byte[] certSign = myReadData.GetCertificateSignatureFile();

                Sign mySign = new Sign();
                // The signature covers the uncompressed invoice bytes, not the zip, and the
                // certificate read by ReadData is attached in KeyInfo alongside it.
                byte[] sign = mySign.CSPsign(bytes, certSign);

                detailedPostFileRequest.Signature = new SignatureType();
                detailedPostFileRequest.Signature.SignatureValue = sign;
                detailedPostFileRequest.Signature.KeyInfo = new KeyInfoType();
                detailedPostFileRequest.Signature.KeyInfo.X509Data = new X509DataType();
                detailedPostFileRequest.Signature.KeyInfo.X509Data.X509Certificate = certSign;
                // la clé publique permettant de vérifier la signature

                //1.3.2
                detailedPostFileRequest.DetailFile = oWrapped;
                #endregion

                #region Exécution de l'envoi PostFile ASynchrone

                PostFileRequestType asyncRequest = new PostFileRequestType();
                asyncRequest.CareProviderDocument = detailedPostFileRequest;
                // Blocking call; any fault it raises is handled by the catch blocks below.
                PostFileResultType asyncResult = ProxyASyncLanviFen.PostFile(asyncRequest);

                // Success is marked before archiving and history. An exception from those later
                // steps still reaches a catch that sets bEffectue to false, while sReponse keeps
                // the audit number.
                réponse.bEffectue = true;

                #endregion

                #region Réponse
                réponse.sReponse += asyncResult.AuditNumber.ToString();
                // on ne fait l'archivage que lorsque l'on paramètre l'activation
                if (ConfigurationActuelle.archivageFichiers)
                {
                    // These paths are relative to the current working directory; CreateDirectory
                    // does nothing when the folder already exists.
                    if (!File.Exists("envois"))
                    {
                        System.IO.Directory.CreateDirectory("envois");
                    }
                    if (!File.Exists("envois/facturation"))
                    {
                        System.IO.Directory.CreateDirectory("envois/facturation");
                    }

                    // FileMode.Create replaces any earlier archive that has the same audit number.
                    Stream strmXML = new FileStream("envois/facturation/cpd" + réponse.sReponse + ".xml", FileMode.Create, FileAccess.Write, FileShare.Write);
                    System.Xml.Serialization.XmlSerializer sXmlSérialiser = new System.Xml.Serialization.XmlSerializer(detailedPostFileRequest.GetType());
                    sXmlSérialiser.Serialize(strmXML, detailedPostFileRequest);
                    strmXML.Close();
                }
                #endregion

                #region Ajout dans l’historique (optionnel)
                LanviFen.Client.MELRALOR.Domain.RequestEntry entryRequestEntry = new LanviFen.Client.MELRALOR.Domain.RequestEntry(asyncResult.AuditNumber);
                entryRequestEntry.Status = PostStatusType.PROCESSING;
                // Inserting at index 0 keeps the newest request first in the shared history.
                ConfigurationActuelle.Instance.History.Insert(0, entryRequestEntry);
                #endregion

                return réponse;
            }
            catch (LanviFenException ex)
            {
                // Each catch clears the certificate flag and the stored PIN, then fills sErreur
                // with a prefix naming the kind of failure.
                certificatExiste = false;
                X509Certificate2Extension.pinCode = "";
                réponse.bEffectue = false;
                réponse.sErreur = "Erreur du client LanviFen : " + ex.Message.ToString();
                return réponse;
            }
            catch (Microsoft.Web.Services3.ResponseProcessingException ex)
            {
                certificatExiste = false;
                X509Certificate2Extension.pinCode = "";
                réponse.bEffectue = false;
                // ex.ToString includes the exception type, message, inner exceptions and stack
                // trace, more than the Message used in the other branches.
                réponse.sErreur = "Réponse invalide : " + ex.ToString();
                return réponse;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                certificatExiste = false;
                X509Certificate2Extension.pinCode = "";
                réponse.bEffectue = false;
                réponse.sErreur = "Erreur sur le serveur LanviFen : " + ex.Message.ToString();
                return réponse;
            }
            catch (Exception ex)
            {
                certificatExiste = false;
                X509Certificate2Extension.pinCode = "";
                réponse.bEffectue = false;
                // The stack trace follows the message on a new line.
                réponse.sErreur = "Erreur inconnue : " + ex.Message.ToString() + "\n"+ ex.StackTrace;
                return réponse;
            }
        }
        #endregion
    }
}
