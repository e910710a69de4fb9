/*
 * Calls the asynchronous care-provider web service to list downloadable results, to read one
 * result's status and to fetch a result's content. Each outcome is packed into a small struct
 * holding a success flag, a response and an error text. Each public method forces TLS 1.2, builds
 * a proxy through CréationProxy.CréerProxyAsync, attaches a sender built by CréerSender and makes
 * one service call. The two download entry points share Télécharger and differ only in whether the
 * content must parse as XML. Exceptions are caught in a fixed order: the first matching type
 * chooses the error prefix, and anything else falls to the general catch.
 */
using System;
using System.Net;
using System.Xml;
using LanviFen.Client.MELRALOR.Proxy.Async;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;

namespace LanviFen.Client.MELRALOR.Model
{
  /// <summary>
  /// Documents résultats du service asynchrone : liste des documents téléchargeables, statut d'un
  /// document, téléchargement du document en texte (plat) ou en XML. Aucune méthode ne lève
  /// d'exception : une erreur revient avec bEffectue false et un message préfixé dans sErreur.
  /// </summary>
  public class Téléchargement
  {
    #region Classes de retour
    /// <summary>
    /// A new value starts with bEffectue false and null strings. Each method sets both strings to
    /// empty before calling the service, so an error result still carries an empty sReponse rather
    /// than null.
    /// </summary>
    [Serializable]
    public struct RetourListeTéléchargement
    {
      public bool bEffectue;
      public string sReponse;
      public string sErreur;
    }

    [Serializable]
    public struct RetourTéléchargement
    {
      public bool bEffectue;
      public string sReponse;
      public string sErreur;
    }

    [Serializable]
    public struct RetourStatutDuFicher
    {
      public bool bEffectue;
      public string sReponse;
      public string sErreur;
    }
    #endregion

    #region Liste des documents téléchargeables
    /// <summary>
    /// sReponse reçoit les numéros d'audit des documents prêts, chacun suivi de "|", par exemple
    /// "12|34|".
    /// </summary>
    public static RetourListeTéléchargement ListeDocumentsTéléchargeables(string sLogin, string sPass, string sAdrXKMS2, string sAdrASync, string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType)
    {
      // ServicePointManager.SecurityProtocol is process-wide, so this assignment also limits every
      // connection the process opens afterwards to TLS 1.2.
      System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      RetourListeTéléchargement eRetour = new RetourListeTéléchargement();
      eRetour.sErreur = "";
      eRetour.sReponse = "";
      try
      {
        LanviFenCareProviderAsyncService oProxyAsync = CréationProxy.CréerProxyAsync(sLogin, sPass, sAdrXKMS2, sAdrASync);
        QueryDownloadableRequestType oReq = new QueryDownloadableRequestType();
        oReq.Sender = CréerSender(sNIHII, sOrganisation, sOrgType, sOrgSousType, sMandate, sMandType, sMandSousType);
        // FlowTypeSpecified must be true, otherwise XmlSerializer leaves the FlowType element out
        // of the request.
        oReq.FlowTypeSpecified = true;
        oReq.FlowType = FlowTypeType.ALL;
        AuditType[] lstResult = oProxyAsync.QueryDownloadable(oReq);
        // A null or empty answer still counts as success and leaves sReponse empty.
        if (lstResult != null)
        {
          foreach (AuditType item in lstResult)
          {
            eRetour.sReponse = eRetour.sReponse + item.AuditNumber + "|";
          }
        }
        eRetour.bEffectue = true;
        return eRetour;
      }
      catch (LanviFenException eX)
      {
        // Catch clauses are tried in order, and Exception comes last so that the three specific
        // types keep their own prefixes.
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur du client LanviFen : " + eX.Message.ToString();
        return eRetour;
      }
      catch (ResponseProcessingException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Réponse invalide : " + eX.Message.ToString();
        return eRetour;
      }
      catch (SoapException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur sur le serveur LanviFen : " + eX.Message.ToString();
        return eRetour;
      }
      catch (Exception eX)
      {
        // Anything else lands here, including the exception Enum.Parse throws in CréerSender for a
        // missing or unknown type name.
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur inconnue : " + eX.Message.ToString();
        return eRetour;
      }
    }
    #endregion

