// Example of a scripting caller: hosts ProxyControl in a form, signs in, files the document named
// on the command line with fields made by TypeHelper, finds it again and prints the ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Beltator.Client.Integration;

namespace ProxyControlExample
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread. Main returns 2 on bad
        /// usage, 1 when Run throws and 0 otherwise.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ProxyControlExample <file to file>");
                return 2;
            }

            // Set inside the Shown handler and read only after Application.Run returns, once the
            // form has closed.
            int exitCode = 0;
            Form form = new Form { Text = "ProxyControl example" };
            ProxyControl proxy = new ProxyControl();
            TypeHelper types = new TypeHelper();
            form.Controls.Add(proxy);
            form.Controls.Add(types);
            // Runs once the form is on screen and the message loop is pumping; closing the form in
            // every case ends Application.Run.
            form.Shown += (sender, e) =>
            {
                try
                {
                    Run(proxy, types, Path.GetFullPath(args[0]));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    exitCode = 1;
                }
                form.Close();
            };
            Application.Run(form);
            return exitCode;
        }

        static void Run(ProxyControl proxy, TypeHelper types, string file)
        {
            proxy.SetLoginInfo(null, "Archive", Environment.UserName, null);
            proxy.EnsureClientShellAndSessionUp();
            Console.WriteLine("Signed in to " + proxy.GetRepository());

            // The record name is the bare file name, e.g. C:\in\report.pdf gives report.
            string name = Path.GetFileNameWithoutExtension(file);
            Dictionary<string, object> fields = types.CreateDictionary();
            types.AddValue(fields, "Customer", Environment.UserName);
            // .Date keeps only the day of the last write, e.g. 14:32 on a day becomes midnight of
            // that day.
            types.AddValue(fields, "Document Date", File.GetLastWriteTime(file).Date);

            Console.WriteLine("AddDocument: " + proxy.AddDocument(name, "Document", fields, file, false));
            Console.WriteLine("FindDocument: " + proxy.FindDocument(name, "Document", fields));
            // The name condition has the operator "=" as key and the name as value; the field
            // conditions are left null.
            KeyValuePair<string, string>? nameCondition = types.CreateNullablePair(types.CreatePair("=", name));
            Console.WriteLine("SearchDocuments: " + string.Join(", ", proxy.SearchDocuments(nameCondition, "Document", null)));
        }
    }
}
