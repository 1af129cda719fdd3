/*
 * Sends the current Office content to the import dialogs of IntegrationService. Import first sorts
 * the host object into Word, Excel, PowerPoint or Outlook and stores the matching interop
 * reference, which every later step reads. For a document whose FullName is an existing file, a
 * copy is saved in a temp folder and its path goes to ShowImportDialog. Otherwise the shared name
 * form asks for a name, and its Save As button saves the copy under that name. For Outlook, each
 * selected mail is saved as a .msg file, its fields are collected in a map for
 * ShowMessageImportDialog, and the files are deleted after Execute returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop;
using Microsoft.Office.Core;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Outlook = Microsoft.Office.Interop.Outlook;
using Beltator.Client.Integration;

using Beltator.Entities;

namespace Beltator.OfficeDll
{
    /// <summary>
    /// Unknown is returned by GetApplicationType when the object implements none of the four
    /// application interfaces, and Import then does nothing.
    /// </summary>
    public enum OfficeApplicationType { Unknown, Word, Excel, PowerPoint, Outlook }


    public class MSOfficeIntergration
    {
        /// <summary>
        /// Set on every Import; SaveFile and MinimizeApplication switch on it, so they act on the
        /// host of the latest Import call.
        /// </summary>
        private OfficeApplicationType _applicationType;

        /// <summary>
        /// GetApplicationType resets all four references on each call and leaves at most one
        /// non-null, the one matching _applicationType.
        /// </summary>
        private Word._Application              _wordApp;
        private Excel._Application             _excelApp;
        private PowerPoint._Application   _powerPointApp;
        
        private Outlook._Application          _outlookApp;

        /// <summary>
        /// Created with the instance; both import paths go through its Execute, whose callback gets
        /// either the service or an error.
        /// </summary>
        private IntegrationService _integrationService = new IntegrationService();
        
        /// <summary>
        /// Static, so every instance shares one name form; while it is open, Save As and Cancel are
        /// wired to the instance whose Import opened it, and later Import calls only rename and
        /// raise it.
        /// </summary>
        private static FormNameFile _formNameFile = new FormNameFile();


        public MSOfficeIntergration() : base() { }
                

        public void Import(object applicationObject)
        {
            // Must run before the switch, since each case reads the application field this call
            // sets.
            _applicationType = this.GetApplicationType(applicationObject);

            string fileNameFull;
            string fileName;

            // Each document case sets both names or returns, and every other case returns, so
            // fileNameFull and fileName are assigned after the switch.
            switch (_applicationType)
            {
                case OfficeApplicationType.Word:
                {
                    Word._Document docActive = _wordApp.ActiveDocument;

                    // No active document means nothing to import, so the request ends without a
                    // message.
                    if (docActive == null)
                        return;
                        
                    fileNameFull = docActive.FullName;
                    fileName = docActive.Name;
                }
                break;
                case OfficeApplicationType.Excel:
                {
                    Excel.Workbook docActive = _excelApp.ActiveWorkbook;
            
                    if (docActive == null)
                        return;

                    fileNameFull = docActive.FullName;
                    fileName = docActive.Name;
                }
                break;
                case OfficeApplicationType.PowerPoint:
                {
                    PowerPoint.Presentation docActive = _powerPointApp.ActivePresentation;

                    if (docActive == null)
                        return;
                        
                    fileNameFull = docActive.FullName;
                    fileName = docActive.Name;
                }
                break;
                case OfficeApplicationType.Outlook:
                    // Mail imports work on the explorer's selection, not on a single document, and
                    // never use the name form.
                    ImportOutlookItems();
                    return;

                default:
                    return;
            }

            // A document that exists on disk is copied under its own name straight away; any other
            // needs a name from the user first.
            if (File.Exists(fileNameFull))
            {
                this.ShowCMxFileImport();
                return;
            }

            // The name is shown without its last extension, e.g. "Report.v2.docx" becomes
            // "Report.v2"; it replaces the text even when the form is already open.
            _formNameFile.TextName.Text = this.ExtractFileName(fileName);

            if (!_formNameFile.Visible)
            {
                _formNameFile.Show();

                // These are added only when the form opens; while it stays open the handlers of the
                // request that opened it answer. HideFileNameForm removes them, so each Save As or
                // Cancel click leaves the form with no handler.
                _formNameFile.ButtonSaveAs.Click += this._buttonSaveAs_Click;
                _formNameFile.ButtonCancel.Click += this._buttonCancel_Click;
            }
            else
            {
                _formNameFile.BringToFront();
            }
        }


        private void _buttonSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty name warns and returns with the form still open and its handlers
                // attached, so the user can type a name and click again.
                if (string.IsNullOrEmpty(_formNameFile.TextName.Text))
                {
                    MessageBox.Show(Properties.Resources.NameFile, Properties.Resources.BeltatorOfficeIntegration, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _formNameFile.TextName.Focus();
                    return;
                }

                // A name over 50 characters or with a character not allowed in file names returns
                // without a message, again leaving the form open.
                if (!ValidateFileName(_formNameFile.TextName.Text))
                    return;
                
                // Hiding comes before the save so the form is closed and unwired whatever the save
                // does; Hide keeps the text box's text, which is read afterwards.
                HideFileNameForm();
                
                this.ShowCMxFileImport(_formNameFile.TextName.Text);
            }
            catch (Exception ex)
            {
                // Covers both the save and the service call; by then the form may already be
                // hidden, so the user has to start a new import.
                MessageBox.Show(ex.Message, Properties.Resources.BeltatorOfficeIntegration, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes the form without saving; the next Import shows it again and attaches the
            // handlers anew.
            HideFileNameForm();
        }

        private static bool ValidateFileName(string fileName)
        {
            // Both conditions must hold: e.g. "Q1 plan" passes, while "Q1/plan" fails on '/' and a
            // 51-character name fails on length.
            return (fileName.Length <= 50) && (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) == -1);
        }

        private static string BuildValidFileName(string fileName)
        {
            // Replaces each character listed by Path.GetInvalidFileNameChars with '_', keeping the
            // length; e.g. "RE: plan" becomes "RE_ plan".
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }

            return fileName;
        }

        private void HideFileNameForm()
        {
            _formNameFile.Hide();
            
            // Removing the handlers keeps them from stacking when Import shows the form again;
            // removing a handler that is not attached has no effect.
            _formNameFile.ButtonSaveAs.Click -= this._buttonSaveAs_Click;
            _formNameFile.ButtonCancel.Click -= this._buttonCancel_Click;
        }

        /// <summary>
        /// Builds the path %TEMP%\Beltator\QDocs\&lt;name&gt;.&lt;extension&gt;. The folder is
        /// created if missing, and a file already there with the same name is the target of the
        /// save.
        /// </summary>
        private string GetTemporaryFileName(string fileName, string extension)
        {
            // One folder under the user's temp path serves every save and is kept between them.
            string directory = Path.Combine(Path.GetTempPath(), "Beltator", "QDocs");

            // CreateDirectory returns without error when the folder already exists.
            Directory.CreateDirectory(directory);

            return Path.Combine(directory, fileName + "." + extension);
        }

        public static bool IsOffice2007OrLater(object application)
        {
            {
                // Tries each of the four application interfaces in turn and judges the first match
                // by its Version string; any other object gives false.
                Word._Application wordApp = application as Word._Application;

                if (wordApp != null)
                    return IsOffice2007OrLater(wordApp.Version);
            }

            {
                Excel._Application excelApp = application as Excel._Application;

                if (excelApp != null)
                    return IsOffice2007OrLater(excelApp.Version);
            }

            {
                PowerPoint._Application powerPointApp = application as PowerPoint._Application;

                if (powerPointApp != null)
                    return IsOffice2007OrLater(powerPointApp.Version);
            }

            {
                Outlook._Application outlookApp = application as Outlook._Application;

                if (outlookApp != null)
                    return IsOffice2007OrLater(outlookApp.Version);
            }

            return false;
        }

        private static bool IsOffice2007OrLater(string version)
        {
            // Reads the number before the first dot: "12.0" gives 12 and true, "11.0" gives false,
            // and null, empty or non-numeric text such as "abc" gives false.
            if (string.IsNullOrEmpty(version))
                return false;

            int majorVersion;
                
            string[] versions = version.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            if (versions.Length == 0 || !int.TryParse(versions[0], out majorVersion))
                return false;
            
            return majorVersion >= 12;
        }

        private string SaveFile(string baseFileName = null)
        {
            // Dispatches on the type set by the latest Import; Outlook and Unknown fall through to
            // an empty string, which ShowCMxFileImport treats as nothing to import.
            switch (_applicationType)
            {
                case OfficeApplicationType.Word:
                    return this.SaveCurrentWordDocument(baseFileName);
                case OfficeApplicationType.Excel:
                    return this.SaveCurrentExcelWorkbook(baseFileName);
                case OfficeApplicationType.PowerPoint:
                    return this.SaveCurrentPowerPointPresentation(baseFileName);
            }

            return string.Empty;
        }

        private string SaveCurrentWordDocument(string baseFileName)
        {
            // Saves the active document to the temp folder with SaveAs, which moves the open
            // document onto the temp file, then closes it. The finally block puts the user's
            // document back: the original file is reopened, or, for a document with no file on
            // disk, a new document receives the XML content taken beforehand.
            string xml = null;
            string fileName = null;

            try
            {
                Word._Document docActive = _wordApp.ActiveDocument;
                              
                // The extension is "docx" only when the document's SaveFormat is
                // wdFormatXMLDocument; any other format gets "doc".
                bool isOffice2007OrLater = docActive.SaveFormat == (int)Word.WdSaveFormat.wdFormatXMLDocument;
 
                string extension = isOffice2007OrLater ? "docx" : "doc";

                // baseFileName is null when the document exists on disk; the name then comes from
                // the document, e.g. "Plan.docx" gives "Plan".
                if (string.IsNullOrEmpty(baseFileName))
                    baseFileName = Path.GetFileNameWithoutExtension(docActive.Name);

                string tempFileName = this.GetTemporaryFileName(baseFileName, extension);

                // The original path is kept for reopening in finally; a document without a file
                // has its content captured as XML instead, before SaveAs renames it.
                if (File.Exists(docActive.FullName))
                {
                    fileName = docActive.FullName;
                }
                else
                {
                    xml = docActive.Content.get_XML();
                }

                // Saving first writes pending edits to the original file, so the reopened document
                // matches the copy sent to import.
                if (fileName != null)
                    docActive.Save();

                // Every optional SaveAs argument is Missing.Value, so Word uses its defaults; only
                // the target path is given.
                object objTempFileName = tempFileName;
                object objSaveFormat = System.Reflection.Missing.Value;
                object objMissing = System.Reflection.Missing.Value;
                object objReadOnlyRecommended = System.Reflection.Missing.Value;
                object objEmbedTrueTypeFonts = System.Reflection.Missing.Value;
                object objSaveNativePictureFormat = System.Reflection.Missing.Value;
                object objSaveFormsData = System.Reflection.Missing.Value;
                object objSaveAsAOCELetter = System.Reflection.Missing.Value;
                object objEncoding = System.Reflection.Missing.Value;
                object objInsertLineBreaks = System.Reflection.Missing.Value;
                object objAllowSubstitutions = System.Reflection.Missing.Value;
                object objLineEnding = System.Reflection.Missing.Value;
                object objAddBiDiMarks = System.Reflection.Missing.Value;


                // After this the open document is the temp file, not the user's original, which is
                // why it is closed and the original restored.
                docActive.SaveAs(ref objTempFileName, ref objSaveFormat, ref objMissing, ref objMissing, ref objMissing, ref objMissing, 
                                 ref objReadOnlyRecommended, ref objEmbedTrueTypeFonts, ref objSaveNativePictureFormat, 
                                 ref objSaveFormsData, ref objSaveAsAOCELetter, ref objEncoding, ref objInsertLineBreaks, ref objAllowSubstitutions, 
                                 ref objLineEnding, ref objAddBiDiMarks);

                 // Closing with wdSaveChanges writes any pending change into the temp file rather
                 // than prompting.
                 object objSaveChanges = unchecked((int)Word.WdSaveOptions.wdSaveChanges);
                 object objOriginalFormat = System.Reflection.Missing.Value;
                 object objRouteDocument = System.Reflection.Missing.Value;

                 docActive.Close(ref objSaveChanges, ref objOriginalFormat, ref objRouteDocument);
                 return tempFileName;
            }
            catch (Exception ex)
            {
                // An empty result makes ShowCMxFileImport stop; finally still runs and tries to
                // restore the document.
                MessageBox.Show(ex.Message, Properties.Resources.BeltatorOfficeIntegration, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
            finally
            {
                // Errors while restoring are swallowed, so they never replace the returned path or
                // the message already shown.
                try
                {
                    if (fileName != null)
                    {
                        object objTempFileName2 = fileName;
                        object objMissing2 = System.Reflection.Missing.Value;
                        object objConfirmConversions = System.Reflection.Missing.Value;
                        object objReadOnly = System.Reflection.Missing.Value;
                        object objAddToRecentFiles = System.Reflection.Missing.Value;
                        object objPasswordDocument = System.Reflection.Missing.Value;
                        object objPasswordTemplate = System.Reflection.Missing.Value;
                        object objRevert = System.Reflection.Missing.Value;
                        object objWritePasswordDocument = System.Reflection.Missing.Value;
                        object objWritePasswordTemplate = System.Reflection.Missing.Value;
                        object objFormat = System.Reflection.Missing.Value;
                        object objEncoding2 = System.Reflection.Missing.Value;
                        object objVisible = System.Reflection.Missing.Value;
                        object objOpenAndRepair = System.Reflection.Missing.Value;
                        object objDocumentDirection = System.Reflection.Missing.Value;
                        object objNoEncodingDialog = System.Reflection.Missing.Value;

                        // Reopens the original file with default options, as the user had it
                        // before SaveAs moved the document.
                        _wordApp.Documents.Open(ref objTempFileName2, ref objConfirmConversions, ref objReadOnly, ref objAddToRecentFiles,
                                                ref objPasswordDocument, ref objPasswordTemplate, ref objRevert, ref objWritePasswordDocument,
                                                ref objWritePasswordTemplate, ref objFormat, ref objEncoding2, ref objVisible, ref objOpenAndRepair,
                                                ref objDocumentDirection, ref objNoEncodingDialog, ref objMissing2);
                    }
                    else if (xml != null)
                    {
                        object objMissing1 = System.Reflection.Missing.Value;
                        object objMissing2 = System.Reflection.Missing.Value;
                        object objMissing3 = System.Reflection.Missing.Value;
                        object objMissing4 = System.Reflection.Missing.Value;

                        // For a document that had no file, a blank document is added and given the
                        // captured XML, so the content reappears in a new window.
                        Word._Document newWordDoc = _wordApp.Documents.Add(ref objMissing1, ref objMissing2, ref objMissing3, ref objMissing4);

                        if (newWordDoc != null)
                        {
                            object objMissing5 = System.Reflection.Missing.Value;
                            _wordApp.ActiveDocument.Content.InsertXML(xml, ref objMissing5);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private string SaveCurrentExcelWorkbook(string baseFileName)
        {
            // Tries three ways to write the temp copy: SaveCopyAs, which leaves the workbook open
            // under its own name; the same again after a SaveAs call whose errors are ignored; and
            // last, SaveAs to the temp path followed by closing the workbook, with the original
            // file reopened in finally if it existed on disk.
            string fileName = null;

            try
            {
                Excel._Workbook book = _excelApp.ActiveWorkbook;

                // The extension is "xlsx" only for xlOpenXMLWorkbook; every other FileFormat value
                // gets "xls".
                string extension = (book.FileFormat == Excel.XlFileFormat.xlOpenXMLWorkbook) ? "xlsx" : "xls";

                if (string.IsNullOrEmpty(baseFileName))
                    baseFileName = Path.GetFileNameWithoutExtension(book.Name);

                string tempFileName = GetTemporaryFileName(baseFileName, extension);

                try
                {
                    book.SaveCopyAs(tempFileName);
                }
                catch
                {
                    try
                    {
                        // Any error from this call is ignored; the second SaveCopyAs attempt
                        // follows either way.
                        book.SaveAs("?\"|");
                    }
                    catch
                    {
                    }

                    try
                    {
                        book.SaveCopyAs(tempFileName);
                    }
                    catch
                    {
                        // Only a workbook with a file on disk has a path to reopen; one that has
                        // none is not reopened after the Close below.
                        if (System.IO.File.Exists(book.FullName))
                        {
                            fileName = book.FullName;
                        }

                        // SaveAs moves the open workbook onto the temp file, and Close(false) then
                        // closes it without saving again.
                        book.SaveAs(tempFileName);

                        book.Close(false);
                    }
                }

                return tempFileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.BeltatorOfficeIntegration, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
            finally
            {
                try
                {
                    // Restore errors are ignored, as in the Word path, so they do not hide the
                    // result.
                    if (fileName != null)
                    {
                        _excelApp.Workbooks.Open(fileName);
                    }
                }
                catch
                {
                }
            }
        }

        private string SaveCurrentPowerPointPresentation(string baseFileName)
        {
            // SaveCopyAs leaves the presentation open under its own name, so unlike Word and Excel
            // there is nothing to restore.
            try
            {
                PowerPoint._Presentation presentationActive = _powerPointApp.ActivePresentation;
                
                // Here the extension follows the application's version, not the file: "12.0" or
                // later gives "pptx", while older or unreadable versions give "ppt".
                string extension = IsOffice2007OrLater(_powerPointApp.Version) ? "pptx" : "ppt";

                if (string.IsNullOrEmpty(baseFileName))
                    baseFileName = Path.GetFileNameWithoutExtension(presentationActive.Name);

                string tempFileName = this.GetTemporaryFileName(baseFileName, extension);
    
                // Saved in the default format, without embedding TrueType fonts.
                presentationActive.SaveCopyAs(tempFileName, PowerPoint.PpSaveAsFileType.ppSaveAsDefault, MsoTriState.msoFalse);

                return tempFileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.BeltatorOfficeIntegration, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
        }

        public void ImportOutlookItems()
        {
            // Keyed by each saved .msg path; the finally block deletes the files listed here.
            Dictionary<string, InputRecordData>  map = new Dictionary<string, InputRecordData>();

            // The cast is per item, so a selected item that is not a MailItem throws before the
            // import starts; the error is shown and the files saved so far are deleted.
            try
            {
                foreach (Outlook.MailItem item in _outlookApp.ActiveExplorer().Selection)
                {
                    InputRecordData info = new InputRecordData();

                    // A missing subject becomes "(no subject)" for the file name and record name,
                    // while the Subject field below keeps the raw value.
                    string subject    = String.IsNullOrEmpty(item.Subject) ? "(no subject)" : item.Subject;
                    // The title is the first 31 characters of the subject plus the item's hash
                    // code, e.g. "Quarterly plan" with hash 4711 gives "Quarterly plan [4711]";
                    // two items with the same title would share one path, and map.Add would throw
                    // on the second.
                    string titleMark  = String.Format("{0} [{1}]", subject.Substring(0, Math.Min(31, subject.Length)), item.GetHashCode());
                    // Characters not allowed in file names, such as ':' in "RE: plan", become '_'
                    // before the path is built.
                    string outlookTempPath = GetTemporaryFileName(BuildValidFileName(titleMark), "msg"); 

                    item.SaveAs(outlookTempPath, Microsoft.Office.Interop.Outlook.OlSaveAsType.olMSGUnicode);

                    info.Name = subject;

                    // Field keys are the EmailProperties numbers written as strings, e.g. "25" for
                    // Subject, since Subject is 0x01 + 24.
                    info.Fields.Add(((int)EmailProperties.Subject).ToString(), item.Subject);
                    info.Fields.Add(((int)EmailProperties.To).ToString(),      item.To);
                    info.Fields.Add(((int)EmailProperties.From).ToString(),    item.SenderName);
                    info.Fields.Add(((int)EmailProperties.Sent).ToString(),    item.SentOn);
                    info.Fields.Add(((int)EmailProperties.CC).ToString(),      item.CC);
                    info.Fields.Add(((int)EmailProperties.BCC).ToString(),     item.BCC);
                    info.Fields.Add(((int)EmailProperties.Body).ToString(),    item.Body);
                
                    map.Add(outlookTempPath, info);
                }

                // Runs once for the whole selection after all items are saved; the callback gets
                // either the service or an error, and shows the error itself.
                _integrationService.Execute((isv, ex) =>
                                            {
                                                if (ex != null)
                                                {
                                                    MessageBox.Show(ex.Message, "Beltator Office AddIn", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    return;
                                                }

                                                isv.ShowMessageImportDialog(map);

                                            });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Office Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs whether or not the import succeeded, after Execute returns; a file that
                // cannot be deleted is left in the temp folder.
                foreach (string key in map.Keys)
                {
                    try
                    {
                        File.Delete(key);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        //Import To CMx
        private void ShowCMxFileImport(string baseFileName = null)
        {
            // An empty path means the save failed and already showed its message, so no service
            // call is made.
            string filePath = this.SaveFile(baseFileName);
            
            if (string.IsNullOrEmpty(filePath))
                return;
                        
            // The callback reports a service error itself; otherwise the saved temp path goes to
            // the import dialog.
            _integrationService.Execute((isv, ex) =>
                                        {
                                            if (ex != null)
                                            {
                                                MessageBox.Show(ex.Message, "Beltator Office AddIn", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return;
                                            }
                                            
                                            isv.ShowImportDialog(filePath);

                                       });
        }

        private void MinimizeApplication()
        {
            // Minimizes the window of the latest host; Outlook and Unknown are left as they are,
            // as are null application references.
            switch (_applicationType)
            {
                case OfficeApplicationType.Word:
                {
                    if (_wordApp != null)
                        _wordApp.WindowState = Word.WdWindowState.wdWindowStateMinimize;
                }
    
                break;
                case OfficeApplicationType.Excel:
                {
                    if (_excelApp != null)
                        _excelApp.WindowState = Excel.XlWindowState.xlMinimized;
                }
    
                break;
                case OfficeApplicationType.PowerPoint:
                {
                    if (_powerPointApp != null)
                        _powerPointApp.WindowState = PowerPoint.PpWindowState.ppWindowMinimized;
                }

                break;
            }
        }

        private string ExtractFileName(string fileNameFull)
        {
            // Cuts at the last dot only: "a.b.docx" gives "a.b", and a name with no dot, such as
            // "Document1", is returned as is.
            int idxPoint = fileNameFull.LastIndexOf('.');

            if (idxPoint != -1)
                return fileNameFull.Substring(0, idxPoint);
        
            return fileNameFull;
        }


        private OfficeApplicationType GetApplicationType(object application)
        {
            // Tries the interfaces in a fixed order (Word, Excel, PowerPoint, Outlook) and stops
            // at the first match; the three fields cleared first, together with the cast that sets
            // _wordApp, leave no reference from an earlier call.
            _excelApp = null;
            _powerPointApp = null;
            _outlookApp = null;

            _wordApp = application as Word._Application;
    
            if (_wordApp != null)
                return OfficeApplicationType.Word;
    
            _excelApp = application as Excel._Application;
    
            if (_excelApp != null)
                return OfficeApplicationType.Excel;
            
            _powerPointApp = application as PowerPoint._Application;
    
            if (_powerPointApp != null)
                return OfficeApplicationType.PowerPoint;
            
            _outlookApp = application as Outlook._Application;
            
            if (_outlookApp != null)
                return OfficeApplicationType.Outlook;

            return OfficeApplicationType.Unknown;
        }
    }
}
