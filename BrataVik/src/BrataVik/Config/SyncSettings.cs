using System;

namespace BrataVik.Config
{
    /// <summary>
    /// How one kind of record is synced: whether, which way (SyncDirection) and how often.
    /// </summary>
    public class SyncSettings
    {
        public const int OutlookToAct = 0;
        public const int ActToOutlook = 1;
        public const int BothDirections = 2;

        public bool Enabled { get; set; }
        public int SyncDirection { get; set; }
        public bool SyncNewRecordsOnly { get; set; }
        public int SyncIntervalMinutes { get; set; } = 60;

        public TimeSpan GetSyncInterval()
        {
            return TimeSpan.FromMinutes(SyncIntervalMinutes);
        }
    }

    public class ActivitySyncSettings : SyncSettings
    {
        public int PastDays { get; set; } = 7;
        public int FutureDays { get; set; } = 30;

        public DateTime GetPastActivityDate()
        {
            return DateTime.Today.AddDays(-PastDays);
        }

        public DateTime GetFutureActivityDate()
        {
            return DateTime.Today.AddDays(FutureDays);
        }
    }

    public class ContactSyncSettings : SyncSettings
    {
        /// <summary>
        /// The Act! group whose contacts are synced.
        /// </summary>
        public string GroupName { get; set; }
    }
}
