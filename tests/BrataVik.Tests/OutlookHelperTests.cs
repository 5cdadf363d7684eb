using System;
using System.Linq;
using BrataVik.Shared;
using Microsoft.Office.Interop.Outlook;
using OutlookStandIn;
using Xunit;

namespace BrataVik.Tests
{
    public class OutlookHelperTests
    {
        private const string PrSmtpAddress = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

        private static OutlookApplication NewOutlook()
        {
            var outlook = new OutlookApplication();
            outlook.Session.Accounts.Add(new OutlookAccount("Me", "Me@Example.com", "me"));
            return outlook;
        }

        private static MailItem NewMail(OutlookApplication outlook, string messageClass)
        {
            var mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
            mail.MessageClass = messageClass;
            return mail;
        }

        // An Exchange entry: its address is the Exchange form, its SMTP address a MAPI property.
        private static OutlookAddressEntry Exchange(string name, string smtp)
        {
            var entry = new OutlookAddressEntry(name, "/o=Org/ou=Exchange/cn=Recipients/cn=" + name, "EX");
            entry.PropertyAccessor.SetProperty(PrSmtpAddress, smtp);
            return entry;
        }

        [Fact]
        public void RecipientAddressFallsBackFromSmtpPropertyToAddressToAddressEntry()
        {
            OutlookApplication outlook = NewOutlook();
            var contact = (ContactItem)outlook.CreateItem(OlItemType.olContactItem);
            contact.FullName = "Bob Builder";
            contact.Email1Address = "bob@build.com";
            contact.Save();
            var recipients = (OutlookRecipients)NewMail(outlook, "IPM.Note").Recipients;
            recipients.Add(Exchange("ann", "ann@org.com"), 1).PropertyAccessor.SetProperty(PrSmtpAddress, "ann@org.com");
            recipients.Add(new OutlookAddressEntry("Dora", "dora@mail.com", "SMTP"), 1);
            recipients.Add("Bob Builder");
            recipients.Add("Nobody Known");

            var addresses = recipients.Cast<Recipient>().Select(OutlookHelper.GetSMTPAddressFromRecipient);

            Assert.Equal(new[] { "ann@org.com", "dora@mail.com", "bob@build.com", "" }, addresses);
        }

        [Fact]
        public void SenderAddressOfExchangeSenderIsTheirPrimarySmtpAddress()
        {
            OutlookApplication outlook = NewOutlook();
            MailItem fromExchange = NewMail(outlook, "IPM.Note");
            fromExchange.Sender = Exchange("ann", "ann@org.com");
            MailItem fromInternet = NewMail(outlook, "IPM.Note");
            fromInternet.Sender = new OutlookAddressEntry("Eve", "eve@mail.com", "SMTP");

            Assert.Equal("ann@org.com", OutlookHelper.GetSMTPAddress(fromExchange));
            Assert.Equal("eve@mail.com", OutlookHelper.GetSMTPAddress(fromInternet));
        }

        [Fact]
        public void MailIconChangesOnlyForSmimeMail()
        {
            OutlookApplication outlook = NewOutlook();
            MailItem signed = NewMail(outlook, "IPM.Note.SMIME");
            MailItem plain = NewMail(outlook, "IPM.Note");

            OutlookHelper.ChangeMailIcon(signed);
            OutlookHelper.ChangeMailIcon(plain);

            Assert.Equal(311, signed.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x10800003"));
            Assert.NotNull(((OutlookMail)signed).EntryID);
            Assert.Null(((OutlookMail)plain).EntryID);
        }

        [Fact]
        public void HistoryIdIsStoredOnlyWhenThereIsOne()
        {
            OutlookApplication outlook = NewOutlook();
            MailItem mail = NewMail(outlook, "IPM.Note");
            Guid id = Guid.NewGuid();

            OutlookHelper.SaveHistoryId(mail, Guid.Empty);
            Assert.Equal(0, mail.UserProperties.Count);

            OutlookHelper.SaveHistoryId(mail, id);
            Assert.Equal(id.ToString(), mail.UserProperties.Find("rp_HistoryID").Value);
            Assert.NotNull(((OutlookMail)mail).EntryID);
        }

        [Fact]
        public void MyAddressesAreTheAccountsAddressesInLowerCase()
        {
            OutlookApplication outlook = NewOutlook();
            outlook.Session.Accounts.Add(new OutlookAccount("Work", "Ann@Org.com", "ann"));

            Assert.Equal(new[] { "me@example.com", "ann@org.com" }, OutlookHelper.GetMyEmailAddresses(outlook));
        }
    }
}
