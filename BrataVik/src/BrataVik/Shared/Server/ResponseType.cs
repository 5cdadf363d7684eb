/*
 * Response outcomes; None, 0, is the value of an unset field.
 */
namespace BrataVik.Shared.Server
{
    public enum ResponseType
    {
        None,
        Success,
        Warning,
        Error
    }
}
