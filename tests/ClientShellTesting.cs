using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Beltator.Client.Integration;

namespace ClientShellTesting
{
    /// <summary>
    /// Kills, when disposed, the client shells that started while it lived: the ones the tests
    /// caused IntegrationService to start.
    /// </summary>
    public sealed class ClientShellCleanup : IDisposable
    {
        private readonly int[] running = Shells();

        private static int[] Shells()
        {
            return Process.GetProcesses().Select(p => p.Id).Where(id =>
            {
                try { return File.ReadAllText("/proc/" + id + "/cmdline").Contains("Beltator.ClientShell.exe"); }
                catch (Exception) { return false; }
            }).ToArray();
        }

        public void Dispose()
        {
            foreach (int id in Shells().Except(this.running))
                Process.GetProcessById(id).Kill();
        }
    }

    /// <summary>
    /// Points IntegrationService's settings at a shell that is not there, and back when disposed.
    /// </summary>
    public sealed class UnreachableClientShell : IDisposable
    {
        private readonly ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(IntegrationService).Assembly
            .GetType("Beltator.Client.Integration.Properties.Settings").GetProperty("Default").GetValue(null);
        private readonly object path;
        private readonly object address;

        public UnreachableClientShell()
        {
            this.path = this.settings["ClientShellPath"];
            this.address = this.settings["ClientShellAddress"];
            this.settings["ClientShellPath"] = "Missing.ClientShell.exe";
            this.settings["ClientShellAddress"] = "net.tcp://localhost:8799/Nobody";
        }

        public void Dispose()
        {
            this.settings["ClientShellPath"] = this.path;
            this.settings["ClientShellAddress"] = this.address;
        }
    }
}
