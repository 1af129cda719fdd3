namespace Beltator.ClientShell
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView recordList;
        private System.Windows.Forms.ColumnHeader idColumn;
        private System.Windows.Forms.ColumnHeader nameColumn;
        private System.Windows.Forms.ColumnHeader categoryColumn;
        private System.Windows.Forms.ColumnHeader fieldsColumn;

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
            this.recordList = new System.Windows.Forms.ListView();
            this.idColumn = new System.Windows.Forms.ColumnHeader();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.categoryColumn = new System.Windows.Forms.ColumnHeader();
            this.fieldsColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // recordList
            // 
            this.recordList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.idColumn,
            this.nameColumn,
            this.categoryColumn,
            this.fieldsColumn});
            this.recordList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordList.FullRowSelect = true;
            this.recordList.HideSelection = false;
            this.recordList.Location = new System.Drawing.Point(0, 0);
            this.recordList.Name = "recordList";
            this.recordList.Size = new System.Drawing.Size(684, 361);
            this.recordList.TabIndex = 0;
            this.recordList.UseCompatibleStateImageBehavior = false;
            this.recordList.View = System.Windows.Forms.View.Details;
            // 
            // idColumn
            // 
            this.idColumn.Text = "Id";
            this.idColumn.Width = 50;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 200;
            // 
            // categoryColumn
            // 
            this.categoryColumn.Text = "Category";
            this.categoryColumn.Width = 100;
            // 
            // fieldsColumn
            // 
            this.fieldsColumn.Text = "Fields";
            this.fieldsColumn.Width = 320;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 361);
            this.Controls.Add(this.recordList);
            this.Name = "MainForm";
            this.Text = "Beltator Client Shell";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
