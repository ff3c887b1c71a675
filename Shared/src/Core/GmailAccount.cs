/*
 * Credentials and target folder for one Gmail account, with an enabled flag. With no folder set,
 * FolderName reads Contacts and FolderPath is empty.
 */
namespace Shared.Core
{
    public class GmailAccount
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public ContactsFolderInfo Folder { get; set; }
        public bool IsEnabled { get; set; }

        public string FolderName
        {
            get
            {
                if (Folder != null)
                {
                    return Folder.Name;
                }
                return "Contacts";
            }
        }

        public string FolderPath
        {
            get
            {
                if (Folder != null)
                {
                    return Folder.FolderPath;
                }
                return "";
            }
        }

        public GmailAccount() { Username = Password = string.Empty; IsEnabled = false; Folder = null; }

        /// <summary>
        /// Leaves Folder null, so the folder properties return their fallbacks.
        /// </summary>
        public GmailAccount(string username, string password, bool enabled = false)
        {
            Username = username;
            Password = password;
            IsEnabled = enabled;
        }
    }
}
