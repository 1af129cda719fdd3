// Stands in for the WiX Burn engine behind IBootstrapperEngine. On its own thread it detects, plans
// and applies the bundle's four MSI packages, calling the bootstrapper application back as Burn does;
// instead of running Windows Installer it records the requested states and the persisted variables
// in a plain-text state file, which the next run detects; a state file it can't write fails the apply.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    public class BurnEngine : MarshalByRefObject, IBootstrapperEngine
    {
        private const int E_NOTFOUND = unchecked((int)0x80070490);
        private const int E_MOREDATA = unchecked((int)0x800700EA);
        private const string BundleKey = "bundle:{5D6C3B52-6E0A-4C47-9D3B-2A1F2A8C9E31}";
        private static readonly string[] Packages = { "Beltator.OfficeAddIn.Install.msi", "Beltator.OfficeAddIn64.Install.msi", "Beltator.CMx.OfficeAddIn_x86.msi", "Beltator.CMx.OfficeAddIn_x64.msi" };
        private static readonly string[] Features = { "OutlookFeature", "WordFeature", "ExcelFeature", "PowerPointFeature" };

        private readonly string stateFile;
        private readonly Dictionary<string, string> state = new Dictionary<string, string>();
        private readonly Dictionary<string, string> planned = new Dictionary<string, string>();
        private readonly Dictionary<string, string> variables = new Dictionary<string, string>();
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private IBootstrapperApplication application;
        private int exitCode;

        public BurnEngine(string stateFolder)
        {
            Directory.CreateDirectory(stateFolder);
            this.stateFile = Path.Combine(stateFolder, "state.txt");
            if (File.Exists(this.stateFile))
            {
                foreach (string line in File.ReadAllLines(this.stateFile))
                {
                    int i = line.IndexOf('=');
                    this.state[line.Substring(0, i)] = line.Substring(i + 1);
                }
            }

            // The bundle's persisted string variables, restored from the last run.
            foreach (string name in new[] { "InstallationFolder", "InstallationFolder64" })
            {
                string value;
                this.variables[name] = this.state.TryGetValue(name, out value) ? value : string.Empty;
            }
        }

        // Starts the bootstrapper application and serves its requests on this thread until it quits.
        public int Run(IBootstrapperApplicationFactory factory, LaunchAction action)
        {
            // Command's fields are filled by the native engine; there is no public constructor.
            object command = new Command();
            typeof(Command).GetField("action", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(command, action);
            Command startCommand = (Command)command;
            this.application = factory.Create(this, ref startCommand);
            this.application.OnStartup();
            foreach (Action job in this.queue.GetConsumingEnumerable())
            {
                job();
            }

            return this.exitCode;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Detect(IntPtr hwndParent)
        {
            this.queue.Add(this.DetectPackages);
        }

        public void Plan(LaunchAction action)
        {
            this.queue.Add(() => this.PlanPackages(action));
        }

        public void Apply(IntPtr hwndParent)
        {
            this.queue.Add(this.ApplyPlan);
        }

        public void Quit(int dwExitCode)
        {
            this.exitCode = dwExitCode;
            this.queue.CompleteAdding();
        }

        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
        {
            string value;
            if (!this.variables.TryGetValue(wzVariable, out value))
            {
                // Only InstallationFolder, InstallationFolder64 and names set through
                // SetVariableString are found here. Burn's engine also answers its built-in
                // variables, such as ProgramFilesFolder, and the variables the bundle itself
                // declares.
                return E_NOTFOUND;
            }

            if (pcchValue <= value.Length)
            {
                pcchValue = value.Length;
                return E_MOREDATA;
            }

            Marshal.Copy((value + "\0").ToCharArray(), 0, wzValue, value.Length + 1);
            pcchValue = value.Length;
            return 0;
        }

        public void SetVariableString(string wzVariable, IntPtr wzValue)
        {
            this.variables[wzVariable] = Marshal.PtrToStringUni(wzValue);
        }

        public void Log(LogLevel level, string wzMessage)
        {
            // This stub writes log messages to standard error, whereas Burn's engine writes them
            // into its log file.
            Console.Error.WriteLine("[{0}] {1}", level, wzMessage);
        }

        private bool Has(string key, string value)
        {
            string current;
            return this.state.TryGetValue(key, out current) && current == value;
        }

        private IEnumerable<string> RelatedBundles()
        {
            return this.state.Keys.Where(k => k.StartsWith("bundle:") && k != BundleKey && this.Has(k, "Present"));
        }

        private void DetectPackages()
        {
            // The stub starts straight with related bundles and never raises OnDetectBegin, which
            // Burn's engine calls at the start of detection.
            foreach (string bundle in this.RelatedBundles())
            {
                this.application.OnDetectRelatedBundle(bundle.Substring(7), RelationType.Upgrade, string.Empty, true, 0, RelatedOperation.MajorUpgrade);
            }

            foreach (string package in Packages)
            {
                this.application.OnDetectPackageBegin(package);
                foreach (string feature in Features)
                {
                    bool local = this.Has(package + ":" + feature, "Local");
                    this.application.OnDetectMsiFeature(package, feature, local ? FeatureState.Local : FeatureState.Absent);
                }

                bool present = this.Has(package, "Present");
                this.application.OnDetectPackageComplete(package, 0, present ? PackageState.Present : PackageState.Absent);
            }

            this.application.OnDetectComplete(0);
        }

        private void PlanPackages(LaunchAction action)
        {
            bool install = action != LaunchAction.Uninstall;
            this.planned.Clear();
            // The stub never raises OnPlanBegin, which Burn's engine calls before it plans related
            // bundles and packages.
            foreach (string bundle in this.RelatedBundles())
            {
                RequestState request = install ? RequestState.Absent : RequestState.None;
                this.application.OnPlanRelatedBundle(bundle.Substring(7), ref request);
                if (request == RequestState.Absent || request == RequestState.ForceAbsent)
                {
                    this.planned[bundle] = "Absent";
                }
            }

            foreach (string package in Packages)
            {
                RequestState request = install ? RequestState.Present : RequestState.Absent;
                this.application.OnPlanPackageBegin(package, ref request);
                foreach (string feature in Features)
                {
                    FeatureState featureState = install ? FeatureState.Local : FeatureState.Absent;
                    this.application.OnPlanMsiFeature(package, feature, ref featureState);
                    if (request != RequestState.None)
                    {
                        bool local = request == RequestState.Present && featureState == FeatureState.Local;
                        this.planned[package + ":" + feature] = local ? "Local" : "Absent";
                    }
                }

                if (request != RequestState.None)
                {
                    this.planned[package] = request == RequestState.Present ? "Present" : "Absent";
                }
            }

            this.application.OnPlanComplete(0);
        }

        private void ApplyPlan()
        {
            // Between Apply and OnApplyComplete, Burn's engine raises OnApplyBegin and the cache
            // and execute callbacks. This stub raises none of them: it only records the plan and
            // variables, then reports completion.
            foreach (KeyValuePair<string, string> item in this.planned.Concat(this.variables))
            {
                this.state[item.Key] = item.Value;
            }

            this.state[BundleKey] = Packages.Any(p => this.Has(p, "Present")) ? "Present" : "Absent";
            int status = 0;
            try
            {
                File.WriteAllLines(this.stateFile, this.state.Select(item => item.Key + "=" + item.Value));
            }
            catch (Exception e)
            {
                // A state that can't be written fails the apply, as a failed Windows Installer run does.
                status = Marshal.GetHRForException(e);
            }

            this.application.OnApplyComplete(status, ApplyRestart.None);
        }

        // Not used by this bundle's application.
        public void GetPackageCount(out int pcPackages) { throw new NotImplementedException(); }
        /// <summary>
        /// Like GetPackageCount above, each of these methods throws NotImplementedException in this
        /// stub, whereas Burn's engine implements all of them.
        /// </summary>
        public int GetVariableNumeric(string wzVariable, out long pllValue) { throw new NotImplementedException(); }
        public int GetVariableVersion(string wzVariable, out long pqwValue) { throw new NotImplementedException(); }
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotImplementedException(); }
        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotImplementedException(); }
        public void EvaluateCondition(string wzCondition, out bool pf) { throw new NotImplementedException(); }
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) { throw new NotImplementedException(); }
        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) { throw new NotImplementedException(); }
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { throw new NotImplementedException(); }
        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { throw new NotImplementedException(); }
        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { throw new NotImplementedException(); }
        public void SetVariableNumeric(string wzVariable, long llValue) { throw new NotImplementedException(); }
        public void SetVariableVersion(string wzVariable, long qwValue) { throw new NotImplementedException(); }
        public void CloseSplashScreen() { throw new NotImplementedException(); }
        public int Elevate(IntPtr hwndParent) { throw new NotImplementedException(); }
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { throw new NotImplementedException(); }
    }
}
