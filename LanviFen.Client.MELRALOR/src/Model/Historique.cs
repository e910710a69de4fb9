/*
 * Fetches the list of downloadable audits from an asynchronous web service, merges it into the
 * shared history list held by ConfigurationActuelle.Instance, then asks the service for the
 * current status of each pending history entry and builds a text report. A single proxy, created
 * from the login, password and two service addresses, serves both phases. The history list is
 * shared state that is changed in place: new audits are added at its front and known entries are
 * updated. Success, the report and any caught error come back in a RetourHistorique rather than as
 * an exception.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using LanviFen.Client.MELRALOR.Domain;
using LanviFen.Client.MELRALOR.Proxy.Async;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;
using System.Security.Permissions;
using System.Security.Principal;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting;
using LanviFen.Client.MELRALOR.Proxy;
using LanviFen.Client.MELRALOR.Properties;

namespace LanviFen.Client.MELRALOR.Model
{
  public class Historique
  {
		/// <summary>
		/// Result of ListeDocumentsEtStatutsAsync: bEffectue is true only when both phases finish,
		/// sReponse holds one report line per history entry, and sErreur holds the caught
		/// exception's message behind a prefix naming its kind.
		/// </summary>
		[Serializable]
		public struct RetourHistorique
		{
			public bool bEffectue;
			public string sReponse;
      public string sErreur;
		}

    public static Historique.RetourHistorique ListeDocumentsEtStatutsAsync(string sLogin, string sPass, string sAdrXKMS2, string sAdrASync, string sNIHII, string sOrganisation, string sOrgType, string sOrgSousType, string sMandate, string sMandType, string sMandSousType)
    {
      #region Historique avec Async
      // Sets the protocol for every later connection in the process, so it must run before the
      // proxy makes any call.
      System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      RetourHistorique eRetour = new RetourHistorique();
      eRetour.sErreur = "";
      eRetour.sReponse = "";
      try
      {
        LanviFenCareProviderAsyncService oProxyAsync = CréationProxy.CréerProxyAsync(sLogin, sPass, sAdrXKMS2, sAdrASync);
        QueryDownloadableRequestType oReq = new QueryDownloadableRequestType();
        oReq.Sender = new SenderType();
        oReq.Sender.Nihii = sNIHII;
        // The mandate and organisation blocks are added only for non-empty ids; Enum.Parse throws
        // for a type name that is not a TypeType member, and the general catch below reports that.
        if (!string.IsNullOrEmpty(sMandate))
        {
          oReq.Sender.Mandate = new IdentifierType();
          oReq.Sender.Mandate.Id = sMandate;
          oReq.Sender.Mandate.Type = (TypeType)Enum.Parse(typeof(TypeType), sMandType);
          if (!string.IsNullOrEmpty(sMandSousType))
          {
            oReq.Sender.Mandate.Subtype = sMandSousType;
          }
        }
        if (!string.IsNullOrEmpty(sOrganisation))
        {
          oReq.Sender.Organisation = new IdentifierType();
          oReq.Sender.Organisation.Id = sOrganisation;
          oReq.Sender.Organisation.Type = (TypeType)Enum.Parse(typeof(TypeType), sOrgType);
          if (!string.IsNullOrEmpty(sOrgSousType))
          {
            oReq.Sender.Organisation.Subtype = sOrgSousType;
          }
        }
        // Under the XmlSerializer Specified pattern, FlowType is sent only because this flag is
        // true.
        oReq.FlowTypeSpecified = true;
        oReq.FlowType = FlowTypeType.ALL;
        AuditType[] lstResult = oProxyAsync.QueryDownloadable(oReq);
        RequestEntry entry;
        foreach (AuditType item in lstResult)
        {
          // A new entry built from the audit number is the search key, so whether an existing
          // entry is found depends on how RequestEntry defines equality.
          entry = new RequestEntry(item.AuditNumber);
          int index = ConfigurationActuelle.Instance.History.IndexOf(entry);
          if (index >= 0)
          {
            entry = ConfigurationActuelle.Instance.History[index];
            UpdateEntry(entry, PostStatusType.DOWNLOADABLE, item.FileInfo);
          }
          else
          {
            entry.FileInfo = item.FileInfo;
            entry.Status = PostStatusType.DOWNLOADABLE;
            // Unknown audits go to index 0, so the newest appear first in the history.
            ConfigurationActuelle.Instance.History.Insert(0, entry);
          }
        }

        GetStatusRequestType oGetReq;
        GetStatusResultType oRes;
        // Walks the whole history, including entries just added; the loop only changes fields of
        // entries, never the list itself, so the enumeration stays valid.
        foreach (RequestEntry item in ConfigurationActuelle.Instance.History)
        {
          entry = item;
          // Only entries with no status yet, or marked downloadable, processing or with a result,
          // are queried again; others are reported with their stored values.
          if (entry.Status == null || entry.Status == PostStatusType.DOWNLOADABLE || entry.Status == PostStatusType.PROCESSING || entry.Status == PostStatusType.RESULT)
          {
            oGetReq = new GetStatusRequestType();
            oGetReq.AuditNumber = entry.AuditNumber;
            oGetReq.Sender = new SenderType();
            oGetReq.Sender.Nihii = sNIHII;
            if (!string.IsNullOrEmpty(sMandate))
            {
              oGetReq.Sender.Mandate = new IdentifierType();
              oGetReq.Sender.Mandate.Id = sMandate;
              oGetReq.Sender.Mandate.Type = (TypeType)Enum.Parse(typeof(TypeType), sMandType);
              if (!string.IsNullOrEmpty(sMandSousType))
              {
                oGetReq.Sender.Mandate.Subtype = sMandSousType;
              }
            }
            if (!string.IsNullOrEmpty(sOrganisation))
            {
              oGetReq.Sender.Organisation = new IdentifierType();
              oGetReq.Sender.Organisation.Id = sOrganisation;
              oGetReq.Sender.Organisation.Type = (TypeType)Enum.Parse(typeof(TypeType), sOrgType);
              if (!string.IsNullOrEmpty(sOrgSousType))
              {
                oGetReq.Sender.Organisation.Subtype = sOrgSousType;
              }
            }
            oRes = oProxyAsync.GetStatus(oGetReq);
            // The returned status and detail text replace the entry's status and message.
            UpdateEntry(entry, oRes.PostStatus, oRes.Details.Value);
          }
          // Example: a downloadable entry with audit 42 and message OK yields the line
          // "*42|OK|DOWNLOADABLE"; any other status starts with "-".
          if (entry.Status == PostStatusType.DOWNLOADABLE)
          {
            eRetour.sReponse = eRetour.sReponse + "*";
          }
          else
          {
            eRetour.sReponse = eRetour.sReponse + "-";
          }
          eRetour.sReponse = eRetour.sReponse + entry.AuditNumber.ToString() + "|" + entry.Message.ToString() + "|" + entry.Status.ToString() + "\r\n";
        }
        eRetour.bEffectue = true;
        return eRetour;
      }
      catch (LanviFenException eX)
      {
        // Any failure ends both phases at once: sReponse keeps the lines built so far, and history
        // changes already made stay in place.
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
      #endregion Historique avec Async
    }

    private delegate void AddEntryDelegate(RequestEntry entry);
    private delegate void UpdateEntryDelegate(RequestEntry entry, PostStatusType status, string message);
    private delegate void UpdateEntryDelegate2(RequestEntry entry, PostStatusType status, FileType[] fileInfo);

    /// <summary>
    /// Sets status and message; the overload below sets file info and status and leaves the message
    /// as it was.
    /// </summary>
    private static void UpdateEntry(RequestEntry entry, PostStatusType status, string message)
    {
			entry.Status = status;
			entry.Message = message;
    }
    private static void UpdateEntry(RequestEntry entry, PostStatusType status, FileType[] fileInfo)
    {
      entry.FileInfo = fileInfo;
			entry.Status = status;
    }
    /// <summary>
    /// Adds at the front, as the merge loop does for unknown audits.
    /// </summary>
    private static void AddEntry(RequestEntry entry)
    {
			ConfigurationActuelle.Instance.History.Insert(0, entry);
    }
  }
}
