// Stand-in for the PowerPoint interop (Microsoft.Office.Interop.PowerPoint): only the members that
// MSOfficeIntergration calls, in the form it calls them. Part of the one assembly Office.Interop.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface _Application
    {
        Presentation ActivePresentation { get; }
        string Version { get; }
        PpWindowState WindowState { get; set; }
    }

    public interface Application : _Application
    {
    }

    public interface _Presentation
    {
        string FullName { get; }
        string Name { get; }
        void SaveCopyAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts);
    }

    public interface Presentation : _Presentation
    {
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsDefault = 11
    }

    public enum PpWindowState
    {
        ppWindowNormal = 1,
        ppWindowMinimized = 2
    }
}
