/*
 * Drives the setup wizard end to end: each test starts the engine on its own thread in a fresh
 * temp folder, reads and clicks MainForm's private controls by reflection, and checks the
 * state.txt lines the engine writes into that folder. Every read or change of a control goes
 * through Ui, which runs it on the form's thread, and every click goes through Click, which queues
 * it there. WaitFor polls until the next page shows. A test calls Start first, then Next for each
 * page, and then Close or Cancel. Dispose answers a still-open wizard with Cancel and Yes, waits
 * for the engine, and deletes the folder.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Beltator.OfficeAddIn.Interface;
using Burn;
using Microsoft.CSharp;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Xunit;

namespace Installer.Tests
{
    // Each test runs the wizard under the Burn stand-in's engine and clicks through MainForm.
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// Key under HKEY_CURRENT_USER whose unnamed (default) value the version test sets to the
        /// path of a fake WINWORD.EXE, and deletes again once the feature page has shown.
        /// </summary>
        private const string WordAppPath = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\winword.exe";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder; the "N"
        /// format gives 32 hex digits with no hyphens.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "InstallerTests" + Guid.NewGuid().ToString("N"));
        private MainForm form;
        private Thread engine;

        /// <summary>
        /// If the test left the wizard open, confirming Cancel with Yes ends the engine's Run, so
        /// the thread can be joined before the folder is deleted.
        /// </summary>
        public void Dispose()
        {
            if (this.engine.IsAlive)
            {
                this.Cancel("Yes");
            }

            // Join returns false after 10 seconds, which fails the test instead of letting it
            // hang.
            Assert.True(this.engine.Join(10000));
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void InstallRecordsTheChosenPackageFeaturesAndFolder()
        {
            this.Start();
            Assert.True(this.Ui(() => this.Get<LicenseView>("licenseView1").Visible));
            this.Next("I Agree", "Install");
            FeatureView features = this.Get<FeatureView>("featureView1");
            // Word is cleared and the location is read in the same call on the UI thread; the
            // location is later compared with the InstallationFolder line the engine records.
            string location = this.Ui(() => { features.IsWordSelected = false; return features.InstallLocation; });
            Assert.NotEmpty(location);
            // A null target page means wait until Cancel reads Close, which shows that the apply
            // finished and the completion page is up.
            this.Next("Install", null);
            this.Close();

            // Each line is name=value: a package gets Present or Absent, and a package:feature
            // pair gets Local or Absent.
            string[] state = this.State();
            Assert.Contains("Beltator.OfficeAddIn.Install.msi=Present", state);
            Assert.Contains("Beltator.OfficeAddIn.Install.msi:OutlookFeature=Local", state);
            Assert.Contains("Beltator.OfficeAddIn.Install.msi:WordFeature=Absent", state);
            Assert.Contains("Beltator.OfficeAddIn64.Install.msi=Absent", state);
            Assert.Contains("InstallationFolder=" + location, state);
        }

        [Fact]
        public void ClearingEveryApplicationDisablesInstall()
        {
            this.Start();
            this.Next("I Agree", "Install");
            FeatureView f = this.Get<FeatureView>("featureView1");
            Button next = this.Get<Button>("buttonNext");
            // The chained assignment clears all four applications, so Install must turn disabled;
            // selecting any one of them, here PowerPoint, enables it again.
            Assert.False(this.Ui(() => { f.IsOutlookSelected = f.IsWordSelected = f.IsExcelSelected = f.IsPowerPointSelected = false; return next.Enabled; }));
            Assert.True(this.Ui(() => { f.IsPowerPointSelected = true; return next.Enabled; }));
        }

        [Fact]
        public void CancelAsksAndIsRefusedWhileInstalling()
        {
            this.Start();
            // Answering No must leave the form open. Answering Yes before anything is applied ends
            // the engine without writing any state file.
            this.Cancel("No");
            Assert.True(this.Ui(() => this.form.Visible));
            this.Cancel("Yes");
            Assert.True(this.engine.Join(10000));
            Assert.False(File.Exists(Path.Combine(this.folder, "state.txt")));

            this.Start();
            bool installing = false;
            // The handler runs when planning completes. It switches to the UI thread, tries to
            // close the form and records whether the installing page is showing. Invoke waits, so
            // installing is set before the event returns. If the close were allowed, the Next and
            // Close calls below would fail or time out on a closed form.
            this.Get<CustomBootstrapper>("_bootstrapper").PlanComplete += (s, e) =>
                this.form.Invoke(new Action(() => { this.form.Close(); installing = this.Get<InstallingView>("installingView1").Visible; }));
            this.Next("I Agree", "Install");
            this.Next("Install", null);
            Assert.True(installing);
            this.Close();
        }

        [Fact]
        public void SecondRunOffersUninstallAndRecordsEverythingAbsent()
        {
            // The first run installs into the folder, so the second run, started on the same
            // state.txt, opens on the uninstall page instead of the license page.
            this.Start();
            this.Next("I Agree", "Install");
            this.Next("Install", null);
            this.Close();

            this.Start();
            Assert.True(this.Ui(() => this.Get<UninstallView>("uninstallView1").Visible));
            this.Next("Uninstall", null);
            Assert.Equal("The Beltator Office AddIn was uninstalled successfully.", this.Ui(() => this.Get<InstallCompleteView>("installCompleteView1").Message));
            this.Close();
            // Uninstall must mark every package line in the state file as Absent.
            Assert.All(this.State().Where(l => l.Contains(".msi")), l => Assert.EndsWith("=Absent", l));
        }

        [Fact]
        public void AFailedApplyIsReportedOnTheCompletionPage()
        {
            // The engine fails the apply when it cannot write its state file.
            Directory.CreateDirectory(Path.Combine(this.folder, "state.txt"));
            // With the state file path taken by a directory, the apply fails, yet the wizard still
            // reaches the completion page and shows the failure there.
            this.Start();
            this.Next("I Agree", "Install");
            this.Next("Install", null);
            Assert.StartsWith("The Beltator Office AddIn could not be installed", this.Ui(() => this.Get<InstallCompleteView>("installCompleteView1").Message));
            this.Close();
        }

        [Theory]
        [InlineData("12.0.6425.1000", "Beltator.CMx.OfficeAddIn_x64.msi", false)]
        [InlineData("16.0.4266.1001", "Beltator.OfficeAddIn64.Install.msi", true)]
        public void OfficeVersionInTheRegistryChoosesThePackage(string version, string package, bool canChoose)
        {
            // Not under Program Files (x86), so a 64-bit system reads it as 64-bit Office.
            Directory.CreateDirectory(this.folder);
            // The compiled assembly has no code, only an informational version attribute set to
            // the case's version. GenerateExecutable is left false, so it is a library, even
            // though its file is named WINWORD.EXE.
            string word = Path.Combine(this.folder, "WINWORD.EXE");
            CompilerParameters options = new CompilerParameters();
            options.OutputAssembly = word;
            string source = "[assembly: System.Reflection.AssemblyInformationalVersion(\"" + version + "\")]";
            Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(options, source).Errors.HasErrors);
            // The key's unnamed (default) value is set to the path of the fake Word.
            Registry.CurrentUser.CreateSubKey(WordAppPath).SetValue(string.Empty, word);
            try
            {
                this.Start();
                this.Next("I Agree", "Install");
            }
            finally
            {
                // The key is removed even if the start fails, so no later test sees the fake Word;
                // the wizard has to read it before the feature page shows.
                Registry.CurrentUser.DeleteSubKeyTree(WordAppPath);
            }

            FeatureView features = this.Get<FeatureView>("featureView1");
            // In these cases, version 12 allows no feature choice and version 16 does.
            Assert.Equal(canChoose, this.Ui(() => { features.InstallLocation = this.folder; return features.CanChooseFeatures; }));
            this.Next("Install", null);
            this.Close();
            // Exactly one package may be present, the one that the version chose.
            Assert.Single(this.State(), l => l.EndsWith(".msi=Present"));
            Assert.Contains(package + "=Present", this.State());
            Assert.Contains("InstallationFolder64=" + this.folder, this.State());
        }

        private void Start()
        {
            // Clearing the form makes the first WaitFor find the new run's MainForm and not the
            // form of an earlier run in the same test.
            this.form = null;
            this.engine = new Thread(() => new BurnEngine(this.folder).Run(new BootstrapperApplicationFactory(), LaunchAction.Install));
            this.engine.Start();
            WaitFor(() => (this.form = Application.OpenForms.OfType<MainForm>().FirstOrDefault()) != null);
            // The wizard counts as ready once its Next button is enabled.
            WaitFor(() => this.Ui(() => this.Get<Button>("buttonNext").Enabled));
        }

        // Clicks Next showing `text` and waits for the next page: Next showing `then`, or the completion page.
        private void Next(string text, string then)
        {
            Button next = this.Get<Button>("buttonNext");
            Assert.Equal(text, this.Ui(() => next.Text));
            this.Click("buttonNext");
            // A null then waits for the completion page, where Cancel reads Close; otherwise it
            // waits until Next shows the next page's text.
            WaitFor(() => this.Ui(() => then == null ? this.Get<Button>("buttonCancel").Text == "Close" : next.Text == then));
        }

        // Clicks Close on the completion page; the wizard ends without asking.
        private void Close()
        {
            Assert.True(this.Ui(() => this.Get<InstallCompleteView>("installCompleteView1").Visible));
            this.Click("buttonCancel");
            // On the completion page, Cancel closes the wizard with no confirmation, so the engine
            // thread must end.
            Assert.True(this.engine.Join(10000));
        }

        // Clicks Cancel and answers the confirmation with the button showing `answer`.
        private void Cancel(string answer)
        {
            // Added after the form's own handler, this one runs once the confirmation's modal loop
            // has ended; a click sent before then goes to that loop and is dropped.
            bool answered = false;
            this.Ui(() => { this.form.FormClosing += (s, e) => answered = true; return true; });
            this.Click("buttonCancel");
            Form box = null;
            // The confirmation is found as any open form other than the wizard.
            WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != this.form)) != null);
            // Matching with Contains also finds a button whose text has more around the answer.
            this.Ui(() => { box.Controls.OfType<Button>().First(b => b.Text.Contains(answer)).PerformClick(); return true; });
            WaitFor(() => answered);
        }

        private string[] State()
        {
            // Throws FileNotFoundException when the engine has written no state, as after a
            // cancel.
            return File.ReadAllLines(Path.Combine(this.folder, "state.txt"));
        }

        private void Click(string button)
        {
            // BeginInvoke does not wait, so the test thread stays free while the click opens a
            // modal confirmation or starts a long step.
            this.form.BeginInvoke(new Action(() => this.Get<Button>(button).PerformClick()));
        }

        private T Get<T>(string field)
        {
            // A name that MainForm has no private instance field for makes GetField return null
            // and this call throw NullReferenceException.
            return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
        }

        private T Ui<T>(Func<T> call)
        {
            // Invoke runs the call on the form's thread and blocks until it returns. The result
            // comes back as object and is cast to T.
            return (T)this.form.Invoke(call);
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls every 20 ms for up to 10 seconds, and always tries the condition at least once
            // before checking the deadline.
            for (DateTime end = DateTime.Now.AddSeconds(10); ; Thread.Sleep(20))
            {
                try
                {
                    // InvalidOperationException counts as not yet: it covers Invoke before the
                    // form's handle exists or after the form is gone (ObjectDisposedException
                    // derives from it), and OpenForms changing while it is enumerated.
                    if (condition())
                    {
                        return;
                    }
                }
                catch (InvalidOperationException)
                {
                }

                Assert.True(DateTime.Now < end, "timed out");
            }
        }
    }
}
