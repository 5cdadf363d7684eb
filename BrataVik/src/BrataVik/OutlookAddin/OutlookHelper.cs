using Norreren.Utilities.Outlook;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Threading;
using System.Windows.Forms;

using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

namespace BrataVik.OutlookAddin
{
	public static class OutlookHelper
	{
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public string GetAccountAddress(Account ac)
        {
            // The same proptag is read for the account's own entry on both the Exchange and
            // non-Exchange paths.
            string proptag = "";
            string atAddress;
            AddressEntry ae = null;

            // The loop runs once; each break picks the address source and leaves the loop, so
            // every path assigns atAddress before the return.
            do
            {
                try
                {
                    proptag = @"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
                    ae = ac.CurrentUser.AddressEntry;
                    if (ae == null)
                    {
                        // With no address entry for the current user, the account's own SMTP
                        // address is the only source left.
                        atAddress = ac.SmtpAddress;
                        break;
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.GetInstance.Log("Error while reading Accounts Information : " + ex.ToString(), LogLevel.Error);
                    // ae may already be set if the failure came after it was read, so its plain
                    // address is used, otherwise null is returned.
                    atAddress = ae != null ? ae.Address : null;
                    break;
                }

                // >>Exchange
                if (ae.Type == "EX")
                {
                    try
                    {
                        // GetExchangeUser can return null for an Exchange entry, so the MAPI
                        // property read stays as a second source.
                        ExchangeUser u = ae.GetExchangeUser();
                        // if available, the primary SMTP address is identical to the GetExchangeUser
                        if (u != null)
                            atAddress = u.PrimarySmtpAddress;
                        else
                            atAddress = ae.PropertyAccessor.GetProperty(proptag);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.GetInstance.Log("Error while reading Accounts Information : " + ex.ToString(), LogLevel.Error);
                        // On failure the stored address is returned, which for an Exchange entry
                        // may not be an SMTP address.
                        atAddress = ae.Address;
                    }
                    break;
                }

                // >>Gather info using MAPI
                try
                {
                    // A non-Exchange entry that does not expose the property falls back to its
                    // stored address.
                    atAddress = ae.PropertyAccessor.GetProperty(proptag);
                }
                catch
                {
                    atAddress = ae.Address;
                }

                break;
            } while (true);
            return atAddress;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public void ChangeMailIcon(MailItem mailitem)
        {
            try
            {
                // Only message classes beginning with this prefix are changed; every other message
                // is left unsaved and untouched.
                if (mailitem.MessageClass.StartsWith("IPM.Note.iPhone"))
                {
                    // The fixed value is written to the message's icon index property before
                    // saving, so the saved item carries it.
                    mailitem.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x10800003", 264);
                    mailitem.Save();
                    // add delay to make sure item is saved to the mailbox prioir to open
                    System.Threading.Thread.Sleep(500);
                }
            }
            catch (System.Exception ex)
            {
                // Failures are only logged; the caller is never told whether the message was
                // changed or saved.
                Logger.GetInstance.Log("Error while changing the outgoing mail icon : " + ex.Message, LogLevel.Error);
            }

        }


        /// <summary>
        /// Gets the SMTP address for the specified <see cref="Recipient"/> object, whatever
        /// the address type might be before.
        /// </summary>
        /// <param name="r">An <see cref="Recipient"/> object to evaluate.</param>
        /// <returns>Returns the SMTP address of the recipient, or its plain address if that fails.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public string GetSMTPAddressFromRecipient(Recipient r)
        {
            try
            {
                PropertyAccessor pa = r.PropertyAccessor;
                // A recipient that lacks the property throws, and the catch returns its plain
                // address instead.
                return pa.GetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x39FE001E").ToString();
            }
            catch
            {
                return r.Address;
            }
        }

        /// <summary>
        /// Obtains the SMTP address of the sender of an specific message.
        /// </summary>
        /// <param name="mail">An encapsulated <see cref="MailItem"/> object from which we pursue the sender's
        /// SMTP address.</param>
        /// <returns>Returns the sender's SMTP address if it was succesfully retrieved, or the
        /// sender's proposed SMTP address otherwise.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public string GetSMTPAddress(MailItem mail)
        {
            string proptag = @"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            // Ok. Let's try SMTP. Return the address when done else just move along
            if (mail.SenderEmailType != "EX")
            {
                return mail.SenderEmailAddress;
            }

            AddressEntry sender = mail.Sender;
            ExchangeUser exchangeUser;


            if (sender != null)
            {
                if (sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry
                    || sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                {
                    exchangeUser = sender.GetExchangeUser();
                    // If Exchange, the primary SMTP address is identical to the GetExchangeUser
                    if (exchangeUser != null)
                        return exchangeUser.PrimarySmtpAddress;

                    Logger.GetInstance.Log("GetSMTPAddress() - Need to find a way to retrieve this SMTP address", LogLevel.Error);

                    // GetProperty can still throw here, and this method has no catch, so that
                    // exception reaches the caller.
                    return sender.PropertyAccessor.GetProperty(proptag) as string;
                }

                // Other entry types of an Exchange sender are read from the MAPI property; "as
                // string" yields null for a non-string value.
                return sender.PropertyAccessor.GetProperty(proptag) as string;
            }
            else
            {
                Logger.GetInstance.Log("Can't convert Email address to SMTP : No sender object.", LogLevel.Error);

                // Without a sender entry the raw sender address is returned, which may be an
                // Exchange address rather than SMTP.
                return mail.SenderEmailAddress;
            }
        }
    }
}
