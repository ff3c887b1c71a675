/*
 * Ways to settle a conflict between the two sides; zero, ReplaceOutlook, is the default when
 * nothing is set.
 */
namespace Shared.Constants
{
    public enum EnumConflictTypes
    {
        [Description("Replace Outlook contacts with Gmail contacts")]
        ReplaceOutlook = 0,
        [Description("Leave Outlook contacts")]
        LeaveOutlook = 1,
        [Description("Save recently updated contacts")]
        SaveUpdates = 2
    }
}
