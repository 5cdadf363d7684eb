/*
 * Handles the settings form's button, checkbox and label events: opening folders in a file
 * explorer, editing the ignore list box, warning when the attach-all-sent option is checked, and
 * reloading history types. LoadHistoryTypes logs off, then logs in with the credentials typed on
 * the form before it reads history types. The history combo box is filled and enabled only after
 * that login succeeds. The SentHistoryType member picks which entry is preselected, and ShowLoader
 * and HideLoader bracket the login.
 */
#region Using directives

using BrataVik.ActEngine;
using BrataVik.OutlookPlugin;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using DevExpress.XtraEditors;

using Microsoft.Win32;

using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;



using BrataVik.Lang;

#endregion

namespace BrataVik.OutlookPlugin
{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Events buttons
        private void OpenAppDataFolder(object sender, ItemClickEventArgs e)
        {
            // The path is the user's roaming application data folder plus Act\Outlook; any
            // exception from OpenFileExplorer is not caught here.
            string sOutlookFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Act\\Outlook");
            OpenFileExplorer(sOutlookFolder);

        }

        private void PromptAddIgnoreItem(object sender, EventArgs e)
        {
            string result = XtraInputBox.Show(LangStrings.SettingsForm_btnAdd_Click_Please_enter_the_domain_name_or_email_address__For_example__user_domain_com_or_simply__domain_com, "", "", MessageBoxButtons.OKCancel);

            // Cancel and empty input both give null or empty, so nothing is added.
            if (string.IsNullOrEmpty(result))
            {
                return;
            }

            // Contains compares strings exactly and case-sensitively, so "Domain.com" can still be
            // added beside "domain.com".
            if (lbIgnoreList.Items.Contains(result))
            {
                return;
            }

            lbIgnoreList.Items.Add(result);
        }

        private void RemoveSelectedIgnoreItem(object sender, EventArgs e)
        {
            int selectedIndex = lbIgnoreList.SelectedIndex;

            // SelectedIndex is -1 when nothing is selected, so the click then does nothing.
            if (selectedIndex >= 0)
            {
                lbIgnoreList.Items.RemoveAt(selectedIndex);
            }
        }

        private void LoadHistoryTypes(object sender, EventArgs e)
        {
            try
            {
                ShowLoader();

                // A failing log-off, such as when no session is open, is swallowed so that the new
                // login still runs.
                try
                {
                    Processor.LogOff();
                }
                catch
                {
                }
                try
                {
                    // The current, possibly unsaved, text of the three boxes is used, so the user
                    // can test edits before saving.
                    Processor.LogIn(txtDatabase.Text, txtUserName.Text, txtPassword.Text);

                    HideLoader();

                    string[] historyTypes = Processor.getAllHistoryType().ToArray();
                    string defaultHistoryType = Processor.GetEmailSentHistoryType();

                    cmbHistoryType.Items.Clear();
                    cmbHistoryType.Items.AddRange(historyTypes);

                    // If SentHistoryType is "Email Sent" and the list holds it, that entry is
                    // selected; if it is empty or not in the list, the server default is shown
                    // instead.
                    if (string.IsNullOrEmpty(SentHistoryType))
                    {
                        cmbHistoryType.Text = defaultHistoryType;
                    }
                    else
                    {
                        // FindStringExact matches whole entries, ignoring case.
                        int historyTypeIndex = cmbHistoryType.FindStringExact(SentHistoryType);
                        if (historyTypeIndex >= 0)
                        {
                            cmbHistoryType.SelectedIndex = historyTypeIndex;
                        }
                        else
                        {
                            cmbHistoryType.Text = defaultHistoryType;
                        }
                    }

                    cmbHistoryType.Enabled = true;

                }
                catch (Exception exception)
                {
                    // The return skips the HideLoader below, since the loader is already hidden
                    // here.
                    HideLoader();
                    MessageBox.Show(exception.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                HideLoader();

            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try, such as from ShowLoader.
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

        #region Events CheckBoxes

        private void OnAttachAllSentLabelClicked(object sender, EventArgs e)
        {

        }




        private void OnAttachAllSentChanged(object sender, EventArgs e)
        {
            // Warns each time the box becomes checked; the check itself is kept.
            if (ckbAttachAllSent.Checked == true)
            {
                MessageBox.Show(LangStrings.SettingsForm_ckbAttachAllSent_Click_If_you_are_setting_up_BrataVik_on_multiple_machines_that_have_the_same_email_addresses__please_ensure_this_option_is_only_enabled_on_one_machine__Otherwise__duplicate_Histories_will_be_created_, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
        #region Events Labels
        private void LaunchExternalTool(object sender, ItemClickEventArgs e)
        {
            // The path is under the 32-bit Program Files folder, and a failure shows this path
            // above the error text.
            string toolFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Act\\Outlook-Addin");

            try
            {

                OpenFileExplorer(toolFolder);
            }
            catch (Exception exception)
            {
                // The folder comes before the message so the dialog shows which folder failed to
                // open.
                MessageBox.Show(toolFolder + Environment.NewLine + exception.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

    }
}
