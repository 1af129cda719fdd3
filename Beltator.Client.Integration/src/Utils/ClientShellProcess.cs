using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Beltator.Client.Integration.Utils
{
    /// <summary>
    /// Starts the client shell program and waits for it to answer.
    /// </summary>
    internal static class ClientShellProcess
    {
        /// <summary>
        /// A relative path is taken from this library's folder, where the shell is installed. The
        /// code base is that folder even when the host runs a shadow copy of the library.
        /// </summary>
        internal static void Start(string path)
        {
            if (!Path.IsPathRooted(path))
                path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ClientShellProcess).Assembly.CodeBase).LocalPath), path);

            Process.Start(new ProcessStartInfo(path) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(path) });
        }

        internal static void WaitUntil(Func<bool> condition, TimeSpan timeout, string timeoutMessage)
        {
            DateTime deadline = DateTime.UtcNow + timeout;

            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException(timeoutMessage);

                Thread.Sleep(100);
            }
        }
    }
}
