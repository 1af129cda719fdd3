using WinForms = System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    partial class UninstallView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelUninstall = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelUninstall
            // 
            this.labelUninstall.AutoSize = true;
            this.labelUninstall.Location = new System.Drawing.Point(-3, 0);
            this.labelUninstall.Name = "labelUninstall";
            this.labelUninstall.Size = new System.Drawing.Size(187, 13);
            this.labelUninstall.TabIndex = 0;
            this.labelUninstall.Text = "Click Uninstall to uninstall this product.";
            // 
            // Uninstall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelUninstall);
            this.Name = "Uninstall";
            this.Size = new System.Drawing.Size(437, 283);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WinForms.Label labelUninstall;
    }
}
