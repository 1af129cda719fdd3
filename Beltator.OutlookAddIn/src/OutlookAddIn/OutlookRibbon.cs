/*
 * Imports the open or selected Outlook mail and meeting items when the ribbon's Import button is
 * clicked. The click handler disables the button and collects the items. Each item is saved as a
 * Unicode .msg file in the temp folder, and its fields are stored in a dictionary keyed by that
 * file path. The dictionary then goes to IntegrationService.ExecuteAsync, whose callback shows the
 * import dialog. CleanupEmailFiles deletes the files, re-enables the button and restores the
 * service UI. Load must run before any click, because it builds the pattern used to sanitise file
 * names.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Outlook = Microsoft.Office.Interop.Outlook;

using Beltator.Client.Integration;
using Beltator.Entities;

namespace Beltator.OutlookAddIn
{
    public partial class OutlookRibbon
    {
        string _invalidCharacters;

        private void BeltatorRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Builds a regex character class of the invalid file name characters; the backslash is
            // doubled so the class treats it as a literal, for example "a:b" becomes "a_b".
            _invalidCharacters = string.Format("[{0}]", new string(Path.GetInvalidFileNameChars()).Replace("\\", "\\\\"));
        }

        private void buttonImport_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonControl buttonSource = null;
            Dictionary<string, InputRecordData> emailInfo = null;

            try
            {
                // Falls back to the ribbon's own button when the sender is not a ribbon control.
                buttonSource = sender as RibbonControl ?? buttonImport;
                if (buttonSource != null)
                    buttonSource.Enabled = false;

                emailInfo = BuildEmailImportList();

                // Nothing was saved, so there are no files to delete; only the button needs
                // re-enabling.
                if (emailInfo == null || emailInfo.Count == 0)
                {
                    buttonSource.Enabled = true;
                    return;
                }

                // The same handle parents both the service's windows and the import dialog.
                IntPtr parentHandle = OpenFileImporter.GetProcessWindowHandle();

                // On this path the click handler does no cleanup; the callback's finally block
                // deletes the files and re-enables the button.
                IntegrationService.ExecuteAsync
                (
                    (isv, ex) =>
                    {
                        ImportFiles(isv, emailInfo, buttonSource, parentHandle, ex);
                    },
                    parentHandle
                );
            }
            catch(Exception ex)
            {
                // If BuildEmailImportList threw, emailInfo is still null here, because that method
                // already deleted its own files.
                CleanupEmailFiles(emailInfo, buttonSource);

                MessageBox.Show
                (
                    ex.Message,
                    "Beltator Outlook Import",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand
                );
            }
        }

        public void ImportFiles
        (
            IntegrationService service,
            Dictionary<string, InputRecordData> emailInfo,
            RibbonControl buttonSource,
            IntPtr parentHandle,
            Exception ex
        )
        {
            try
            {
                // A non-null exception means the service could not run; the finally block still
                // removes the temp files.
                if (ex != null)
                {
                    MessageBox.Show
                    (
                        ex.Message,
                        "Beltator Outlook AddIn",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );
                    return;
                }

                service.ShowMessageImportDialogEx(emailInfo, parentHandle);
            }
            catch (Exception e)
            {
                MessageBox.Show
                (
                    e.Message,
                    "Beltator Outlook Import",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand
                );
            }
            finally
            {
                // Passing the service here makes the cleanup also call ShowUI(true).
                CleanupEmailFiles(emailInfo, buttonSource, service);
            }
        }

        Dictionary<string, InputRecordData> BuildEmailImportList()
        {
            var result = new Dictionary<string, InputRecordData>();

            Outlook.Inspector inspector = Globals.BeltatorOutlookAddIn.Application.ActiveInspector();
            // When the active window is an item inspector, only its current item is imported and
            // the explorer selection is ignored.
            if (inspector == Globals.BeltatorOutlookAddIn.Application.ActiveWindow())
            {
                KeyValuePair<string, InputRecordData>? kvData = BuildEmailData(inspector.CurrentItem);
                if (kvData.HasValue)
                    result.Add(kvData.Value.Key, kvData.Value.Value);

                return result;
            }

            Outlook.Explorer explorer = Globals.BeltatorOutlookAddIn.Application.ActiveExplorer();
            try
            {
                // Any exception while reading the selection is treated as an empty selection.
                if (explorer == null || explorer.Selection.Count == 0)
                    return result;
            }
            catch
            {
                return result;
            }

            try
            {
                foreach (object item in explorer.Selection)
                {
                    // Items other than mail and meeting items yield null and are skipped; a
                    // repeated file path makes Dictionary.Add throw.
                    var kvData = BuildEmailData(item);
                    if (kvData.HasValue)
                        result.Add(kvData.Value.Key, kvData.Value.Value);
                }
            }
            catch
            {
                // The caller gets no list to clean up, so the items saved so far are deleted here.
                CleanupEmailFiles(result, null);
                throw;
            }

            return result;
        }

        KeyValuePair<string, InputRecordData>? BuildEmailData(object item)
        {
            Outlook.MailItem mailItem = item as Outlook.MailItem;
            if (mailItem != null)
            {
                var record = new InputRecordData();

                // The placeholder is only used for the display name and file name; the Subject
                // field keeps the raw value, which may be empty.
                record.Name = string.IsNullOrEmpty(mailItem.Subject) ? "(no subject)" : mailItem.Subject;

                // The wrapper's hash code separates files for items that share a subject.
                var filePath = BuildTemporaryFilePath(record.Name, mailItem.GetHashCode());
                // The file is written before the fields are read, so a SaveAs failure adds no
                // record for this item.
                mailItem.SaveAs(filePath, Outlook.OlSaveAsType.olMSGUnicode);

                record.Fields.Add(EmailProperties.Subject.ToString(), mailItem.Subject);
                record.Fields.Add(EmailProperties.To.ToString(), mailItem.To);
                record.Fields.Add(EmailProperties.From.ToString(), mailItem.SenderName);
                record.Fields.Add(EmailProperties.Sent.ToString(), mailItem.SentOn);
                record.Fields.Add(EmailProperties.CC.ToString(), mailItem.CC);
                record.Fields.Add(EmailProperties.BCC.ToString(), mailItem.BCC);
                record.Fields.Add(EmailProperties.Body.ToString(), mailItem.Body);
                
                return new KeyValuePair<string, InputRecordData>(filePath, record);
            }

            Outlook.MeetingItem meetingItem = item as Outlook.MeetingItem;
            if (meetingItem != null)
            {
                var record = new InputRecordData();
                
                record.Name = string.IsNullOrEmpty(meetingItem.Subject) ? "(no subject)" : meetingItem.Subject;

                var filePath = BuildTemporaryFilePath(record.Name, meetingItem.GetHashCode());
                meetingItem.SaveAs(filePath, Outlook.OlSaveAsType.olMSGUnicode);

                // Meeting items record only the subject, sender, sent time and body; there are no
                // To, CC or BCC fields.
                record.Fields.Add(EmailProperties.Subject.ToString(), meetingItem.Subject);
                record.Fields.Add(EmailProperties.From.ToString(), meetingItem.SenderName);
                record.Fields.Add(EmailProperties.Sent.ToString(), meetingItem.SentOn);
                record.Fields.Add(EmailProperties.Body.ToString(), meetingItem.Body);

                return new KeyValuePair<string, InputRecordData>(filePath, record);
            }
            
            return null;
        }
        
        /// <summary>
        /// Each delete has its own try, so one locked or missing file does not stop the rest.
        /// Clearing the dictionary means a later call on the same dictionary deletes nothing.
        /// Errors from ShowUI are swallowed.
        /// </summary>
        void CleanupEmailFiles(Dictionary<string, InputRecordData> emailData, RibbonControl buttonSource, IClientShell service = null)
        {
            if (buttonSource != null)
                buttonSource.Enabled = true;

            if (emailData != null)
            {
                foreach (var key in emailData.Keys)
                {
                    try
                    {
                        File.Delete(key);
                    }
                    catch (Exception) { }
                }

                emailData.Clear();
            }

            try
            {
                if (service != null)
                {
                    service.ShowUI(true);
                }
            }
            catch { }
        }

        private string BuildTemporaryFilePath(string name, int hashCode)
        {
            string tempPath = Path.GetTempPath();
            // The name is cut to at most 31 characters and the hash is appended. For example, "Q3
            // report: draft" with hash 12345 gives "Q3 report_ draft [12345].msg" after the colon
            // is replaced.
            string fileName = string.Format("{0} [{1}].msg", name.Substring(0, Math.Min(31, name.Length)),
                                                           hashCode);

            return Path.Combine(tempPath, Regex.Replace(fileName, _invalidCharacters, "_"));
        }
    }
}
