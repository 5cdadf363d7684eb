/*
 * Handles two ribbon commands that push Outlook items to the activity processor, each behind a
 * login and licence check. The compose command saves the open mail to a temporary file and fills a
 * SendToActForm with the selected records, recipients, config and five localised history types. It
 * sends the mail only when that dialog returns OK. The selection command walks the selected items
 * and hands each appointment or task to a writer. The writer builds an ActivityFieldData, asks
 * actProcessor to create or update the activity, and stores the returned GUID in a text user
 * property, so a later send updates the same activity.
 */
using BrataVik.OutlookPlugin;
using BrataVik.Shared;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections;
using System.Windows.Forms;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : IRibbonExtensibility
    {
        /// <summary>
        /// Ribbon callback that returns without doing anything when LoginAndLicenseCheck fails, so
        /// the licensed body never runs without that check.
        /// </summary>
        public void SendAndLinkEmailToAct(IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            SendAndLinkEmailToActLicensed(control);
        }

        /// <summary>
        /// SendAndLinkEmailToAct behind the licence check.
        /// </summary>
        private void SendAndLinkEmailToActLicensed(IRibbonControl control)
        {
            try
            {
                // The context is expected to be the compose Inspector; if it is not, or its item
                // is not a MailItem, a null reference throws and lands in the catch below.
                MailItem currentEmail = (control.Context as Inspector).CurrentItem as MailItem;

                //Save email as file for export
                string emailFilename = (string)CombinePathPair(GetTempFolder(), GetResourceString(22562));
                // Any earlier file at the same temp path is removed first, so SaveAs writes a
                // fresh copy there.
                if (FileExists(emailFilename))
                {
                    DeleteFile(emailFilename);
                }
                currentEmail.SaveAs(emailFilename);

                //Prepare form properties

                SendToActForm sendForm = new SendToActForm();
                sendForm.SelectedRecords = GetSelectedItems(currentEmail);
                SetIsImportingMail(sendForm, true);
                SetSendToActProcessor(sendForm, actProcessor);
                SetSendToActOutlookApp(sendForm, GetOutlookApp());
                sendForm.lstRecipients = GetRecipientAddresses(currentEmail);
                SetSendToActConfig(sendForm, configItem);

                // Five entries are added in a fixed order; the configured history record type is
                // used below as an index into this list.
                sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21760)));
                sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21776)));
                sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21792)));
                sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21808)));
                sendForm.historyTypeComboBox.Items.Add(LookupString(languageSelector, GetResourceString(21824)));

                int historyTypeIndex = (int)GetHistoryRecordType(configItem);
                // Only 0 to 4 match an entry above; any other value, for example a stored 7,
                // leaves the combo box with no selection.
                if (historyTypeIndex >= 0 && historyTypeIndex <= 4)
                {
                    sendForm.historyTypeComboBox.SelectedIndex = historyTypeIndex;
                }

                if (sendForm.ShowDialog() == DialogResult.OK)
                {
                    // The static flag is set before SendMailItem runs and is not reset in this
                    // method.
                    ThisAddIn.bSendingManually = true;
                    SendMailItem(currentEmail);
                }
                // Else do nothing, user chose to cancel the linking
                sendForm.Dispose();
            }
            catch (System.Exception exc)
            {
                // exc.ToString() puts the exception type, message and stack trace after the
                // generic error text.
                MessageBox.Show(
                    GetUnexpectedErrorMessage() + exc.ToString()
                    , this.dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public void SendActivityToAct(IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            SendActivityToActLicensed(control);
        }

        /// <summary>
        /// SendActivityToAct behind the licence check.
        /// </summary>
        private void SendActivityToActLicensed(IRibbonControl control)
        {
            try
            {
                // When the context is not a Selection the loop is skipped, yet the sent message
                // below is still shown.
                Selection currentSelection = control.Context as Selection;
                if (currentSelection != null)
                {
                    foreach (Object o in currentSelection)
                    {

                        // Appointments are written with calendarOK false, so an already linked
                        // appointment is updated rather than skipped; items that are neither
                        // appointments nor tasks are ignored.
                        AppointmentItem ai = o as AppointmentItem;
                        if (ai != null)
                        {
                            WriteAppointmentFields(ai, false);
                            continue;
                        }
                        TaskItem ti = o as TaskItem;
                        if (ti != null)
                        {
                            WriteTaskFields(ti);
                            continue;
                        }
                    }
                }
                // Reached only if every selected item was written without throwing.
                MessageBox.Show((string)GetActivitySentMessage(), this.dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(
                    GetUnexpectedErrorMessage() + exc.ToString()
                    , this.dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies an appointment's fields into ActivityFieldData, creates or updates the linked
        /// activity through actProcessor, records the activity's GUID in a user property and saves
        /// the item. When calendarOK is true and the item already has a link, it only logs and
        /// returns, without sending or saving.
        /// </summary>
        private void WriteAppointmentFields(AppointmentItem ai, bool calendarOK)
        {
            ActivityFieldData data = new ActivityFieldData();
            UserProperties userProperties = ai.UserProperties;
            Guid activityId = Guid.Empty;
            SetActivityStartTime(data, ai.Start);
            SetActivityEndTime(data, ai.End);
            SetActivityRegarding(data, ai.Subject);
            SetActivityIsTimeless(data, ai.AllDayEvent);
            SetActivityIsAlarmed(data, ai.ReminderSet);
            SetActivityAlarmDuration(data, ai.ReminderMinutesBeforeStart);
            SetActivityFieldType(data, GetActivityType(configItem));
            SetActivityDetails(data, ai.Body);
            // Private and confidential both set IsPrivate; for any other sensitivity the setter is
            // not called, so the field keeps whatever value ActivityFieldData starts with.
            if (ai.Sensitivity == OlSensitivity.olPrivate)
            {
                SetActivityIsPrivate(data, true);
            }
            else if (ai.Sensitivity == OlSensitivity.olConfidential)
            {
                SetActivityIsPrivate(data, true);
            }
            SetActivityLocation(data, ai.Location);

            if (ai.Recipients != null)
            {
                IEnumerator enumRecipient = ai.Recipients.GetEnumerator();
                while (enumRecipient.MoveNext())
                {
                    Microsoft.Office.Interop.Outlook.Recipient recipient = (enumRecipient.Current as Microsoft.Office.Interop.Outlook.Recipient);
                    // Each recipient is resolved to an SMTP address and added in enumeration
                    // order.
                    data.Recipients.Add((string)GetSmtpAddressFromRecipient(recipient));
                }
            }

            // Only the first user property whose name starts with the link prefix is read; a value
            // that fails to parse leaves activityId empty, so the item is treated as never
            // linked.
            foreach (UserProperty userProperty in userProperties)
            {
                if (StringStartsWith(userProperty.Name, GetResourceString(12480)))
                {
                    try
                    {
                        activityId = new Guid(Convert.ToString(userProperty.Value));
                    }
                    catch { }
                    break;
                }
            }

            if (activityId != Guid.Empty)
            {
                if (calendarOK)
                {
                    LogMessage(logger, GetResourceString(22590));
                    return;
                }
                // The stored GUID is passed so the processor updates that activity; the link
                // property is then rewritten with the GUID it returns rather than the old one.
                Guid updatedActivityId = actProcessor.CreateOrUpdateActivity(data, activityId);
                int linkPropertyIndex = 0;
                // UserProperties is indexed from 1, so the scan runs from 1 to Count; for example,
                // a link property at position 3 gives Remove(3), and Add then appends a new one
                // holding the returned GUID.
                for (int i = 1; i <= ai.UserProperties.Count; i++)
                {
                    if (StringStartsWith(ai.UserProperties[i].Name, GetResourceString(12480)))
                    {
                        linkPropertyIndex = i;
                        break;
                    }
                }
                // linkPropertyIndex stays 0 only if no property matched, which cannot happen here
                // because activityId was non-empty only after a match.
                ai.UserProperties.Remove(linkPropertyIndex);
                ai.UserProperties.Add((string)GetResourceString(12480), OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = updatedActivityId.ToString();
            }
            else
            {
                // No usable link exists, so a new activity is created by passing Guid.Empty and
                // its GUID is stored in a new link property.
                activityId = actProcessor.CreateOrUpdateActivity(data, Guid.Empty);
                ai.UserProperties.Add((string)GetResourceString(12480), OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = activityId.ToString();
            }
            // Save writes the changed user properties back to the Outlook item.
            ai.Save();
        }

        /// <summary>
        /// Same flow as WriteAppointmentFields, but for tasks and without the calendarOK skip:
        /// tasks are always sent as timeless and unalarmed, and the activity type comes from a
        /// resource string rather than configItem.
        /// </summary>
        private void WriteTaskFields(TaskItem task)
        {
            ActivityFieldData data = new ActivityFieldData();
            UserProperties userProperties = task.UserProperties;
            Guid activityId = Guid.Empty;

            DateTime startDate = task.StartDate;
            // A start date in year 4501 or equal to DateTime.MinValue is replaced with the current
            // time; the due date below follows the same rule, so a task with neither set gets
            // start and end both at about the moment of sending.
            if (startDate.Year == 4501 || startDate == DateTime.MinValue)
            {
                startDate = DateTime.Now;
            }
            SetActivityStartTime(data, startDate);

            DateTime dueDate = task.DueDate;
            if (dueDate.Year == 4501 || dueDate == DateTime.MinValue)
            {
                dueDate = DateTime.Now;
            }
            SetActivityEndTime(data, dueDate);

            SetActivityRegarding(data, task.Subject);
            SetActivityIsTimeless(data, true);
            SetActivityIsAlarmed(data, false);
            SetActivityFieldType(data, GetResourceString(22680));
            SetActivityDetails(data, task.Body);
            if (task.Sensitivity == OlSensitivity.olPrivate)
            {
                SetActivityIsPrivate(data, true);
            }
            else if (task.Sensitivity == OlSensitivity.olConfidential)
            {
                SetActivityIsPrivate(data, true);
            }

            if (task.Recipients != null)
            {
                IEnumerator enumRecipient = task.Recipients.GetEnumerator();
                while (enumRecipient.MoveNext())
                {
                    Microsoft.Office.Interop.Outlook.Recipient recipient = (enumRecipient.Current as Microsoft.Office.Interop.Outlook.Recipient);
                    data.Recipients.Add((string)GetSmtpAddressFromRecipient(recipient));
                }
            }

            foreach (UserProperty userProperty in userProperties)
            {
                if (StringStartsWith(userProperty.Name, GetResourceString(12480)))
                {
                    // Unlike the appointment path, this parse has no try/catch: a value that is
                    // not a GUID throws, and the caller's catch shows the error and stops
                    // processing the remaining selected items.
                    activityId = new Guid(Convert.ToString(userProperty.Value));
                    break;
                }
            }

            if (activityId != Guid.Empty)
            {
                Guid updatedActivityId = actProcessor.CreateOrUpdateActivity(data, activityId);
                int linkPropertyIndex = 0;
                for (int i = 1; i <= task.UserProperties.Count; i++)
                {
                    if (StringStartsWith(task.UserProperties[i].Name, GetResourceString(12480)))
                    {
                        linkPropertyIndex = i;
                        break;
                    }
                }
                // Same lookup from index 1 as for appointments; the first matching property is
                // removed and replaced with one holding the returned GUID.
                task.UserProperties.Remove(linkPropertyIndex);
                task.UserProperties.Add((string)GetResourceString(12480), OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = updatedActivityId.ToString();
            }
            else
            {
                activityId = actProcessor.CreateOrUpdateActivity(data, Guid.Empty);
                task.UserProperties.Add((string)GetResourceString(12480), OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = activityId.ToString();
            }
            // Save writes the updated link property back to the task.
            task.Save();
        }
    }
}
