// Stand-in for the Word interop (Microsoft.Office.Interop.Word): only the members that
// MSOfficeIntergration calls, in the form it calls them. Part of the one assembly Office.Interop.
namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        Document ActiveDocument { get; }
        Documents Documents { get; }
        string Version { get; }
        WdWindowState WindowState { get; set; }
    }

    public interface Application : _Application
    {
    }

    public interface Documents
    {
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
                      ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
                      ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
                      ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
        Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible);
    }

    public interface _Document
    {
        string FullName { get; }
        string Name { get; }
        int SaveFormat { get; }
        Range Content { get; }
        void Save();
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
                    ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
                    ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks,
                    ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Document : _Document
    {
    }

    public interface Range
    {
        string get_XML(bool DataOnly = false);
        void InsertXML(string XML, ref object Transform);
    }

    /// <summary>
    /// Only two names of the library's WdSaveFormat are defined here, and their values match it.
    /// Other formats, such as PDF, have no name here.
    /// </summary>
    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatXMLDocument = 12
    }

    public enum WdSaveOptions
    {
        wdSaveChanges = -1
    }

    public enum WdWindowState
    {
        wdWindowStateNormal = 0,
        wdWindowStateMinimize = 2
    }
}
