namespace OfficeHost
{
    partial class HostForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSendTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStandard = new System.Windows.Forms.ToolStrip();
            this.panelRibbon = new System.Windows.Forms.FlowLayoutPanel();
            this.textDocument = new System.Windows.Forms.TextBox();
            this.listItems = new System.Windows.Forms.ListView();
            this.columnFrom = new System.Windows.Forms.ColumnHeader();
            this.columnSubject = new System.Windows.Forms.ColumnHeader();
            this.columnSent = new System.Windows.Forms.ColumnHeader();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile});
            this.menuStrip.Name = "menuStrip";
            // 
            // menuItemFile
            // 
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSendTo,
            this.menuItemExit});
            this.menuItemFile.Name = "menuItemFile";
            this.menuItemFile.Text = "File";
            // 
            // menuItemSendTo
            // 
            this.menuItemSendTo.Name = "menuItemSendTo";
            this.menuItemSendTo.Text = "Send To";
            // 
            // menuItemExit
            // 
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Text = "Exit";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // toolStripStandard
            // 
            this.toolStripStandard.Name = "toolStripStandard";
            this.toolStripStandard.Text = "Standard";
            // 
            // panelRibbon
            // 
            this.panelRibbon.AutoSize = true;
            this.panelRibbon.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRibbon.Name = "panelRibbon";
            this.panelRibbon.Visible = false;
            // 
            // textDocument
            // 
            this.textDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textDocument.Multiline = true;
            this.textDocument.Name = "textDocument";
            this.textDocument.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textDocument.TextChanged += new System.EventHandler(this.textDocument_TextChanged);
            // 
            // listItems
            // 
            this.listItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFrom,
            this.columnSubject,
            this.columnSent});
            this.listItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listItems.FullRowSelect = true;
            this.listItems.HideSelection = false;
            this.listItems.Name = "listItems";
            this.listItems.View = System.Windows.Forms.View.Details;
            this.listItems.Visible = false;
            // 
            // columnFrom
            // 
            this.columnFrom.Text = "From";
            this.columnFrom.Width = 150;
            // 
            // columnSubject
            // 
            this.columnSubject.Text = "Subject";
            this.columnSubject.Width = 330;
            // 
            // columnSent
            // 
            this.columnSent.Text = "Sent";
            this.columnSent.Width = 130;
            // 
            // HostForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.textDocument);
            this.Controls.Add(this.listItems);
            this.Controls.Add(this.panelRibbon);
            this.Controls.Add(this.toolStripStandard);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "HostForm";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuItemFile;
        internal System.Windows.Forms.ToolStripMenuItem menuItemSendTo;
        private System.Windows.Forms.ToolStripMenuItem menuItemExit;
        internal System.Windows.Forms.ToolStrip toolStripStandard;
        private System.Windows.Forms.FlowLayoutPanel panelRibbon;
        private System.Windows.Forms.TextBox textDocument;
        internal System.Windows.Forms.ListView listItems;
        private System.Windows.Forms.ColumnHeader columnFrom;
        private System.Windows.Forms.ColumnHeader columnSubject;
        private System.Windows.Forms.ColumnHeader columnSent;
    }
}
