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



using Lang = BrataVik.Lang.Language;

#endregion

namespace BrataVik.OutlookPlugin
{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Events buttons
        private void OpenAppDataFolder(object sender, ItemClickEventArgs e)
        {
            string sOutlookFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Act\\Outlook");
            OpenFileExplorer(sOutlookFolder);

        }

        private void PromptAddIgnoreItem(object sender, EventArgs e)
        {
            string result = XtraInputBox.Show(Lang.GetPropertyOf("AddEnterEmailAddress"), "", "", MessageBoxButtons.OKCancel);

            // Cancel and an empty entry both come back empty, so nothing is added.
            if (string.IsNullOrEmpty(result))
            {
                return;
            }

            // Duplicates are skipped; the comparison is exact, so addresses differing only in case
            // are both kept.
            if (lbIgnoreList.Items.Contains(result))
            {
                return;
            }

            lbIgnoreList.Items.Add(result);
        }

        private void RemoveSelectedIgnoreItem(object sender, EventArgs e)
        {
            int selectedIndex = lbIgnoreList.SelectedIndex;

            // SelectedIndex is -1 when nothing is selected.
            if (selectedIndex >= 0)
            {
                lbIgnoreList.Items.RemoveAt(selectedIndex);
            }
        }

        private void SaveSettings(object sender, EventArgs e)
        {
            try
            {
                ShowLoader();

                // A failed logoff is ignored so the new credentials are still applied.
                try
                {
                    Processor.LogOff();
                }
                catch
                {
                }
                try
                {
                    Processor.LogIn(TertiaryTextBox.Text, SecondaryTextBox.Text, PrimaryTextBox.Text);

                    HideLoader();

                    // Runs only after new credentials are applied, so the list and default reflect
                    // the newly connected CRM.
                    string[] item = (string[])Processor.getAllHistoryType();
                    string defaultHistoryType = (string)Processor.GetEmailSentHistoryType();

                    cboHistoryType.Items.Clear();
                    cboHistoryType.Items.AddRange(item);

                    // A saved history type takes precedence; with none saved, the CRM's
                    // sent-history default is shown.
                    if (string.IsNullOrEmpty(SentHistoryType))
                    {
                        cboHistoryType.Text = defaultHistoryType;
                    }
                    else
                    {
                        // FindStringExact returns -1 when the saved type is absent from the
                        // freshly loaded list, so the CRM default is used instead.
                        int historyTypeIndex = cboHistoryType.FindStringExact(SentHistoryType);
                        if (historyTypeIndex >= 0)
                        {
                            cboHistoryType.SelectedIndex = historyTypeIndex;
                        }
                        else
                        {
                            cboHistoryType.Text = defaultHistoryType;
                        }
                    }

                    // The box is enabled only once a connection has loaded its items.
                    cboHistoryType.Enabled = true;

                }
                catch (Exception exception)
                {
                    // On failure the loader is hidden and the method returns early, leaving the
                    // history type box untouched.
                    HideLoader();
                    MessageBox.Show(exception.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                HideLoader();

            }
            catch (Exception exception1)
            {
                MessageBox.Show(exception1.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

        #region Events CheckBoxes

        private void OnSettingsShown(object sender, EventArgs e)
        {

        }




        private void OnAttachAllSentChanged(object sender, EventArgs e)
        {
            // Warns only when switched on; switching off stays silent.
            if (ckbAttachAllSent.Checked == true)
            {
                MessageBox.Show(Lang.GetPropertyOf("SetAttachAllSentToActWarning"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
        #region Events Labels
        private void LaunchExternalTool(object sender, ItemClickEventArgs e)
        {
            string str = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Act\\Outlook-Addin");

            try
            {

                OpenFileExplorer(str);
            }
            catch (Exception exception)
            {
                // Path.Combine joins folder and message so the dialog shows which folder failed to
                // open.
                MessageBox.Show(Path.Combine(str, exception.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

    }
}
