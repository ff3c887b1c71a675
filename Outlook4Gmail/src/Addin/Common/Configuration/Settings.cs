/*
 * Holds the add-in's user settings as one lazily created object, stored as XML in a folder per
 * Outlook profile under the roaming application data folder. Each property setter that changes a
 * value, and each change to the account list, writes the whole object back to disk. Loading goes
 * through the XML serializer, which calls those same setters, so a static loading flag blocks the
 * writes until the read ends. The profile folder must be set before any file path is built, and
 * Instance does this on first access. Sync code gets a snapshot through GetSyncSettings and
 * decrypted account copies through the credential queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Addin.Common.Core;
using Addin.Common.Managers;
using CommunicationCore.Core;
using Outlook4Gmail.Factories.Outlook;
using Shared;
using Shared.Constants;
using Shared.Core;

namespace Addin.Common.Configuration
{
    public class Settings
    {
        #region Fields

        private static Settings instance;
        private ListWithEvents<GmailAccount> gmailCredentials = new ListWithEvents<GmailAccount>();
        private EnumContactsSourceTypes sourceType;
        private EnumConflictTypes conflictType = EnumConflictTypes.LeaveOutlook;
        private bool isRealTimeUpdate;
        private bool showDeleteContacts = true;
        private bool deleteContactsResult = true;
        private bool showBackupDialogBeforeSync = true;
        private bool filterContactsByEmail = true;
        private bool filterContactsByPhone = true;

        private static string mSettingsFileName = "Settings.xml";
        private static string mLogsFileName = "logs.dat";
        /// <summary>
        /// Stays null until SetCurrentProfileName runs, and until then every file path is a bare
        /// file name relative to the working directory.
        /// </summary>
        private static string mSettingsFolderPath = null;
        /// <summary>
        /// Static so that the setters the serializer calls on the object it is building, which is
        /// not yet the instance, also see the flag.
        /// </summary>
        private static bool isLoading = false;
        /// <summary>
        /// Shared by save and load, so a write and a read of the settings file never overlap.
        /// </summary>
        private static object fileAccessLockObject = new object();
        #endregion

        #region Properties

        private static string SettingsFilePath
        {
            get { return GetFullPathForFile(mSettingsFileName); }
        }

        public static string LogsFilePath
        {
            get { return GetFullPathForFile(mLogsFileName); }
        }

        public ListWithEvents<GmailAccount> GmailCredentials
        {
            get { return gmailCredentials; }
            set
            {
                // Only a list that differs from the current one gets the save handler, so
                // assigning the same list again adds no second subscription.
                bool isSameList = gmailCredentials.Equals(value);
                SetProperty(ref gmailCredentials, value);
                if (!isSameList)
                    gmailCredentials.OnListChanged += (s, e) => SaveToFile();
            }
        }

        public EnumContactsSourceTypes SourceType
        {
            get { return sourceType; }
            set { SetProperty(ref sourceType, value); }
        }

        public EnumConflictTypes ConflictType
        {
            get { return conflictType; }
            set { SetProperty(ref conflictType, value); }
        }

        public bool IsRealTimeUpdate
        {
            get { return isRealTimeUpdate; }
            set
            {
                SetProperty(ref isRealTimeUpdate, value);
                // Runs on every assignment, including unchanged values and values applied during
                // loading, so the real-time handling follows the last value set.
                RealTimeEventsHandler.EnableRealtimeHandling(value);
            }
        }

        public bool ShowDeleteContacts
        {
            get { return showDeleteContacts; }
            set { SetProperty(ref showDeleteContacts, value); }
        }

        public bool DeleteContactsResult
        {
            get { return deleteContactsResult; }
            set { SetProperty(ref deleteContactsResult, value); }
        }

        public bool ShowBackupDialogBeforeSync
        {
            get { return showBackupDialogBeforeSync; }
            set { SetProperty(ref showBackupDialogBeforeSync, value); }
        }

        public bool FilterContactsByEmail
        {
            get { return filterContactsByEmail; }
            set { SetProperty(ref filterContactsByEmail, value); }
        }

        public bool FilterContactsByPhone
        {
            get { return filterContactsByPhone; }
            set { SetProperty(ref filterContactsByPhone, value); }
        }

        public static Settings Instance
        {
            get
            {
                if (instance == null)
                {
                    // The profile folder has to be set first, because SettingsFilePath depends on
                    // it.
                    SetCurrentProfileName(OutlookFactory.CurrentProfileName);

                    if (File.Exists(SettingsFilePath))
                    {
                        instance = LoadFromFile();
                        // Real-time handling is initialized only when settings come from an
                        // existing file.
                        RealTimeEventsHandler.Initialize();
                    }
                    else
                    {
                        instance = new Settings();
                        // With no file yet, the defaults are written at once, so the file exists
                        // from the first access on.
                        instance.SaveToFile();
                    }
                }

                return instance;
            }
        }

        #endregion

        #region Methods

        public Settings()
        {
            gmailCredentials.OnListChanged += (s, e) => SaveToFile();
        }

        private void SetProperty<T>(ref T oldValue, T newValue)
        {
            // An equal value causes no write, and any changed value rewrites the whole file.
            if (!oldValue.Equals(newValue))
            {
                oldValue = newValue;
                SaveToFile();
            }
        }

        // Save data to file
        private void SaveToFile()
        {
            if (!isLoading)
            {
                lock (fileAccessLockObject)
                {
                    System.Xml.Serialization.XmlSerializer writer =
                        new System.Xml.Serialization.XmlSerializer(typeof(Settings));

                    // StreamWriter truncates the file, so each save replaces it with a full
                    // serialization of the public read-write properties.
                    using (TextWriter file = new StreamWriter(SettingsFilePath))
                    {
                        writer.Serialize(file, this);
                    }
                }
            }
        }

        // Load data from file
        private static Settings LoadFromFile()
        {
            // Set before the lock so that setters fired by Deserialize see it. It is cleared once
            // the whole object is read, or the read has failed.
            isLoading = true;
            Settings settings = null;

            lock (fileAccessLockObject)
            {
                System.Xml.Serialization.XmlSerializer reader =
                    new System.Xml.Serialization.XmlSerializer(typeof(Settings));
                TextReader file = new StreamReader(SettingsFilePath);

                // The reader rejects any DTD and resolves no external resources while parsing the
                // file.
                XmlReaderSettings readerSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null
                };
                try
                {
                    using (XmlReader xmlReader = XmlReader.Create(file, readerSettings))
                    {
                        settings = (Settings)reader.Deserialize(xmlReader);
                    }
                }
                finally
                {
                    file.Close();

                    // This runs even when Deserialize throws, so saves resume after a failed read.
                    // The exception then reaches Instance, which leaves instance null, so the next
                    // access tries again.
                    isLoading = false;
                }
            }
            return settings;
        }

        public static void SetCurrentProfileName(string profileName)
        {
            // A null or empty profile name maps to a folder named Default.
            if (string.IsNullOrEmpty(profileName)) profileName = "Default";

            try
            {
                // For the profile Work, this gives the folder Microsoft\Outlook\Outlook4Gmail\Work
                // under the roaming application data folder.
                mSettingsFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    string.Format(@"Microsoft\Outlook\Outlook4Gmail\{0}", profileName));
                if (Directory.Exists(mSettingsFolderPath) == false)
                    Directory.CreateDirectory(mSettingsFolderPath);
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and not rethrown, and later paths use whatever
                // folder value was assigned before the error.
                MessageBox.Show(ex.Message, ProductInfo.GenerateDialogCaption("Error"));
            }
        }

        public static string GetFullPathForFile(string fileName)
        {
            return mSettingsFolderPath != null ? Path.Combine(mSettingsFolderPath, fileName) : fileName;
        }

        public List<GmailAccount> GetActiveCredentials()
        {
            // Only enabled accounts are returned, each with its password decrypted.
            return GetCredentialsByCondition(x => x.IsEnabled);
        }

        public List<GmailAccount> GetCredentialsByFolderId(string folderId)
        {
            // Accounts with no folder never match, even when folderId is null.
            return GetCredentialsByCondition(x => x.Folder != null && x.Folder.Id == folderId);
        }

        private List<GmailAccount> GetCredentialsByCondition(Func<GmailAccount, bool> condition)
        {
            // Reads through Instance, not this, and builds new GmailAccount objects with decrypted
            // passwords, so the stored list keeps its encrypted values and editing the results
            // triggers no save.
            return
                Instance.GmailCredentials.Where(x => condition(x))
                    .Select(
                        x =>
                            new GmailAccount
                            {
                                Username = x.Username,
                                Password = CryptographyManager.Decrypt(x.Password),
                                Folder = x.Folder,
                                IsEnabled = x.IsEnabled
                            }).ToList();
        }

        #endregion


        public static string ApplicationFolderPath
        {
            get
            {
                string startupPath = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                // CodeBase is a file URI, so its path is taken and then unescaped, which turns %20
                // back into a space before the directory part is taken.
                UriBuilder uri = new UriBuilder(startupPath);
                string path = Uri.UnescapeDataString(uri.Path);
                return System.IO.Path.GetDirectoryName(path);
            }
        }

        public static SyncSettings GetSyncSettings()
        {
            return new SyncSettings
            {
                SourceType = Instance.SourceType,
                ConflictType = Instance.ConflictType,
                SettingsFolderPath = GetFullPathForFile(string.Empty),
                FilterContactsByEmail = Instance.FilterContactsByEmail,
                FilterContactsByPhone = Instance.FilterContactsByPhone,
            };
        }
    }
}
