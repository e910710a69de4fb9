using LanviFen.Client.MELRALOR.Domain;
using LanviFen.Client.MELRALOR.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;

namespace LanviFen.Client.MELRALOR.Model
{
    /// <summary>
    /// Classe regroupant les méthodes de configuration locale
    /// Historique des requêtes stockées
    /// </summary>
    public class ConfigurationActuelle : INotifyPropertyChanged
    {
        /// <summary>
        /// Fonction permettant de définir si les fichiers doivent être sauvegardés en local
        /// </summary>
        /// <param name="archiver">True = archiver sur fichier</param>
        public static void archiverSurFichiers(bool archiver)
        {
            // Static and off by default; the asynchronous insurability request reads it after
            // posting to decide whether to archive.
            archivageFichiers = archiver;
        }

        /// <summary>
        /// Fonction permettant de savoir si les fichiers doivent être sauvegardés en local
        /// </summary>
        public static bool archivageFichiers = false;

        /// <summary>
        /// Sauvegardes des requêtes dans un fichier (non prioritaire)
        /// </summary>
        private bool saveChanges = true;

        /// <summary>
        /// Instance unique de la configuration actuelle
        /// </summary>
        private static readonly ConfigurationActuelle instance = new ConfigurationActuelle();

        /// <summary>
        /// Instance unique de la configuration actuelle
        /// </summary>
        public static ConfigurationActuelle Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        private ConfigurationActuelle()
        {
            // Chargement de l'historique des demandes dans un fichier
            history = new BindingList<RequestEntry>();
            // Bound controls may edit and remove rows but cannot add them; entries are added in
            // code, as AddHistory does.
            history.AllowEdit = true;
            history.AllowRemove = true;
            history.AllowNew = false;

            // Loading runs before the handler is attached, so reading the file does not write it
            // back. The instance is built during type initialization, so a history file that fails
            // to deserialize surfaces as TypeInitializationException on first use of the class.
            LoadHistory();
            history.ListChanged += new ListChangedEventHandler(history_ListChanged);

        }

        /// <summary>
        /// Historique des requêtes
        /// </summary>
        private BindingList<RequestEntry> history;

        /// <summary>
        /// Historique des requêtes
        /// </summary>
        public BindingList<RequestEntry> History
        {
            get { return history; }
        }

        /// <summary>
        /// Ajouter un nouvel historique
        /// </summary>
        /// <param name="auditNumber">Référence de la requête</param>
        public void AddHistory(string auditNumber)
        {
            // Newest entries go first. The insert raises ListChanged, which rewrites the whole
            // history file.
            history.Insert(0, new RequestEntry(auditNumber));
        }

        /// <summary>        
        /// Permet la redirection des changements d'objet.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>        
        /// Méthode de réception des changements d'objet.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Load history last request
        /// </summary>
        private void LoadHistory()
        {
            // saveChanges stays false while the list is rebuilt, so its change events do not
            // rewrite the file being read; finally restores it even when deserialization fails.
            saveChanges = false;
            try
            {
                history.Clear();
                // The file is named after the NIHII setting. History is loaded only once, while
                // saves read the setting each time.
                string filePath = @"saves/" + LanviFen.Client.MELRALOR.Properties.Settings.Default.CareProvider_Nihii + ".xml";
                if (File.Exists(filePath))
                {
                    using (FileStream fs = new FileStream(filePath, FileMode.Open))
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(RequestEntry[]));
                        RequestEntry[] temp = (RequestEntry[])ser.Deserialize(fs);
                        foreach (RequestEntry entry in temp)
                        {
                            history.Add(entry);
                        }
                    }
                }
            }
            finally
            {
                saveChanges = true;
            }
        }

        /// <summary>
        /// Fonction permettant de sauvegarder les changements dans l'historique
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void history_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (!saveChanges)
                return;
            if (!System.IO.File.Exists("saves"))
            {
                System.IO.Directory.CreateDirectory("saves");
            }

            // FileMode.Create truncates the file and rewrites the full list on every change,
            // including removals.
            using (FileStream fs = new FileStream(@"saves/" + LanviFen.Client.MELRALOR.Properties.Settings.Default.CareProvider_Nihii + ".xml", FileMode.Create))
            {
                RequestEntry[] temp = new RequestEntry[history.Count];
                XmlSerializer ser = new XmlSerializer(typeof(RequestEntry[]));
                history.CopyTo(temp, 0);
                ser.Serialize(fs, temp);
            }
        }
    }

} // Fin namespace LanviFen.Client.MELRALOR.Model
