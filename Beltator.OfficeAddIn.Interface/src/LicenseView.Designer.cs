using WinForms = System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    partial class LicenseView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelLicense = new System.Windows.Forms.Label();
            this.textBoxLicense = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelLicense
            // 
            this.labelLicense.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLicense.Location = new System.Drawing.Point(0, 0);
            this.labelLicense.Name = "labelLicense";
            this.labelLicense.Size = new System.Drawing.Size(437, 20);
            this.labelLicense.TabIndex = 0;
            this.labelLicense.Text = "Please read the licence agreement. Click I Agree to accept it.";
            // 
            // textBoxLicense
            // 
            this.textBoxLicense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLicense.Location = new System.Drawing.Point(0, 20);
            this.textBoxLicense.Multiline = true;
            this.textBoxLicense.Name = "textBoxLicense";
            this.textBoxLicense.ReadOnly = true;
            this.textBoxLicense.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLicense.Size = new System.Drawing.Size(437, 249);
            this.textBoxLicense.TabIndex = 1;
            this.textBoxLicense.Text = "Beltator Solutions grants you the right to install and use the Beltator Office AddIn " +
                "with a licensed Beltator client. The software is provided \"as is\", without warranty of any kind.";
            // 
            // LicenseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxLicense);
            this.Controls.Add(this.labelLicense);
            this.Name = "LicenseView";
            this.Size = new System.Drawing.Size(437, 269);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WinForms.Label labelLicense;
        private WinForms.TextBox textBoxLicense;
    }
}
