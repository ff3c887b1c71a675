/*
 * Plain data naming a contacts folder by path, display name and id.
 */
namespace Shared.Core
{
    public class ContactsFolderInfo
    {
        public string FolderPath;
        public string Name;
        public string Id;
    }
}
