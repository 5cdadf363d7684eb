/*
 * Mirrors Act activities into the Outlook calendar and finds Outlook items by the Act ID stored in
 * the "_Outlook_Generated" user property. SendActivityToOutlook uses GetActivityInOutlookById to
 * choose between updating a matched appointment and creating a new tagged one, then deletes, skips
 * or rewrites it. The mail lookups search a folder tree depth-first with Find, and
 * GetContactInOutlookById applies the same property filter to the default Contacts folder. The
 * remaining helpers read Act contact fields by name and compare edit dates, and most paths release
 * the Outlook COM objects they obtain through OutlookHelper.
 */
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Linq;
using DevExpress.XtraRichEdit;
using Act.Framework;
using System.Runtime.InteropServices;
using System.Text;

namespace BrataVik.Shared
{
   public sealed partial class SyncEngine
   {
      public void SendActivityToOutlook(Activity activity, bool syncNewOnly)
      {
         AppointmentItem item = null;
         DateTime start = DateTime.Now;
         DateTime end = DateTime.Now;
         bool exists;

         // An activity with neither time gets a 14-day window centred on its scheduled date; for
         // scheduled day D, the start is D−7 and the end is D+7.
         if (activity.HasStartTime || activity.HasEndTime)
         {
            start = activity.StartTime;
            end = activity.EndTime;
         }
         else
         {
            start = activity.ScheduledDate - TimeSpan.FromDays(7);
            end = activity.ScheduledDate + TimeSpan.FromDays(7);
         } // if

         item = GetActivityInOutlookById(activity.ID);
         exists = false;

         if (item != null)
         {
            exists = true;

            // With syncNewOnly, an existing match is left untouched and the method ends here.
            if (syncNewOnly)
               return;
         }
         else
         {
            // new item - not matched. init from scratch
            item = OutlookApp.CreateItem(OlItemType.olAppointmentItem) as AppointmentItem;
            // Tagging the new item with the activity ID is what lets GetActivityInOutlookById
            // match it on later syncs.
            item.UserProperties.Add("_Outlook_Generated", OlUserPropertyType.olText, System.Type.Missing, System.Type.Missing).Value = activity.ID.ToString();
         } // if

         // A cleared or deleted activity removes the Outlook item and stops, so none of the fields
         // below are written.
         if (activity.IsCleared || activity.IsDeleted)
         {
            item.Delete();
            OutlookHelper.ReleaseComObject(item);
            return;
         } // if

         // the Outlook item was changed after the activity
         if (item.LastModificationTime > activity.EditDate && exists)
         {
            Logger.Default.Log(activity.Regarding + "", LogLevel.WARNING);
            return;
         } // if

         // Past the edit-date check, the Act activity overwrites time, body, subject, location and
         // attendees on every sync.
         item.Start = start;
         item.End = end;
         item.AllDayEvent = activity.IsTimeless;

         // Reminder fields are only set when the item is created, so later syncs keep whatever
         // reminder the Outlook item then has.
         if (!exists)
         {
            item.ReminderSet = activity.IsAlarmed;

            if (item.ReminderSet)
               item.ReminderMinutesBeforeStart = activity.AlarmLeadMinutes;
         } // if

         // Existing recipients are removed so the attendee list is rebuilt from the activity each
         // time rather than appended to. They are listed first, as each Delete shifts the rest.
         if (item.Recipients.Count > 0)
         {
            foreach (Recipient recipient in item.Recipients.Cast<Recipient>().ToList())
               recipient.Delete();
         } // if

         // The prefix test picks how Details is written: converted through ConvertHtmlToRtf into
         // RTFBody, stored directly as ANSI RTF bytes, or set as plain Body text.
         if (activity.Details.StartsWith(""))
            SetRtfBody(item, activity.Details);
         else if (activity.Details.StartsWith(""))
            item.RTFBody = Encoding.Default.GetBytes(activity.Details);
         else
            item.Body = activity.Details;

         item.Subject = activity.Regarding;
         item.Location = activity.Location;
         // Marked as a non-meeting, so the recipients added below are listed on the appointment;
         // Save stores it and nothing is sent.
         item.MeetingStatus = OlMeetingStatus.olNonMeeting;

         if (activity.Contacts != null)
         {
            // add activity attendees
            foreach (ActivityContact contact in activity.Contacts)
               item.Recipients.Add(contact.ToString() + "" + contact.EmailAddress + "").Type = (int)OlMeetingRecipientType.olRequired;
         } // if

         // done all
         item.Save();

         Logger.Default.Log("" + item.EntryID);

         OutlookHelper.ReleaseComObject(item);
      }

