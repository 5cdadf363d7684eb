/*
 * Ribbon button handlers that take an Outlook mail item, turn the address returned by
 * GetSmtpAddress into Act! contact IDs through actProcessor, and send those IDs to Act! through
 * ActClient as a GoToContact command. Each public handler calls LoginAndLicenseCheck first and
 * runs its private Licensed counterpart only when that returns true. A SocketException in a
 * Licensed method reruns the startup task, is logged, and shows a connection message; any other
 * exception shows an error box. SendEmailToAct instead opens a modal SendToActForm, prefilled with
 * the selected items, the configuration, actProcessor and five history type entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrataVik.DataStruct;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using BrataVik.ActEngine;
using BrataVik.Lang;
using BrataVik.OutlookPlugin;
using Microsoft.Office.Core;
using Newtonsoft.Json;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        #region Button Action
        //open Act! to the Contact Detail page with email's contact
        public void GoToContact(IRibbonControl control)
        {
            logger.Log("Select Email for Goto Contact...");

            // When the check fails, this method returns without showing anything itself.
            if (LoginAndLicenseCheck() == false)
            {
                return;
            }
            GoToContactLicensed(control);
        }

        /// <summary>
        /// GoToContact behind the licence check.
        /// </summary>
        private void GoToContactLicensed(IRibbonControl control)
        {

            try
            {
                // Outlook collections are 1-based, so sel[1] is the first selected item; any
                // further selected items are ignored.
                Selection sel = Globals.ThisAddIn.Application.ActiveExplorer().Selection;
                ActClient client = new ActClient();
                if (sel.Count > 0)
                {
                    dynamic item = sel[1];

                    // A selected item that is not a MailItem falls through with no message and no
                    // command sent.
                    if (item is MailItem)
                    {
                        String emailaddress = (string)GetSmtpAddress(item as MailItem);

                        // The lookup returns a set, so one address can match several contacts, and
                        // all of them are sent together.
                        HashSet<Guid> contact_ids = actProcessor.LookupContactIDsByEmail(emailaddress);
                        logger.Log("Contact IDs from email " + emailaddress);
                        // A null result and an empty set are handled alike: the user gets a
                        // warning with the address appended to the localized text.
                        if (contact_ids == null || contact_ids.Count == 0)
                        {
                            MessageBox.Show( languageSelector.GetString("global_msg_cannot_find_email_in_act") + emailaddress, dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            ActDataObject request = new ActDataObject();
                            List<String> ids = new List<String>();
                            // Each Guid is turned into its string form, so two matches become a
                            // two-element list that serializes to a JSON array of two GUID
                            // strings.
                            foreach (var id in contact_ids)
                            {
                                ids.Add(id.ToString());
                            }

                            request.SetActDataCommand(Shared.Server.CommandType.GoToContact);
                            // The IDs travel as a JSON array of GUID strings inside the GoToContact
                            // command.
                            request.SetActIDs(JsonConvert.SerializeObject(ids));
                            logger.Log("requesting Act! contact...");

                            client.SendCommandToAct(request);

                            logger.Log("requested.");
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                // A socket failure is handled by rerunning the startup task first, then logging
                // the error and showing the localized connection message.
                RunStartupTaskSafely();
                logger.Log("Error in GoToContact (SocketException) : " + se.ToString(), Shared.LogLevel.Error);
                MessageBox.Show(languageSelector.GetString("connect_to_db"), dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                // This handler does not log the exception; the full exception text, stack
                // included, goes into the box under windowCaption rather than dialogCaption.
                MessageBox.Show("err_goto_email" + ex.ToString(), windowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Works like GoToContact except for the lookup, which goes through
        /// LookupContactIDsByDomain with the full address.
        /// </summary>
        public void GoToDomain(IRibbonControl control)
        {
            logger.Log("Select Email for Goto Domain...");
            if (LoginAndLicenseCheck() == false)
            {
                return;
            }
            GoToDomainLicensed(control);
        }

        /// <summary>
        /// GoToDomain behind the licence check.
        /// </summary>
        private void GoToDomainLicensed(IRibbonControl control)
        {
            try
            {
                Selection sel = Globals.ThisAddIn.Application.ActiveExplorer().Selection;
                ActClient client = new ActClient();
                if (sel.Count > 0)
                {
                    dynamic item = sel[1];
                    if (item is MailItem)
                    {
                        String emailaddress = (string)GetSmtpAddress(item as MailItem);
                        // The whole address is passed here; whatever the domain lookup returns is
                        // treated exactly like the result of an email lookup.
                        HashSet<Guid> contact_ids = actProcessor.LookupContactIDsByDomain(emailaddress);
                        logger.Log("Contact IDs from email " + emailaddress);

                        if (contact_ids == null || contact_ids.Count == 0)
                        {
                            MessageBox.Show(languageSelector.GetString("global_msg_cannot_find_email_in_act") + emailaddress, dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            ActDataObject request = new ActDataObject();
                            List<String> ids = new List<String>();
                            foreach (var id in contact_ids)
                            {
                                ids.Add(id.ToString());
                            }
                            // Domain matches are still sent with the GoToContact command, so Act!
                            // receives a plain list of contact IDs in both handlers.
                            request.SetActDataCommand(Shared.Server.CommandType.GoToContact);
                            request.SetActIDs(JsonConvert.SerializeObject(ids));
                            logger.Log("requesting Act! contact...");
                            client.SendCommandToAct(request);
                            logger.Log("requested.");
                        }

                    }
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                RunStartupTaskSafely();
                logger.Log("Error in GoToContact (SocketException) : " + se.ToString(), Shared.LogLevel.Error);
                MessageBox.Show(languageSelector.GetString("connect_to_db"), dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("err_goto_email" + ex.ToString(), windowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void GoToContactFromEmail(IRibbonControl control)
        {
            if (LoginAndLicenseCheck() == false)
            {
                return;
            }
            GoToContactFromEmailLicensed(control);
        }

        /// <summary>
        /// GoToContactFromEmail behind the licence check.
        /// </summary>
        private void GoToContactFromEmailLicensed(IRibbonControl control)
        {
            Inspector inspector;
            MailItem mailitem;

            // control.Id picks where the mail comes from: the reader and editor buttons read the
            // Inspector in control.Context, and the Outlook button reads the explorer selection.
            // An unknown Id leaves mailitem null.
            switch (control.Id)
            {
                case "cmdGoToActContactFromEmailReader":
                    inspector = control.Context as Inspector;
                    // The "as" cast yields null when the open item is not mail; that null is then
                    // passed to GetSmtpAddress inside the try below.
                    mailitem = inspector.CurrentItem as MailItem;
                    break;
                case "cmdGoToActContactFromEmailEditor":
                    inspector = control.Context as Inspector;
                    mailitem = inspector.CurrentItem as MailItem;
                    break;
                case "cmdGoToActContactFromEmailOutlook":
                    // An empty selection leaves no mail to look up.
                    if (Globals.ThisAddIn.Application.ActiveExplorer().Selection.Count == 0) return;
                    // As in the inspector cases, a first selected item that is not mail gives a
                    // null mailitem.
                    mailitem = Globals.ThisAddIn.Application.ActiveExplorer().Selection[1] as MailItem;
                    break;
                default:
                    mailitem = null;
                    break;
            }

            try
            {
                ActClient client = new ActClient();
                // Unlike GoToContact and GoToDomain, this handler does not check the item type
                // before resolving the address. Any exception from that call is handled by the
                // catch blocks below.
                String emailaddress = (string)GetSmtpAddress(mailitem);

                HashSet<Guid> contact_ids = actProcessor.LookupContactIDsByEmail(emailaddress);

                if (contact_ids == null || contact_ids.Count == 0)
                {
                    MessageBox.Show(languageSelector.GetString("global_msg_cannot_find_email_in_act") + emailaddress, dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    ActDataObject request = new ActDataObject();
                    List<String> ids = new List<String>();
                    foreach (var id in contact_ids)
                    {
                        ids.Add(id.ToString());
                    }
                    request.SetActDataCommand(Shared.Server.CommandType.GoToContact);
                    request.SetActIDs(JsonConvert.SerializeObject(ids));
                    // Nothing is logged around the send here, unlike the other two handlers.
                    client.SendCommandToAct(request);
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                RunStartupTaskSafely();
                logger.Log("Error in GoToContact (SocketException) : " + se.ToString(), Shared.LogLevel.Error);
                MessageBox.Show(languageSelector.GetString("connect_to_db"), dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                // Only the innermost exception's message is shown, not the full exception text.
                MessageBox.Show("err_goto_email" + ex.GetBaseException().Message , windowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        public void SendEmailToAct(IRibbonControl control)
        {
            if (LoginAndLicenseCheck() == false)
            {
                return;
            }
            SendEmailToActLicensed(control);
        }

        /// <summary>
        /// SendEmailToAct behind the licence check.
        /// </summary>
        private void SendEmailToActLicensed(IRibbonControl control)
        {
            try
            {
                // The ribbon context is cast to an Outlook Selection; if the context is anything
                // else, sel is null and that null is what GetSelectedItems receives.
                var sel = control.Context as Selection;
                using (SendToActForm sendForm = new SendToActForm())
                {
                    // The form receives the shared configuration, the Act! processor and the
                    // Outlook application before it is shown, so its Load can use them.
                    sendForm.config = configItem;

                    // SelectedRecords is filled before the form shows; its Load matches the
                    // senders to contacts.
                    sendForm.SelectedRecords = GetSelectedItems(sel);
                    // Set before ShowDialog, like the other properties, so the form's Load sees
                    // it.
                    sendForm.IsImportingMail = true;
                    sendForm._act = actProcessor;

                    sendForm.OutlookApp = Globals.ThisAddIn.Application;

                    // The history types the form's Load picks from by index, as SendAndLinkEmailToAct
                    // lists them.
                    sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21760)));
                    sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21776)));
                    sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21792)));
                    sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21808)));
                    sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21824)));

                    // ShowDialog blocks until the form closes, and the using block then disposes
                    // the form, whether it closed normally or an exception left the block.
                    sendForm.ShowDialog();
                }
            }
            catch (System.Exception ex)
            {
                // Failures from building or showing the form land here and are reported with the
                // innermost exception's message; SocketException gets no separate handling in this
                // handler.
                MessageBox.Show("err_goto_email" + ex.GetBaseException().Message, windowCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
