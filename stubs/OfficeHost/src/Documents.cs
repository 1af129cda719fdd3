// Stand-in for the application and document objects of Word, Excel and PowerPoint. A document's
// content is plain text, shown and edited in the host window; Save, SaveAs and SaveCopyAs write it
// to the file, Close saves if asked and takes it out of the window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MsoTriState = Microsoft.Office.Core.MsoTriState;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace OfficeHost
{
    internal abstract class DocumentApp
    {
        internal readonly HostForm Window;
        internal readonly List<HostDocument> Open = new List<HostDocument>();
        private int created;

        protected DocumentApp(HostForm window)
        {
            this.Window = window;
        }

        internal abstract string Name { get; }

        public string Version
        {
            // Fixed at "16.0" whatever is installed, where Office reports its own version.
            get { return "16.0"; }
        }

        public object CommandBars
        {
            get { return this.Window.CommandBars; }
        }

        internal HostDocument Active
        {
            get { return this.Open.LastOrDefault(); }
        }

        internal HostDocument OpenFile(string path)
        {
            return this.Show(new HostDocument(this, Path.GetFullPath(path), File.ReadAllText(path)));
        }

        /// <summary>
        /// A new document has no file yet; its full name is its name, e.g. "Document1".
        /// </summary>
        internal HostDocument New()
        {
            return this.Show(new HostDocument(this, "Document" + ++this.created, ""));
        }

        private HostDocument Show(HostDocument document)
        {
            this.Open.Add(document);
            this.Window.ShowDocument(document);
            return document;
        }

        internal void Close(HostDocument document)
        {
            this.Open.Remove(document);
            this.Window.ShowDocument(this.Active);
        }

        protected bool Minimized
        {
            get { return this.Window.WindowState == FormWindowState.Minimized; }
            set { this.Window.WindowState = value ? FormWindowState.Minimized : FormWindowState.Normal; }
        }
    }

    internal class WordApp : DocumentApp, Word.Application, Word.Documents
    {
        internal WordApp(HostForm window) : base(window) { }

        internal override string Name { get { return "Word"; } }

        public Word.Document ActiveDocument { get { return this.Active; } }
        public Word.Documents Documents { get { return this; } }

        /// <summary>
        /// Maximized is neither reported nor kept: setting it gives Normal here, where Word
        /// maximizes the window.
        /// </summary>
        public Word.WdWindowState WindowState
        {
            get { return this.Minimized ? Word.WdWindowState.wdWindowStateMinimize : Word.WdWindowState.wdWindowStateNormal; }
            set { this.Minimized = value == Word.WdWindowState.wdWindowStateMinimize; }
        }

        Word.Document Word.Documents.Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Every argument but FileName is ignored, so ReadOnly or Visible has no effect, and
            // the file is read as plain text.
            return this.OpenFile((string)FileName);
        }

        Word.Document Word.Documents.Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return this.New();
        }
    }

    internal class ExcelApp : DocumentApp, Excel.Application, Excel.Workbooks
    {
        internal ExcelApp(HostForm window) : base(window) { }

        internal override string Name { get { return "Excel"; } }

        public Excel.Workbook ActiveWorkbook { get { return this.Active; } }
        public Excel.Workbooks Workbooks { get { return this; } }

        public Excel.XlWindowState WindowState
        {
            get { return this.Minimized ? Excel.XlWindowState.xlMinimized : Excel.XlWindowState.xlNormal; }
            set { this.Minimized = value == Excel.XlWindowState.xlMinimized; }
        }

        Excel.Workbook Excel.Workbooks.Open(string Filename)
        {
            return this.OpenFile(Filename);
        }
    }

    internal class PowerPointApp : DocumentApp, PowerPoint.Application
    {
        internal PowerPointApp(HostForm window) : base(window) { }

        internal override string Name { get { return "PowerPoint"; } }

        public PowerPoint.Presentation ActivePresentation { get { return this.Active; } }

        public PowerPoint.PpWindowState WindowState
        {
            get { return this.Minimized ? PowerPoint.PpWindowState.ppWindowMinimized : PowerPoint.PpWindowState.ppWindowNormal; }
            set { this.Minimized = value == PowerPoint.PpWindowState.ppWindowMinimized; }
        }
    }

    /// <summary>
    /// One class serves as Word document (whose whole content is its one range), Excel workbook and
    /// PowerPoint presentation; each host hands it out under its own interface.
    /// </summary>
    internal class HostDocument : Word.Document, Word.Range, Excel.Workbook, PowerPoint.Presentation
    {
        private readonly DocumentApp app;
        internal string Text;

        internal HostDocument(DocumentApp app, string fullName, string text)
        {
            this.app = app;
            this.FullName = fullName;
            this.Text = text;
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(this.FullName); }
        }

        private string Extension
        {
            get { return Path.GetExtension(this.FullName).ToLowerInvariant(); }
        }

        public int SaveFormat
        {
            get { return (int)(this.Extension == ".doc" ? Word.WdSaveFormat.wdFormatDocument : Word.WdSaveFormat.wdFormatXMLDocument); }
        }

        public Excel.XlFileFormat FileFormat
        {
            get { return this.Extension == ".xls" ? Excel.XlFileFormat.xlExcel8 : Excel.XlFileFormat.xlOpenXMLWorkbook; }
        }

        public Word.Range Content
        {
            get { return this; }
        }

        public void Save()
        {
            // Writes plain text, and a new document's full name such as "Document1" is taken as a
            // relative path here, where Word shows Save As for a document that was never saved.
            File.WriteAllText(this.FullName, this.Text);
        }

        private void SaveAs(object fileName)
        {
            this.FullName = Path.GetFullPath((string)fileName);
            this.Save();
            this.app.Window.ShowDocument(this);
        }

        private void Close(bool saveChanges)
        {
            if (saveChanges)
                this.Save();
            this.app.Close(this);
        }

        void Word._Document.SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks,
            ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            this.SaveAs(FileName);
        }

        void Word._Document.Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // An omitted SaveChanges or wdPromptToSaveChanges closes without saving here, where
            // Word would ask about a changed document.
            this.Close(SaveChanges is int && (int)SaveChanges == (int)Word.WdSaveOptions.wdSaveChanges);
        }

        void Excel._Workbook.SaveAs(object Filename)
        {
            this.SaveAs(Filename);
        }

        void Excel._Workbook.Close(object SaveChanges)
        {
            // An omitted SaveChanges closes without saving here, where Excel asks about unsaved
            // changes.
            this.Close(SaveChanges is bool && (bool)SaveChanges);
        }

        void Excel._Workbook.SaveCopyAs(object Filename)
        {
            File.WriteAllText((string)Filename, this.Text);
        }

        void PowerPoint._Presentation.SaveCopyAs(string FileName, PowerPoint.PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            File.WriteAllText(FileName, this.Text);
        }

        public string get_XML(bool DataOnly)
        {
            // DataOnly is ignored, and the result is one body element holding the text, not Word's
            // XML for the range.
            return new XElement("body", this.Text).ToString();
        }

        public void InsertXML(string XML, ref object Transform)
        {
            this.Text = XElement.Parse(XML).Value;
            this.app.Window.ShowDocument(this);
        }
    }
}