      /// <summary>
      /// Loads the HTML into a DevExpress RichEditControl and reads back its RTF. The control is
      /// disposed in the finally block even if loading fails, and the cast means a non-string
      /// argument throws instead of returning.
      /// </summary>
      static string ConvertHtmlToRtf(object html)
      {
         RichEditControl rtf = null;
         string result = "";

         try
         {
            rtf = new RichEditControl();
            // The text is cleared before the HTML is assigned, so the RTF holds only the converted
            // content.
            rtf.Text = "";
            rtf.HtmlText = (string)html;
            result = rtf.RtfText;
         }
         finally
         {
            if (rtf != null)
            {
               rtf.Dispose();
            }
         }

         return result;
      }

      private void SetRtfBody(AppointmentItem item, string html)
      {
         // RTFBody takes a byte array; the converted RTF string is encoded as ANSI before
         // assignment.
         item.RTFBody = Encoding.Default.GetBytes(ConvertHtmlToRtf(html));
      }

      /// <summary>
      /// Gets the activity in outlook by identifier.
      /// </summary>
      ///
      /// <param name="id">   The identifier. </param>
      ///
      /// <returns>
      ///    null if it fails, else the activity in outlook by identifier.
      /// </returns>

      public AppointmentItem GetActivityInOutlookById(Guid id)
      {
         try
         {
            var ns = OutlookApp.GetNamespace("MAPI");
            var folder = ns.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
            var items = folder.Items;

            // IncludeRecurrences is set before Restrict so the filtered set also covers recurring
            // appointments.
            items.IncludeRecurrences = true;
            string filter = string.Format("[_Outlook_Generated] = \"{0}\"", id);

            // The Jet-style filter compares the user property with the GUID text, so only items
            // tagged by SendActivityToOutlook match.
            Items found = items.Restrict(filter);

            if (found != null)
            {
               // Only the first match is used; any further items carrying the same ID are ignored.
               foreach (AppointmentItem result in found)
               {
                  Logger.Default.Log("SyncEngine.GetActivityInOutlookById " + result.EntryID + ":" + result.Start);
                  return result;
               }
            }

            // cleanup
            if (found != null)
               OutlookHelper.ReleaseComObject(found);

            OutlookHelper.ReleaseComObject(items);
            OutlookHelper.ReleaseComObject(folder);
            OutlookHelper.ReleaseComObject(ns);
         }
         catch { }

         // Reached when nothing matches or when any exception was swallowed by the empty catch.
         return null;
      }

      /// <summary>
      /// Gets the activity folder.
      /// </summary>
      ///
      /// <param name="folder">   The Folder to process. </param>
      /// <param name="name">     The name. </param>
      ///
      /// <returns>
      ///    The activity folder.
      /// </returns>

      private Folder GetActivityFolder(Folder folder, string name)
      {
         try
         {
            // The Folders indexer throws for a name that is not there; the catch turns that into a
            // null result.
            return folder.Folders[name] as Folder;
         }
         catch (System.Exception)
         {
            return null;
         }
      }

      /// <summary>
      /// Depth-first: the folder itself is checked first, then each subfolder recursively, and the
      /// first hit wins. An exception inside one branch is logged and gives null for that branch
      /// only, so the caller goes on to the next sibling folder.
      /// </summary>
      private MailItem FindActivityMailInFolders(Folder folder, string id)
      {
         try
         {
            MailItem mail = GetActivityMailInOutlook(folder, id);

            if (mail != null)
               return mail;

            foreach (Folder subFolder in folder.Folders)
            {
               mail = FindActivityMailInFolders(subFolder, id);

               if (mail != null)
                  return mail;
            }
         }
         catch (System.Exception ex)
         {
            mLogger.Log("Unable to retrieve mail item from " + folder.FolderPath + ": " + ex, LogLevel.ERROR);
         }

         return null;
      }

