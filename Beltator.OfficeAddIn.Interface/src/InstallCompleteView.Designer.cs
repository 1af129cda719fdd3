using WinForms = System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    partial class InstallCompleteView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new System.Drawing.Point(0, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(437, 40);
            this.labelMessage.TabIndex = 0;
            // 
            // InstallCompleteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelMessage);
            this.Name = "InstallCompleteView";
            this.Size = new System.Drawing.Size(437, 270);
            this.ResumeLayout(false);

        }

        #endregion

        private WinForms.Label labelMessage;
    }
}
