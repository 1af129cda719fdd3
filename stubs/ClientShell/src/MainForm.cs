// Stand-in for the Beltator client shell's main window: the repository's records in a list, the
// shown or newly filed one selected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Beltator.ClientShell
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from the service's threads; the list is filled on the window's thread.
        /// </summary>
        public void ShowRecords(IEnumerable<Record> records, string caption, string selectedId)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.ShowRecords(records, caption, selectedId)));
                return;
            }

            this.Text = "Beltator Client Shell - " + caption;
            this.recordList.BeginUpdate();
            this.recordList.Items.Clear();
            foreach (Record record in records)
            {
                string fields = string.Join("; ", record.Fields.Select(field => field.Key + " = " + field.Value));
                ListViewItem item = this.recordList.Items.Add(new ListViewItem(new[] { record.Id, record.Name, record.Category, fields }));
                item.Selected = record.Id == selectedId;
            }
            this.recordList.EndUpdate();
            if (this.recordList.SelectedItems.Count > 0)
                this.recordList.SelectedItems[0].EnsureVisible();
        }
    }
}
