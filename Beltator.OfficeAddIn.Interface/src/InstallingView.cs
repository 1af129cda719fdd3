using System.Windows.Forms;

namespace Beltator.OfficeAddIn.Interface
{
    /// <summary>
    /// The progress view shown while the engine plans and applies.
    /// </summary>
    public partial class InstallingView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the InstallingView class.
        /// </summary>
        public InstallingView()
        {
            // This view has no logic. MainForm shows it from Plan until ApplyComplete.
            this.InitializeComponent();
        }
    }
}
