/*
 * Ribbon callbacks that link Outlook mail, tasks and appointments to Act! records through the
 * shared actProcessor, using the settings in configItem. Each public ribbon entry first calls
 * LoginAndLicenseCheck and stops if it returns false; otherwise it hands the control to a private
 * Licensed variant. QuickAttach walks the explorer selection. For each mail it resolves the
 * matching contacts, offers to create any that are missing, saves the mail as a temporary .msg
 * file and records it as history, driving the shared attachProgress window as it goes. The other
 * handlers build an opportunity or activity form, fill it from the selected mail or the given
 * appointment, and show it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrataVik.Config;
using BrataVik.Shared;
using BrataVik.OutlookPlugin;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;
using Microsoft.Office.Tools.Ribbon;
using BrataVik.Lang;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.CSharp.RuntimeBinder;
using BrataVik.OutlookAddin.Forms;
using BrataVik.OutlookAddin;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Ribbon entry for quick attach; nothing happens unless the login and licence check
        /// passes.
        /// </summary>
        public void QuickAttach(Microsoft.Office.Core.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck()) return;
            QuickAttachLicensed(control);
        }

        /// <summary>
        /// QuickAttach behind the licence check.
        /// </summary>
        private void QuickAttachLicensed(Microsoft.Office.Core.IRibbonControl control)
        {
            try
            {
                // If the ribbon context is not a Selection, this is null and the Count read below
                // throws, which lands in the outer catch.
                Selection selection = control.Context as Selection;
                int count = 0;
                int index = 0;
                // Once the user answers Abort in the skip dialog, no missing-contact prompt
                // appears for any later address or mail in this run.
                bool skipContactPrompts = false;
                // Any window left from an earlier run is replaced. CloseForm is set before Close
                // so that the window accepts being closed.
                if (attachProgress != null)
                {
                    attachProgress.CloseForm = true; attachProgress.Close(); attachProgress = new QuickAttachProgress(); attachProgress.Show();
                }
                else
                {
                    attachProgress = new QuickAttachProgress();
                    attachProgress.Show();
                }

                // The maximum is the full selection, and index advances for every item, non-mail
                // ones included, so a selection of 3 items steps the bar through 1, 2 and 3.
                attachProgress.SetMaximum(selection.Count);
                attachProgress.SetProgress(0);
                foreach (var o in selection)
                {
                    MailItem mailItem = o as MailItem;
                    index++;
                    attachProgress.SetProgress(index);
                    if (mailItem == null)
                    {
                        // Items that are not mail are logged and skipped; they are not added to
                        // the success count.
                        logger.Log(LangStrings.str_message_related_items_need_Mail, LogLevel.Error); continue;
                    }
                    attachProgress.SetText(mailItem.Subject);
                    // The sender's address decides the direction. If it is not among the user's
                    // own addresses (compared in lower case), the mail counts as incoming and only
                    // the sender is looked up. Otherwise it counts as outgoing and every recipient
                    // is looked up.
                    string activeUserEmail = (string)GetSmtpAddress(mailItem);
                    List<string> emailsToProcess = new List<string>();
                    bool isIncoming = false;
                    if (!OutlookHelper.GetMyEmailAddresses(Globals.ThisAddIn.Application).Contains(activeUserEmail.ToLower()))
                    {
                        emailsToProcess.Add(activeUserEmail); isIncoming = true;
                    }
                    else
                    {
                        isIncoming = false;
                        foreach (string s in GetRecipientAddresses(mailItem))
                        {
                            emailsToProcess.Add(s);
                        }
                    }
                    
                    foreach (string email in emailsToProcess)
                    {
                        // This per-address lookup always passes true as the second argument,
                        // whatever the configuration says.
                        List<object> guids = actProcessor.GetContactsListByEmails(new List<string>() { email }, true, configItem.ActExclusionField, configItem.ActExclusionValue);
                        if (guids == null || guids.Count == 0)
                        {
                            if (!skipContactPrompts)
                            {
                                ContactCheckSkipForm skipForm = new ContactCheckSkipForm();
                                skipForm.lblPrompt.Text = String.Format((string)GetContactNotFoundMessage(), email);
                                // Abort stops prompting for the rest of the run, and OK opens the
                                // create-contact form with this address filled in. Any other
                                // answer skips only this address.
                                var answer = skipForm.ShowDialog();
                                if (answer == DialogResult.Abort)
                                {
                                    skipContactPrompts = true;
                                } else if (answer == DialogResult.OK)
                                {
                                    using (BrataVik.OutlookPlugin.CreateContactForm objForm = new BrataVik.OutlookPlugin.CreateContactForm() )
                                    {

                                        objForm._act = actProcessor;
                                        objForm.conf_Item = configItem;
                                        objForm.ContactEmailAddress = email;
                                        objForm.ShowDialog();
                                    }
                                }
                            }                          
                        }
                    }

                    logger.Log(String.Format(@"start attach mail:{0}", mailItem.Subject));
                    string tempPath = (string)GetTempFolder();
                    // Path.Combine with one argument returns it as is, so the underscore attaches
                    // directly to the temp path rather than starting a new path segment. For
                    // example, a temp path T and subject S give T + "_" + the sanitised S +
                    // ".msg".
                    string tmpFilePath = System.IO.Path.Combine(tempPath + "_" + ToValidFileName(mailItem.Subject) + ".msg");
                    // An existing file of the same name is removed first so that SaveAs writes a
                    // fresh copy.
                    if (FileExists(tmpFilePath)) DeleteFile(tmpFilePath);
                    mailItem.SaveAs(tmpFilePath);


                    // The lookup is repeated after the prompts so that contacts created in the
                    // dialog above are included. Whether contacts of Act! users count follows the
                    // configuration here, unlike the per-address check.
                    List<object> selectedGuids = actProcessor.GetContactsListByEmails(emailsToProcess, GetAttachToUsers(configItem), configItem.ActExclusionField, configItem.ActExclusionValue);
                    // A mail with no matching contact after the second lookup is logged and
                    // skipped, and it is not counted.
                    if (selectedGuids == null || selectedGuids.Count == 0)
                    {
                        logger.Log(LangStrings.str_Quick_Attach_Sender_not_in_ACT);
                        continue;

                    }
                    // bHasAttach becomes true at the first attachment that is neither OLE nor has
                    // a MAPI attach-method property equal to 4. A mail whose only attachment is an
                    // OLE object therefore reports false.
                    bool bHasAttach = false;
                    if (mailItem.Attachments != null)
                    {
                        foreach (Attachment attachment in mailItem.Attachments)
                        {
                            if ((int)attachment.PropertyAccessor.GetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x37050003") == 4) continue;
                            if (attachment.Type == Microsoft.Office.Interop.Outlook.OlAttachmentType.olOLE) continue;
                            bHasAttach = true; break;
                        }
                    }

                    // The saved .msg, the subject, body and sent time, and the resolved contacts
                    // go to Act! together with the record type and the privacy and linking flags
                    // from configuration. The returned id is then stored on the mail item.
                    Guid id = actProcessor.AttachEmailToAct(tmpFilePath, mailItem.Subject, mailItem.Body, mailItem.SentOn, selectedGuids, null, null, null, GetHistoryRecordType(configItem), bHasAttach, isIncoming, IsHistoryPrivate(configItem), IsLinkEmailsToCompanies(configItem), IsLinkEmailsToOpps(configItem));
                    SaveMailHistoryId(mailItem, id);
                    // Marking as read happens only after a successful attach, and only when the
                    // configuration asks for it.
                    if (configItem.MarkOutlookEmailAsRead) {
                        mailItem.UnRead = false;
                    }
                    count++;
                    // A failure to delete the temporary file is swallowed, so it neither aborts
                    // the loop nor undoes the count already made.
                    try
                    {
                        DeleteFile(tmpFilePath);
                    }catch
                    {
                    }

                }
                // The progress window is closed before the summary box appears.
                CloseProgressSafely();
                if (count > 0)
                    ShowMessageBox(string.Format(LangStrings.str_Quick_Attach_Success, count), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    ShowMessageBox(string.Format(LangStrings.str_Quick_Attach_Success, count), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }catch(Exception ex)
            {
                logger.Log(ex.ToString(), LogLevel.Exception);
                // The progress window refuses the user's close, so a failed run closes it here.
                CloseProgressSafely();
                ShowMessageBox(LangStrings.Error_Occur_Quick_Attach + GetExceptionMessage(ex), dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }


        /// <summary>
        /// This is the only handler here that skips the login and licence check; it acts only when
        /// the ribbon option is enabled in configuration.
        /// </summary>
        public void SendEmailWithoutAttaching(Microsoft.Office.Core.IRibbonControl control)
        {
            if (!configItem.ShowSendingOptionButtonInRibbon) return;
            MailItem mailItem = (control.Context as Inspector).CurrentItem as MailItem;
            // The static flag is raised before Send is called, and this method never lowers it
            // again.
            ThisAddIn.bSendingManually = true;
            mailItem.Send();
        }

        /// <summary>
        /// Ribbon entry for creating an Act! activity from the selected Outlook task, behind the
        /// login and licence check.
        /// </summary>
        public void CreateActivityFromTaskInAct(Microsoft.Office.Core.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck()) return;
            CreateActivityFromTaskInActLicensed(control);
        }

        /// <summary>
        /// CreateActivityFromTaskInAct behind the licence check.
        /// </summary>
        private void CreateActivityFromTaskInActLicensed(Microsoft.Office.Core.IRibbonControl control)
        {
            try
            {
                // Outlook collections are 1-based, so this is the first selected item. An empty
                // selection throws here and reaches the catch below.
                object taskItem = Globals.ThisAddIn.Application.ActiveExplorer().Selection[1];
                TaskItem task = null;
                if (taskItem is TaskItem)
                {
                    task = taskItem as TaskItem;
                    // Only an actual TaskItem is passed on; WriteTaskFields does the work.
                    WriteTaskFields(task);
                }
                else
                {
                    ShowMessageBox(LangStrings.str_task_need_to_be_selected_first, dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (System.Exception ex)
            {
                ShowMessageBox(LangStrings.Error_Occur_Create_Activity_in_ACT + " " + GetExceptionMessage(ex), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void CreateOppInAct(Microsoft.Office.Core.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck()) return;
            CreateOppInActLicensed(control);
        }

        /// <summary>
        /// CreateOppInAct behind the licence check.
        /// </summary>
        private void CreateOppInActLicensed(Microsoft.Office.Core.IRibbonControl control)
        {
            // These are declared outside the try so that the finally block can release them on
            // every path.
            Selection selection = null; MailItem mailItem = null;
            try
            {
                selection = Globals.ThisAddIn.Application.ActiveExplorer().Selection;
                // A selected item that is not mail gives null here, and the Subject read on the
                // next line then ends in the catch.
                mailItem = selection[1] as MailItem;
                string subject = mailItem.Subject;
                string senderEmailAddress = (string)GetSmtpAddress(mailItem);

                // Unlike the other lookups, this one passes no exclusion field and value.
                List<object> contactGuids = actProcessor.GetContactsListByEmails(new List<string>() { senderEmailAddress }, true, "", "");
                if (contactGuids == null || contactGuids.Count == 0)
                {
                    ShowMessageBox(String.Format((string)GetContactNotFoundMessage(), senderEmailAddress), dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Returning here still runs the finally block, so the COM references are
                    // released even when no contact is found.
                    return;
                }
                using (BrataVik.OutlookAddin.Forms.CreateOppForm objForm = new BrataVik.OutlookAddin.Forms.CreateOppForm())
                {
                    objForm.Act = actProcessor;
                    objForm.SelectedContacts = contactGuids;
                    objForm.Config = configItem;
                    objForm.Subject = subject;
                    objForm.MailItem = mailItem;
                    // The opportunity form is modal, so the COM objects are released only after
                    // the user closes it.
                    objForm.ShowDialog();
                }
                return;
            }
            catch (System.Exception ex)
            {
                logger.Log(ex.ToString(), LogLevel.Exception);
                ShowMessageBox(GetExceptionMessage(ex), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {   // *** 在这里释放非托管资源 ***

                // The mail reference is released before the selection that produced it.
                if (mailItem != null) ReleaseComObjectRef(mailItem);
                if (selection != null) ReleaseComObjectRef(selection);
            }
        }

        /// <summary>
        /// Ribbon entry for creating an Act! activity from a mail, behind the login and licence
        /// check.
        /// </summary>
        public void CreateActivityInAct(Microsoft.Office.Core.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck()) return;
            CreateActivityInActLicensed(control);
        }

        /// <summary>
        /// CreateActivityInAct behind the licence check.
        /// </summary>
        private void CreateActivityInActLicensed(Microsoft.Office.Core.IRibbonControl control)
        {
            Inspector inspector = null; MailItem mailItem = null;
            // The form is built before the try with the current configuration, and it receives the
            // same Act! processor as the other handlers.
            var objForm = new BrataVik.OutlookPlugin.CreateActivityForm(configItem);
            objForm._act = actProcessor;
            try
            {

                // The control id picks the source: the item open in the inspector window, or the
                // first item selected in the explorer. An empty explorer selection returns without
                // showing anything, and any other id leaves mailItem null, so the next read throws
                // into the catch.
                if (control.Id == "CreateActInActBtn")
                {
                    inspector = control.Context as Inspector;
                    mailItem = inspector.CurrentItem as MailItem;
                }
                else if (control.Id == "CreateActInActBtnOnInbox")
                {
                    Selection selection = Globals.ThisAddIn.Application.ActiveExplorer().Selection;
                    if (selection.Count == 0) return;
                    mailItem = selection[1] as MailItem;
                }
                objForm.InitialRegarding = mailItem.Subject;

                List<string> emailAddresses = new List<string>();
                // The sender goes first and is added only if non-empty. Every recipient is added
                // without that check.
                string senderAddress = (string)GetSmtpAddress(mailItem);
                if (!string.IsNullOrEmpty(senderAddress))
                {
                    emailAddresses.Add(senderAddress);
                }
              
                foreach(Recipient r in mailItem.Recipients)
                {
                    emailAddresses.Add((string)GetSmtpAddressFromRecipient(r));
                }
                // Here the second lookup argument is false, whereas the meeting variant and the
                // per-address quick-attach lookup pass true.
                objForm.SelectedContacts = objForm._act.GetContactsListByEmails(emailAddresses, false, configItem.ActExclusionField, configItem.ActExclusionValue);
                objForm.MailItem = mailItem;
                objForm.txtDetails.Text = mailItem.Body;

                // If the sender matches the exclusion field and value, the method returns without
                // ever showing the prepared form.
                if (!actProcessor.IsContactIgnored(senderAddress, configItem.ActExclusionField, configItem.ActExclusionValue))
                {
                    objForm.ContactName = mailItem.SenderName;
                    objForm.ContactEmailAddress = senderAddress;
                    // Show is non-modal, so this method returns while the form is still open.
                    objForm.Show();
                }
                return;
            }
            catch (System.Exception ex)
            {
                ShowMessageBox(LangStrings.Error_Occur_Create_Activity_in_ACT + " " + GetExceptionMessage(ex), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Takes the appointment directly rather than a ribbon control, and does the licence check
        /// and the form work in one method.
        /// </summary>
        public void CreateActivityInActFromMeetingItem(AppointmentItem appointment)
        {
            if (!LoginAndLicenseCheck()) return;
            try
            {
                var objForm = new BrataVik.OutlookPlugin.CreateActivityForm(configItem);
                // IsLoading is raised before the fields are filled and is not reset in this
                // method.
                objForm.IsLoading = true;
                objForm._act = actProcessor;
                objForm.InitialRegarding = appointment.Subject;
                List<string> emailAddresses = new List<string>();
                // Without recipients the lookup runs on an empty list.
                if (appointment.Recipients != null)
                {
                    foreach (Recipient r in appointment.Recipients)
                    {
                        emailAddresses.Add((string)GetSmtpAddressFromRecipient(r));
                    }
                }
                // This lookup passes true as the second argument, unlike the mail-based activity
                // lookup.
                objForm.SelectedContacts = objForm._act.GetContactsListByEmails(emailAddresses, true, configItem.ActExclusionField, configItem.ActExclusionValue);
                objForm.txtDetails.Text = appointment.Body;
                // The form's pickers: dtpEndTime takes the start date, dtpStartDate the start
                // time, dtpEndDate the end date and dtpStartTime the end time, each in the
                // appointment's start or end time zone.
                objForm.dtpEndTime.Value = appointment.StartInStartTimeZone;
                objForm.dtpEndDate.Value = appointment.EndInEndTimeZone;
                objForm.dtpStartDate.Value = appointment.StartInStartTimeZone;
                objForm.dtpStartTime.Value = appointment.EndInEndTimeZone;
                // An all-day appointment becomes a timeless activity.
                objForm.chkTimeless.Checked = appointment.AllDayEvent;
                // Private and confidential meetings make the activity private.
                if (appointment.Sensitivity == OlSensitivity.olPrivate || appointment.Sensitivity == OlSensitivity.olConfidential)
                {
                    objForm.chkPrivate.Checked = true;
                }
                // The reminder flag drives the attach-email check box, and the reminder lead time
                // fills the alarm minutes; for example, a reminder 15 minutes before start gives
                // 15.
                objForm.chkAttachEmail.Checked = appointment.ReminderSet;
                objForm.numAlarmMinutes.Value = appointment.ReminderMinutesBeforeStart;
                // The form opens non-modally, filled only from the appointment.
                objForm.Show();

            }
            catch (System.Exception ex)
            {
                // Any failure while reading the appointment or filling the form ends here, and the
                // form is not shown.
                ShowMessageBox(LangStrings.Error_Occur_Create_Activity_in_ACT + " " + GetExceptionMessage(ex), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
