using System;
using System.Collections.Generic;

namespace BrataVik.Shared
{
    /// <summary>
    /// What an Act! activity is made from: times, texts, flags, the type and priority by name, and
    /// the records it is scheduled with (contacts found by recipient address, or chosen records).
    /// </summary>
    public class ActivityFieldData
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Duration { get; set; }
        public bool IsTimeless { get; set; }
        public string Regarding { get; set; }
        public string Details { get; set; }
        public string Location { get; set; }
        public string Categories { get; set; }
        public string Organizer { get; set; }
        public string ActivityType { get; set; }
        public string Priority { get; set; }
        public string ScheduleFor { get; set; }
        public bool IsPrivate { get; set; }
        public bool IsAlarmed { get; set; }
        public int AlarmDuration { get; set; }
        public DateTime ModifiedDate { get; set; }
        public List<string> Recipients { get; set; } = new List<string>();
        public List<object> ContactList { get; set; } = new List<object>();
        public List<object> CompanyList { get; set; } = new List<object>();
        public List<object> GroupList { get; set; } = new List<object>();
        public List<object> OpportunityList { get; set; } = new List<object>();
    }
}
