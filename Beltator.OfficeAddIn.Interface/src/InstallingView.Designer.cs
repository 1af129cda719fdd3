using WinForms = System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    partial class InstallingView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelInstalling = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelInstalling
            // 
            this.labelInstalling.AutoSize = true;
            this.labelInstalling.Location = new System.Drawing.Point(0, 0);
            this.labelInstalling.Name = "labelInstalling";
            this.labelInstalling.Size = new System.Drawing.Size(237, 13);
            this.labelInstalling.TabIndex = 0;
            this.labelInstalling.Text = "Please wait while the changes are applied...";
            // 
            // InstallingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelInstalling);
            this.Name = "InstallingView";
            this.Size = new System.Drawing.Size(437, 270);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WinForms.Label labelInstalling;
    }
}
