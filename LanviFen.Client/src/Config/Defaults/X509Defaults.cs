/*
 * Code-side X509 certificate lookup settings behind IX509: store location, store name, subject
 * name and thumbprint. Each is settable and starts from the same value X509Element declares as its
 * attribute default.
 */
#region Using Directives

using LanviFen.Client.Config;
using System.Security.Cryptography.X509Certificates;

#endregion Using Directives


namespace LanviFen.Client.Config.Defaults
{
    public class X509Defaults : DefaultsBase, IX509
    {
        private StoreLocation storeLocation = StoreLocation.CurrentUser;
        /// <summary>
        /// Store names are resolved by name, so "My" selects the personal store.
        /// </summary>
        private string storeName = "My";
        /// <summary>
        /// An empty subject name is the starting value, not null.
        /// </summary>
        private string subjectName = "";
        /// <summary>
        /// The default is a path-like string pointing at the certificate labelled Authentication
        /// rather than a hex thumbprint, so code reading Thumbprint has to handle that form.
        /// </summary>
        private string thumbprint = "@eID:Cert[Label='Authentication']/Thumbprint";

        public StoreLocation StoreLocation
        {
            get { return this.storeLocation; }
            set { this.storeLocation = value; }
        }

        public string StoreName
        {
            get { return this.storeName; }
            set { this.storeName = value; }
        }

        public string SubjectName
        {
            get { return this.subjectName; }
            set { this.subjectName = value; }
        }

        public string Thumbprint
        {
            get { return this.thumbprint; }
            set { this.thumbprint = value; }
        }
    }
}
