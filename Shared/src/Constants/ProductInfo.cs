/*
 * Holds fixed support and version text and builds dialog titles from a shared caption prefix.
 */
namespace Shared.Constants
{
    public class ProductInfo
    {
        public static string EmailAddress = "support@vendor.example";
        public static string VersionNumber = "3.1 RC2";

        public static string DialogCaption = string.Format("Outlook4Gmail {0} - ", VersionNumber);
        public static string GenerateDialogCaption(string title = null)
        {
            if(string.IsNullOrEmpty(title))
            {
                // Drops the three-character trailing separator, so an empty title gives just the
                // name and version.
                return DialogCaption.Substring(0, DialogCaption.Length - 3);
            }
            return DialogCaption + title;
        }
    }
}
