// Stand-in for an Outlook inspector: the window that shows one opened item.
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
    internal partial class InspectorForm : Form, Outlook.Inspector
    {
        private readonly OutlookItem item;

        internal InspectorForm(OutlookItem item)
        {
            InitializeComponent();
            this.item = item;
            this.Text = item.Subject;
            this.textItem.Text = item.ToString();
        }

        public object CurrentItem
        {
            get { return this.item; }
        }
    }
}
