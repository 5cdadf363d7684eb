namespace BrataVik.Shared.Server
{
    /// <summary>
    /// Base of the server messages.
    /// </summary>
    public abstract class ServerDtoBase
    {
    }
}
