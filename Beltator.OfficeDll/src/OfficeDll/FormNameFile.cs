using System.Windows.Forms;

namespace Beltator.OfficeDll
{
    /// <summary>
    /// Asks for the name under which an unsaved document is imported. The form has no handlers of
    /// its own: MSOfficeIntergration attaches them to ButtonSaveAs and ButtonCancel per request.
    /// </summary>
    public partial class FormNameFile : Form
    {
        public FormNameFile()
        {
            InitializeComponent();
        }
    }
}
