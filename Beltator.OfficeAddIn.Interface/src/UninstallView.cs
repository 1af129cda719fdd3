using System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    /// <summary>
    /// The uninstallation view for the main form.
    /// </summary>
    public partial class UninstallView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the UninstallView class.
        /// </summary>
        public UninstallView()
        {
            // This view has no logic. MainForm sets the Next button's "Uninstall" text itself.
            this.InitializeComponent();
        }
    }
}