    #region Téléchargement d'un document
    /// <summary>
    /// sReponse reçoit le contenu du document sNumDoc en texte, tel qu'il est (fichier plat).
    /// </summary>
    public static RetourTéléchargement TelechargerDocumentFlatAsync(string sLogin, string sPass, string sAdrXKMS2, string sAdrASync, string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType, string sNumDoc)
    {
      // Passes bXml false, so the extracted text is returned unchanged whether or not it is XML.
      return Télécharger(sLogin, sPass, sAdrXKMS2, sAdrASync, sNIHII, sOrganisation, sOrgType, sOrgSousType, sMandate, sMandType, sMandSousType, sNumDoc, false);
    }

    /// <summary>
    /// sReponse reçoit le contenu XML du document sNumDoc ; un document qui n'est pas du XML
    /// revient en erreur.
    /// </summary>
    public static RetourTéléchargement TelechargerDocumentAsync(string sLogin, string sPass, string sAdrXKMS2, string sAdrASync, string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType, string sNumDoc)
    {
      // Passes bXml true, so content that does not parse as XML ends in the error branch instead
      // of being returned.
      return Télécharger(sLogin, sPass, sAdrXKMS2, sAdrASync, sNIHII, sOrganisation, sOrgType, sOrgSousType, sMandate, sMandType, sMandSousType, sNumDoc, true);
    }

    /// <summary>
    /// Shared download path: one Download call for audit number sNumDoc, then content extraction,
    /// then XML normalisation when bXml is true.
    /// </summary>
    private static RetourTéléchargement Télécharger(string sLogin, string sPass, string sAdrXKMS2, string sAdrASync, string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType, string sNumDoc, bool bXml)
    {
      System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      RetourTéléchargement eRetour = new RetourTéléchargement();
      eRetour.sErreur = "";
      eRetour.sReponse = "";
      try
      {
        LanviFenCareProviderAsyncService oProxyAsync = CréationProxy.CréerProxyAsync(sLogin, sPass, sAdrXKMS2, sAdrASync);
        DownloadRequestType oReq = new DownloadRequestType();
        oReq.Sender = CréerSender(sNIHII, sOrganisation, sOrgType, sOrgSousType, sMandate, sMandType, sMandSousType);
        oReq.AuditNumber = sNumDoc;
        DownloadResultType oRes = oProxyAsync.Download(oReq);

        // Le contenu du document (zip, inline ou texte) est extrait comme pour les autres réponses
        ExtraireAsyncDetailEnChaine oDetail = new ExtraireAsyncDetailEnChaine();
        // ExecuteWithoutWS runs only after CareProviderDocument is set, because it works from that
        // document. A null oRes makes this line throw, and the general catch reports it.
        oDetail.CareProviderDocument = oRes.CareProviderDocument;
        oDetail.ExecuteWithoutWS();
        string sContenu = oDetail.DetailFile;
        if (bXml)
        {
          // Non-XML content makes LoadXml throw XmlException, which reaches the general catch as
          // "Erreur inconnue". PreserveWhitespace keeps text nodes as received. Taking
          // DocumentElement.OuterXml drops the declaration and anything else before the root, so
          // "<?xml version=\"1.0\"?><R> a</R>" becomes "<R> a</R>".
          XmlDocument oDoc = new XmlDocument();
          oDoc.PreserveWhitespace = true;
          oDoc.LoadXml(sContenu);
          sContenu = oDoc.DocumentElement.OuterXml;
        }
        eRetour.sReponse = sContenu;
        eRetour.bEffectue = true;
        return eRetour;
      }
      catch (LanviFenException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur du client LanviFen : " + eX.Message.ToString();
        return eRetour;
      }
      catch (ResponseProcessingException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Réponse invalide : " + eX.Message.ToString();
        return eRetour;
      }
      catch (SoapException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur sur le serveur LanviFen : " + eX.Message.ToString();
        return eRetour;
      }
      catch (Exception eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur inconnue : " + eX.Message.ToString();
        return eRetour;
      }
    }
    #endregion

