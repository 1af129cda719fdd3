using System;
using System.Diagnostics;

namespace Beltator.Client.Integration
{
    public class OpenFileImporter
    {
        /// <summary>
        /// The main window of the calling program, the parent for the shell's dialogs.
        /// </summary>
        public static IntPtr GetProcessWindowHandle()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                return process.MainWindowHandle;
            }
        }
    }
}
