/*
 * Names four record kinds, Contact 0, Company 1, Group 2 and Opportunity 3. Every later member is
 * an alias sharing one of those values, so parsing Account yields Company.
 */
namespace BrataVik.Shared
{
    public enum EntityType
    {
        Contact,
        Company,
        Group,
        Opportunity,
        CONTACT = Contact,
        Contacts = Contact,
        ENTITY_CONTACT = Contact,
        COMPANY = Company,
        Companies = Company,
        ENTITY_COMPANY = Company,
        Account = Company,
        GROUP = Group,
        Groups = Group,
        ENTITY_GROUP = Group,
        OPPORTUNITY = Opportunity,
        Opportunities = Opportunity,
        ENTITY_OPPORTUNITY = Opportunity
    }
}
