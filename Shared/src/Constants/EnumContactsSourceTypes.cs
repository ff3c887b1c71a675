namespace Shared.Constants
{
    /// <summary>
    /// The Description texts serve as option labels via EnumUtility.GetAllTexts.
    /// </summary>
    public enum EnumContactsSourceTypes
    {
        [Description("Gmail account only")]
        GmailAccountOnly = 0,
        [Description("Outlook only")]
        OutlookOnly = 1,
        [Description("Both Gmail accounts and Outlook")]
        BothGmailAndOutlook = 2,
        // One contact pushed on its own; no Description, so no option lists it.
        SingleContact = 3
    }
}
