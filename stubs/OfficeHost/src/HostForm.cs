// Stand-in for the main window of Word, Excel and PowerPoint (the active document as plain text) and
// of Outlook's explorer (items listed; the selection is Explorer.Selection; double-click inspects).
// It loads the COM add-in EllaRia as Office does and shows its Standard bar and File > Send To buttons.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
    internal partial class HostForm : Form, Outlook.Explorer
    {
        private const string AddInProgId = "EllaRia.Connect";

        /// <summary>
        /// The application object handed to add-ins: a DocumentApp or an OutlookApp.
        /// </summary>
        internal readonly object HostApplication;
        private readonly HostCommandBars commandBars;
        private HostDocument shown;
        private IDTExtensibility2 addIn;
        private Assembly addInAssembly;
        internal AddInLoader VstoAddIn;

        internal HostForm(string[] args)
        {
            InitializeComponent();
            this.commandBars = new HostCommandBars(this.toolStripStandard, this.menuItemFile.DropDown);
            new HostCommandBarPopup(this.menuItemSendTo);

            if (args.Length > 0 && args[0] == "--outlook")
            {
                OutlookApp outlook = new OutlookApp(this);
                foreach (OutlookItem item in args.Skip(1).Select(OutlookItem.Read))
                    this.listItems.Items.Add(new ListViewItem(new[] { item.SenderName, item.Subject, item.SentOn.ToString("g") }) { Tag = item });
                this.listItems.DoubleClick += delegate { outlook.Inspect((OutlookItem)this.listItems.FocusedItem.Tag); };
                this.Activated += delegate { outlook.Active = this; };
                this.textDocument.Visible = false;
                this.listItems.Visible = true;
                this.panelRibbon.Visible = true;
                this.Text = "Outlook";
                this.HostApplication = outlook;
                return;
            }

            string extension = args.Length > 0 ? Path.GetExtension(args[0]).ToLowerInvariant() : "";
            DocumentApp app = extension.StartsWith(".xls") ? new ExcelApp(this) : extension.StartsWith(".ppt") ? (DocumentApp)new PowerPointApp(this) : new WordApp(this);
            this.HostApplication = app;
            if (args.Length > 0)
                app.OpenFile(args[0]);
            else
                app.New();
        }

        public object CommandBars
        {
            get { return LateBound.Wrap(this.commandBars, this.addInAssembly); }
        }

        public Outlook.Selection Selection
        {
            get { return new HostSelection(this.listItems.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag)); }
        }

        internal void ShowDocument(HostDocument document)
        {
            this.shown = document;
            this.textDocument.Text = document == null ? "" : document.Text;
            this.textDocument.Enabled = document != null;
            this.Text = ((DocumentApp)this.HostApplication).Name + (document == null ? "" : " - " + document.Name);
        }

        private void textDocument_TextChanged(object sender, EventArgs e)
        {
            if (this.shown != null)
                this.shown.Text = this.textDocument.Text;
        }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates the class registered under the add-in's ProgId from its assembly, connects it at
        /// startup and tells it that startup is complete.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string folder = Path.GetDirectoryName(typeof(HostForm).Assembly.Location);
            // The add-in is loaded from EllaRia.dll beside the host and its class is found by
            // ProgIdAttribute, unlike Office, which looks the ProgId up in the registry and
            // creates the registered COM object.
            this.addInAssembly = Assembly.LoadFrom(Path.Combine(folder, "EllaRia.dll"));
            Type type = this.addInAssembly.GetTypes().First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Any(a => ((ProgIdAttribute)a).Value == AddInProgId));
            this.addIn = (IDTExtensibility2)Activator.CreateInstance(type);

            Array custom = new object[0];
            // The third argument, AddInInst, is null in this stub, unlike Office, which passes the
            // add-in's COMAddIn object there.
            this.addIn.OnConnection(this.HostApplication, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            this.addIn.OnStartupComplete(ref custom);

            // Outlook: a VSTO add-in's ribbon group is loaded here and shown in panelRibbon.
            if (this.HostApplication is OutlookApp)
            {
                this.VstoAddIn = new AddInLoader(Path.Combine(folder, "Beltator.OutlookAddIn.dll.manifest"), this.HostApplication);
                this.panelRibbon.Controls.Add(this.VstoAddIn.CreateRibbonPanel());
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            if (this.VstoAddIn != null)
                this.VstoAddIn.Dispose();
            if (this.addIn == null)
                return;

            Array custom = new object[0];
            this.addIn.OnBeginShutdown(ref custom);
            this.addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            this.addIn = null;
        }
    }
}
