namespace Beltator.OfficeAddIn.Interface
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.installingView1 = new Beltator.OfficeAddIn.Interface.InstallingView();
            this.uninstallView1 = new Beltator.OfficeAddIn.Interface.UninstallView();
            this.installCompleteView1 = new Beltator.OfficeAddIn.Interface.InstallCompleteView();
            this.licenseView1 = new Beltator.OfficeAddIn.Interface.LicenseView();
            this.featureView1 = new Beltator.OfficeAddIn.Interface.FeatureView();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Times New Roman", 17.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(55, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(325, 26);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.Text = "Beltator Office AddIn Installation";
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(298, 340);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 11;
            this.buttonNext.Text = "Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(379, 340);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(37, 33);
            this.pictureBoxLogo.TabIndex = 13;
            this.pictureBoxLogo.TabStop = false;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(12, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(437, 1);
            this.label1.TabIndex = 2;
            // 
            // installingView1
            // 
            this.installingView1.Location = new System.Drawing.Point(12, 67);
            this.installingView1.Name = "installingView1";
            this.installingView1.Size = new System.Drawing.Size(437, 270);
            this.installingView1.TabIndex = 4;
            this.installingView1.Visible = false;
            // 
            // uninstallView1
            // 
            this.uninstallView1.Location = new System.Drawing.Point(12, 67);
            this.uninstallView1.Name = "uninstallView1";
            this.uninstallView1.Size = new System.Drawing.Size(437, 270);
            this.uninstallView1.TabIndex = 6;
            this.uninstallView1.Visible = false;
            // 
            // installCompleteView1
            // 
            this.installCompleteView1.Location = new System.Drawing.Point(12, 67);
            this.installCompleteView1.MaximumSize = new System.Drawing.Size(437, 270);
            this.installCompleteView1.Message = "Installation completed successfully.  Click Close to close this window.";
            this.installCompleteView1.MinimumSize = new System.Drawing.Size(437, 270);
            this.installCompleteView1.Name = "installCompleteView1";
            this.installCompleteView1.Size = new System.Drawing.Size(437, 270);
            this.installCompleteView1.TabIndex = 7;
            this.installCompleteView1.Visible = false;
            // 
            // licenseView1
            // 
            this.licenseView1.Location = new System.Drawing.Point(12, 67);
            this.licenseView1.Name = "licenseView1";
            this.licenseView1.Size = new System.Drawing.Size(437, 269);
            this.licenseView1.TabIndex = 2;
            this.licenseView1.Visible = false;
            // 
            // featureView1
            // 
            this.featureView1.CanChooseFeatures = true;
            this.featureView1.InstallLocation = "";
            this.featureView1.IsExcelSelected = true;
            this.featureView1.IsOutlookSelected = true;
            this.featureView1.IsPowerPointSelected = true;
            this.featureView1.IsWordSelected = true;
            this.featureView1.Location = new System.Drawing.Point(12, 67);
            this.featureView1.Name = "featureView1";
            this.featureView1.Size = new System.Drawing.Size(437, 270);
            this.featureView1.TabIndex = 3;
            this.featureView1.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 375);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.installingView1);
            this.Controls.Add(this.uninstallView1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.installCompleteView1);
            this.Controls.Add(this.licenseView1);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.featureView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(482, 413);
            this.MinimumSize = new System.Drawing.Size(482, 413);
            this.Name = "MainForm";
            this.Text = "Beltator Office AddIn Installation";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Beltator.OfficeAddIn.Interface.FeatureView featureView1;
        private System.Windows.Forms.Label labelTitle;
        private Beltator.OfficeAddIn.Interface.LicenseView licenseView1;
        private Beltator.OfficeAddIn.Interface.InstallCompleteView installCompleteView1;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonCancel;
        private Beltator.OfficeAddIn.Interface.UninstallView uninstallView1;
        private Beltator.OfficeAddIn.Interface.InstallingView installingView1;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label label1;
    }
}
