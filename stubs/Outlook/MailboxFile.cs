// Stand-in for Outlook's store on disk: the mailbox file the in-memory Outlook loads at start, and
// the form in which SaveAs writes an item (JSON in both). A mailbox file:
//
// { "Accounts": [ { "DisplayName": "Me", "SmtpAddress": "me@example.com", "UserName": "me",
//                   "AddressEntry": <entry, optional> } ],
//   "Folders": { "Inbox": [ <item> ], "Sent Items": [], "Drafts": [], "Calendar": [],
//                "Contacts": [], "Tasks": [] } }
//
// <item>: the item's properties by name ("Subject", "Body", "Start", "FullName", "UnRead",
//   "SentOn", "MessageClass"...), and "EntryID", "Sender": <entry>, "Recipients": [ { "Name",
//   "Address" (none: not resolved), "AddressType" ("SMTP" or "EX"), "Type" (1 To / required...),
//   "Properties" } ], "Attachments": [ { "FileName", "Type" (1 by value, 5 item, 6 OLE),
//   "Content" (base64) or "Path" } ], "UserProperties": [ { "Name", "Value" } ] (text),
//   "Properties": { "<MAPI schema name>": value }.
// <entry>: { "Name", "Address", "Type" ("SMTP" or "EX"), "Properties" }; an Exchange entry's SMTP
//   address is its "http://schemas.microsoft.com/mapi/proptag/0x39FE001E" property.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;

