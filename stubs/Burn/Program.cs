// Stands in for Burn's process and its managed host (mbahost): takes the launch action from the
// command line as Burn does (/uninstall, /repair, ...), then loads the bootstrapper application
// through BootstrapperApplicationFactory in an AppDomain configured by the BootstrapperCore.config
// beside it. "/state <folder>" names the folder of the state file.
using System;
using System.IO;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            LaunchAction action = LaunchAction.Install;
            string stateFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BurnStandIn");
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i].TrimStart('/', '-');
                LaunchAction parsed;
                if (name.Equals("state", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                {
                    stateFolder = args[++i];
                }
                else if (Enum.TryParse(name, true, out parsed))
                {
                    action = parsed;
                }
            }

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = folder;
            setup.ConfigurationFile = Path.Combine(folder, "BootstrapperCore.config");
            AppDomain domain = AppDomain.CreateDomain("BootstrapperApplication", null, setup);
            Type factoryType = typeof(BootstrapperApplicationFactory);
            IBootstrapperApplicationFactory factory = (IBootstrapperApplicationFactory)domain.CreateInstanceAndUnwrap(factoryType.Assembly.FullName, factoryType.FullName);
            return new BurnEngine(stateFolder).Run(factory, action);
        }
    }
}
