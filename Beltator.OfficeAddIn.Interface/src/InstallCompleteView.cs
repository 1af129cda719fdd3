using System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    /// <summary>
    /// The completion view for the main form.
    /// </summary>
    public partial class InstallCompleteView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the InstallCompleteView class.
        /// </summary>
        public InstallCompleteView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the message shown when the run has finished.
        /// </summary>
        public string Message
        {
            get { return this.labelMessage.Text; }
            set { this.labelMessage.Text = value; }
        }
    }
}
