/*
 * Drives a separate sync utility process from the add-in over a local named pipe. Most static
 * operations build their own SyncManager, whose constructor starts the utility when its mutex is
 * absent, waits for its started event, and opens a duplex channel whose progress callbacks surface
 * as StatusCallbackRecieved. Service calls go through DoPipeCallWithReturnValue, which turns pipe
 * failures into errors on the result and shows any error in a message box. Progress handlers log
 * each state under a per-operation session id and treat a percent of 100 or -1 as the end of a
 * run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.ServiceModel;
using System.Runtime.InteropServices;
using Shared.Communication;
using Shared.Constants;
using Shared.Managers;
using System.Diagnostics;
using CommunicationCore.Core;
using Shared.Core;
using System.Windows.Forms;
using System.Linq;
using Addin.Common.Configuration;
using Addin.Common.Core;
using Addin.Common.Dialogs;

namespace Outlook4Gmail.Communication
{
    [ComVisible(true)]
	public class SyncManager
    {
        #region Public properties
        /// <summary>
        /// Service proxy created by the constructor; the static methods make every call through it
        /// inside DoPipeCallWithReturnValue, so communication failures come back as errors instead
        /// of exceptions.
        /// </summary>
        public ISyncManager Pipe;
        #endregion Public properties

		#region Instance variables
        /// <summary>
        /// Full path of the sync utility executable in the add-in's application folder; the
        /// constructor launches it only if this file exists.
        /// </summary>
        private string SyncUtilityPath
        {
            get
            {
                String fileName = "OutlookGmailSync.exe";
				return Path.Combine(Addin.Common.Configuration.Settings.ApplicationFolderPath, fileName);
            }
        }
        
        /// <summary>
        /// Callback object handed to the channel factory; the service's UpdateState calls land here
        /// and are forwarded to StatusCallbackRecieved.
        /// </summary>
        private CallbackReciever mCallbackReciever;
        
        /// <summary>
        /// Kept so that Cancel can abort the factory behind Pipe.
        /// </summary>
        private DuplexChannelFactory<ISyncManager> mPipeFactory;

        #endregion Instance variables


        public SyncManager()
        {
            // run sync utility
            if (SynchronizationProcessesManager.IsMutexAlreadyCreated(
                                        SynchronizationProcessesManager.SyncUtilityMutexName) == false
                && File.Exists(SyncUtilityPath))
            {
                // The mutex shows whether the utility already runs, so a second copy is not
                // started. After launching, the constructor blocks until the utility signals its
                // started event, and only then creates the channel. If the utility is not running
                // and the file is missing, nothing starts and later calls come back as "Service is
                // not found".
                Process p = new Process();
                ProcessStartInfo info = new ProcessStartInfo(SyncUtilityPath);
                p.StartInfo = info;
                p.Start();
                SynchronizationProcessesManager.WaitForEvent(SynchronizationProcessesManager.SyncUtilityStartedEventName);
            }

            

            // Create Callback Reciever
            mCallbackReciever = new CallbackReciever();

            // Forwarding goes through the instance event at the time of each callback, so handlers
            // attached to StatusCallbackRecieved after construction still receive progress.
            mCallbackReciever.Callback += new EventHandler<CallbackEventArgs>(delegate(Object s, CallbackEventArgs e)
            {
                if (StatusCallbackRecieved != null)
                    StatusCallbackRecieved(s, e);
            });
            
            NetNamedPipeBinding binding = new NetNamedPipeBinding();
            // Both timeouts are unbounded, so a long sync call never times out on the client side.
            binding.SendTimeout = TimeSpan.MaxValue;
            binding.ReceiveTimeout = TimeSpan.MaxValue;

            mPipeFactory = new DuplexChannelFactory<ISyncManager>(mCallbackReciever, binding, new EndpointAddress("net.pipe://localhost/" + ServiceName));
            Pipe = mPipeFactory.CreateChannel();
        }

        /// <summary>
        /// Runs one service call and always returns a result object: a fresh one if Pipe is null,
        /// otherwise the service's result. EndpointNotFoundException is caught before
        /// CommunicationException because it derives from it; both become errors on the result,
        /// while any other exception propagates and skips the message box.
        /// </summary>
        public ServiceReturnObject<T> DoPipeCallWithReturnValue<T>(Func<ServiceReturnObject<T>> action)
        {
            ServiceReturnObject<T> retVal = new ServiceReturnObject<T>();
            try
            {
                if (Pipe != null)
                    retVal = action();
            }
            catch (EndpointNotFoundException e)
            {
                retVal.AddError("Service is not found", e.StackTrace);
            }
            catch (CommunicationException e)
            {
                retVal.AddError("Service request failed(communication error).", e.StackTrace);
            }
            CheckResult(retVal);
            return retVal;
        }

        /// <summary>
        /// Shows the result's error text in a modal message box when HasError is set; otherwise
        /// does nothing.
        /// </summary>
        private void CheckResult<T>(ServiceReturnObject<T> result)
        {
            if (result.HasError)
                MessageBox.Show(result.ErrorString, ProductInfo.GenerateDialogCaption("Error"));
        }

        /// <summary>
        /// Aborts the factory inside the wrapper so a communication failure during the abort is
        /// shown, not thrown; the returned object is discarded.
        /// </summary>
        public void Cancel()
        {
            DoPipeCallWithReturnValue(() =>
                                          {
                                              if (mPipeFactory != null)
                                                  mPipeFactory.Abort();
                                              return new ServiceReturnObject<bool>();
                                          });
        }

        #region Static methods

        /// <summary>
        /// Pipe name shared with the utility, read by every constructor call.
        /// </summary>
        private static string ServiceName = "OutlookGmailSync";

		/// <summary>
		/// Syncs contacts for all active Google accounts, optionally offering a backup first;
		/// returns early with a message when no active account exists.
		/// </summary>
		public static void SyncContacts()
        {

            var credentials = Addin.Common.Configuration.Settings.Instance.GetActiveCredentials();
            if (credentials == null || credentials.Count == 0)
            {
                MessageBox.Show("Google account is not defined.\nPlease, define at least one Google account and enable it for synchronization.", ProductInfo.GenerateDialogCaption("Error"));
                return;
            }
            // Copied into locals because the service takes them by ref and may change them; they
            // are written back to settings after the call, unchanged if the call failed before the
            // service replied.
            var showDeleteContacts = Addin.Common.Configuration.Settings.Instance.ShowDeleteContacts;
            var deleteContactsResult = Addin.Common.Configuration.Settings.Instance.DeleteContactsResult;
            // One session id groups all progress messages of this run in the events log.
            string sessionId = Guid.NewGuid().ToString();

            // The sync is wrapped in an action so it can run either at once or as the callback
            // BackupContacts fires when its backup ends.
            Action syncAction = () =>
            {
                
                SyncManager syncMgr = new SyncManager();
                syncMgr.StatusCallbackRecieved += new EventHandler<CallbackEventArgs>(delegate(Object s, CallbackEventArgs e)
                {
                    EventsLogger.Instance.AddEvent(sessionId, e.State);
                    // Either 100 or -1 ends the run, and real-time handling goes back to the saved
                    // setting.
                    if (e.Percent == 100 || e.Percent == -1)
                        RealTimeEventsHandler.EnableRealtimeHandling(Addin.Common.Configuration.Settings.Instance.IsRealTimeUpdate);
                });
                var result = syncMgr.DoPipeCallWithReturnValue(() =>
                                                      {
                                                          // Real-time handling stays off from just before the
                                                          // call until the run ends or the call fails.
                                                          RealTimeEventsHandler.EnableRealtimeHandling(false);
                                                          return syncMgr.Pipe.SyncContacts(credentials, Addin.Common.Configuration.Settings.GetSyncSettings(), ref showDeleteContacts, ref deleteContactsResult);
                                                      });
                // A call that fails in the pipe brings no 100 or -1, so an error puts the setting back here.
                if (result.HasError)
                    RealTimeEventsHandler.EnableRealtimeHandling(Addin.Common.Configuration.Settings.Instance.IsRealTimeUpdate);
				Addin.Common.Configuration.Settings.Instance.ShowDeleteContacts = showDeleteContacts;
				Addin.Common.Configuration.Settings.Instance.DeleteContactsResult = deleteContactsResult;

            };

			// The backup prompt appears only when enabled in settings and the Outlook major
			// version is above 11. On OK the sync runs from the backup's completion callback, so
			// if the save dialog is cancelled no sync happens; the dialog's ShowAgain choice is
			// saved either way.
			if (Addin.Common.Configuration.Settings.Instance.ShowBackupDialogBeforeSync && Outlook4Gmail.Factories.Outlook.OutlookFactory.MajorVersion > 11)
			{
				BackupPromptDialog bd = new BackupPromptDialog();
				DialogResult dr = bd.ShowDialog();
                if (dr == DialogResult.OK)
					BackupContacts(syncAction);
        		else
        			syncAction();
				Addin.Common.Configuration.Settings.Instance.ShowBackupDialogBeforeSync = bd.ShowAgain;
			}
			else
				syncAction();
        }

        /// <summary>
        /// Uses a fresh manager with no progress handler; any error is both shown and returned.
        /// </summary>
        public static ServiceReturnObject<bool> CheckCredentials(string username, string password)
        {
            SyncManager syncMgr = new SyncManager();
            return syncMgr.DoPipeCallWithReturnValue(() => syncMgr.Pipe.CheckCredentials(username, password));
        }

        /// <summary>
        /// Pushes one Outlook contact to a single account; progress is only logged, with no
        /// real-time toggling.
        /// </summary>
        public static ServiceReturnObject<bool> AddContactToGmail(GmailAccount account, string contactId)
        {
            SyncManager syncMgr = new SyncManager();
            string sessionId = Guid.NewGuid().ToString();
            syncMgr.StatusCallbackRecieved += new EventHandler<CallbackEventArgs>(delegate(Object s, CallbackEventArgs e)
            {
                EventsLogger.Instance.AddEvent(sessionId, e.State);
            });
            return syncMgr.DoPipeCallWithReturnValue(() => syncMgr.Pipe.AddContactById(contactId, new List<GmailAccount>() { account},  Addin.Common.Configuration.Settings.GetSyncSettings()));
        }

    	public static ServiceReturnObject<bool> DeleteContactFromGmail(GmailAccount account, string contactId)
		{
			// Wraps the one id in a list; the delete-prompt settings round trip happens in
			// DeleteContactsFromGmail.
			return DeleteContactsFromGmail(account, new List<string>() { contactId });
		}

		public static ServiceReturnObject<bool> DeleteContactsFromGmail(GmailAccount account, List<string> contactsIds)
    	{
			SyncManager syncMgr = new SyncManager();
			// Same ref round trip as SyncContacts: the service may update the delete-prompt
			// choice, which is saved back after every call.
			var showDeleteContacts = Addin.Common.Configuration.Settings.Instance.ShowDeleteContacts;
			var deleteContactsResult = Addin.Common.Configuration.Settings.Instance.DeleteContactsResult;
			var result = syncMgr.DoPipeCallWithReturnValue(() => syncMgr.Pipe.DeleteContactsById(contactsIds, new List<GmailAccount> { account }, Addin.Common.Configuration.Settings.GetSyncSettings(),
				ref showDeleteContacts, ref deleteContactsResult));
			Addin.Common.Configuration.Settings.Instance.ShowDeleteContacts = showDeleteContacts;
			Addin.Common.Configuration.Settings.Instance.DeleteContactsResult = deleteContactsResult;
			return result;
    	}

    	public static ServiceReturnObject<bool> UpdateContact(GmailAccount account, string contactId)
        {
            SyncManager syncMgr = new SyncManager();
            string sessionId = Guid.NewGuid().ToString();
            syncMgr.StatusCallbackRecieved += new EventHandler<CallbackEventArgs>(delegate(Object s, CallbackEventArgs e)
            {
                EventsLogger.Instance.AddEvent(sessionId, e.State);
            });
            return syncMgr.DoPipeCallWithReturnValue(() =>
            {
            	// SourceType is set to SingleContact on the settings object sent with this
            	// request.
            	var settings = Addin.Common.Configuration.Settings.GetSyncSettings();
				settings.SourceType = EnumContactsSourceTypes.SingleContact;
				return syncMgr.Pipe.UpdateContactById(contactId, new List<GmailAccount>() { account }, settings);
            });
        }
        
        /// <summary>
        /// Acts only when the utility's mutex exists, so the constructor here never launches a
        /// utility just to shut it down. It calls Close on Pipe and then fires the close event for
        /// the utility.
        /// </summary>
        public static void ShutdownSyncApplication()
        {
            
            if (SynchronizationProcessesManager.IsMutexAlreadyCreated(SynchronizationProcessesManager.SyncUtilityMutexName))
            {
                SyncManager syncMgr = new SyncManager();
                syncMgr.DoPipeCallWithReturnValue(() =>
                                                      {
                                                          syncMgr.Pipe.Close();
                                                          return new ServiceReturnObject<bool>();
                                                      });
                SynchronizationProcessesManager.FireEvent(SynchronizationProcessesManager.CloseSyncUtilityEventName);
            }
        }

        /// <summary>
        /// Backs up the first active account's contacts to a zip the user picks. The callback runs
        /// at most once, because it is cleared after the first 100 or -1, and it never runs if no
        /// account exists or the dialog is cancelled.
        /// </summary>
        public static ServiceReturnObject<bool> BackupContacts(Action backupFinishedCallback = null)
        {
            ServiceReturnObject<bool> result = new ServiceReturnObject<bool>();
            var account = Addin.Common.Configuration.Settings.Instance.GetActiveCredentials().FirstOrDefault();
            if (account == null)
            {
                MessageBox.Show("Google account is not defined.\nPlease, define at least one Google account and enable it for synchronization.", ProductInfo.GenerateDialogCaption("Error"));
                return result;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "zip files (.zip)|*.zip";
            // The default name is contacts_backup, then _ and the folder name when a folder is
            // set, then _ and today's date as MM.dd.yyyy, e.g. contacts_backup_Friends_<date>.zip.
            dlg.FileName = string.Format("contacts_backup{0}_{1}.zip", account.Folder == null ? "" : "_" + account.Folder.Name, DateTime.Now.Date.ToString("MM.dd.yyyy"));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string sessionId = Guid.NewGuid().ToString();
                SyncManager syncMgr = new SyncManager();
                syncMgr.StatusCallbackRecieved += new EventHandler<CallbackEventArgs>(delegate(Object s, CallbackEventArgs e)
                {
                    EventsLogger.Instance.AddEvent(sessionId, e.State);
                    if (e.Percent == 100 || e.Percent == -1)
                    {
                        if (backupFinishedCallback != null)
                        {
                            backupFinishedCallback();
                            backupFinishedCallback = null;
                        }
                    }
                });
                result = syncMgr.DoPipeCallWithReturnValue(() => syncMgr.Pipe.BackupContacts(dlg.FileName, account.Folder, Addin.Common.Configuration.Settings.GetSyncSettings()));
            }
            return result;
        }

        /// <summary>
        /// Restores the first active account's contacts from a chosen zip. Real-time handling is
        /// off from the call until the run ends, or is restored at once if the call fails.
        /// </summary>
        public static ServiceReturnObject<bool> RestoreContacts()
        {
            ServiceReturnObject<bool> result = new ServiceReturnObject<bool>();
            var account = Addin.Common.Configuration.Settings.Instance.GetActiveCredentials().FirstOrDefault();
            if (account == null)
            {
                MessageBox.Show("Google account is not defined.\nPlease, define at least one Google account and enable it for synchronization.", ProductInfo.GenerateDialogCaption("Error"));
                return result;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.Filter = "zip files (.zip)|*.zip";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string sessionId = Guid.NewGuid().ToString();
                SyncManager syncMgr = new SyncManager();
                syncMgr.StatusCallbackRecieved += new EventHandler<CallbackEventArgs>(delegate(Object s, CallbackEventArgs e)
                {
                    EventsLogger.Instance.AddEvent(sessionId, e.State);
                    if (e.Percent == 100 || e.Percent == -1)
                    {
                        RealTimeEventsHandler.EnableRealtimeHandling(Addin.Common.Configuration.Settings.Instance.IsRealTimeUpdate);
                    }
                });
                result = syncMgr.DoPipeCallWithReturnValue(() =>
															 {
																 RealTimeEventsHandler.EnableRealtimeHandling(false);
																 return syncMgr.Pipe.RestoreContacts(dlg.FileName, account.Folder, Addin.Common.Configuration.Settings.GetSyncSettings());
															 });
                if (result.HasError)
                    RealTimeEventsHandler.EnableRealtimeHandling(Addin.Common.Configuration.Settings.Instance.IsRealTimeUpdate);
            }
            return result;
        }
        #endregion Static methods

        #region Events
        /// <summary>
        /// Private, so only this class's own methods can subscribe; raised for each progress
        /// callback from the service.
        /// </summary>
        private event EventHandler<CallbackEventArgs> StatusCallbackRecieved;
        #endregion
    }
}
