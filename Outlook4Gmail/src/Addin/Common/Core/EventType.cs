/*
 * Numbers the three kinds of Outlook item events, starting at one.
 */
namespace Addin.Common.Core
{
    internal enum EventType
    {
        ItemAdd = 1,
        ItemChange = 2,
        ItemRemove = 3
    }
}