    #region Statut d'un document
    /// <summary>
    /// sReponse reçoit le statut du document sNumDoc suivi de ses détails : statut|détails.
    /// </summary>
    public static RetourStatutDuFicher VérifierStatutDocument(string sLogin, string sPass, string sAdrXKMS2, string sAdrASync, string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType, string sNumDoc)
    {
      System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      RetourStatutDuFicher eRetour = new RetourStatutDuFicher();
      eRetour.sErreur = "";
      eRetour.sReponse = "";
      try
      {
        LanviFenCareProviderAsyncService oProxyAsync = CréationProxy.CréerProxyAsync(sLogin, sPass, sAdrXKMS2, sAdrASync);
        GetStatusRequestType oGetReq = new GetStatusRequestType();
        oGetReq.AuditNumber = sNumDoc;
        oGetReq.Sender = CréerSender(sNIHII, sOrganisation, sOrgType, sOrgSousType, sMandate, sMandType, sMandSousType);
        GetStatusResultType oRes = oProxyAsync.GetStatus(oGetReq);
        // PostStatus.ToString() gives the enum name, so a document still in progress with no
        // details yields "PROCESSING|". Details is optional, and a missing one leaves the part
        // after the bar empty.
        eRetour.sReponse = oRes.PostStatus.ToString() + "|" + (oRes.Details != null ? oRes.Details.Value : "");
        eRetour.bEffectue = true;
        return eRetour;
      }
      catch (LanviFenException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur du client LanviFen : " + eX.Message.ToString();
        return eRetour;
      }
      catch (ResponseProcessingException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Réponse invalide : " + eX.Message.ToString();
        return eRetour;
      }
      catch (SoapException eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur sur le serveur LanviFen : " + eX.Message.ToString();
        return eRetour;
      }
      catch (Exception eX)
      {
        eRetour.bEffectue = false;
        eRetour.sErreur = "Erreur inconnue : " + eX.Message.ToString();
        return eRetour;
      }
    }
    #endregion

    /// <summary>
    /// Expéditeur : NIHII, puis mandat et organisation quand ils sont donnés (le type doit être un
    /// nom de TypeType, sinon Enum.Parse lève une exception).
    /// </summary>
    private static SenderType CréerSender(string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType)
    {
      SenderType oSender = new SenderType();
      oSender.Nihii = sNIHII;
      // The mandate is sent only when sMandate is non-empty, and then sMandType is required.
      // Enum.Parse is case-sensitive and throws on a null, empty or unknown name such as "nihii".
      if (!string.IsNullOrEmpty(sMandate))
      {
        oSender.Mandate = new IdentifierType();
        oSender.Mandate.Id = sMandate;
        oSender.Mandate.Type = (TypeType)Enum.Parse(typeof(TypeType), sMandType);
        // An empty sub-type leaves Subtype null, which XmlSerializer omits from the request
        // instead of sending an empty element.
        if (!string.IsNullOrEmpty(sMandSousType))
        {
          oSender.Mandate.Subtype = sMandSousType;
        }
      }
      // The organisation follows the same rule as the mandate, using sOrgType and sOrgSousType. A
      // sender given neither carries only the NIHII.
      if (!string.IsNullOrEmpty(sOrganisation))
      {
        oSender.Organisation = new IdentifierType();
        oSender.Organisation.Id = sOrganisation;
        oSender.Organisation.Type = (TypeType)Enum.Parse(typeof(TypeType), sOrgType);
        if (!string.IsNullOrEmpty(sOrgSousType))
        {
          oSender.Organisation.Subtype = sOrgSousType;
        }
      }
      return oSender;
    }
  }
}
