/*
 * Coordinates processes through named kernel objects. A mutex lets only one process run an action
 * at a time. Manual-reset events in the Global namespace, shared across sessions, pass start,
 * close and cancel signals between processes. Each event method opens or creates its event by
 * name, so the first caller creates it unsignaled.
 */
using System;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Shared.Managers
{
    public static class SynchronizationProcessesManager
    {
        #region Start actions methods

        public static bool RunSingletonAction(Action action, string mutexName)
        {
            bool result = false;

            using (var mutex = new Mutex(false, mutexName))
            {
                // Grants everyone full control, so processes under other accounts can open the
                // same mutex.
                var identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                var rule = new MutexAccessRule(identity, MutexRights.FullControl, AccessControlType.Allow);

                var securitySettings = new MutexSecurity();

                securitySettings.AddAccessRule(rule);
                mutex.SetAccessControl(securitySettings);

                bool hasHandle = false;

                try
                {
                    try
                    {
                        // A zero timeout never blocks: if another process holds the mutex, the
                        // action is skipped and false is returned.
                        hasHandle = mutex.WaitOne(0, false);

                        if (hasHandle)
                        {
                            action();
                            result = true;
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // The mutex was abandoned in another process,
                        // it still gets acquired, so the action runs
                        hasHandle = true;
                        action();
                        result = true;
                    }
                }
                finally
                {
                    // The mutex is released only when owned, and it is still released when the
                    // action throws, before the exception propagates.
                    if (hasHandle)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }


            return result;
        }

        public static bool IsMutexAlreadyCreated(string mutexName)
        {
            // True means another holder owned the mutex at that moment, not merely that it exists.
            return !RunSingletonAction(() => { }, mutexName);
        }
        #endregion

        #region Events methods

        /// <summary>
        /// The doubled braces yield literal braces, giving names such as Global\{OutlookGmailSync}.
        /// </summary>
        public static string SyncUtilityMutexName = string.Format("Global\\{{{0}}}", "OutlookGmailSync");
        public static string SyncUtilityStartedEventName = string.Format("Global\\{{{0}}}", "EventOutlookGmailSyncStarted");
        public static string CloseSyncUtilityEventName = string.Format("Global\\{{{0}}}", "EventOutlookGmailSyncCanFinish");
        public static string SyncCanceledEventName = string.Format("Global\\{{{0}}}", "EventOutlookGmailSyncSyncCanceled");

        public static void ResetEvent(string name)
        {
            using (EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset, name))
            {
                // If no other handle is open, the event is created here and vanishes on dispose,
                // so the reset only matters while another process keeps it open.
                handle.Reset();
            }
        }

        public static bool CheckIfEventSignaled(string name)
        {
            using (EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset, name))
            {
                // Reports the state without blocking, and because the event is manual-reset, the
                // check does not clear it.
                return handle.WaitOne(0);
            }
        }

        /// <summary>
        /// The handle stays open: it keeps the signaled event alive for a waiter that opens it
        /// only later, as the add-in does with the helper's started event.
        /// </summary>
        public static void FireEvent(string name)
        {
            EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset, name);
            // Manual reset keeps the event signaled for every waiter until ResetEvent is called.
            handle.Set();
        }

        public static void WaitForEvent(string name)
        {
            using (EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset, name))
            {
                // Blocks with no timeout until some process calls FireEvent on this name.
                handle.WaitOne();
            }
        }

        #endregion

        public static void StartThreadWithoutWait(Action action)
        {
            var newThread = new Thread(new ThreadStart(action));
            // The apartment state must be set before Start, and as a foreground thread it keeps
            // the process alive until it ends.
            newThread.SetApartmentState(ApartmentState.STA);
            newThread.Start();
        }
    }
}
