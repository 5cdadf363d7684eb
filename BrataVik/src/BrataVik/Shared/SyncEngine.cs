/*
 * Copies Outlook calendar appointments into Act! activities through one shared engine instance.
 * Initialize must run first to store the Act! framework and the Outlook application.
 * ActivitySyncOutlookToAct then reads the default calendar, restricts it to items ending in the
 * date range and passes each item to ProcessOutlookItem. That method builds an ActivityFieldData
 * from the appointment, creates or updates the activity through CreateOrUpdateActivity, and writes
 * the returned id into the item's "_Outlook_Generated" user property so later runs recognise it.
 * Errors during a run are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Act.Framework;

namespace BrataVik.Shared
{
  public sealed partial class SyncEngine
  {
    #region Private
    /// <summary>
    /// Guards the lazy creation of the single instance in Instance.
    /// </summary>
    private static readonly object mLock = new object();
    private static SyncEngine mInstance = null;

    private static Logger mLogger = Logger.Get(Logger.GetUniqueLoggerId());
    private static int mCounter = 0;
    /// <summary>
    /// Static, so it is held at type level; set by Initialize.
    /// </summary>
    private static ActFramework mActFramework = null;

    private Outlook.Application mOutlookApp;
    #endregion

    #region Properties
    public static int Counter
    {
      get { return mCounter; }
      private set { mCounter = value; }
    }
    public Outlook.Application OutlookApp
    {
      get { return mOutlookApp; }
      private set { mOutlookApp = value; }
    }
    public static SyncEngine Instance
    {
      get
      {
        // Creation happens under the lock, so concurrent first calls all get the same object.
        lock (mLock)
        {
          if (mInstance == null)
            mInstance = new SyncEngine();
          return mInstance;
        }
      }
    }
    #endregion

    #region Constructor
    private SyncEngine()
    {
    }
    #endregion

    #region Methods
    private static bool hasRecipients(object ai)
    {
      return OutlookHelper.GetRecipients((Outlook.MailItem)ai).Any();
    }

    /// <summary>
    /// The casts throw if actFwk is not an ActFramework. If this has not been called, OutlookApp is
    /// null and a sync run fails with an error that is only logged.
    /// </summary>
    public void Initialize(object actFwk, Outlook.Application outlookApp)
    {
      mActFramework = (ActFramework)actFwk;
      OutlookApp = outlookApp;
    }

    public void ActivitySyncOutlookToAct(DateTime fromDate, DateTime toDate, string activityType, bool syncNewRecordsOnly, CancellationToken ct, Action<int> progressCallback)
    {
      Outlook.NameSpace ns = null;
      Outlook.MAPIFolder calender = null;
      Outlook.Items outlookItems = null;
      Outlook.Items filteredItems = null;

      try
      {
        mLogger.Log("Outlook/Act! synchronization started ...");
        mLogger.Log("Sync items starting from " + fromDate);
        mLogger.Log("Sync items ending at " + toDate);

        ns = OutlookApp.GetNamespace("MAPI");
        calender = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
        outlookItems = calender.Items;
        // Recurring series are expanded into single occurrences; sorting by [Start] before
        // Restrict is needed for that expansion to work.
        outlookItems.IncludeRecurrences = true;
        // Only the date part is sent, so the upper bound is the day after toDate. Example: toDate
        // 5 March 2024 gives '06.03.2024', and an item ending at 14:00 on the 5th is inside.
        string filter = "[End] >= '" + fromDate.ToString("dd.MM.yyyy") + "' AND [End] < '" + toDate.AddDays(1).ToString("dd.MM.yyyy") + "'";
        outlookItems.Sort("[Start]");

        filteredItems = outlookItems.Restrict(filter);
        int counter = 0;
        if (filteredItems != null)
        {
          // Each item is cast to AppointmentItem, so a calendar entry of another type throws and
          // ends the whole run through the catch below.
          foreach (Outlook.AppointmentItem ai in filteredItems)
          {
            // Cancellation is checked only between items; an item already being processed is
            // finished.
            if (ct.IsCancellationRequested) break;
            counter++;
            mLogger.Log("Item: " + ai.Subject + ", starting on " + ai.Start.ToString());
            // The callback receives the running count, 1 for the first item.
            if (progressCallback != null) progressCallback.Invoke(counter);
            ProcessOutlookItem(ai, syncNewRecordsOnly, activityType);
          }
        }
      }
      catch (Exception e)
      {
        // Items processed before the error keep their changes; the rest of the range is not
        // synced.
        mLogger.Log("Error Sync Q->A: " + e.Message, LogLevel.ERROR);
      }
      finally
      {
        if (filteredItems != null) OutlookHelper.ReleaseComObject(filteredItems);
        if (outlookItems != null) OutlookHelper.ReleaseComObject(outlookItems);
        if (calender != null) OutlookHelper.ReleaseComObject(calender);
        if (ns != null) OutlookHelper.ReleaseComObject(ns);
      }
    }

    private void ProcessOutlookItem(Outlook.AppointmentItem ai, bool syncNewRecordsOnly, string activityType)
    {
      if (ai.IsRecurring)
      {
        mLogger.Log(ai.Subject + " : item skipped", LogLevel.WARNING);
        return;
      }

      ActivityFieldData data = new ActivityFieldData();

      // new Guid() equals Guid.Empty, which means "not yet synced" until a stored id is parsed.
      Guid id = new Guid();

      data.StartTime = ai.Start;
      data.EndTime = ai.End;
      data.Duration = ai.Duration;
      data.Regarding = ai.Subject;
      data.Location = ai.Location;
      data.Details = ai.Body;
      data.Categories = ai.Categories;
      data.ActivityType = activityType;
      data.Organizer = ai.Organizer;
      data.IsAlarmed = ai.ReminderSet;
      data.ModifiedDate = ai.LastModificationTime;

      // Only Private and Confidential set IsPrivate; other sensitivities leave it at its default.
      if (ai.Sensitivity == Outlook.OlSensitivity.olPrivate || ai.Sensitivity == Outlook.OlSensitivity.olConfidential)
        data.IsPrivate = true;

      if (ai.Recipients != null)
      {
        foreach (Outlook.Recipient recipient in ai.Recipients)
        {
          string s = recipient.Address;
          if (s == "" || s == null) continue;
          data.Recipients.Add(s);
        }
      }

      foreach (Outlook.UserProperty up in ai.UserProperties)
      {
        // Only the first matching property is read; a value that fails to parse leaves id empty,
        // so the item is treated as new.
        if (up.Name == "_Outlook_Generated")
        {
          try
          {
            id = Guid.Parse((string)up.Value);
          }
          catch { } // guid read error, has to be created new
          break;
        }
      }

      if (id != Guid.Empty)
      {
        if (syncNewRecordsOnly)
        {
          mLogger.Log("Item already synchronized, skipped");
          return;
        }

        // The returned id is the one stored back, even if it differs from the id passed in.
        Guid updatedId = CreateOrUpdateActivity(data, id);

        int index = 0;
        int j = 1;
        // UserProperties is 1-based. If no "_Outlook_Generated" property is found, index stays 0
        // and is still passed to Remove.
        while (j <= ai.UserProperties.Count)
        {
          if (ai.UserProperties[j].Name == "_Outlook_Generated")
          {
            index = j;
            break;
          }
          j++;
        }
        // The old property is removed before the new one is added, so the item keeps a single
        // "_Outlook_Generated" value.
        ai.UserProperties.Remove(index);

        ai.UserProperties.Add("_Outlook_Generated", Outlook.OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = updatedId.ToString();
      }
      else
      {
        // Guid.Empty asks CreateOrUpdateActivity for a new activity.
        id = CreateOrUpdateActivity(data, Guid.Empty);

        ai.UserProperties.Add("_Outlook_Generated", Outlook.OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = id.ToString();
      }

      // The item must be saved before it is released, or the new "_Outlook_Generated" value is
      // lost.
      ai.Save();
      OutlookHelper.ReleaseComObject(ai);
    }

    /// <summary>
    /// Turns null into an empty string instead of throwing.
    /// </summary>
    private string ToString(object o)
    {
      return o == null ? "" : o.ToString();
    }
    #endregion
  }
}
