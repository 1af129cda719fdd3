/*
 * Drives the host form in-process. Each test writes temporary input files, starts a HostForm with
 * them as arguments, and clicks an import entry that is found by its caption on the toolbar or the
 * Send To menu. It then reads back what the shell stored by searching the shell's documents and
 * loading each record's file from the local repository folder. A fresh temporary folder and a
 * short id per test instance keep record names unique, so a search by name matches only the
 * current test's records. Dispose closes any host forms left open before it deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Beltator.Client.Integration;
using ClientShellTesting;
using OfficeHost;
using Xunit;

namespace Office.Tests
{
    /// <summary>
    /// Runs EllaRia in the Office host stand-in as a user would: the host loads it, a test clicks its
    /// button, and what the client shell stand-in filed is read back from the shell's data.
    /// </summary>
    public class OfficeTests : IDisposable, IClassFixture<ClientShellCleanup>
    {
        /// <summary>
        /// Import entries are located by this exact text. Button returns null when no item matches,
        /// and SingleOrDefault throws if more than one item in a strip has it.
        /// </summary>
        private const string Caption = "Import to CMx";
        /// <summary>
        /// Temporary folder for exported mail files. The startup test creates it and expects
        /// closing the host to remove it, and the mail test expects no .msg files to be left in it.
        /// </summary>
        private static readonly string QDocs = Path.Combine(Path.GetTempPath(), "Beltator", "QDocs");
        /// <summary>
        /// Unique per test, because xUnit creates a new class instance for each test. Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "OfficeTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The first eight hex characters of a new GUID, appended to contents and record names so
        /// that shell searches find only what this test filed.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);

        public OfficeTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // ToList copies the forms first, because closing a form removes it from
            // Application.OpenForms during the enumeration.
            foreach (Form form in Application.OpenForms.OfType<HostForm>().ToList())
                form.Close();
            Directory.Delete(this.folder, true);
        }

        private string Write(string name, string text)
        {
            // Returns the full path so that it can be passed straight to HostForm as an argument.
            string path = Path.Combine(this.folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static HostForm Start(params string[] args)
        {
            HostForm form = new HostForm(args);
            form.Show();
            // Pumps pending messages so that the host's startup work has run before the caller
            // inspects the form's strips and menus.
            Application.DoEvents();
            return form;
        }

        private static ToolStripItem Button(ToolStrip strip)
        {
            return strip.Items.Cast<ToolStripItem>().SingleOrDefault(item => item.Text == Caption);
        }

        private static IntegrationService Shell()
        {
            IntegrationService service = new IntegrationService();
            // Any exception passed to the callback fails the test, so a shell that reports an
            // error stops the test here.
            service.Execute((isv, ex) => Assert.Null(ex));
            return service;
        }

        /// <summary>
        /// The contents of each copy the shell filed under the record name.
        /// </summary>
        private static string[] Filed(string name, string extension, string category = null, Dictionary<string, KeyValuePair<string, object>> fields = null)
        {
            IntegrationService shell = Shell();
            // Record files sit under local application data, in a subfolder named by the shell's
            // repository, and each file is named record id plus the given extension.
            string repository = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Beltator", "ClientShell", shell.GetRepository());
            // A null name searches without a name condition; otherwise the name must match
            // exactly. Each matching record's file is read as text, so the result has one string
            // per filed copy, and an empty array means nothing was filed.
            return shell.SearchDocuments(name == null ? (KeyValuePair<string, string>?)null : new KeyValuePair<string, string>("=", name), category, fields)
                .Select(record => File.ReadAllText(Path.Combine(repository, record + "." + extension))).ToArray();
        }

        [Theory]
        [InlineData("a.docx")]
        [InlineData("a.xlsx")]
        [InlineData("a.pptx")]
        [InlineData("--outlook")]
        public void StartupAddsBothButtonsAndShutdownRemovesThemAndQDocs(string argument)
        {
            // The document cases create a file with that name and open it. The --outlook case
            // passes only the flag and opens no file.
            HostForm form = Start(argument == "--outlook" ? argument : this.Write(argument, "text"));
            Assert.NotNull(Button(form.toolStripStandard));
            Assert.NotNull(Button(form.menuItemSendTo.DropDown));

            // QDocs is created here so that its absence after Close shows that shutdown removed
            // it, not that it never existed.
            Directory.CreateDirectory(QDocs);
            bool removed = false;
            // The check runs inside FormClosed to confirm that both import entries were gone by
            // the time closing completed.
            form.FormClosed += delegate { removed = Button(form.toolStripStandard) == null && Button(form.menuItemSendTo.DropDown) == null; };
            form.Close();

            Assert.True(removed);
            Assert.False(Directory.Exists(QDocs));
        }

        [Theory]
        [InlineData("doc", "doc")]
        [InlineData("xlsx", "xlsx")]
        [InlineData("ppt", "pptx")]
        public void ImportFromSavedDocumentFilesACopyAndKeepsItOpen(string extension, string filedExtension)
        {
            // The filed extension can differ from the source: a .ppt file is expected to be stored
            // as .pptx, while .doc and .xlsx keep theirs.
            string path = this.Write("Saved" + this.id + "." + extension, "content " + this.id);
            HostForm form = Start(path);

            Button(form.menuItemSendTo.DropDown).PerformClick();

            Assert.Equal(new[] { "content " + this.id }, Filed("Saved" + this.id, filedExtension));
            // Importing must not replace the open document; it is still the saved file at its
            // original path.
            Assert.Equal(path, ((DocumentApp)form.HostApplication).Active.FullName);
        }

        [Fact]
        public void UnsavedWordDocumentIsFiledUnderTheTypedName()
        {
            // With no file argument the document has no saved path, so the click opens the
            // FormNameFile dialog to ask for a name.
            HostForm form = Start();
            DocumentApp word = (DocumentApp)form.HostApplication;
            word.Active.Text = "draft " + this.id;
            Button(form.toolStripStandard).PerformClick();

            Form nameForm = Application.OpenForms["FormNameFile"];
            TextBox name = (TextBox)nameForm.Controls["TextName"];
            Button saveAs = (Button)nameForm.Controls["ButtonSaveAs"];
            // The name box is prefilled with the document's name without its extension.
            Assert.Equal(Path.GetFileNameWithoutExtension(word.Active.Name), name.Text);

            bool warned = false;
            // The warning box is modal, so PerformClick on Save As blocks until it closes. A
            // WinForms Timer still ticks inside that modal loop, closes any form with the warning
            // title and records that one appeared.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Beltator Office Integration").ToList())
                {
                    warned = true;
                    box.Close();
                }
            };
            timer.Start();
            name.Text = "";
            saveAs.PerformClick();
            timer.Stop();
            Assert.True(warned);
            // An empty name must raise the warning and leave the name form open.
            Assert.True(nameForm.Visible);

            // A name containing a slash is also rejected and leaves the form open. Whether a
            // warning appears for it is not checked.
            name.Text = "a/b";
            saveAs.PerformClick();
            Assert.True(nameForm.Visible);

            name.Text = "Typed" + this.id;
            saveAs.PerformClick();
            Assert.False(nameForm.Visible);
            // A valid name closes the form and files the text as .docx under that name. The open
            // document's text stays unchanged.
            Assert.Equal(new[] { "draft " + this.id }, Filed("Typed" + this.id, "docx"));
            Assert.Equal("draft " + this.id, word.Active.Text);
        }

        [Fact]
        public void ImportClickedAgainWhileTheNameFormIsOpenFilesOnce()
        {
            HostForm form = Start();
            ((DocumentApp)form.HostApplication).Active.Text = "once " + this.id;
            Button(form.toolStripStandard).PerformClick();
            // The second click comes while the name form is still open. After saving, exactly one
            // record must exist under the name, so the repeat click must not start a second
            // import.
            Button(form.toolStripStandard).PerformClick();

            Form nameForm = Application.OpenForms["FormNameFile"];
            nameForm.Controls["TextName"].Text = "Once" + this.id;
            ((Button)nameForm.Controls["ButtonSaveAs"]).PerformClick();

            Assert.Single(Filed("Once" + this.id, "docx"));
        }

        [Fact]
        public void CancelOnTheNameFormFilesNothing()
        {
            HostForm form = Start();
            Button(form.toolStripStandard).PerformClick();

            Form nameForm = Application.OpenForms["FormNameFile"];
            nameForm.Controls["TextName"].Text = "Cancelled" + this.id;
            ((Button)nameForm.Controls["ButtonCancel"]).PerformClick();

            // Cancel hides the name form, and no record is filed under the typed name.
            Assert.False(nameForm.Visible);
            Assert.Empty(Filed("Cancelled" + this.id, "docx"));
        }

        [Fact]
        public void OutlookSendsSelectedMailsToMessageImportAndDeletesTheMsgFiles()
        {
            // Each file after --outlook is a text mail made of header lines, a blank line and a
            // body. Every listed item is selected before the click.
            HostForm form = Start("--outlook",
                this.Write("a.txt", "Subject: A " + this.id + "\nFrom: Ann\nTo: bob@example.com\nCC: cc@example.com\nSent: 2024-05-01 10:30\n\nBody A"),
                this.Write("b.txt", "Subject: B " + this.id + "\nFrom: Bob\nTo: ann@example.com\n\nBody B"));
            foreach (ListViewItem item in form.listItems.Items)
                item.Selected = true;

            Button(form.toolStripStandard).PerformClick();

            // These field conditions, used together with the Email category, check that the first
            // mail's headers were stored as typed fields, including the sent time as a DateTime.
            // The keys are passed as given.
            Dictionary<string, KeyValuePair<string, object>> fields = new Dictionary<string, KeyValuePair<string, object>>
            {
                { "25", new KeyValuePair<string, object>("=", "A " + this.id) },
                { "20", new KeyValuePair<string, object>("=", "Ann") },
                { "22", new KeyValuePair<string, object>("=", "bob@example.com") },
                { "23", new KeyValuePair<string, object>("=", "cc@example.com") },
                { "21", new KeyValuePair<string, object>("=", new DateTime(2024, 5, 1, 10, 30, 0)) }
            };
            Assert.Contains("Body A", Filed("A " + this.id, "msg", "Email", fields).Single());
            Assert.Contains("Body B", Filed("B " + this.id, "msg", "Email").Single());
            // No exported .msg file may remain in QDocs after the import.
            Assert.Empty(Directory.GetFiles(QDocs, "*.msg"));
        }
    }
}
