/*
 * Options sent with each sync call; a fresh instance has SourceType GmailAccountOnly and
 * ConflictType ReplaceOutlook, which are the zero values.
 */
using Shared.Constants;


namespace CommunicationCore.Core
{
    public class SyncSettings
    {
        public EnumContactsSourceTypes SourceType { get; set; }
        public EnumConflictTypes ConflictType { get; set; }
        public string SettingsFolderPath { get; set; }
        public bool FilterContactsByEmail { get; set; }
        public bool FilterContactsByPhone { get; set; }
    }
}
