/*
 * Drives a setup wizard over the bootstrapper engine's detect, plan and apply cycle. The
 * constructor subscribes to engine events and starts detection; DetectComplete moves to the UI
 * thread and shows either the uninstall page or the license page, and Next then leads through the
 * features page to the installing page, which calls Plan. While planning, PlanPackageBegin and
 * PlanMsiFeature read the flags set by DetectOfficeVersion and the feature check boxes to choose
 * packages and features. PlanComplete starts Apply, ApplyComplete shows the final page, and the
 * _busy and _completed flags set along the way decide whether the window may close.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Beltator.OfficeAddIn.Interface.Properties;

using Action = System.Action;

namespace Beltator.OfficeAddIn.Interface
{
    /// <summary>
    /// The primary user interface form for the application.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Used through its Engine, which runs Detect, Plan and Apply and whose string variables
        /// carry the install folder.
        /// </summary>
        private CustomBootstrapper _bootstrapper;
        /// <summary>
        /// True when launched with the uninstall action, or once detection finds a package already
        /// present; from then on it steers every page and plan choice.
        /// </summary>
        private bool _isUninstall;
        /// <summary>
        /// This flag and _isOffice2007 are set only by DetectOfficeVersion, which runs on the
        /// install path; on the uninstall path both stay false.
        /// </summary>
        private bool _is64BitOffice;
        private bool _isOffice2007;
        /// <summary>
        /// Set by ShowCompletePage so that OnFormClosing lets the window close without asking.
        /// </summary>
        private bool _completed;
        /// <summary>
        /// True from ShowInstallingView until ShowCompletePage; while it is set every close request
        /// is refused.
        /// </summary>
        private bool _busy;
        private Cursor _oldCursor;

        /// <summary>
        /// Initializes a new instance of the MainForm class.
        /// </summary>
        /// <param name="bootstrapper">The bootstrapper object.</param>
		public MainForm(CustomBootstrapper bootstrapper)
        {
            this._bootstrapper = bootstrapper;
            this.InitializeComponent();
            // Another launch action can still become an uninstall when detection finds an
            // installed package.
            this._isUninstall = bootstrapper.Command.Action == LaunchAction.Uninstall;
			this.pictureBoxLogo.Image = Resources.CMx.ToBitmap();
            // The handler keeps Next disabled while no feature box is ticked.
            this.featureView1.CheckBoxChanged += this.OnCheckBoxChanged;

            // The Cancel button and the window's close box both end up in this handler.
            this.FormClosing += this.OnFormClosing;

            // These handlers are attached before Detect is called below, so events the engine
            // raises after Detect are not missed.
            this._bootstrapper.PlanPackageBegin += this.bootstrapper_PlanPackageBegin;
            this._bootstrapper.DetectPackageComplete += this.bootstrapper_DetectPackageComplete;
            this._bootstrapper.DetectComplete += this.bootstrapper_DetectComplete;
            this._bootstrapper.PlanMsiFeature += this.bootstrapper_PlanMsiFeature;
            this._bootstrapper.PlanComplete += this.bootstrapper_PlanComplete;
            this._bootstrapper.ApplyComplete += this.bootstrapper_ApplyComplete;
            this._bootstrapper.PlanRelatedBundle += this.bootstrapper_PlanRelatedBundle;

            // Disable the next button to prevent user from proceeding before we're finished detecting & planning
            this.buttonNext.Enabled = false;

            // Detect runs asynchronously and Next stays disabled until DetectComplete shows the
            // first page.
            // The handle must exist first: without it InvokeRequired is false on the engine's thread.
            this.CreateHandle();
            this._bootstrapper.Engine.Detect();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // While the engine is busy the close is refused without a prompt; before completion
            // the user must answer Yes; after the final page the window closes freely.
            if (this._busy || (!this._completed && !this.ConfirmCancel()))
            {
                e.Cancel = true;
            }
        }

        private void OnCheckBoxChanged(object sender, EventArgs e)
        {
            if (this.featureView1.Visible)
            {
                // Next is enabled only while at least one of the four boxes is ticked: unticking
                // all four disables Install, ticking any one enables it again. The visibility
                // check keeps a change made on another page from enabling Next.
                this.buttonNext.Enabled = this.featureView1.IsOutlookSelected || this.featureView1.IsWordSelected ||
                    this.featureView1.IsExcelSelected || this.featureView1.IsPowerPointSelected;
            }
        }

        /// <summary>
        /// Prompt the user to confirm cancellation.
        /// </summary>
        protected bool ConfirmCancel()
        {
            string message = "Are you sure you want to cancel the installation?";
            // No is the default button, so pressing Enter keeps the installation going; only Yes
            // returns true.
            return MessageBox.Show(message, "Cylara Office AddIn", MessageBoxButtons.YesNo, 
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Next moves license to features to installing; on uninstall it goes from the
            // uninstall page straight to installing. Once the installing page shows, Next is
            // disabled.
            if (this.licenseView1.Visible)
            {
                this.ShowFeaturesView();
            }
            else if (this.featureView1.Visible || this.uninstallView1.Visible)
            {
                this.ShowInstallingView();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so cancelling always passes through OnFormClosing's
            // confirmation.
            this.Close();
        }

        private void bootstrapper_PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            // At most one of the four packages is requested, chosen by the two Office flags; for
            // example _isOffice2007 false and _is64BitOffice true requests only the second. On
            // uninstall all four are Absent, removing whichever is installed. Other package ids
            // keep the engine's default.
            switch (e.PackageId)
            {
                case "Beltator.OfficeAddIn.Install.msi":
                    e.State = (!this._isOffice2007 && !this._is64BitOffice && !this._isUninstall) ? RequestState.Present : RequestState.Absent;
                    break;
                case "Beltator.OfficeAddIn64.Install.msi":
                    e.State = (!this._isOffice2007 && this._is64BitOffice && !this._isUninstall) ? RequestState.Present : RequestState.Absent;
                    break;
                case "Beltator.CMx.OfficeAddIn_x86.msi" :
                    e.State = (this._isOffice2007 && !this._is64BitOffice && !this._isUninstall) ? RequestState.Present : RequestState.Absent;
                    break;
                case "Beltator.CMx.OfficeAddIn_x64.msi":
                    e.State = (this._isOffice2007 && this._is64BitOffice && !this._isUninstall) ? RequestState.Present : RequestState.Absent;
                    break;
            }
        }

        private void bootstrapper_DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            // Once true it stays true: a single package detected as present turns the whole run
            // into an uninstall.
            if (!this._isUninstall)
            {
                this._isUninstall = (e.State == PackageState.Present);
            }
        }

        private void bootstrapper_DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the engine's thread until the first page is shown.
                this.Invoke(new Action(() => this.ShowInitialPage()));
            }
            else
            {
                this.ShowInitialPage();
            }
        }

        private void bootstrapper_PlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
        {
            // On uninstall every feature is removed; otherwise each of the four known features is
            // Local when its box is ticked and Absent when not. Other feature ids keep their
            // default state.
            if (this._isUninstall)
            {
                e.State = FeatureState.Absent;
            }
            else
            {
                switch (e.FeatureId)
                {
                    case "OutlookFeature":
                        e.State = this.featureView1.IsOutlookSelected ? FeatureState.Local : FeatureState.Absent;
                        break;

                    case "WordFeature":
                        e.State = this.featureView1.IsWordSelected ? FeatureState.Local : FeatureState.Absent;
                        break;

                    case "ExcelFeature":
                        e.State = this.featureView1.IsExcelSelected ? FeatureState.Local : FeatureState.Absent;
                        break;

                    case "PowerPointFeature":
                        e.State = this.featureView1.IsPowerPointSelected ? FeatureState.Local : FeatureState.Absent;
                        break;
                }
            }
        }

        private void bootstrapper_PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // A failed plan goes straight to the final page, which reports it.
            if (e.Status < 0)
            {
                this.Invoke(new Action(() => this.ShowCompletePage(e.Status)));
                return;
            }

            // IntPtr.Zero passes no parent window handle to the engine; ApplyComplete follows when
            // applying ends.
            this._bootstrapper.Engine.Apply(IntPtr.Zero);
        }

        private void bootstrapper_ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.ShowCompletePage(e.Status)));
            }
            else
            {
                this.ShowCompletePage(e.Status);
            }
        }

        private void bootstrapper_PlanRelatedBundle(object sender, PlanRelatedBundleEventArgs e)
        {
            // On install every related bundle is requested Absent; on uninstall the engine's own
            // choice stands.
            if (!this._isUninstall)
            {
                e.State = RequestState.Absent;
            }
        }

        private void ShowInitialPage()
        {
            if (this._isUninstall)
            {
                this.uninstallView1.Visible = true;
                this.ForceRedraw();
                this.buttonNext.Text = "Uninstall";
            }
            else
            {
                // Detection happens here, before the license page, so the Office flags are set by
                // the time ShowFeaturesView and planning read them.
                this.DetectOfficeVersion();
                this.licenseView1.Visible = true;
                this.ForceRedraw();
                this.buttonNext.Text = "I Agree";
            }

            // The first point where Next becomes enabled after detection.
            this.buttonNext.Enabled = true;
        }

        private void ShowFeaturesView()
        {
            string installLocation = null;

            // The same key choice is repeated in ShowInstallingView, which writes the edited
            // folder back.
            string key = this._is64BitOffice ? "InstallationFolder64" : "InstallationFolder";
            if (this._bootstrapper.Engine.StringVariables.Contains(key))
            {
                installLocation = this._bootstrapper.Engine.StringVariables[key];

                // On a 32-bit OS a location under Program Files (x86) cannot be used.
                if (installLocation != null && installLocation.Contains("(x86)"))
                {
                    // On a 64-bit OS a "(x86)" location is kept; on a 32-bit OS it is dropped and
                    // the default below is used.
                    if (!Environment.Is64BitOperatingSystem)
                    {
                        installLocation = null;
                    }
                }
            }

            if (String.IsNullOrEmpty(installLocation))
            {
		        // Fallback when the variable is missing, empty or dropped above.
		        installLocation = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + 
                    "\\Beltator Solutions\\Beltator OfficeAddIn";
            }
            this.featureView1.InstallLocation = installLocation;
            // With _isOffice2007 true the features page does not allow choosing features.
            this.featureView1.CanChooseFeatures = !this._isOffice2007;
            this.licenseView1.Visible = false;
            this.featureView1.Visible = true;
            this.ForceRedraw();
            this.buttonNext.Text = "Install";
        }

        private void ShowInstallingView()
        {
            // Set before Plan so that closing is refused from here on.
            this._busy = true;

			if (!this._isUninstall)
			{
				// The folder goes to the variable of the Office bitness, as ShowFeaturesView read it,
				// and only when the bundle defines it.
				string key = this._is64BitOffice ? "InstallationFolder64" : "InstallationFolder";
				if (this._bootstrapper.Engine.StringVariables.Contains(key))
				{
					this._bootstrapper.Engine.StringVariables[key] = this.featureView1.InstallLocation;
				}
			}

            this.featureView1.Visible = false;
            this.uninstallView1.Visible = false;
            this.installingView1.Visible = true;
            // Both buttons stay disabled until ShowCompletePage re-enables Cancel as Close.
            this.buttonNext.Enabled = false;
            this.buttonCancel.Enabled = false;
            this.ForceRedraw();

            // Change the mouse cursor to an hourglass while we're performing the install
            this._oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
			// Plan raises the PlanPackageBegin, PlanMsiFeature and PlanRelatedBundle handlers
			// above, then PlanComplete, which either starts Apply or shows a failure.
			this._bootstrapper.Engine.Plan(this._isUninstall ? LaunchAction.Uninstall : LaunchAction.Install);
        }

        private void ShowCompletePage(int status)
        {
            this._completed = true;
            this._busy = false;

            if (this._oldCursor != null)
            {
                this.Cursor = this._oldCursor;
            }

            // A failure is reported with its status; on a successful install the designer's
            // default success message is kept.
            if (status < 0)
            {
                // A negative status prints as unsigned hex, for example -2147024891 becomes
                // 0x80070005.
                this.installCompleteView1.Message = string.Format("The Beltator Office AddIn could not be {0}: error 0x{1:X8}.",
                    this._isUninstall ? "uninstalled" : "installed", status);
            }
            else if (this._isUninstall)
            {
                // A successful install keeps the message set in the designer.
                this.installCompleteView1.Message = "The Beltator Office AddIn was uninstalled successfully.";
            }

            this.installingView1.Visible = false;
            this.installCompleteView1.Visible = true;
            this.ForceRedraw();
            // Cancel becomes Close, and with _completed set the close needs no confirmation.
            this.buttonCancel.Text = "Close";
            this.buttonCancel.Enabled = true;
        }

        private void ForceRedraw()
        {
        }

        private void DetectOfficeVersion()
        {
            this._isOffice2007 = false;
            this._is64BitOffice = false;

            // Any exception in this probe is swallowed, leaving the flags as set so far; a missing
            // default value, for example, leaves both false.
            try
            {
                string appPath = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\winword.exe";
                // The current user's App Paths entry is tried before the machine-wide one; if
                // neither exists both flags stay false.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(appPath, false);
                if (key == null)
                {
                    key = Registry.LocalMachine.OpenSubKey(appPath, false);
                    if (key == null)
                    {
                        return;
                    }
                }

                // Reads the key's default value. If it is missing this throws, and the catch below
                // absorbs it; the key is closed either way.
                string wordPath;
                using (key)
                {
                    wordPath = key.GetValue(string.Empty).ToString();
                }

                // An empty product version leaves both flags false, including the bitness check
                // further down.
                var wordVersion = FileVersionInfo.GetVersionInfo(wordPath).ProductVersion;
                if (string.IsNullOrEmpty(wordVersion))
                {
                    return;
                }

                int versionCode;
                var wordVersionData = wordVersion.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (wordVersionData.Length > 0 &&
                    Int32.TryParse(wordVersionData[0], out versionCode) &&
                    versionCode == 12)
                {
                    this._isOffice2007 = true;
                }

                // Only a 64-bit OS can host 64-bit Office.
                if (Environment.Is64BitOperatingSystem)
                {
                    var isUnderProgramFilesX86 = false;
                    var programFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                    var file = new FileInfo(wordPath);

                    // Not all programs are installed in subfolders under PF (x86) so cycle up looking for match.
                    for (var dir = file.Directory; dir != null; dir = dir.Parent)
                    {
                        if (dir.FullName == programFilesX86)
                        {
                            isUnderProgramFilesX86 = true;
                            break;
                        }
                    }

                    // Any location outside the ProgramFilesX86 folder, on a 64-bit OS, is treated
                    // as 64-bit Office.
                    this._is64BitOffice = !isUnderProgramFilesX86;
                }
            }
            catch
            {
            }
        }
    }
}
