/*
 * Names the two contact sides, with labels readable through EnumUtility.GetAllTexts.
 */
namespace Shared.Constants
{
    public enum ContactType
    {
        [Description("Gmail")]
        Gmail = 1,
        [Description("Outlook")]
        Outlook = 2
    }
}
