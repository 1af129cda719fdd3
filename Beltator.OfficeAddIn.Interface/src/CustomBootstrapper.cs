using System.Windows.Forms;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Beltator.OfficeAddIn.Interface;

[assembly: BootstrapperApplication(typeof(CustomBootstrapper))]

namespace Beltator.OfficeAddIn.Interface
{
    /// <summary>
    /// The bootstrapper application that Burn loads through BootstrapperCore.config.
    /// </summary>
    public class CustomBootstrapper : BootstrapperApplication
    {
        /// <summary>
        /// Shows the installation wizard and shuts the engine down once it is closed.
        /// </summary>
        protected override void Run()
        {
            Application.Run(new MainForm(this));
            this.Engine.Quit(0);
        }
    }
}
