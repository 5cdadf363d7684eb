using Newtonsoft.Json;

namespace BrataVik.DataStruct
{
    /// <summary>
    /// The message the add-in and the Act! plug-in exchange over TCP, as JSON (DataProcessor).
    /// </summary>
    public class ActDataObject
    {
        public Shared.Server.CommandType Command { get; set; }
        public string Username { get; set; }
        public string Domain { get; set; }
        public string[] Args { get; set; }

        public void SetActDataCommand(Shared.Server.CommandType command)
        {
            Command = command;
        }

        /// <summary>
        /// Takes the ids as the JSON array of strings the caller serialized.
        /// </summary>
        public void SetActIDs(string ids)
        {
            Args = JsonConvert.DeserializeObject<string[]>(ids);
        }
    }
}
