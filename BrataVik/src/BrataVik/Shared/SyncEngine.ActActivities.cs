/*
 * Moves activity data between Act and an outside calendar in both directions.
 * CreateOrUpdateActivity writes incoming data into Act, either by updating an existing activity
 * found by its ID or by creating a new one. GetContacts turns each attendee address into Act
 * contacts. ActivitySyncActToOutlook reads the current user's Act activities in a date range and
 * hands the one-time ones to SendActivityToOutlook. All of these work through the shared
 * mActFramework connection and mLogger.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Lookups;
using Act.Shared.Collections;

namespace BrataVik.Shared
{

  public sealed partial class SyncEngine
  {
    /// <summary>
    /// Returns the ID of the Act activity that now holds the data. This is the existing activity if
    /// it was kept or updated, and otherwise a newly created one. Guid.Empty, or an ID that matches
    /// nothing, goes straight to creation.
    /// </summary>
    public Guid CreateOrUpdateActivity(ActivityFieldData a, Guid activityId)
    {
      ActivityTemplate activity = null;
      if (activityId != Guid.Empty)
      {
        var existingActivity = mActFramework.Activities.GetActivityListFromIDs(new Guid[] { activityId });
        if (existingActivity != null && existingActivity.Count > 0)
        {
          var existing = (Activity)existingActivity[0];
          // The activity was changed more recently in Act, keep it as it is
          if (existing.EditDate > a.ModifiedDate)
          {
            mLogger.Log(a.Regarding + ": the activity is newer in Act and is not updated.", LogLevel.WARNING);
            return existing.ActivityID;
          }

          // A cleared or recurring activity skips this block and a new activity is created below,
          // so the returned ID then differs from activityId.
          if (!existing.IsCleared && !existing.IsRecurring)
          {
            // The set removes duplicates, so a contact matched through two addresses or two email
            // fields is added only once.
            var existingAttendeeIDs = new HashSet<Guid>();
            existing.CalendarDelegateGrantor = mActFramework.CalendarDelegates.GetCalendarDelegateGrantor(mActFramework.CurrentUser.ID);
            existing.StartTime = a.StartTime;
            existing.EndTime = a.EndTime;
            existing.IsTimeless = a.IsTimeless;
            existing.Regarding = a.Regarding;
            existing.Details = a.Details;
            existing.Location = a.Location;
            existing.Duration = a.Duration;

            // Attendees
            foreach (var address in a.Recipients)
            {
              if (!string.IsNullOrEmpty(address))
              {
                var contacts = GetContacts(address);
                if (contacts != null)
                {
                  foreach (Contact contact in contacts)
                    existingAttendeeIDs.Add(contact.ID);
                }
              }
            }
            // If no address resolves to a contact, the current user's own contact becomes the only
            // attendee added.
            if (existingAttendeeIDs.Count == 0)
              existing.Contacts.Add(mActFramework.CurrentUser.Contact);
            else
            {
              foreach (var id in existingAttendeeIDs)
                existing.Contacts.Add(mActFramework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { id })[0]);
            }

            // The priority is matched by exact name, and FirstOrDefault yields null when no name
            // matches.
            existing.Priority = mActFramework.Activities.GetActivityPriorities(true).FirstOrDefault(p => p.Name == a.Priority);
            existing.IsPrivate = a.IsPrivate;
            mLogger.Log("Saving activity.");
            existing.Update();
            return existing.ActivityID;
          }

          mLogger.Log("The existing activity cannot be updated, a new activity is created.");
        }
      }

      // Prepare properties
      activity = mActFramework.Activities.CreateActivityTemplate();
      var attendeeIDs = new HashSet<Guid>();
      activity.CalendarDelegateGrantor = mActFramework.CalendarDelegates.GetCalendarDelegateGrantor(mActFramework.CurrentUser.ID);
      activity.StartTime = a.StartTime;
      activity.EndTime = a.EndTime;
      activity.IsTimeless = a.IsTimeless;
      activity.Regarding = a.Regarding;
      activity.Details = a.Details;
      activity.Location = a.Location;

      // Attendees
      foreach (var address in a.Recipients)
      {
        if (!string.IsNullOrEmpty(address))
        {
          var contacts = GetContacts(address);
          if (contacts != null)
          {
            foreach (Contact contact in contacts)
              attendeeIDs.Add(contact.ID);
          }
        }
      }
      if (attendeeIDs.Count == 0)
        activity.Contacts.Add(mActFramework.CurrentUser.Contact);
      else
      {
        foreach (var id in attendeeIDs)
          activity.Contacts.Add(mActFramework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { id })[0]);
      }

      activity.Priority = mActFramework.Activities.GetActivityPriorities(true).FirstOrDefault(p => p.Name == a.Priority);
      activity.IsPrivate = a.IsPrivate;

      // The type is resolved in order: first by the converted name, then the standard Meeting type
      // for "Meeting", and otherwise the first type Act lists. For example, an unknown "Call" gets
      // that first listed type.
      var type = mActFramework.Activities.GetActivityType(ToString(a.ActivityType));
      if (type == null)
      {
        if (a.ActivityType == "Meeting")
          type = mActFramework.Activities.GetActivityType(StandardActivityType.Meeting);
        else
          type = mActFramework.Activities.GetActivityTypes()[0];
      }
      activity.ActivityType = type;

      // Save activity
      mLogger.Log("Saving activity.");
      activity.Update();
      mLogger.Log("Activity saved.");
      // The saved activity is reloaded by its new ID only so that a failed reload is logged. The
      // ID is returned either way.
      try
      {
        var savedActivity = mActFramework.Activities.GetActivityListFromIDs(new Guid[] { activity.ID })[0];
      }
      catch
      {
        mLogger.Log("The saved activity could not be loaded again.", LogLevel.ERROR);
      }
      return activity.ID;
    }

    /// <summary>
    /// Returns null for a null or empty address. Otherwise it returns the contacts whose email-type
    /// fields equal the address exactly.
    /// </summary>
    private ContactList GetContacts(string email)
    {
      if (string.IsNullOrEmpty(email))
        return null;

      // Search the address in every e-mail field of the contacts
      var criteria = new List<Criteria>();
      ContactFieldDescriptor[] fields = mActFramework.Contacts.GetContactFieldDescriptors();
      for (int i = 0; i < fields.Length; i++)
      {
        var field = fields[i];
        if (field.ACTFieldType == FieldDataType.Email)
          criteria.Add(new Criteria(LogicalOperator.Or, 0, 0, mActFramework.Lookups.GetCriteriaColumn(field), OperatorEnum.EqualTo, email));
      }
      // The last criterion's operator becomes End to close the chain. For example, three email
      // fields give Or, Or, End.
      criteria[criteria.Count - 1].LogicalOperator = LogicalOperator.End;
      return mActFramework.Lookups.LookupContactsReplace(criteria.ToArray(), true, true).GetContacts(new SortCriteria[0]);
    }

    public void ActivitySyncActToOutlook(DateTime fromDate, DateTime toDate, string activityType, bool syncNewOnly, CancellationToken ct, Action<int> progressCallback)
    {
      mLogger.Log("-----------------------------------------" + Environment.NewLine +
                          "Synchronizing Act --> Outlook" + Environment.NewLine +
                          "-----------------------------------------" + Environment.NewLine);
      mLogger.Log($"From date: {fromDate}");
      mLogger.Log($"To date: {toDate}");

      // A static text filter limits the results to activities tied to the current user's ID.
      var acts = new IActivityFilterCriteria[] { new ActivityStaticTextFilterCriteria($"?aus_person_id='{mActFramework.CurrentUser.ID}'") };
      var resultTable = mActFramework.Activities.GetTaskListItems(null, acts.ToArray(), fromDate, toDate, FirstInstanceRestriction.ActivityOnly, true);
      if (resultTable == null)
        return;
        int progress = 0;
      // The progress count covers every visited activity, including recurring ones that are
      // skipped, so the callback receives 1, 2, 3 and so on in loop order.
      foreach (Activity activity in resultTable)
      {
        // Cancellation is checked before each activity. Activities sent before that point are not
        // rolled back.
        if (ct.IsCancellationRequested)
          return;
        progress++;
        if (progressCallback != null) progressCallback(progress);
        // Only one-time activities are sent. Recurring ones are just logged as warnings through
        // Logger.Instance.
        if (activity.RecurPeriod == ActivityRecurPeriod.OneTime)
          SendActivityToOutlook(activity, syncNewOnly);
        else
          Logger.Instance.Log(activity.Regarding + " is a recurring activity. It is currently not possible to exchange recurring activities with torrovik.", LogLevel.WARNING);
      }
    }
  }
}
