// Stand-in for the Office type library (office.dll, Microsoft.Office.Core) enum that OfficeDll uses.
// One assembly, Office.Interop, holds this and the Word, Excel, PowerPoint and Outlook stand-ins.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
