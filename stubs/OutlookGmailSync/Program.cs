// Stand-in for the sync helper OutlookGmailSync.exe, not the real program. It serves
// ISyncManager where the add-in calls it and reports each call through the caller's
// IStateCallback. There is no mail service here: nothing is sent to one, and a backup holds
// only the folder that it was made of.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using CommunicationCore.Core;
using Shared.Communication;
using Shared.Core;
using Shared.Managers;

namespace OutlookGmailSync
{
    static class Program
    {
        /// <summary>
        /// One helper at a time: it holds the mutex while it runs, tells the add-in when it
        /// listens, and ends when the add-in fires the close event.
        /// </summary>
        static void Main()
        {
            SynchronizationProcessesManager.RunSingletonAction(() =>
            {
                SynchronizationProcessesManager.ResetEvent(SynchronizationProcessesManager.CloseSyncUtilityEventName);
                var binding = new NetNamedPipeBinding { SendTimeout = TimeSpan.MaxValue, ReceiveTimeout = TimeSpan.MaxValue };
                var host = new ServiceHost(typeof(SyncService));
                host.AddServiceEndpoint(typeof(ISyncManager), binding, "net.pipe://localhost/OutlookGmailSync");
                host.Open();
                SynchronizationProcessesManager.FireEvent(SynchronizationProcessesManager.SyncUtilityStartedEventName);
                SynchronizationProcessesManager.WaitForEvent(SynchronizationProcessesManager.CloseSyncUtilityEventName);
                SynchronizationProcessesManager.ResetEvent(SynchronizationProcessesManager.SyncUtilityStartedEventName);
                host.Close();
            }, SynchronizationProcessesManager.SyncUtilityMutexName);
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class SyncService : ISyncManager
    {
        private const string FolderEntryName = "contacts-folder.txt";

        public ServiceReturnObject<bool> SyncContacts(List<GmailAccount> credentials, SyncSettings settings, ref bool showDeleteDialog, ref bool deleteDialogresult)
        {
            return Run(string.Format("Sync of {0} ({1}, {2})", Names(credentials), settings.SourceType, settings.ConflictType), () => true);
        }

        /// <summary>
        /// There is no sign-in service here: a non-empty user name and password are accepted.
        /// </summary>
        public ServiceReturnObject<bool> CheckCredentials(string username, string password)
        {
            return Run("Check of " + username, () => !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password));
        }

        public void Close()
        {
            OperationContext.Current.InstanceContext.ReleaseServiceInstance();
        }

        public ServiceReturnObject<bool> DeleteContactsById(List<string> contactsIds, List<GmailAccount> credentials, SyncSettings settings, ref bool showDeleteDialog, ref bool deleteDialogresult)
        {
            return Run(string.Format("Delete of {0} from {1}", string.Join(", ", contactsIds), Names(credentials)), () => true);
        }

        public ServiceReturnObject<bool> AddContactById(string contactId, List<GmailAccount> credentials, SyncSettings settings)
        {
            return Run(string.Format("Add of {0} to {1}", contactId, Names(credentials)), () => true);
        }

        public ServiceReturnObject<bool> UpdateContactById(string contactId, List<GmailAccount> credentials, SyncSettings settings)
        {
            return Run(string.Format("Update of {0} in {1}", contactId, Names(credentials)), () => true);
        }

        public ServiceReturnObject<bool> BackupContacts(string fileName, ContactsFolderInfo folder, SyncSettings settings)
        {
            folder = folder ?? new ContactsFolderInfo();
            return Run(string.Format("Backup of {0} to {1}", folder.Name, fileName), () =>
            {
                using (var zip = ZipFile.Open(fileName, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry(FolderEntryName).Open()))
                {
                    writer.WriteLine(folder.Name);
                    writer.WriteLine(folder.FolderPath);
                    writer.WriteLine(folder.Id);
                }
                return true;
            });
        }

        /// <summary>
        /// A missing file, or one that is no backup, is an error in the result.
        /// </summary>
        public ServiceReturnObject<bool> RestoreContacts(string fileName, ContactsFolderInfo folder, SyncSettings settings)
        {
            return Run(string.Format("Restore of {0} into {1}", fileName, folder == null ? "" : folder.Name), () =>
            {
                using (var zip = ZipFile.OpenRead(fileName))
                {
                    var entry = zip.GetEntry(FolderEntryName);
                    if (entry == null)
                        throw new InvalidDataException(fileName + " is not a contacts backup.");
                    using (var reader = new StreamReader(entry.Open()))
                    {
                        Callback.UpdateState(50, "Backup of " + reader.ReadLine());
                    }
                }
                return true;
            });
        }

        private static IStateCallback Callback
        {
            get { return OperationContext.Current.GetCallbackChannel<IStateCallback>(); }
        }

        private static string Names(List<GmailAccount> credentials)
        {
            return string.Join(", ", credentials.Select(x => x.Username));
        }

        /// <summary>
        /// Reports the start, then 100 when done or -1 on failure, with the failure in the result.
        /// </summary>
        private static ServiceReturnObject<bool> Run(string state, Func<bool> work)
        {
            var result = new ServiceReturnObject<bool>();
            Callback.UpdateState(0, state);
            try
            {
                result.Initialize(work());
                Callback.UpdateState(100, state + ": done");
            }
            catch (Exception e)
            {
                result.AddError(e.Message, e.StackTrace);
                Callback.UpdateState(-1, state + ": " + e.Message);
            }
            return result;
        }
    }
}