namespace OutlookStandIn
{
    public static class Mailbox
    {
        public static void Load(OutlookNameSpace session, string path)
        {
            JObject file = JObject.Parse(File.ReadAllText(path));
            foreach (JObject account in file["Accounts"] ?? new JArray())
            {
                session.Accounts.Add(new OutlookAccount((string)account["DisplayName"], (string)account["SmtpAddress"], (string)account["UserName"],
                    account["AddressEntry"] is JObject entry ? ReadEntry(entry) : null));
            }
            foreach (JProperty folder in (file["Folders"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                OutlookFolder target = session.Folders.FirstOrDefault(f => string.Equals(f.Name, folder.Name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidDataException("The mailbox has no folder \"" + folder.Name + "\".");
                foreach (JObject item in folder.Value)
                {
                    target.Add(ReadItem(session, target.ItemClass, item));
                }
            }
        }

        internal static COMException Error(string message) => new COMException(message);

        internal static OutlookItem ReadItem(OutlookNameSpace session, Type itemClass, JObject json)
        {
            var item = (OutlookItem)Activator.CreateInstance(itemClass, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { session }, null);
            foreach (JProperty p in json.Properties())
            {
                switch (p.Name)
                {
                    case "EntryID":
                        item.EntryID = (string)p.Value;
                        break;
                    case "Sender":
                        ((OutlookMail)item).Sender = ReadEntry((JObject)p.Value);
                        break;
                    case "Recipients":
                        foreach (JObject r in p.Value)
                        {
                            int type = (int?)r["Type"] ?? 1;
                            if (r["Address"] == null)
                            {
                                item.Recipients.Add((string)r["Name"]).Type = type;
                                continue;
                            }
                            var entry = new OutlookAddressEntry((string)r["Name"], (string)r["Address"], (string)r["AddressType"] ?? "SMTP");
                            OutlookRecipient recipient = item.Recipients.Add(entry, type);
                            ReadProperties(r["Properties"], entry.PropertyAccessor);
                            ReadProperties(r["Properties"], recipient.PropertyAccessor);
                        }
                        break;
                    case "Attachments":
                        foreach (JObject a in p.Value)
                        {
                            byte[] content = a["Path"] != null ? File.ReadAllBytes((string)a["Path"]) : Convert.FromBase64String((string)a["Content"] ?? "");
                            item.Attachments.Add((string)a["FileName"] ?? Path.GetFileName((string)a["Path"]), content, a["Type"]?.ToObject<OlAttachmentType>() ?? OlAttachmentType.olByValue);
                        }
                        break;
                    case "UserProperties":
                        foreach (JObject u in p.Value)
                        {
                            item.UserProperties.Add((string)u["Name"], OlUserPropertyType.olText).Value = Plain(u["Value"]);
                        }
                        break;
                    case "Properties":
                        ReadProperties(p.Value, item.PropertyAccessor);
                        break;
                    default:
                        PropertyInfo property = item.GetType().GetProperty(p.Name, ItemFilter.Lookup);
                        if (property == null || !(ItemFilter.IsSimple(property.PropertyType) || property.PropertyType == typeof(object)))
                            throw new InvalidDataException("An item has no property \"" + p.Name + "\".");
                        object value = property.PropertyType == typeof(object) ? Plain(p.Value) : p.Value.ToObject(property.PropertyType);
                        if (property.GetSetMethod() != null) property.SetValue(item, value);
                        else item.SetField(property.Name, value);
                        break;
                }
            }
            return item;
        }

        internal static JObject Write(OutlookItem item)
        {
            var json = new JObject();
            if (item.EntryID != null) json["EntryID"] = item.EntryID;
            foreach (var field in item.Fields)
            {
                json[field.Key] = field.Value == null ? JValue.CreateNull() : JToken.FromObject(field.Value);
            }
            if (item is OutlookMail mail && mail.Sender is OutlookAddressEntry sender) json["Sender"] = WriteEntry(sender);
            json["Recipients"] = new JArray(item.Recipients.Cast<OutlookRecipient>().Select(r => new JObject
            {
                ["Name"] = r.Name,
                ["Address"] = r.Address,
                ["AddressType"] = r.Entry?.Type,
                ["Type"] = r.Type,
                ["Properties"] = WriteProperties(r.PropertyAccessor)
            }));
            json["Attachments"] = new JArray(item.Attachments.Cast<OutlookAttachment>().Select(a => new JObject
            {
                ["FileName"] = a.FileName,
                ["Type"] = (int)a.Type,
                ["Content"] = Convert.ToBase64String(a.Content)
            }));
            json["UserProperties"] = new JArray(item.UserProperties.Cast<OutlookUserProperty>().Select(u => new JObject
            {
                ["Name"] = u.Name,
                ["Value"] = u.Value == null ? JValue.CreateNull() : JToken.FromObject(u.Value)
            }));
            json["Properties"] = WriteProperties(item.PropertyAccessor);
            return json;
        }

        private static OutlookAddressEntry ReadEntry(JObject json)
        {
            var entry = new OutlookAddressEntry((string)json["Name"], (string)json["Address"], (string)json["Type"] ?? "SMTP");
            ReadProperties(json["Properties"], entry.PropertyAccessor);
            return entry;
        }

        private static JObject WriteEntry(OutlookAddressEntry entry)
        {
            return new JObject { ["Name"] = entry.Name, ["Address"] = entry.Address, ["Type"] = entry.Type, ["Properties"] = WriteProperties(entry.PropertyAccessor) };
        }

        private static void ReadProperties(JToken json, OutlookPropertyAccessor accessor)
        {
            foreach (JProperty p in (json as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                accessor.SetProperty(p.Name, Plain(p.Value));
            }
        }

        private static JObject WriteProperties(OutlookPropertyAccessor accessor)
        {
            var json = new JObject();
            foreach (var p in accessor.All)
            {
                json[p.Key] = p.Value == null ? JValue.CreateNull() : JToken.FromObject(p.Value);
            }
            return json;
        }

        // A JSON value as the CLR value MAPI would hold: whole numbers as int where they fit.
        private static object Plain(JToken token)
        {
            object value = (token as JValue)?.Value;
            return value is long l && l >= int.MinValue && l <= int.MaxValue ? (int)l : value;
        }
    }
}
