// Stand-in for Outlook's application, selection and mail and meeting items. An item is a plain
// text file: "Key: value" header lines (MessageClass, Subject, From, To, CC, BCC, Sent), an empty
// line, then the body. MessageClass IPM.Schedule.Meeting.* makes a meeting item, anything else
// (or none) a mail. SaveAs writes the item back in that same form, whatever the format asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
    internal class OutlookApp : Outlook.Application
    {
        private readonly HostForm explorer;
        internal readonly List<InspectorForm> Inspectors = new List<InspectorForm>();
        internal object Active;

        internal OutlookApp(HostForm explorer)
        {
            this.explorer = explorer;
            this.Active = explorer;
        }

        public string Version
        {
            get { return "16.0"; }
        }

        /// <summary>
        /// Through IDispatch a late-bound property get also calls a method: EllaRia reads
        /// ActiveExplorer that way.
        /// </summary>
        public HostForm ActiveExplorer
        {
            get { return this.explorer; }
        }

        Outlook.Explorer Outlook._Application.ActiveExplorer()
        {
            return this.explorer;
        }

        public Outlook.Inspector ActiveInspector()
        {
            return this.Inspectors.LastOrDefault();
        }

        /// <summary>
        /// The explorer or the inspector that was activated last.
        /// </summary>
        public object ActiveWindow()
        {
            return this.Active;
        }

        internal InspectorForm Inspect(OutlookItem item)
        {
            InspectorForm inspector = new InspectorForm(item);
            inspector.Activated += delegate { this.Active = inspector; };
            inspector.FormClosed += delegate
            {
                this.Inspectors.Remove(inspector);
                if (this.Active == inspector)
                    this.Active = this.explorer;
            };
            if (this.explorer.VstoAddIn != null)
                inspector.Controls.Add(this.explorer.VstoAddIn.CreateRibbonPanel());
            this.Inspectors.Add(inspector);
            this.Active = inspector;
            inspector.Show();
            return inspector;
        }
    }

    internal class HostSelection : Outlook.Selection
    {
        private readonly List<object> items;

        internal HostSelection(IEnumerable<object> items)
        {
            this.items = items.ToList();
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    internal abstract class OutlookItem
    {
        private Dictionary<string, string> headers;

        public string Body { get; private set; }

        internal static OutlookItem Read(string path)
        {
            string[] lines = File.ReadAllLines(path);
            int blank = Array.IndexOf(lines, "");
            if (blank < 0)
                blank = lines.Length;

            Dictionary<string, string> headers = lines.Take(blank).ToDictionary(
                line => line.Substring(0, line.IndexOf(':')).Trim(), line => line.Substring(line.IndexOf(':') + 1).Trim(), StringComparer.OrdinalIgnoreCase);

            OutlookItem item = headers.ContainsKey("MessageClass") && headers["MessageClass"].StartsWith("IPM.Schedule.Meeting") ? (OutlookItem)new HostMeetingItem() : new HostMailItem();
            item.headers = headers;
            item.Body = string.Join(Environment.NewLine, lines.Skip(blank + 1));
            return item;
        }

        protected string Header(string key)
        {
            string value;
            return this.headers.TryGetValue(key, out value) ? value : "";
        }

        public string Subject { get { return this.Header("Subject"); } }
        public string SenderName { get { return this.Header("From"); } }

        /// <summary>
        /// An item never sent shows Outlook's "none" date, 1 January 4501.
        /// </summary>
        public DateTime SentOn
        {
            get
            {
                DateTime sent;
                return DateTime.TryParse(this.Header("Sent"), CultureInfo.InvariantCulture, DateTimeStyles.None, out sent) ? sent : new DateTime(4501, 1, 1);
            }
        }

        public void SaveAs(string Path, object Type)
        {
            File.WriteAllText(Path, this.ToString());
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, this.headers.Select(h => h.Key + ": " + h.Value)) + Environment.NewLine + Environment.NewLine + this.Body;
        }
    }

    internal class HostMailItem : OutlookItem, Outlook.MailItem
    {
        public string To { get { return this.Header("To"); } }
        public string CC { get { return this.Header("CC"); } }
        public string BCC { get { return this.Header("BCC"); } }
    }

    internal class HostMeetingItem : OutlookItem, Outlook.MeetingItem
    {
    }
}
