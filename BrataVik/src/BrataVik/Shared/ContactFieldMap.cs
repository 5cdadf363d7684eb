namespace BrataVik.Shared
{
    /// <summary>
    /// For each Outlook contact field, the name of the Act! contact field it maps to; null or
    /// empty where it maps to none.
    /// </summary>
    public class ContactFieldMap
    {
        public string FullName { get; set; }
        public string Company { get; set; }
        public string Email1 { get; set; }
        public string Email2 { get; set; }
        public string Email3 { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string PrimaryPhone { get; set; }
        public string MobilePhone { get; set; }
        public string HomePhone { get; set; }
        public string OtherPhone { get; set; }
        public string FaxPhone { get; set; }
        public string Website { get; set; }
        public string IMAddress { get; set; }
        public string Birthday { get; set; }
        public string BusAddress { get; set; }
        public string BusCity { get; set; }
        public string BusProvince { get; set; }
        public string BusPostalCode { get; set; }
        public string BusCountry { get; set; }
        public string HomeAddress { get; set; }
        public string HomeCity { get; set; }
        public string HomeProvince { get; set; }
        public string HomePostalCode { get; set; }
        public string HomeCountry { get; set; }
        public string OtherAddress { get; set; }
        public string OtherCity { get; set; }
        public string OtherProvince { get; set; }
        public string OtherPostalCode { get; set; }
        public string OtherCountry { get; set; }
        public string MailingAddress { get; set; }
        public string MailingCity { get; set; }
        public string MailingProvince { get; set; }
        public string MailingPostalCode { get; set; }
        public string MailingCountry { get; set; }
    }
}
