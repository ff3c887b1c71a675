/*
 * Session-bound service contract for syncing contacts between Gmail accounts and Outlook, with
 * backup, restore, credential checks and single-contact add, update and delete. Each call returns
 * a ServiceReturnObject, so errors come back as data instead of faults. Progress comes back
 * through the IStateCallback callback on the same session.
 */
using System.ServiceModel;

namespace Shared.Communication
{
    using System.Collections.Generic;
    using Shared.Core;
    using CommunicationCore.Core;

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IStateCallback))]
    public interface ISyncManager
    {
        [OperationContract]
        ServiceReturnObject<bool> SyncContacts(List<GmailAccount> credentials, SyncSettings settings, ref bool showDeleteDialog, ref bool deleteDialogresult);

        [OperationContract]
        ServiceReturnObject<bool> CheckCredentials(string username, string password);

        [OperationContract]
        void Close();

        [OperationContract]
        ServiceReturnObject<bool> DeleteContactsById(List<string> contactsIds, List<GmailAccount> credentials, SyncSettings settings, ref bool showDeleteDialog, ref bool deleteDialogresult);

        [OperationContract]
        ServiceReturnObject<bool> AddContactById(string contactId, List<GmailAccount> credentials, SyncSettings settings);

        [OperationContract]
        ServiceReturnObject<bool> UpdateContactById(string contactId, List<GmailAccount> credentials, SyncSettings settings);

        [OperationContract]
        ServiceReturnObject<bool> BackupContacts(string fileName, ContactsFolderInfo folder, SyncSettings settings);

        [OperationContract]
        ServiceReturnObject<bool> RestoreContacts(string fileName, ContactsFolderInfo folder, SyncSettings settings);
    }
}
