/*
 * Handles the ribbon buttons for contact sync, the sync settings dialog, the contact field
 * mapping, sending selected Outlook items to Act, looking up mail senders in Act and creating an
 * Act contact from a mail's sender. Each public handler first runs LoginAndLicenseCheck and calls
 * its private "Licensed" counterpart only when that check passes. The handlers share the partial
 * class's configItem, configManager and actProcessor. The mapping dialog writes its results into
 * configItem and saves it, and the sync and send-to-Act forms read their settings from it.
 * SendContactToAct can open the mapping dialog first when no mapping has been marked as set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrataVik.DataStruct;
using BrataVik.Lang;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using BrataVik.OutlookPlugin;
using BrataVik.Shared;
using BrataVik.Shared.Server;
using CommandType = BrataVik.Shared.Server.CommandType;

namespace BrataVik.OutlookAddin
{
    public partial class Ribbon1 : Office.IRibbonExtensibility
    {
        #region  Email Callbacks

        /// <summary>
        /// Ribbon entry point: when the login or licence check fails, the click is dropped with no
        /// further action.
        /// </summary>
        public void OnSyncContactsNowClicked(Office.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            OnSyncContactsNowClickedLicensed(control);
        }

        /// <summary>
        /// OnSyncContactsNowClicked behind the licence check.
        /// </summary>
        private void OnSyncContactsNowClickedLicensed(Office.IRibbonControl control)
        {

            // Stays empty when the first switch below matches no case, so the prompt is then
            // formatted with an empty direction.
            var directionCaption = "";
            Forms.SyncType syncType;

            // The contact direction picks the wording of the confirmation and, below, the sync
            // type. Any value outside 0 to 2 leaves the message empty.
            switch (ReadSyncDirection(GetContactSyncSettings(configItem)))
            {
                case SyncModeOutlookToAct:
                    directionCaption = (string) GetOutlookToActCaption();
                    break;

                case SyncModeActToOutlook:
                    directionCaption = (string) GetActToOutlookCaption();
                    break;

                case SyncModeBothDirections:
                    directionCaption = (string) GetActAndOutlookCaption();
                    break;
            }

            // The direction is read again to choose the sync type. Unlike the caption switch, this
            // one has a default, so an unrecognised direction still runs an Outlook-to-Act sync.
            switch (ReadSyncDirection(GetContactSyncSettings(configItem)))
            {
                case SyncModeActToOutlook:
                    syncType = Forms.SyncType.ContactSyncActToOutlook;
                    break;

                case SyncModeBothDirections:
                    syncType = Forms.SyncType.TwoWayContactSync;
                    break;

                default:
                    syncType = Forms.SyncType.ContactSyncOutlookToAct;
                    break;
            }

            // The caption is inserted into the prompt's format placeholder. Any answer other than
            // Yes returns before the form is built, so nothing is synced.
            if (MessageBox.Show(string.Format((string)GetContactSyncPrompt(), directionCaption), (string)GetResourceString(38),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // The form gets the chosen sync type and the new-records-only flag from the contact
            // sync settings.
            var vfrmSyncNow =
                new Forms.SyncNowForm(syncType, IsSyncNewRecordsOnly(GetContactSyncSettings(configItem)));
            // Manual start position is needed so that the Left and Top values set below are
            // honoured.
            vfrmSyncNow.StartPosition = FormStartPosition.Manual;

            var rectArea = Screen.FromPoint(Cursor.Position).WorkingArea;
            // Docks the form to the bottom-right corner of the working area of the screen under
            // the cursor. For example, a working area with Left 0 and Width 1920 and a form 400
            // wide gives Left = 0 + 1920 - 400 = 1520.
            vfrmSyncNow.Left = rectArea.Left + rectArea.Width - vfrmSyncNow.Width;
            vfrmSyncNow.Top = rectArea.Top + rectArea.Height - vfrmSyncNow.Height;
            // The field map, overwrite action, duplicate-check fields and group name are all
            // copied from configItem before the form is shown.
            vfrmSyncNow.ContactFieldMap = (Shared.ContactFieldMap)GetContactMap(configItem);
            SetSyncOverwriteAction(vfrmSyncNow, GetOverwriteAction(configItem));
            vfrmSyncNow.FieldsToDupeCheck = configItem.FieldsToDupeCheck;
            SetSyncGroupName(vfrmSyncNow, GetGroupName(GetContactSyncSettings(configItem)));
            // Show is non-modal, so this handler returns while the sync form stays open.
            vfrmSyncNow.Show();
        }

        public void OnSyncClicked(Office.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            OnSyncClickedLicensed(control);
        }

        /// <summary>
        /// OnSyncClicked behind the licence check.
        /// </summary>
        private void OnSyncClickedLicensed(Office.IRibbonControl control)
        {

            // The finally block disposes the form even if ShowDialog throws.
            var vfrmSyncSettings = new Forms.SyncSettingsForm();
            try
            {
                vfrmSyncSettings.OutlookApp = (Microsoft.Office.Interop.Outlook.Application)GetOutlookApp();
                // Modal, so the form is disposed only after the user closes it.
                vfrmSyncSettings.ShowDialog();
            }
            finally
            {
                if (vfrmSyncSettings != null) vfrmSyncSettings.Dispose();
            }
        }

        public void OnMappingClicked(Office.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            OnMappingClickedLicensed(control);
        }

        /// <summary>
        /// OnMappingClicked behind the licence check.
        /// </summary>
        private void OnMappingClickedLicensed(Office.IRibbonControl control)
        {

            // The mapper form is built around actProcessor, and its combos are filled from it
            // before any stored values are applied.
            var frmCFM = new OutlookPlugin.ContactFieldMapperForm(actProcessor);

            frmCFM.ActFields = actProcessor.GetActFields();
            // A blank first entry lets the exclusion field be left unset.
            frmCFM.exclusionFieldCombo.Items.Add("");

            var exclusionFields = actProcessor.GetContactExclusionFields();
            // Only the exclusion field list is sorted, using culture-aware string comparison; the
            // activity and history lists keep the order actProcessor returns.
            exclusionFields.Sort((x, y) => string.Compare(x, y));
            frmCFM.exclusionFieldCombo.Items.AddRange(exclusionFields.ToArray());

            frmCFM.activityCombo.Items.Clear();
            frmCFM.activityCombo.Items.AddRange(actProcessor.GetActivityTypes().ToArray());

            frmCFM.historyCombo.Items.Clear();
            frmCFM.historyCombo.Items.AddRange(actProcessor.getAllHistoryType().ToArray());

            // FindStringExact returns -1 when the stored field is not in the list, which leaves
            // nothing selected.
            frmCFM.exclusionFieldCombo.SelectedIndex =
                frmCFM.exclusionFieldCombo.FindStringExact((string) GetActExclusionField(configItem));
            frmCFM.exclusionValueBox.Text = (string) GetActExclusionValue(configItem);
            frmCFM.Map = (Shared.ContactFieldMap)GetContactMap(configItem);
            frmCFM.FieldToDupeCheck = configItem.FieldsToDupeCheck;
            SetFieldMapperOverwriteAction(frmCFM, GetOverwriteAction(configItem));
            frmCFM.activityCombo.Text = (string) GetActivityType(configItem);
            frmCFM.autoCreateCheck.Checked = IsAutoActivityCreation(configItem);
            frmCFM.attachEmailCheck.Checked = IsAlwaysAttachEmail(configItem);
            frmCFM.cbProcess.Text = (string) GetOppProcess(configItem);
            frmCFM.cbStage.Text = (string) GetOppStage(configItem);
            frmCFM.cbProduct.Text = (string) GetOppProduct(configItem);
            // The spin editors hold decimals, so the stored values are converted here and
            // converted back with ConvertDecimalToInt on save.
            SetSpinValue(frmCFM.spnQuantity, Convert.ToDecimal(GetOppQuantity(configItem)));
            SetSpinValue(frmCFM.spnCloseDate, Convert.ToDecimal(GetOppEstimatedCloseDate(configItem)));

            // When no history type is stored (null or empty), the display name supplied by
            // actProcessor is shown instead.
            if (GetHistoryType(configItem) == null || StringsEqual(GetHistoryType(configItem), ""))
            {
                frmCFM.historyCombo.Text = (string) GetAutoAttachedDisplayName(actProcessor);
            }
            else
            {
                frmCFM.historyCombo.Text = (string) GetHistoryType(configItem);
            }

            // Settings are written back only on OK. Cancelling leaves configItem and the saved
            // configuration untouched.
            if (frmCFM.ShowDialog() == DialogResult.OK)
            {
                SetContactMap(configItem, GetFieldMap(frmCFM));
                configItem.FieldsToDupeCheck = frmCFM.FieldToDupeCheck;

                SetOverwriteAction(configItem, GetFieldMapperOverwriteAction(frmCFM));
                SetActivityType(configItem, GetControlText(frmCFM.activityCombo));
                SetAutoActivityCreation(configItem, GetCheckEditChecked(frmCFM.autoCreateCheck));
                SetHistoryType(configItem, GetControlText(frmCFM.historyCombo));
                SetActExclusionField(configItem, GetControlText(frmCFM.exclusionFieldCombo));
                SetActExclusionValue(configItem, GetControlText(frmCFM.exclusionValueBox));
                SetAlwaysAttachEmailToActivity(configItem, GetCheckEditChecked(frmCFM.attachEmailCheck));
                SetOppProcess(configItem, GetControlText(frmCFM.cbProcess));
                SetOppStage(configItem, GetControlText(frmCFM.cbStage));
                SetOppProduct(configItem, GetControlText(frmCFM.cbProduct));
                SetOppQuantity(configItem, ConvertDecimalToInt(GetSpinValue(frmCFM.spnQuantity)));
                SetOppEstimatedCloseDate(configItem, ConvertDecimalToInt(GetSpinValue(frmCFM.spnCloseDate)));
                // Marks the mapping as set, so SendContactToAct stops asking about missing
                // mappings.
                SetMappingSet(configItem, true);

                // Persists every value written above through configManager.
                SaveConfiguration(configManager, configItem);
            }
        }

        public void SendContactToAct(Office.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            SendContactToActLicensed(control);
        }

        /// <summary>
        /// SendContactToAct behind the licence check.
        /// </summary>
        private void SendContactToActLicensed(Office.IRibbonControl control)
        {

            // With no mapping set, the user is offered the mapping dialog. On Yes the flag is set
            // and saved before the dialog opens, so it stays set even if the dialog is cancelled.
            // Either way, execution continues to the send form.
            if (!IsMappingSet(configItem))
            {
                if (MessageBox.Show((string) GetNoFieldMappingsMessage(), dialogCaption, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SetMappingSet(configItem, true);
                    SaveConfiguration(configManager, configItem);
                    OnMappingClickedLicensed(control);
                }
            }

            // savety cast checking
            var selection = control.Context as Selection;

            // The send form gets the processor, the selected items and the configuration before it
            // is shown modally.
            var vfrmSendToAct = new SendToActForm();

            // set reference to main act object
            SetSendToActProcessor(vfrmSendToAct, actProcessor);
            // When the control context is not a Selection, selection is null and GetSelectedItems
            // returns a one-element list holding null.
            vfrmSendToAct.SelectedRecords = GetSelectedItems(selection);
            SetSendToActConfig(vfrmSendToAct, configItem);

            // call subform
            vfrmSendToAct.ShowDialog();
        }

        #endregion


        /// <summary>
        /// Collects the items of a Selection, or wraps a single object into a list.
        /// </summary>
        /// <param name="selection">a Selection of items or a single item</param>
        /// <returns>A list of the selected items</returns>
        private List<object> GetSelectedItems(object selection)
        {
            // Filled in enumeration order. The try/catch below swallows any error and returns
            // whatever was collected before it.
            var vSelectionList = new List<object>();

            try
            {
                // try to cast it into the selection class
                if (selection is Selection)
                {
                    // Each item of the Selection is added as an object.
                    foreach (object item in (Selection) selection)
                    {
                        vSelectionList.Add(item);
                    }
                }
                else
                {
                    // otherwise it's a single object
                    vSelectionList.Add(selection);
                }
            }
            catch
            {
            }

            return vSelectionList;
        }

        public void CreateLookupInAct(Office.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            CreateLookupInActLicensed(control);
        }

        /// <summary>
        /// CreateLookupInAct behind the licence check.
        /// </summary>
        private void CreateLookupInActLicensed(Office.IRibbonControl control)
        {

            try
            {
                // The selection comes from the active explorer, not from the control's context.
                var selection = ((_Application) GetOutlookApp()).ActiveExplorer().Selection;
                var actClient = new ActClient();

                // An empty selection returns before any command is sent to Act.
                if (GetSelectionCount(selection) <= 0) return;

                var strContacts = new List<string>();

                foreach (var item in selection)
                {
                    // Items that are not mail items are skipped.
                    if (item is MailItem)
                    {
                        string strParsedMail = (string) GetSmtpAddress(item);

                        // One address can match several Act contacts, and each match adds an ID.
                        // IDs repeated across mails are not merged.
                        foreach (Guid contactId in actProcessor.LookupContactIDsByEmail(strParsedMail))
                        {
                            strContacts.Add(contactId.ToString());
                        }
                    }
                }

                // The matched contact IDs go to the CRM client as a single LookupContact command.
                var vDataObject = new ActDataObject();
                // The command is sent even when no IDs were collected, in which case its argument
                // array is empty.
                SetActCommand(vDataObject, CommandType.LookupContact);
                SetActArgs(vDataObject, strContacts.ToArray());
                ForwardCommandToAct(actClient, vDataObject);
            }
            catch (System.Net.Sockets.SocketException socketerror)
            {
                // On a socket error, the startup task is run, the error is logged with its full
                // text and a localized error box is shown.
                RunStartupTaskSafely();
                LogWithLevel(logger, ConcatStrings(GetResourceString(20718), socketerror.ToString()), LogLevel.Error);
                MessageBox.Show((string) LookupString(languageSelector, GetResourceString(20968)), windowCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                // Any other failure shows a localized message followed by the exception message.
                MessageBox.Show((string) ConcatStrings(LookupString(languageSelector, GetResourceString(20984)), ex.Message),
                    dialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void CreateContactInAct(Office.IRibbonControl control)
        {
            if (!LoginAndLicenseCheck())
            {
                return;
            }
            CreateContactInActLicensed(control);
        }

        /// <summary>
        /// CreateContactInAct behind the licence check.
        /// </summary>
        private void CreateContactInActLicensed(Office.IRibbonControl control)
        {

            // The Inspector context is only used for the first control ID below.
            Inspector inspectorItem = control.Context as Inspector;

            MailItem vMailItem = null;
            // The control ID decides where the mail comes from: the open inspector's current item
            // for one ID, or the first item of the explorer selection for the other (Outlook
            // collections start at index 1).
            if (control.Id == (string) GetResourceString(21000))
            {
                vMailItem = inspectorItem.CurrentItem as MailItem;
            }
            else if (control.Id == (string) GetResourceString(21056))
            {
                vMailItem = ((_Application) GetOutlookApp()).ActiveExplorer().Selection[1] as MailItem;
            }

            // If neither control ID matches, or the item is not a mail, there is no sender to
            // create a contact from.
            if (vMailItem == null) return;
            // The sender's SMTP address is used both for the existence check and to prefill the
            // new contact.
            string strEmailAddress = (string) GetSmtpAddress(vMailItem);

            // detect if contact exists
            var foundContacts = actProcessor.GetContactsListByEmails(new List<string>() {strEmailAddress}, true,
                (string) GetActExclusionField(configItem),
                (string) GetActExclusionValue(configItem));
            // The lookup applies the configured exclusion field and value. If a contact is found,
            // the user must confirm with Yes before a duplicate is created, and any other answer
            // returns.
            if (foundContacts != null && GetListCount(foundContacts) > 0)
            {
                LogMessage(logger, ConcatStrings(GetResourceString(21124), strEmailAddress));
                if (MessageBox.Show(string.Format((string) LookupString(languageSelector, GetResourceString(21206)), strEmailAddress),
                    dialogCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            LogMessage(logger, GetResourceString(21222));
            // The form receives the shared processor and configuration, and the address and sender
            // name are set before it is shown non-modally.
            var frmCreateContact = new CreateContactForm()
            {
                _act = actProcessor,
                conf_Item = configItem,
            };
            SetCreateContactEmail(frmCreateContact, strEmailAddress);
            SetCreateContactName(frmCreateContact, vMailItem.SenderName);
            frmCreateContact.Show();
        }
    }
}
