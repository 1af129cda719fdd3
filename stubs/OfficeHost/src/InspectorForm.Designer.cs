namespace OfficeHost
{
    partial class InspectorForm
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
            this.textItem = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textItem
            // 
            this.textItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textItem.Multiline = true;
            this.textItem.Name = "textItem";
            this.textItem.ReadOnly = true;
            this.textItem.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // InspectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.textItem);
            this.Name = "InspectorForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textItem;
    }
}
