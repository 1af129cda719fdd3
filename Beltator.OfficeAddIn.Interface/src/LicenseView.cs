using System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    /// <summary>
    /// The licence agreement view for the main form.
    /// </summary>
    public partial class LicenseView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the LicenseView class.
        /// </summary>
        public LicenseView()
        {
            // MainForm sets the Next button's "I Agree" text itself; clicking it accepts the licence.
            this.InitializeComponent();
        }
    }
}
