using System;
using BrataVik.Shared.Server;
using Newtonsoft.Json;

namespace BrataVik.DataStruct
{
    public static class DataProcessor
    {
        /// <summary>
        /// create goto contact data for server
        /// </summary>
        /// <param name="ContactIDs">ActContact Ids</param>
        public static ActDataObject CreateGoToContactObject(string[] ContactIDs)
        {
            var o = new ActDataObject();
            // The "goto" request uses GoToContactByID, while the lookup below uses
            // LookupContact; keep the two command types distinct.
            o.Command = Shared.Server.CommandType.GoToContactByID;
            // User and domain are read from the current Windows session each call, so requests
            // always carry the caller's identity.
            o.Username = Environment.UserName;
            o.Domain = Environment.UserDomainName;
            // The array is assigned as given, not copied; null passes through unchanged.
            o.Args = ContactIDs;
            return o;
        }

        /// <summary>
        /// create lookup contact data for server
        /// </summary>
        /// <param name="ContactIDs">ActContact Ids</param>
        public static ActDataObject CreateLookupContactObject(string[] ContactIDs)
        {
            var o = new ActDataObject();
            o.Command = Shared.Server.CommandType.LookupContact;
            o.Username = Environment.UserName;
            o.Domain = Environment.UserDomainName;
            o.Args = ContactIDs;
            return o;
        }

        /// <summary>
        /// create open message data for server
        /// </summary>
        /// <param name="messageIds">outlook message entry ids</param>
        public static ActDataObject CreateOpenMessageObject(string[] messageIds)
        {
            var o = new ActDataObject();
            o.Command = Shared.Server.CommandType.OpenOutlookMailItem;
            o.Username = Environment.UserName;
            o.Domain = Environment.UserDomainName;
            o.Args = messageIds;
            return o;
        }

        /// <summary>
        /// deserialize data to object
        /// </summary>
        /// <param name="sData">JSON data</param>
        public static ActDataObject DeserializeData(string sData)
        {
            // Null or empty input returns a default object instead of null, so callers get a
            // non-null result for empty data.
            if (string.IsNullOrEmpty(sData))
            {
                return new ActDataObject();
            }

            // A JSON "null" literal yields null.
            return JsonConvert.DeserializeObject<ActDataObject>(sData);
        }

        /// <summary>
        /// serialize object to data
        /// </summary>
        /// <param name="obj">ActDataObject</param>
        public static string SerializeData(ActDataObject obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
