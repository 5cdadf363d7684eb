namespace BrataVik.Shared
{
    /// <summary>
    /// Implicit values run from 0 to 3, so inserting a member shifts the number of every later one.
    /// </summary>
    public enum EntityType
    {
        Contact,
        Company,
        Group,
        Opportunity
    }
}