      private MailItem GetActivityMailInOutlook(Folder folder, string id)
      {
         Items items = folder.Items;
         string filter = "[_Outlook_Generated] = '" + id + "'";

         try
         {
            // Find returns the first match; an item that is not a MailItem becomes null through
            // the as cast and the search continues elsewhere.
            MailItem result = items.Find(filter) as MailItem;
            if (result != null)
            {
               mLogger.Log("Found match for " + result.Subject + " in " + folder.FolderPath);
               return result;
            }
         } catch (System.Exception exception)
         {
            mLogger.Log("Unable to retrieve mail item from " + folder.FolderPath + ": " + exception.ToString(), LogLevel.ERROR);
         }
         finally
         {
            // The Items collection is released in finally, whether a match was returned, nothing
            // was found or an error was logged.
            if (items != null)
               OutlookHelper.ReleaseComObject(items);
         }

         return null;
      }

      public bool IsAfterEditDate(Contact x, ContactFieldDescriptor fdEditDate, DateTime originalLastSync)
      {
         // Strictly greater: an edit exactly at the last sync time does not count as newer. The
         // cast requires the field to hold a DateTime.
         return (DateTime)fdEditDate.GetValue(x) > originalLastSync;
      }

      /// <summary>
      /// Searches the contact for the first named field.
      /// </summary>
      ///
      /// <param name="contact">     The Contact to process. </param>
      /// <param name="fieldName">   The name. </param>
      /// <param name="framework">   The app. </param>

      private string GetContactFieldValue(Contact contact, string fieldName, ActFramework framework)
      {
         // An empty field name yields "", while an unknown field or a null value yields null, so
         // callers can tell these cases apart.
         if (string.IsNullOrEmpty(fieldName))
            return "";

         // The descriptor list is fetched again on every call and searched for an exact,
         // case-sensitive name match.
         var desc = framework.Contacts.GetContactFieldDescriptors().FirstOrDefault(cfd => cfd.Name == fieldName);

         if (desc == null)
            return null;

         object value = desc.GetValue(contact);

         return value == null ? null : value.ToString();
      }

      /// <summary>
      /// Gets the contact in outlook by identifier.
      /// </summary>
      ///
      /// <param name="id">   The identifier. </param>
      ///
      /// <returns>
      ///    The contact in outlook by identifier.
      /// </returns>

      public ContactItem GetContactInOutlookById(Guid id)
      {
         // Declared outside the try so the finally block can release whatever was obtained before
         // an error.
         NameSpace ns = null;
         MAPIFolder folder = null;
         Items items = null;

         try
         {
            ns = OutlookApp.GetNamespace("MAPI");

            folder = ns.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

            items = folder.Items;

            // Same user-property filter as the calendar lookup, written with single quotes around
            // the GUID.
            string filter = "[_Outlook_Generated] = '" + id.ToString() + "'";

            // The first matching contact is returned from inside the loop; the finally block still
            // releases items, folder and namespace, but not the returned contact.
            foreach (ContactItem result in items.Restrict(filter))
            {
               Logger.Default.Log("SyncEngine.GetContactInOutlookById -> " + result.EntryID);
               return result;
            }
         }
         catch (System.Exception ex)
         {
            Logger.Default.Log(ex.ToString(), LogLevel.ERROR);
         }
         finally
         {
            if (items != null)
            {
               OutlookHelper.ReleaseComObject(items);
            }

            if (folder != null)
            {
               OutlookHelper.ReleaseComObject(folder);
            }

            if (ns != null)
            {
               OutlookHelper.ReleaseComObject(ns);
            }
         }

         // Reached when no contact matches or an exception was logged.
         return null;
      }
   } // SyncEngine
} // BrataVik
