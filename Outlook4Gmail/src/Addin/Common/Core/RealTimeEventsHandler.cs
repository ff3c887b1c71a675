using System.Collections.Generic;
using System.Linq;
using Addin.Common.Configuration;
using Microsoft.Office.Interop.Outlook;
using Outlook4Gmail.Communication;
using Outlook4Gmail.Factories.Outlook;
using Shared.Core;

namespace Addin.Common.Core
{
    /// <summary>
    /// While real-time update is on, sends each contact added, changed or removed in the default
    /// contacts folder, or in any folder below it, to the accounts bound to that folder.
    /// </summary>
    public static class RealTimeEventsHandler
    {
        private static bool isEnabled;
        private static bool isInitialized;
        /// <summary>
        /// The contact EntryIDs of each watched folder, by the folder's EntryID. ItemRemove names
        /// no item, so the removed ones are those that a folder no longer holds.
        /// </summary>
        private static readonly Dictionary<string, List<string>> contactIds = new Dictionary<string, List<string>>();
        /// <summary>
        /// Watched folders and their Items and Folders; their events stop once they are collected.
        /// </summary>
        private static readonly List<object> watchedObjects = new List<object>();

        /// <summary>
        /// Starts watching; a second call watches nothing twice.
        /// </summary>
        public static void Initialize()
        {
            if (isInitialized)
                return;
            isInitialized = true;
            Watch(OutlookFactory.DefaultContactsFolder);
        }

        /// <summary>
        /// Runs while the settings are being loaded, so it must not read Settings.Instance.
        /// </summary>
        public static void EnableRealtimeHandling(bool enable)
        {
            isEnabled = enable;
            if (enable)
                Initialize();
        }

        private static void Watch(MAPIFolder folder)
        {
            if (contactIds.ContainsKey(folder.EntryID))
                return;
            Items items = folder.Items;
            Folders folders = folder.Folders;
            contactIds[folder.EntryID] = GetContactIds(items);
            items.ItemAdd += (item) => OnItemEvent(EventType.ItemAdd, folder, item);
            items.ItemChange += (item) => OnItemEvent(EventType.ItemChange, folder, item);
            items.ItemRemove += () => Send(EventType.ItemRemove, folder, TakeRemovedIds(folder));
            // A new subfolder is watched as well.
            folders.FolderAdd += Watch;
            watchedObjects.AddRange(new object[] { folder, items, folders });

            foreach (MAPIFolder subfolder in folders)
            {
                Watch(subfolder);
            }
        }

        private static List<string> GetContactIds(Items items)
        {
            return items.OfType<ContactItem>().Select(x => x.EntryID).ToList();
        }

        private static List<string> TakeRemovedIds(MAPIFolder folder)
        {
            List<string> currentIds = GetContactIds(folder.Items);
            List<string> removedIds = contactIds[folder.EntryID].Except(currentIds).ToList();
            contactIds[folder.EntryID] = currentIds;
            return removedIds;
        }

        /// <summary>
        /// Items that are not contacts are left out.
        /// </summary>
        private static void OnItemEvent(EventType eventType, MAPIFolder folder, object item)
        {
            ContactItem contact = item as ContactItem;
            if (contact == null)
                return;
            if (eventType == EventType.ItemAdd)
                contactIds[folder.EntryID].Add(contact.EntryID);
            Send(eventType, folder, new List<string> { contact.EntryID });
        }

        /// <summary>
        /// The folder's contacts are tracked even while real-time is off; only sending stops.
        /// </summary>
        private static void Send(EventType eventType, MAPIFolder folder, List<string> ids)
        {
            if (!isEnabled || ids.Count == 0)
                return;

            foreach (GmailAccount account in Settings.Instance.GetCredentialsByFolderId(folder.EntryID))
            {
                switch (eventType)
                {
                    case EventType.ItemAdd:
                        SyncManager.AddContactToGmail(account, ids[0]);
                        break;
                    case EventType.ItemChange:
                        SyncManager.UpdateContact(account, ids[0]);
                        break;
                    case EventType.ItemRemove:
                        SyncManager.DeleteContactsFromGmail(account, ids);
                        break;
                }
            }
        }
    }
}
