/*
 * Calls the client shell through ProxyControl and IntegrationService and checks what the shell
 * answers or writes. Most tests sign in to the Archive repository as tester, which also makes sure
 * a shell and session are up. Then they file, search, show, import, scan or print, and read the
 * results back through the proxy or from the shell's data folder. Small helpers give unique names,
 * temporary files and field dictionaries. The class fixture kills the shells these tests started
 * once the class is done, and UnreachableClientShell points the service's settings at a missing
 * shell for the failure case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Beltator.Client.Integration;
using ClientShellTesting;
using Xunit;

namespace Integration.Tests
{
    /// <summary>
    /// xUnit creates one ClientShellCleanup before the first test and disposes it after the last,
    /// so its list of already running shells is taken before any test starts a shell.
    /// </summary>
    public class ClientShellTests : IClassFixture<ClientShellCleanup>
    {
        /// <summary>
        /// The shell's local data folder; the scan and cover sheet tests look for the files it
        /// writes there.
        /// </summary>
        private static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Beltator", "ClientShell");

        /// <summary>
        /// Each test gets its own proxy but logs in with the same repository and user, so the tests
        /// expect the same starting repository, Archive.
        /// </summary>
        private static ProxyControl SignedIn()
        {
            ProxyControl proxy = new ProxyControl();
            proxy.SetLoginInfo(null, "Archive", "tester", null);
            proxy.EnsureClientShellAndSessionUp();
            return proxy;
        }

        private static string NewFile(string extension = ".txt")
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            // Putting the file's own path in its content makes each file's content unique.
            File.WriteAllText(path, "content " + path);
            return path;
        }

        private static string Unique()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Arguments alternate key and value: Fields("Customer", name, "Amount", 12.5) gives two
        /// entries. An odd count throws IndexOutOfRangeException on the last key, and a key that is
        /// not a string throws InvalidCastException.
        /// </summary>
        private static Dictionary<string, object> Fields(params object[] keysAndValues)
        {
            TypeHelper types = new TypeHelper();
            Dictionary<string, object> fields = types.CreateDictionary();
            for (int i = 0; i < keysAndValues.Length; i += 2)
                types.AddValue(fields, (string)keysAndValues[i], keysAndValues[i + 1]);
            return fields;
        }

        [Fact]
        public void SignsInAndPicksARepository()
        {
            ProxyControl proxy = SignedIn();
            Assert.Equal("Archive", proxy.GetRepository());
            Assert.Equal(new[] { "Archive", "Projects" }, proxy.GetRepositories());

            Assert.True(proxy.Connect("Projects"));
            Assert.Equal("Projects", proxy.GetRepository());
            Assert.Contains("Report", proxy.GetCategories());
            // Connects back so the session ends on the repository it started with.
            proxy.Connect("Archive");
        }

        [Fact]
        public void ReadsCategoriesAndFields()
        {
            ProxyControl proxy = SignedIn();
            Assert.Equal(new[] { "Document", "Invoice", "Email" }, proxy.GetCategories());
            Assert.Contains("Amount", proxy.GetFields());
            Assert.Equal(new[] { "From", "Sent", "To", "CC", "BCC", "Subject", "Body" }, proxy.GetCategoryFields("Email"));
        }

        [Fact]
        public void FilesADocumentAndFindsItAgain()
        {
            ProxyControl proxy = SignedIn();
            string name = Unique();
            string id = proxy.AddDocument(name, "Invoice", Fields("Customer", name, "Amount", 12.5), NewFile(), false);

            // A match needs the name, the category and each given field; a different Customer
            // value or another category must find nothing.
            Assert.Equal(id, proxy.FindDocument(name, "Invoice", Fields("Customer", name)));
            Assert.Null(proxy.FindDocument(name, "Invoice", Fields("Customer", "someone else")));
            Assert.Null(proxy.FindDocument(name, "Document", null));
        }

        [Fact]
        public void SearchesByNameAndByField()
        {
            ProxyControl proxy = SignedIn();
            TypeHelper types = new TypeHelper();
            string prefix = Unique();
            // The two records share the unique prefix and differ only in Amount, 50 and 500.
            string small = proxy.AddFile(prefix + " small", "Invoice", Fields("Amount", 50), NewFile(), false, false);
            string large = proxy.AddFile(prefix + " large", "Invoice", Fields("Amount", 500), NewFile(), false, false);

            // With the wildcard, the Invoice search is expected to return both ids, in the order
            // they were filed.
            Assert.Equal(new[] { small, large }, proxy.SearchDocuments(types.CreateNullablePair(types.CreatePair("like", prefix + "%")), "Invoice", null));
            // With no category, the Amount > 100 condition must leave only the 500 record.
            Assert.Equal(new[] { large }, proxy.SearchDocuments(types.CreateNullablePair(types.CreatePair("like", prefix)), null,
                new Dictionary<string, KeyValuePair<string, object>> { { "Amount", new KeyValuePair<string, object>(">", 100) } }));

            List<SearchableFieldControl> amountBelow = new List<SearchableFieldControl> { new SearchableFieldControl { FieldName = "Amount", Operator = "<", Value = 100 } };
            // Returns a count: of the two prefixed invoices, only the one with Amount 50 passes
            // Amount < 100.
            Assert.Equal(1, proxy.ApplinkSearchResults("like", prefix + "%", "Invoice", amountBelow, 0, 10));
            // Filters by user tester, extension .txt and the name prefix, which both records
            // match, so the count is 2.
            Assert.Equal(2, proxy.ApplinkSearchResultsEx(null, null, "tester", null, null, "=", ".txt", null, null, null, null, null, null, "like", prefix, null, null, null, 0, 1, "Both"));
        }

        [Fact]
        public void ShowsTheShellAndADocument()
        {
            ProxyControl proxy = SignedIn();
            string id = proxy.AddDocument(Unique(), "Document", null, NewFile(), false);

            proxy.ShowUI(true);
            Assert.True(proxy.IsUIReady());
            proxy.ShowDocument(id);
            // An unknown record id reaches the caller as a service fault.
            Assert.Throws<FaultException<ExceptionDetail>>(() => proxy.ShowDocument("no such record"));
            proxy.SetUIVisible(false);
        }

        [Fact]
        public void ImportsFilesAndMessagesThroughTheDialogs()
        {
            ProxyControl proxy = SignedIn();
            string file = NewFile(".docx");
            proxy.ShowImportDialog(file);
            // The import is expected to be done once the call returns, so the source file can be
            // deleted before the search.
            File.Delete(file);
            Assert.NotNull(proxy.FindDocument(Path.GetFileNameWithoutExtension(file), "Document", null));

            // The Office add-in keys message fields by number, the Outlook add-in by name.
            string subject = Unique();
            InputRecordData message = new InputRecordData { Name = subject };
            // The assertion below expects the values given under "25" and "21" to come back as
            // Subject and Sent.
            message.Fields.Add("25", subject);
            message.Fields.Add("21", new DateTime(2020, 5, 17, 9, 30, 0));
            string msg = NewFile(".msg");
            proxy.ShowMessageImportDialogEx(new Dictionary<string, InputRecordData> { { msg, message } }, IntPtr.Zero);
            File.Delete(msg);

            Assert.NotNull(proxy.FindDocument(subject, "Email", Fields("Subject", subject, "Sent", new DateTime(2020, 5, 17, 9, 30, 0))));
        }

        [Fact]
        public void ScansABlankPage()
        {
            ProxyControl proxy = SignedIn();
            string name = Unique();
            // The scanned page is expected as a PNG named after the record id, in the repository's
            // subfolder of the data folder.
            proxy.ScanDocument(name, "Document", Fields("Customer", name), false);

            string id = proxy.FindDocument(name, "Document", Fields("Customer", name));
            Assert.True(File.Exists(Path.Combine(DataFolder, "Archive", id + ".png")));
        }

        [Fact]
        public void PreviewsAndPrintsACoverSheet()
        {
            ProxyControl proxy = SignedIn();
            string name = Unique();
            // The preview is given field "2" and is expected to write its value with the Invoice
            // Number label. The printed sheet uses a field name, Customer.
            proxy.PreviewBarcodeCoverSheet(name, "Invoice", Fields("2", "INV-7"));
            proxy.PrintBarcodeCoverSheet(name, "Invoice", Fields("Customer", "ACME"));

            Assert.Contains("Invoice Number: INV-7", File.ReadAllText(Path.Combine(DataFolder, "CoverSheets", "Preview", name + ".txt")));
            Assert.Contains("Customer: ACME", File.ReadAllText(Path.Combine(DataFolder, "CoverSheets", "Printed", name + ".txt")));
        }

        [Fact]
        public void LicenceIsRefused()
        {
            ProxyControl proxy = SignedIn();
            // The Import license is refused, and releasing a license that was never locked must
            // not throw.
            Assert.False(proxy.LockLicense("Import"));
            proxy.ReleaseLicense("Import");
        }

        [Fact]
        public void AFormFilingOnItsUIThreadGetsReferenceAssignedForItsItemReference()
        {
            string service = Unique(), refId = Unique(), id = null, assigned = null;
            Exception error = null;
            // The form runs on its own STA thread with a message loop, so everything the Shown
            // handler calls happens on the proxy's UI thread. If filing waits on that same thread,
            // the form hangs and Join fails after 20 seconds. The thread is a background thread,
            // so a hung loop does not keep the test process alive.
            Thread ui = new Thread(() =>
            {
                Form form = new Form();
                ProxyControl proxy = new ProxyControl();
                form.Controls.Add(proxy);
                // The form is closed only when the reference matches the one set below, so the
                // loop ends once the callback has fired; an error closes it too.
                proxy.ReferenceAssigned += (r, recordId, description) => { if (r == refId) { assigned = recordId; form.Close(); } };
                form.Shown += (sender, e) =>
                {
                    try
                    {
                        proxy.SetLoginInfo(null, "Archive", "tester", null);
                        proxy.EnsureClientShellAndSessionUp();
                        proxy.RegisterRemoteService(service, "http://localhost/crm", "client");
                        proxy.SetItemReference(service, refId);
                        id = proxy.AddDocument(Unique(), "Document", null, NewFile(), false);
                        proxy.UnregisterService(service);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                        form.Close();
                    }
                };
                Application.Run(form);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();

            Assert.True(ui.Join(20000), "The form hung while it filed the document.");
            Assert.Null(error);
            // The record id passed to ReferenceAssigned must be the id that AddDocument returned.
            Assert.Equal(id, assigned);
        }

        [Fact]
        public void AnEmptyUserOrAnUnknownRepositoryReachesTheCaller()
        {
            ProxyControl proxy = new ProxyControl();
            proxy.SetLoginInfo(null, "Archive", "", null);
            // An empty user name is refused when the session starts, not when the login info is
            // set.
            Assert.Contains("user name", Assert.Throws<FaultException<ExceptionDetail>>(() => proxy.EnsureClientShellAndSessionUp()).Message);

            proxy.SetLoginInfo(null, "Nowhere", "tester", null);
            Assert.Contains("Nowhere", Assert.Throws<FaultException<ExceptionDetail>>(() => proxy.EnsureClientShellAndSessionUp()).Message);
        }

        [Fact]
        public void ExecuteCallsBackWithTheErrorWhenNoShellCanBeStarted()
        {
            // Disposing at the end of the using puts the shell path and address back, even when an
            // assertion fails.
            using (new UnreachableClientShell())
            {
                IntegrationService service = new IntegrationService();
                Assert.False(service.IsClientShellConnected());

                Exception error = null;
                service.Execute((s, ex) => error = ex);
                // Execute passes the start failure to the callback instead of throwing it, and the
                // test expects a Win32Exception.
                Assert.IsType<Win32Exception>(error);
            }
        }

        [Fact]
        public void ExecuteAsyncCallsBackOnTheCallersContext()
        {
            // Signing in first makes sure a shell and session are up, so the callback gets a
            // service and no error.
            SignedIn();
            RecordingContext context = new RecordingContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                IntegrationService service = null;
                Exception error = null;
                IntegrationService.ExecuteAsync((s, ex) => { error = ex; service = s; }, IntPtr.Zero);

                // The callback runs on a thread-pool thread, because the base Post queues it
                // there, so the test polls for up to 10 seconds.
                Assert.True(SpinWait.SpinUntil(() => service != null, 10000));
                Assert.Null(error);
                Assert.True(context.Posted);
                Assert.Equal("Archive", service.GetRepository());
            }
            finally
            {
                // Resets the context so that later work on this thread does not post through the
                // recording context.
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        private class RecordingContext : SynchronizationContext
        {
            public bool Posted;

            public override void Post(SendOrPostCallback callback, object state)
            {
                // Posted is set before the callback is queued, so it is already true once the
                // callback has set service.
                this.Posted = true;
                base.Post(callback, state);
            }
        }
    }
}
