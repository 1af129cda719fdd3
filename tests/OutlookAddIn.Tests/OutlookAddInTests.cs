/*
 * Runs one host in --outlook mode on its own STA thread for the whole test class, seeded with
 * three text items, and sends every UI access through Form.Invoke. Click selects items, presses
 * the import button and reports, from within the same UI call, whether the button stayed enabled
 * and which per-item temporary .msg files existed. WaitUntilEnabled then polls until the import
 * has finished. Filed reads the shell's records for an item's subject and turns each one into
 * sorted key=value strings. Because the host is shared, tests reuse the same three items and
 * depend on each import finishing before the next click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Beltator.Client.Integration;
using ClientShellTesting;
using OfficeHost;
using Xunit;

namespace OutlookAddIn.Tests
{
    /// <summary>
    /// The Outlook host with its add-in, on its own UI thread, started once for the tests.
    /// </summary>
    public sealed class OutlookHost : IDisposable
    {
        /// <summary>
        /// Assigned on the UI thread. The constructor waits for Shown before any other member reads
        /// it.
        /// </summary>
        internal HostForm Form;
        internal Button Import;
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly ClientShellCleanup shells = new ClientShellCleanup();
        private readonly Thread thread;

        public OutlookHost()
        {
            // The last eight characters of the folder's hex GUID name. They tag the subjects so
            // that searches match only this run's items.
            string tag = this.folder.Substring(this.folder.Length - 8);
            List<string> args = new List<string> { "--outlook" };
            Directory.CreateDirectory(this.folder);
            foreach (string item in new[]
            {
                "Subject: Budget Q3/Q4 review for all departments " + tag + "\nFrom: Ann\nTo: t@x\nCC: c@x\nBCC: b@x\nSent: 2024-03-05 09:30\n\nHi",
                "MessageClass: IPM.Schedule.Meeting.Request\nSubject: Planning " + tag + "\nFrom: Bob\nTo: t@x\n\nRoom 4",
                "Subject: Opened " + tag + "\nFrom: Cy\n\nHi"
            })
            {
                // The files are named 1.txt, 2.txt and 3.txt, because args already holds the flag
                // when the first one is added. The second item's message class line makes it a
                // meeting request.
                args.Add(Path.Combine(this.folder, args.Count + ".txt"));
                File.WriteAllText(args.Last(), item);
            }

            ManualResetEvent shown = new ManualResetEvent(false);
            // The form is created and run on the thread that owns its message loop. The
            // constructor blocks for up to 30 seconds until Shown fires.
            this.thread = new Thread(() =>
            {
                this.Form = new HostForm(args.ToArray());
                this.Form.Shown += delegate { shown.Set(); };
                Application.Run(this.Form);
            });
            // WinForms controls and their message loop need a single-threaded apartment.
            this.thread.SetApartmentState(ApartmentState.STA);
            this.thread.Start();
            Assert.True(shown.WaitOne(30000));
            // Find searches nested controls too, and Single requires exactly one control with that
            // name.
            this.Import = this.Run(() => (Button)this.Form.Controls.Find("buttonImport", true).Single());
        }

        internal T Run<T>(Func<T> action)
        {
            // Invoke runs the delegate synchronously on the UI thread and returns its result as
            // object, which is why the cast is needed.
            return (T)this.Form.Invoke(action);
        }

        internal OutlookItem Item(int index)
        {
            // Each list entry carries its OutlookItem in Tag.
            return this.Run(() => (OutlookItem)this.Form.listItems.Items[index].Tag);
        }

        internal string TempFile(int index)
        {
            OutlookItem item = this.Item(index);
            // The expected temp path is the subject cut to 31 characters, with slashes replaced by
            // underscores, followed by the item's hash code in brackets. For example, the first
            // subject becomes "Budget Q3_Q4 review for all dep [hash].msg".
            return Path.Combine(Path.GetTempPath(), item.Subject.Substring(0, Math.Min(31, item.Subject.Length)).Replace('/', '_') + " [" + item.GetHashCode() + "].msg");
        }

        /// <summary>
        /// Selects, clicks Import and tells, as the click left them, if the button was enabled and
        /// which items were saved to their temporary files.
        /// </summary>
        internal Tuple<bool, bool[]> Click(params int[] selected)
        {
            // One path per seeded item, in list order, computed before the UI call.
            string[] files = { this.TempFile(0), this.TempFile(1), this.TempFile(2) };
            return this.Run(() =>
            {
                foreach (ListViewItem item in this.Form.listItems.Items)
                    item.Selected = selected.Contains(item.Index);
                this.Import.PerformClick();
                // Read in the same Invoke as the click, so the values reflect the moment the click
                // returned.
                return Tuple.Create(this.Import.Enabled, files.Select(File.Exists).ToArray());
            });
        }

        internal void WaitUntilEnabled()
        {
            // Polls up to 600 times at 100 ms intervals, about one minute in total.
            for (int i = 0; i < 600 && !this.Run(() => this.Import.Enabled); i++)
                Thread.Sleep(100);
            Assert.True(this.Import.Enabled);
        }

        public void Dispose()
        {
            // BeginInvoke posts Close to the UI thread, which ends Application.Run and lets the
            // thread finish. Join waits up to ten seconds for it.
            this.Form.BeginInvoke(new Action(this.Form.Close));
            this.thread.Join(10000);
            this.shells.Dispose();
            Directory.Delete(this.folder, true);
        }
    }

    public class OutlookAddInTests : IClassFixture<OutlookHost>
    {
        private readonly OutlookHost host;

        public OutlookAddInTests(OutlookHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// The fields ("key=value", sorted) of each record the shell filed under the item's subject.
        /// </summary>
        private List<string[]> Filed(int index)
        {
            IntegrationService service = new IntegrationService();
            // Namespace of the serialized key/value entries in each record's XML file.
            XNamespace a = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
            // Each Email record found by exact subject is loaded as XML, and every key/value entry
            // becomes a sorted key=value string so that whole arrays can be compared.
            return service.SearchDocuments(new KeyValuePair<string, string>("=", this.host.Item(index).Subject), "Email", null)
                .Select(id => XDocument.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Beltator", "ClientShell", service.GetRepository(), id + ".xml")))
                .Select(record => record.Descendants(a + "KeyValueOfstringanyType").Select(e => e.Element(a + "Key").Value + "=" + e.Element(a + "Value").Value).OrderBy(f => f).ToArray())
                .ToList();
        }

        [Fact]
        public void ImportsTheSelectedMailsAndMeetings()
        {
            var click = this.host.Click(0, 1);
            // Right after the click the button is disabled while the import runs. Only the two
            // selected items have had their temp files written.
            Assert.False(click.Item1);
            Assert.Equal(new[] { true, true, false }, click.Item2);
            this.host.WaitUntilEnabled();

            // Once the import has finished, both temporary files have been removed.
            Assert.False(File.Exists(this.host.TempFile(0)) || File.Exists(this.host.TempFile(1)));
            Assert.Equal(new[] { "BCC=b@x", "Body=Hi", "CC=c@x", "From=Ann", "Sent=2024-03-05T09:30:00", "Subject=" + this.host.Item(0).Subject, "To=t@x" }, this.Filed(0).Single());
            // The meeting request had no Sent header, and its stored fields leave out the To
            // header it carried.
            Assert.Equal(new[] { "Body=Room 4", "From=Bob", "Sent=4501-01-01T00:00:00", "Subject=" + this.host.Item(1).Subject }, this.Filed(1).Single());
        }

        [Fact]
        public void ImportsOnlyTheItemOpenInTheActiveInspector()
        {
            // With an inspector window showing the third item, the click imports that item even
            // though only the first item is selected.
            Form inspector = this.host.Run(() => ((OutlookApp)this.host.Form.HostApplication).Inspect(this.host.Item(2)));
            try
            {
                Assert.Equal(new[] { false, false, true }, this.host.Click(0).Item2);
                this.host.WaitUntilEnabled();
            }
            finally
            {
                // The inspector is closed even if the assertions fail, so it cannot affect later
                // tests on the shared host.
                this.host.Run(() => { inspector.Close(); return 0; });
            }

            Assert.Contains("From=Cy", this.Filed(2).Single());
        }

        [Fact]
        public void ImportsNothingWhenNothingIsSelected()
        {
            // With nothing selected the button stays enabled and no file is written.
            var click = this.host.Click();
            Assert.True(click.Item1);
            Assert.Equal(new[] { false, false, false }, click.Item2);
        }

        [Fact]
        public void ShowsTheErrorAndDeletesTheFilesWhenTheShellCannotBeReached()
        {
            // While this object is in scope the shell cannot be reached, yet the selected item's
            // temp file is still written first.
            using (new UnreachableClientShell())
            {
                Assert.Equal(new[] { true, false, false }, this.host.Click(0).Item2);

                Form shown = null;
                // Polls for the error box by its title, up to 300 times at 100 ms intervals, then
                // closes it so the import can finish and delete the file.
                for (int i = 0; i < 300 && shown == null; i++, Thread.Sleep(100))
                    shown = this.host.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Beltator Outlook AddIn"));
                this.host.Run(() => { shown.Close(); return 0; });

                this.host.WaitUntilEnabled();
                Assert.False(File.Exists(this.host.TempFile(0)));
            }
        }
    }
}
