// Stand-in for the Excel interop (Microsoft.Office.Interop.Excel): only the members that
// MSOfficeIntergration calls, in the form it calls them. Part of the one assembly Office.Interop.
namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        Workbook ActiveWorkbook { get; }
        Workbooks Workbooks { get; }
        string Version { get; }
        XlWindowState WindowState { get; set; }
    }

    public interface Application : _Application
    {
    }

    public interface Workbooks
    {
        Workbook Open(string Filename);
    }

    public interface _Workbook
    {
        string FullName { get; }
        string Name { get; }
        XlFileFormat FileFormat { get; }
        void SaveCopyAs(object Filename);
        void SaveAs(object Filename);
        void Close(object SaveChanges);
    }

    public interface Workbook : _Workbook
    {
    }

    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51,
        xlExcel8 = 56
    }

    public enum XlWindowState
    {
        xlMinimized = -4140,
        xlNormal = -4143
    }
}
