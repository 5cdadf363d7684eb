/*
 * Server data object that extends ServerDtoBase with one CommandType value.
 */
namespace BrataVik.Shared.Server
{
    public class CommandDto : ServerDtoBase
    {
        public CommandType CommandType { get; set; }
    }
}
