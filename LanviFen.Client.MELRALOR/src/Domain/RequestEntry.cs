using System;
using System.Xml.Serialization;
using LanviFen.Client.MELRALOR.Proxy.Async;

namespace LanviFen.Client.MELRALOR.Domain
{
    /// <summary>
    /// Une requête envoyée au service asynchrone, gardée dans l'historique (saves/NIHII.xml).
    /// Deux entrées sont égales quand elles ont le même numéro d'audit.
    /// </summary>
    [Serializable()]
    public class RequestEntry
    {
        #region Champs
        private string auditNumber;
        private PostStatusType? status;
        private string message;
        private FileType[] fileInfo;
        #endregion

        #region Constructeurs
        /// <summary>
        /// Constructeur vide pour la désérialisation XML
        /// </summary>
        public RequestEntry()
        {
        }

        /// <summary>
        /// Constructeur de l'entrée
        /// </summary>
        /// <param name="auditNumber">Référence de la requête</param>
        public RequestEntry(string auditNumber)
        {
            this.auditNumber = auditNumber;
        }
        #endregion

        #region Propriétés
        /// <summary>
        /// Numéro d'audit donné par le service
        /// </summary>
        public string AuditNumber
        {
            get { return auditNumber; }
            set { auditNumber = value; }
        }

        /// <summary>
        /// Dernier statut connu, null tant qu'il n'a pas été demandé
        /// </summary>
        public PostStatusType? Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Détails du dernier statut
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Fichiers du résultat
        /// </summary>
        public FileType[] FileInfo
        {
            get { return fileInfo; }
            set { fileInfo = value; }
        }
        #endregion

        #region Egalité par numéro d'audit
        public override bool Equals(object obj)
        {
            RequestEntry other = obj as RequestEntry;
            return other != null && String.Equals(this.auditNumber, other.auditNumber);
        }

        public override int GetHashCode()
        {
            return auditNumber == null ? 0 : auditNumber.GetHashCode();
        }
        #endregion
    }
}
