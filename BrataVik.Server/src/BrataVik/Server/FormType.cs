/*
 * Numbers the two form kinds: sending activities is 0 and sending contacts is 1.
 */
namespace BrataVik.Server
{
    public enum FormType
    {
        SendActivities = 0,
        SendContacts = 1
    }
}
