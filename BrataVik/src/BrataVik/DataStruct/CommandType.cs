/*
 * Defines command kinds; Null comes first, so it is the default value.
 */
namespace BrataVik.DataStruct
{
    public enum CommandType
    {
        Null,
        GoToContact,
        LookupContacts,
    };

    
}
