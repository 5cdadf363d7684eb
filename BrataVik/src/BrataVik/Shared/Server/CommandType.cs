/*
 * Command kinds take values in declaration order, None 0 through ACTCONTACT 12, so inserting a
 * member renumbers every later one.
 */
namespace BrataVik.Shared.Server
{
    public enum CommandType
    {
        None,
        OpenMessage,
        LookupContacts,
        GoToContact,
        LookupContact,
        LookupContactEmail,
        OpenOutlookMailItem,
        GoToContactByID,
        Data,
        Completed,
        Open,
        Search,
        ACTCONTACT
    }
}
