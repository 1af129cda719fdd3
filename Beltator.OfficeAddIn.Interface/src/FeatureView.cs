using System;
using System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    /// <summary>
    /// The feature selection view for the main form: the install location and the Office
    /// applications to install the add-in for.
    /// </summary>
    public partial class FeatureView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the FeatureView class.
        /// </summary>
        public FeatureView()
        {
            this.InitializeComponent();
        }

        public event EventHandler CheckBoxChanged;

        // False for Office 2007, whose packages install the add-in for every application.
        public bool CanChooseFeatures
        {
            get { return this.checkBoxOutlook.Enabled; }
            set
            {
                this.checkBoxOutlook.Enabled = value;
                this.checkBoxWord.Enabled = value;
                this.checkBoxExcel.Enabled = value;
                this.checkBoxPowerPoint.Enabled = value;
            }
        }

        public string InstallLocation
        {
            get { return this.textBoxLocation.Text; }
            set { this.textBoxLocation.Text = value; }
        }

        public bool IsOutlookSelected
        {
            get { return this.checkBoxOutlook.Checked; }
            set { this.checkBoxOutlook.Checked = value; }
        }

        public bool IsWordSelected
        {
            get { return this.checkBoxWord.Checked; }
            set { this.checkBoxWord.Checked = value; }
        }

        public bool IsExcelSelected
        {
            get { return this.checkBoxExcel.Checked; }
            set { this.checkBoxExcel.Checked = value; }
        }

        public bool IsPowerPointSelected
        {
            get { return this.checkBoxPowerPoint.Checked; }
            set { this.checkBoxPowerPoint.Checked = value; }
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CheckBoxChanged != null)
            {
                this.CheckBoxChanged(this, e);
            }
        }
    }
}
