// Stand-in for Word, Excel, PowerPoint and Outlook: starts one host window (see HostForm).
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Office.Tests")]
[assembly: InternalsVisibleTo("OutlookAddIn.Tests")]

namespace OfficeHost
{
    internal static class Program
    {
        /// <summary>
        /// OfficeHost [document] opens the document (.doc/.docx Word, .xls/.xlsx Excel, .ppt/.pptx
        /// PowerPoint) or a new unsaved Word document; OfficeHost --outlook item... shows the items.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(args));
        }
    }
}
