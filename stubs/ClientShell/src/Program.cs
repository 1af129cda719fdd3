// Stand-in for the Beltator client shell program: hosts IClientService at the address its
// configuration names and shows its main window until that is closed.
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Windows.Forms;
using Beltator.Client.Integration;

namespace Beltator.ClientShell
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            MainForm form = new MainForm();
            // The service marshals to the window from its first call on, so its handle must exist.
            IntPtr handle = form.Handle;

            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;

            ServiceHost host = new ServiceHost(new ClientService(form));
            // Every IntegrationService keeps its session open; Mono's default of 10 sessions would
            // leave the next caller waiting.
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = 1000 });
            host.AddServiceEndpoint(typeof(IClientService), binding, ConfigurationManager.AppSettings["ClientServiceAddress"]);
            host.Open();
            Application.Run(form);
            host.Abort();
        }
    }
}
