/*
 * Wraps calls into the Act framework for a mail-handling component: naming and choosing the
 * history type recorded for sent email, deciding whether a contact is excluded by a field value,
 * listing sales processes, stages and products, and creating an opportunity with one product line.
 * The chosen email history type is kept in the shared static field sentEmailHistoryType, which
 * stays null until SetEmaiHistoryType is called. Process and stage names must match exactly, or
 * the lookups throw.
 */
namespace BrataVik.ActEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Act.Framework;
    using Act.Framework.Activities;
    using Act.Framework.CalendarDelegates;
    using Act.Framework.Companies;
    using Act.Framework.ComponentModel;
    using Act.Framework.Contacts;
    using Act.Framework.Database;
    using Act.Framework.Entities;
    using Act.Framework.Histories;
    using Act.Framework.Lookups;
    using Act.Framework.MutableEntities;
    using Act.Framework.Opportunities;
    using Act.Shared.Collections;
    using BrataVik.Shared;

    public sealed partial class ActProcessor
    {
        public string GetEmailSentHistoryType()
        {
            // The EmailSent id is looked up first so the framework's history type list can be
            // searched for the entry with the same id, whose display name is returned.
            var id = GetHistoryTypeId(new HistoryType(SystemHistoryType.EmailSent));
            return (string)GetHistoryTypeName(((IEnumerable<HistoryType>)GetHistoryTypes(GetFrameworkHistories(GetFramework()))).FirstOrDefault(h => GetHistoryTypeId(h).Equals(id)));
        }

        public void SetEmaiHistoryType(string historyType)
        {
            // Stored in shared static state, so every later use of sentEmailHistoryType sees this
            // choice until it is set again.
            sentEmailHistoryType = (HistoryType)GetHistoryTypeByName(GetFrameworkHistories(GetFramework()), historyType);
        }

        /// <summary>
        /// Returns true only when a contact matches the address, a contact field has exactly this
        /// display name, and that field's text equals exclusionValue; any missing piece means not
        /// ignored.
        /// </summary>
        public bool IsContactIgnored(string address, string exclusionField, string exclusionValue)
        {
            // Only the first matching contact is checked, even if several share the address.
            IData contact = FindContactsByAnyField(address).FirstOrDefault();
            if (contact == null)
            {
                return false;
            }

            ContactFieldDescriptor field = GetFramework().Contacts.GetContactFieldDescriptors().FirstOrDefault(f => f.DisplayName.Equals(exclusionField));
            if (field == null)
            {
                return false;
            }

            var fieldVal = field.GetValue(contact);
            // An empty field stays null rather than becoming text, so StringEquals receives null
            // for it.
            string val = null;
            if (fieldVal != null)
            {
                val = fieldVal.ToString();
            }

            return StringEquals(val, exclusionValue);
        }

        public List<string> GetActiveProcesses()
        {
            List<string> lstr = new List<string>();
            foreach (Process item in GetFramework().StageManager.ActiveProcesses)
            {
                lstr.Add(item.Name);
            }

            return lstr;
        }

        public List<string> GetStages(string proc)
        {
            List<string> lstr = new List<string>();
            // An unknown process name is reported as CreateOpportunity reports it.
            Process process = GetFramework().StageManager.ActiveProcesses.FirstOrDefault(p => p.Name.Equals(proc));
            if (process == null)
            {
                throw new Exception(Lang.LangStrings.No_Process_Found + proc);
            }
            foreach (Stage item in process.Stages)
            {
                lstr.Add(item.Name);
            }

            return lstr;
        }

        public void CreateOpportunity(List<object> selectedContacts, string subject, int status, string proc, string stage, string prod, decimal quantity, decimal price, decimal total, DateTime closeDate)
        {
            Process processSelected = GetFramework().StageManager.ActiveProcesses.FirstOrDefault(p => p.Name.Equals(proc));
            if (processSelected == null)
            {
                throw new Exception(Lang.LangStrings.No_Process_Found + proc);
            }

            // Stage names are searched only inside the selected process, so the same name in
            // another process does not count.
            Stage stageSelected = processSelected.Stages.FirstOrDefault(s => s.Name.Equals(stage));
            if (stageSelected == null)
            {
                throw new Exception(Lang.LangStrings.No_Stage_Found + stage);
            }

            // Only the first selected contact is linked; an empty list throws here, before any
            // record is created.
            Contact contact = (Contact)selectedContacts[0];
            Opportunity opp = GetFramework().Opportunities.CreateOpportunity();
            opp.Name = subject;
            opp.UpdateContacts(new Guid[] { contact.ID }, new Guid[0]);
            opp.Stage = stageSelected;
            // The integer is cast straight to OpportunityStatus with no range check.
            opp.Status = (OpportunityStatus)status;
            opp.EstimatedCloseDate = closeDate;
            // The opportunity is saved before the product is created, because the product is
            // linked to it through an opportunity list below.
            opp.Update();

            OpportunityProduct opportunityProduct = GetFramework().Products.OpportunityProductManager.CreateCustomEntity();

            // Cost comes from the first product with exactly this name; if none matches, the new
            // line keeps its default cost.
            foreach (Product p in GetFramework().Products.GetProducts(null))
            {
                if (p.Name == prod)
                {
                    opportunityProduct.Cost = p.Cost;
                    break;
                }
            }

            opportunityProduct.Name = prod;
            opportunityProduct.Price = price;
            opportunityProduct.Quantity = quantity;
            // Total is stored as given and not recomputed, so price 10 and quantity 3 with total
            // 25 are saved as 25.
            opportunityProduct.Total = total;
            opportunityProduct.Discount = Decimal.Zero;
            OpportunityList opportunities = GetFramework().Opportunities.GetOpportunityAsOpportunityList(opp);
            opportunityProduct.SetOpportunities(opportunities);
            opportunityProduct.Update();
        }

        public List<ProductDto> GetProducts()
        {
            List<ProductDto> products = new List<ProductDto>();
            foreach (Product p in GetFramework().Products.GetProducts(null))
            {
                products.Add(new ProductDto { Name = p.Name, Price = p.Price });
            }

            return products;
        }

        public Guid GetContactId(object contact)
        {
            return ((Contact)contact).ID;
        }

        #region Singleton

        /// <summary>
        /// Runs once, before the first use of the class, and sets the shared locks, instance,
        /// framework and email history type to their starting values.
        /// </summary>
        static ActProcessor()
        {
            instanceLock = new object();
            frameworkLock = new object();
            instance = null;
            actFramework = null;
            logger = (Logger)GetLogger();
            sentEmailHistoryType = null;
        }

        public ActProcessor()
        {
        }

        #endregion Singleton
    }
}
