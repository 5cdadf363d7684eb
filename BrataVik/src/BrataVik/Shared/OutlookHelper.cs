/*
 * Resolves SMTP addresses for Outlook accounts, senders and recipients, and writes small changes
 * to mail items. Each address lookup tries the Exchange user's primary SMTP address or the
 * PR_SMTP_ADDRESS MAPI property first, then falls back to the entry's raw Address and logs
 * failures through Logger. GetRecipients resolves each recipient through
 * GetSMTPAddressFromRecipient. ChangeMailIcon and SaveHistoryId save the item after changing it.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace BrataVik.Shared
{
    public static class OutlookHelper
    {
        /// <summary>
        /// Null is ignored, and any exception from the release is swallowed, so a finally block can
        /// call this without throwing.
        /// </summary>
        public static void ReleaseComObject(object o)
        {
            try {
                if (o != null) {
                    Marshal.ReleaseComObject(o);
                }
            }
            catch {
            }
        }
        /// <summary>
        /// Resolves the SMTP address of the account's current user, falling back to the account's
        /// SmtpAddress when the user has no address entry.
        /// </summary>
        public static string GetAccountAddress(Account ac) {
            AddressEntry currentUser = null;
            string smtpAddress;
            string PR_SMTP_ADDRESS = "";
            try {
                PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
                currentUser = ac.CurrentUser.AddressEntry;
                if (currentUser == null) {
                    return ac.SmtpAddress;
                }
            }
            catch (System.Exception ex) {
                Logger.Instance.Log("Error: GetAccountAddress " + ex.ToString(), LogLevel.ERROR);
                return currentUser != null ? currentUser.Address : "";
            }
            // For "EX" entries, the ExchangeUser's primary address is used, or the MAPI property
            // when there is no ExchangeUser. If either lookup throws, the error is logged and the
            // raw Address is returned.
            if (currentUser.Type == "EX") {
                try {
                    ExchangeUser exchangeUser = currentUser.GetExchangeUser();
                    if (exchangeUser != null) {
                        smtpAddress = exchangeUser.PrimarySmtpAddress;
                    }
                    else {
                        smtpAddress = (string)currentUser.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS);
                    }
                }
                catch (System.Exception ex) {
                    Logger.Instance.Log("Error: GetAccountAddress " + ex.ToString(), LogLevel.ERROR);
                    smtpAddress = currentUser.Address;
                }
            }
            else {
                // For other entry types the property is read directly, and on failure the raw
                // Address is used without logging.
                try {
                    smtpAddress = (string)currentUser.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS);
                }
                catch {
                    smtpAddress = currentUser.Address;
                }
            }
            return smtpAddress;
        }
        /// <summary>
        /// Only for message classes starting with IPM.Note.SMIME: sets the MAPI property to 311,
        /// saves, and waits half a second. The accessor is released in finally whether or not
        /// anything was written.
        /// </summary>
        public static void ChangeMailIcon(MailItem mailitem) {
            PropertyAccessor PA = mailitem.PropertyAccessor;
            try {
                if (PA != null && mailitem.MessageClass.StartsWith("IPM.Note.SMIME")) {
                    PA.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x10800003", 311);
                    mailitem.Save();
                    Thread.Sleep(500);
                }
            }
            catch (System.Exception ex) {
                Logger.Instance.Log("Error: ChangeMailIcon " + ex.Message, LogLevel.ERROR);
            }
            finally {
                if (PA != null) {
                    ReleaseComObject(PA);
                    PA = null;
                }
            }
        }
        /// <summary>
        /// Never throws. It tries the SMTP property first, then Address, or AddressEntry.Address
        /// when Address is null, and returns an empty string if those fail too.
        /// </summary>
        public static string GetSMTPAddressFromRecipient(Recipient r) {
            string smtpAddress;
            try {
                smtpAddress = r.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x39FE001E").ToString();
            }
            catch {
                try {
                    if (r.Address == null) {
                        smtpAddress = r.AddressEntry.Address;
                    }
                    else {
                        smtpAddress = r.Address;
                    }
                }
                catch {
                    smtpAddress = "";
                }
            }
            return smtpAddress;
        }
        /// <summary>
        /// Non-Exchange senders return SenderEmailAddress unchanged. For Exchange senders, user and
        /// remote-user entries try the primary SMTP address first. Any other entry type, or an
        /// unresolved ExchangeUser, falls through to the property read. That read yields null for a
        /// non-string value and lets exceptions propagate.
        /// </summary>
        public static string GetSMTPAddress(MailItem mail) {
            string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
            if (mail.SenderEmailType != "EX") {
                return mail.SenderEmailAddress;
            }
            AddressEntry sender = mail.Sender;
            if (sender == null) {
                Logger.Instance.Log("Warning - Sender is NULL.", LogLevel.ERROR);
                return mail.SenderEmailAddress;
            }
            if (sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry
                || sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry) {
                ExchangeUser exchangeUser = sender.GetExchangeUser();
                if (exchangeUser != null) {
                    return exchangeUser.PrimarySmtpAddress;
                }
                Logger.Instance.Log("unresolvable email address", LogLevel.ERROR);
            }
            return sender.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as string;
        }
        /// <summary>
        /// Accounts whose address can't be read are logged and skipped, so the list may be shorter
        /// than the account count. Addresses are lowercased so callers can compare them without
        /// regard to case.
        /// </summary>
        public static List<string> GetMyEmailAddresses(Microsoft.Office.Interop.Outlook.Application app) {
            var result = new List<string>();

            foreach (Account account in app.Session.Accounts) {
                try {
                    result.Add(account.SmtpAddress.ToLower());
                }
                catch (System.Exception ex) {
                    Logger.Instance.Log("Error accessing account " + account.DisplayName + " - " + ex.Message, LogLevel.ERROR);
                }
            }

            return result;
        }
        /// <summary>
        /// An empty Guid writes nothing; otherwise the id is stored as the text user property
        /// rp_HistoryID and the item is saved.
        /// </summary>
        public static void SaveHistoryId(MailItem mailItem, Guid id) {
            if (id == Guid.Empty) {
                return;
            }
            mailItem.UserProperties.Add("rp_HistoryID", OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = id.ToString();
            mailItem.Save();
        }
        /// <summary>
        /// Returns one entry per recipient, in collection order, with an empty string for any
        /// recipient that couldn't be resolved.
        /// </summary>
        public static IEnumerable<string> GetRecipients(MailItem mail) {
            List<string> recepients = new List<string>();
            foreach (Recipient recipient in mail.Recipients) {
                recepients.Add(GetSMTPAddressFromRecipient(recipient));
            }
            return recepients;
        }
    }
}
