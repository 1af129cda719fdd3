// Stand-in for the Outlook interop (Microsoft.Office.Interop.Outlook): only the members that
// MSOfficeIntergration (004) and OutlookRibbon (001) call, in the form they call them. Part of the
// one assembly Office.Interop.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _Application
    {
        string Version { get; }
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        object ActiveWindow();
    }

    public interface Application : _Application
    {
    }

    public interface Explorer
    {
        Selection Selection { get; }
    }

    public interface Inspector
    {
        object CurrentItem { get; }
    }

    public interface Selection : IEnumerable
    {
        int Count { get; }
    }

    public interface MailItem
    {
        string Subject { get; }
        string To { get; }
        string CC { get; }
        string BCC { get; }
        string SenderName { get; }
        DateTime SentOn { get; }
        string Body { get; }
        void SaveAs(string Path, object Type);
    }

    public interface MeetingItem
    {
        string Subject { get; }
        string SenderName { get; }
        DateTime SentOn { get; }
        string Body { get; }
        void SaveAs(string Path, object Type);
    }

    public enum OlSaveAsType
    {
        olMSGUnicode = 9
    }
}
