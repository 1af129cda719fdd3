using WinForms = System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    partial class FeatureView
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelLocation = new System.Windows.Forms.Label();
            this.textBoxLocation = new System.Windows.Forms.TextBox();
            this.labelApplications = new System.Windows.Forms.Label();
            this.checkBoxOutlook = new System.Windows.Forms.CheckBox();
            this.checkBoxWord = new System.Windows.Forms.CheckBox();
            this.checkBoxExcel = new System.Windows.Forms.CheckBox();
            this.checkBoxPowerPoint = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(0, 0);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(88, 13);
            this.labelLocation.TabIndex = 0;
            this.labelLocation.Text = "Install location:";
            // 
            // textBoxLocation
            // 
            this.textBoxLocation.Location = new System.Drawing.Point(0, 16);
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.Size = new System.Drawing.Size(437, 20);
            this.textBoxLocation.TabIndex = 1;
            // 
            // labelApplications
            // 
            this.labelApplications.AutoSize = true;
            this.labelApplications.Location = new System.Drawing.Point(0, 52);
            this.labelApplications.Name = "labelApplications";
            this.labelApplications.Size = new System.Drawing.Size(200, 13);
            this.labelApplications.TabIndex = 2;
            this.labelApplications.Text = "Install the add-in for these applications:";
            // 
            // checkBoxOutlook
            // 
            this.checkBoxOutlook.AutoSize = true;
            this.checkBoxOutlook.Location = new System.Drawing.Point(16, 72);
            this.checkBoxOutlook.Name = "checkBoxOutlook";
            this.checkBoxOutlook.Size = new System.Drawing.Size(63, 17);
            this.checkBoxOutlook.TabIndex = 3;
            this.checkBoxOutlook.Text = "Outlook";
            this.checkBoxOutlook.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBoxWord
            // 
            this.checkBoxWord.AutoSize = true;
            this.checkBoxWord.Location = new System.Drawing.Point(16, 95);
            this.checkBoxWord.Name = "checkBoxWord";
            this.checkBoxWord.Size = new System.Drawing.Size(52, 17);
            this.checkBoxWord.TabIndex = 4;
            this.checkBoxWord.Text = "Word";
            this.checkBoxWord.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBoxExcel
            // 
            this.checkBoxExcel.AutoSize = true;
            this.checkBoxExcel.Location = new System.Drawing.Point(16, 118);
            this.checkBoxExcel.Name = "checkBoxExcel";
            this.checkBoxExcel.Size = new System.Drawing.Size(52, 17);
            this.checkBoxExcel.TabIndex = 5;
            this.checkBoxExcel.Text = "Excel";
            this.checkBoxExcel.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBoxPowerPoint
            // 
            this.checkBoxPowerPoint.AutoSize = true;
            this.checkBoxPowerPoint.Location = new System.Drawing.Point(16, 141);
            this.checkBoxPowerPoint.Name = "checkBoxPowerPoint";
            this.checkBoxPowerPoint.Size = new System.Drawing.Size(79, 17);
            this.checkBoxPowerPoint.TabIndex = 6;
            this.checkBoxPowerPoint.Text = "PowerPoint";
            this.checkBoxPowerPoint.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // FeatureView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.textBoxLocation);
            this.Controls.Add(this.labelApplications);
            this.Controls.Add(this.checkBoxOutlook);
            this.Controls.Add(this.checkBoxWord);
            this.Controls.Add(this.checkBoxExcel);
            this.Controls.Add(this.checkBoxPowerPoint);
            this.Name = "FeatureView";
            this.Size = new System.Drawing.Size(437, 270);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WinForms.Label labelLocation;
        private WinForms.TextBox textBoxLocation;
        private WinForms.Label labelApplications;
        private WinForms.CheckBox checkBoxOutlook;
        private WinForms.CheckBox checkBoxWord;
        private WinForms.CheckBox checkBoxExcel;
        private WinForms.CheckBox checkBoxPowerPoint;
    }
}
