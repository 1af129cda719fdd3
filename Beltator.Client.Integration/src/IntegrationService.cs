/*
 * Forwards the shell operations over a duplex net.tcp channel that the Service property opens on
 * demand and rebuilds whenever it is missing or no longer Opened. IsClientShellConnected probes
 * with Ping and drops the channel on any failure. EnsureClientShellAndSessionUp uses that probe to
 * decide whether to start the shell process and poll until it answers, then either pushes the
 * login info kept by SetLoginInfo or, when there is none and the shell has no repository, shows
 * its login dialog. SetLoginInfo therefore has to come first to take effect. Shell callbacks reach
 * QueuedCallback, which hands them on to the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Beltator.Client.Integration.Properties;
using Beltator.Client.Integration.Utils;

namespace Beltator.Client.Integration
{
    /// <summary>
    /// The client of the Beltator client shell: reaches the shell's IClientService over net.tcp at
    /// the address the settings give, and starts the shell when nothing answers there.
    /// </summary>
    public class IntegrationService : IClientService
    {
        /// <summary>
        /// Made once and given to every factory, so callbacks reach the same QueuedCallback across
        /// reconnects.
        /// </summary>
        private readonly InstanceContext _callbackContext;
        /// <summary>
        /// The factory and its channel are set and cleared together; a null channel means none is
        /// open.
        /// </summary>
        private DuplexChannelFactory<IClientService> _factory;
        private IClientService _channel;

        /// <summary>
        /// Login info kept for EnsureClientShellAndSessionUp; a null _userName means none was
        /// given, which sends it down the login dialog path instead.
        /// </summary>
        private string _endPoint;
        private string _repository;
        private string _userName;
        private string _password;

        /// <summary>
        /// The callback receives the shell's AssignReference calls; without one they are dropped.
        /// </summary>
        public IntegrationService(IClientServiceCallback callback = null)
        {
            // The wrapper exists even when callback is null, so the context always has an object
            // to dispatch to and the calls are dropped there.
            _callbackContext = new InstanceContext(new QueuedCallback(callback));
        }

        /// <summary>
        /// Brings the shell and its session up, then calls back with this service, or with the
        /// exception when that failed.
        /// </summary>
        public void Execute(Action<IntegrationService, Exception> action)
        {
            // No parent handle, so a login dialog, if needed, is shown unowned; the action runs on
            // the calling thread after the bring-up ends.
            action(this, this.TryEnsureClientShellAndSessionUp(IntPtr.Zero));
        }

        /// <summary>
        /// Does what Execute does off the caller's thread, and calls back on the caller's
        /// synchronization context. The parent handle owns the login dialog, if one is needed.
        /// </summary>
        public static void ExecuteAsync(Action<IntegrationService, Exception> action, IntPtr parentHandle)
        {
            // Read here, on the caller's thread, because on the pool thread Current is not the
            // caller's context.
            SynchronizationContext context = SynchronizationContext.Current;
            // A new service with no callback and no login info, so a shell without a session
            // always shows its login dialog, owned by parentHandle unless it is zero.
            IntegrationService service = new IntegrationService();

            ThreadPool.QueueUserWorkItem(state =>
            {
                Exception error = service.TryEnsureClientShellAndSessionUp(parentHandle);

                // Post does not wait; with no context, as in a console caller, the action runs on
                // the pool thread.
                if (context != null)
                    context.Post(s => action(service, error), null);
                else
                    action(service, error);
            });
        }

        public bool IsClientShellConnected()
        {
            try
            {
                // Any exception counts as not connected, including one from the Service getter
                // opening the channel when nothing listens.
                this.Service.Ping();
                return true;
            }
            catch (Exception)
            {
                // Dropping the channel lets the next Service access build a fresh one instead of
                // reusing a faulted one.
                this.CloseChannel();
                return false;
            }
        }

        /// <summary>
        /// Kept here; EnsureClientShellAndSessionUp signs in with it.
        /// </summary>
        public void SetLoginInfo(string endPoint, string repository, string userName, string password)
        {
            // Only kept; nothing reaches the shell until EnsureClientShellAndSessionUp. Each call
            // replaces all four values.
            _endPoint = endPoint;
            _repository = repository;
            _userName = userName;
            _password = password;
        }

        public void EnsureClientShellAndSessionUp()
        {
            this.EnsureClientShellAndSessionUp(IntPtr.Zero);
        }

        /// <summary>
        /// Returns null on success and the exception otherwise, so Execute and ExecuteAsync can
        /// hand it to their action.
        /// </summary>
        private Exception TryEnsureClientShellAndSessionUp(IntPtr parentHandle)
        {
            try
            {
                this.EnsureClientShellAndSessionUp(parentHandle);
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// Starts the shell when nothing answers and waits for it. Signs in with the kept login
        /// info; without it, a shell that has no session yet shows its login dialog.
        /// </summary>
        private void EnsureClientShellAndSessionUp(IntPtr parentHandle)
        {
            // WaitUntil polls IsClientShellConnected every 100 ms, each failed poll aborting the
            // channel; past ClientShellStartTimeout, 30 seconds by default, it throws
            // TimeoutException naming the address.
            if (!this.IsClientShellConnected())
            {
                ClientShellProcess.Start(Settings.Default.ClientShellPath);
                ClientShellProcess.WaitUntil(this.IsClientShellConnected, Settings.Default.ClientShellStartTimeout,
                    "The Beltator client shell does not answer at " + Settings.Default.ClientShellAddress + ".");
            }

            // Kept login info is sent on every call, even to a shell already signed in; without
            // it, an empty or null repository is taken as no session, and an existing session is
            // left as it is.
            if (_userName != null)
                this.Service.SetLoginInfo(_endPoint, _repository, _userName, _password);
            else if (string.IsNullOrEmpty(this.Service.GetRepository()))
            {
                // Zero means no owner window, so the plain dialog is used.
                if (parentHandle == IntPtr.Zero)
                    this.Service.ShowLoginDialog();
                else
                    this.Service.ShowLoginDialogEx(parentHandle);
            }
        }

        private IClientService Service
        {
            get
            {
                // Any state but Opened, such as Faulted or Closed, makes the getter build a new
                // factory and channel, so one failed call does not leave the service unusable.
                if (_channel == null || ((ICommunicationObject)_channel).State != CommunicationState.Opened)
                {
                    // Aborts the old factory before replacing it, so its connection is not left
                    // behind.
                    this.CloseChannel();

                    // No transport security; the binding has to match the one the shell listens
                    // with at ClientShellAddress.
                    NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
                    // Both quotas go to int.MaxValue because WCF's defaults, 65536 bytes per
                    // message and 8192 characters per string, would reject large replies.
                    binding.MaxReceivedMessageSize = int.MaxValue;
                    binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;

                    _factory = new DuplexChannelFactory<IClientService>(_callbackContext, binding, new EndpointAddress(Settings.Default.ClientShellAddress));
                    // Opened right away; opening a net.tcp channel connects, so a shell that does
                    // not listen fails here, inside the caller's call.
                    _channel = _factory.CreateChannel();
                    ((ICommunicationObject)_channel).Open();
                }

                // The channel can still fault during the call that follows; that exception reaches
                // the caller, and the next access reopens.
                return _channel;
            }
        }

        private void CloseChannel()
        {
            // Abort does not wait on the shell and does not throw for a faulted factory, as Close
            // could.
            if (_factory != null)
                _factory.Abort();

            _factory = null;
            _channel = null;
        }

        /// <summary>
        /// This and every forwarder below go through Service, so each may reconnect to a running
        /// shell, but none starts the shell; only EnsureClientShellAndSessionUp does.
        /// </summary>
        public void SetUIVisible(bool visible)
        {
            this.Service.SetUIVisible(visible);
        }

        public bool IsUIReady()
        {
            return this.Service.IsUIReady();
        }

        public void ShowUI(bool show)
        {
            this.Service.ShowUI(show);
        }

        public void RegisterRemoteService(string serviceName, string url, string clientId)
        {
            this.Service.RegisterRemoteService(serviceName, url, clientId);
        }

        public void SetItemReference(string serviceName, string refId)
        {
            this.Service.SetItemReference(serviceName, refId);
        }

        public void UnregisterService(string serviceName)
        {
            this.Service.UnregisterService(serviceName);
        }

        public void ShowDocument(string id)
        {
            this.Service.ShowDocument(id);
        }

        public void ScanDocument(string name, string category, Dictionary<string, object> fields, bool append)
        {
            this.Service.ScanDocument(name, category, fields, append);
        }

        public void AcquireImages(string name, string category, Dictionary<string, object> fields, bool append, bool isCompoundDocument)
        {
            this.Service.AcquireImages(name, category, fields, append, isCompoundDocument);
        }

        public int ApplinkSearchResults(string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int? iResultsStartIndex, int? iResultsCount, string searchCaption)
        {
            return Service.ApplinkSearchResults(recordNameOperator, recordName, categoryName, fieldControls, iResultsStartIndex, iResultsCount, searchCaption);
        }

        public int ApplinkSearchResultsEx(string recordType, string recordStatus, string recordOwner, string recordDateOperator, DateTime? recordDate, string recordExtentionOperator, string recordExtention, string recordIDOperator, string recordID, string recordVersionOperator, string recordVersion, string recordPagesOperator, string recordPages, string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int[] searchPath, int? iResultsStartIndex, int? iResultsCount, string searchCaption)
        {
            return Service.ApplinkSearchResultsEx(recordType, recordStatus, recordOwner, recordDateOperator, recordDate, recordExtentionOperator, recordExtention, recordIDOperator, recordID, recordVersionOperator, recordVersion, recordPagesOperator, recordPages, recordNameOperator, recordName, categoryName, fieldControls, searchPath, iResultsStartIndex, iResultsCount, searchCaption);
        }

        public void SetCredentials(string endPoint, string repository, string userName, string password)
        {
            this.Service.SetCredentials(endPoint, repository, userName, password);
        }

        public string AddDocument(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append)
        {
            return Service.AddDocument(name, category, fields, sourceFile, append);
        }

        public string AddFile(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append, bool isCompoundDocument)
        {
            return Service.AddFile(name, category, fields, sourceFile, append, isCompoundDocument);
        }

        public string FindDocument(string name, string category, Dictionary<string, object> fields)
        {
            return Service.FindDocument(name, category, fields);
        }

        public string[] SearchDocuments(KeyValuePair<string, string>? nameCondition, string category, Dictionary<string, KeyValuePair<string, object>> fieldConditions)
        {
            return Service.SearchDocuments(nameCondition, category, fieldConditions);
        }

        public string GetRepository()
        {
            return Service.GetRepository();
        }

        public string[] GetRepositories()
        {
            return Service.GetRepositories();
        }

        public bool Connect(string repository)
        {
            return Service.Connect(repository);
        }

        public string[] GetCategories()
        {
            return Service.GetCategories();
        }

        public string[] GetFields()
        {
            return Service.GetFields();
        }

        public string[] GetCategoryFields(string category)
        {
            return Service.GetCategoryFields(category);
        }

        public bool LockLicense(string feature)
        {
            return Service.LockLicense(feature);
        }

        public void ReleaseLicense(string feature)
        {
            this.Service.ReleaseLicense(feature);
        }

        public void Ping()
        {
            // Unlike IsClientShellConnected, this lets a failure reach the caller.
            this.Service.Ping();
        }

        public void ShowLoginDialog()
        {
            this.Service.ShowLoginDialog();
        }

        public void ShowLoginDialogEx(IntPtr parentHandle)
        {
            this.Service.ShowLoginDialogEx(parentHandle);
        }

        public void ShowImportDialog(string filePath)
        {
            this.Service.ShowImportDialog(filePath);
        }

        public void ShowImportDialogEx(string[] filePaths, IntPtr parentHandle, bool async)
        {
            this.Service.ShowImportDialogEx(filePaths, parentHandle, async);
        }

        public void ShowMessageImportDialog(Dictionary<string, InputRecordData> fileMap)
        {
            this.Service.ShowMessageImportDialog(fileMap);
        }

        public void ShowMessageImportDialogEx(Dictionary<string, InputRecordData> fileMap, IntPtr parentHandle)
        {
            this.Service.ShowMessageImportDialogEx(fileMap, parentHandle);
        }

        public void PreviewBarcodeCoverSheet(string name, string category, Dictionary<string, object> fields)
        {
            this.Service.PreviewBarcodeCoverSheet(name, category, fields);
        }

        public void PrintBarcodeCoverSheet(string recordName, string category, Dictionary<string, object> fields)
        {
            this.Service.PrintBarcodeCoverSheet(recordName, category, fields);
        }

        /// <summary>
        /// The shell may call back while the caller still waits for the reply to a call of its own,
        /// so the callback runs on a pool thread: never on the channel's receiving thread, nor on
        /// the caller's synchronization context.
        /// </summary>
        [CallbackBehavior(UseSynchronizationContext = false)]
        private class QueuedCallback : IClientServiceCallback
        {
            /// <summary>
            /// May be null; AssignReference then does nothing.
            /// </summary>
            private readonly IClientServiceCallback _callback;

            public QueuedCallback(IClientServiceCallback callback)
            {
                _callback = callback;
            }

            public void AssignReference(string refId, string recordId, string description)
            {
                // Each call is queued on its own, so the one-way call returns at once, and two
                // callbacks may run at the same time or in either order.
                if (_callback != null)
                    ThreadPool.QueueUserWorkItem(state => _callback.AssignReference(refId, recordId, description));
            }
        }
    }
}
