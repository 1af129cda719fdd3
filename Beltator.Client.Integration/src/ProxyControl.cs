/*
 * Exposes a Windows Forms user control to COM hosts as a thin front for an IntegrationService.
 * Every public operation, from login and repository browsing to document import, search, scanning
 * and licensing, is forwarded unchanged to the single service created in the constructor, and its
 * result is handed back as is. The service is given the control itself, which implements
 * IClientServiceCallback. The one flow in the other direction shown here is AssignReference, which
 * raises ReferenceAssigned on the UI thread, where COM clients receive it through the
 * IProxyControlEvents source interface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;

namespace Beltator.Client.Integration
{
    /// <summary>
    /// Declares IProxyControlEvents as the COM event source, so the ReferenceAssigned event below
    /// reaches COM sinks through the interface method of the same name; the two names and
    /// signatures must stay matched.
    /// </summary>
    [ComSourceInterfaces(typeof (ProxyControl.IProxyControlEvents))]
    public class ProxyControl : System.Windows.Forms.UserControl, IClientService, IClientShell, IClientServiceCallback
    {
        /// <summary>
        /// The fixed GUID and IDispatch type let late-bound COM clients connect to the event
        /// interface; changing either breaks existing sinks.
        /// </summary>
        [Guid("9C6E9030-C12F-4bd6-8D0F-47DFD9EBAF6F")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IProxyControlEvents
        {
            /// <summary>
            /// Dispatch id under which COM sinks receive this call; it must stay constant for
            /// already compiled clients.
            /// </summary>
            [DispId(1610743808)]
            void ReferenceAssigned(string refId, string recordId, string description);
        }

        /// <summary>
        /// Designer container released in Dispose; the shown InitializeComponent never assigns it,
        /// so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components=null;
        /// <summary>
        /// Static status label whose text is set only once, in InitializeComponent.
        /// </summary>
        private Label label1;
        /// <summary>
        /// Target of every forwarded call, set once in the constructor and never replaced.
        /// </summary>
        private readonly IntegrationService _integrationService;

        public ProxyControl()
        {
            // Builds the child controls first, so the service is handed a fully initialized
            // control.
            InitializeComponent();
            // Passes the control itself, which implements IClientServiceCallback, so the service
            // holds a reference back into it.
            _integrationService = new IntegrationService(this);
        }

        /// <summary>
        /// Like the other one-line members below, this returns whatever the service returns without
        /// checking or converting it, and exceptions from the service reach the caller unchanged.
        /// </summary>
        public bool IsClientShellConnected()
        {
            return _integrationService.IsClientShellConnected();
        }

        public void SetUIVisible(bool visible)
        {
            _integrationService.SetUIVisible(visible);
        }

        public void SetLoginInfo(string endPoint, string repository, string userName, string password)
        {
            _integrationService.SetLoginInfo(endPoint, repository, userName, password);
        }

        public void EnsureClientShellAndSessionUp()
        {
            _integrationService.EnsureClientShellAndSessionUp();
        }

        /// <summary>
        /// Signature mirrors IProxyControlEvents.ReferenceAssigned, which the COM event mapping
        /// relies on.
        /// </summary>
        public delegate void ReferenceAssignedHandler(string refId, string recordId, string description);

        public event ReferenceAssignedHandler ReferenceAssigned;

        public void AssignReference(string refId, string recordId, string description)
        {
            // With no subscriber the call does nothing and no thread switch happens.
            if (ReferenceAssigned != null)
            {
                // On a non-UI thread, Invoke re-enters this method on the thread that owns the
                // control's handle and blocks until the handlers finish; on that second pass
                // InvokeRequired is false, so the event is raised there.
                if (InvokeRequired) { Invoke(new ReferenceAssignedHandler(AssignReference), new object[] {refId,recordId, description}); return; }
                ReferenceAssigned(refId,recordId, description);
            }
        }

        public void RegisterRemoteService(string serviceName, string url, string clientId)
        {
            _integrationService.RegisterRemoteService(serviceName, url, clientId);
        }

        public void SetItemReference(string serviceName, string refId)
        {
            _integrationService.SetItemReference(serviceName, refId);
        }

        public void UnregisterService(string serviceName)
        {
            _integrationService.UnregisterService(serviceName);
        }

        public void ShowDocument(string id)
        {
            _integrationService.ShowDocument(id);
        }

        public void ScanDocument(string name, string category, Dictionary<string, object> fields, bool append)
        {
            _integrationService.ScanDocument(name, category, fields, append);
        }

        public void AcquireImages(string name, string category, Dictionary<string, object> fields, bool append, bool isCompoundDocument)
        {
            _integrationService.AcquireImages(name, category, fields, append, isCompoundDocument);
        }

        /// <summary>
        /// Optional start index and count are forwarded as null when omitted; this method applies
        /// no paging of its own.
        /// </summary>
        public int ApplinkSearchResults(string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int? iResultsStartIndex, int? iResultsCount, string searchCaption = "")
        {
            return _integrationService.ApplinkSearchResults(recordNameOperator, recordName, categoryName, fieldControls, iResultsStartIndex, iResultsCount, searchCaption);
        }

        /// <summary>
        /// Extends the basic search with per-attribute operator and value pairs plus a search path;
        /// every argument is forwarded in the same order.
        /// </summary>
        public int ApplinkSearchResultsEx(string recordType, string recordStatus, string recordOwner, string recordDateOperator, DateTime? recordDate, string recordExtentionOperator, string recordExtention, string recordIDOperator, string recordID, string recordVersionOperator, string recordVersion, string recordPagesOperator, string recordPages, string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int[] searchPath, int? iResultsStartIndex, int? iResultsCount, string searchCaption = "")
        {
            return _integrationService.ApplinkSearchResultsEx(recordType, recordStatus, recordOwner, recordDateOperator, recordDate, recordExtentionOperator, recordExtention, recordIDOperator, recordID, recordVersionOperator, recordVersion, recordPagesOperator, recordPages, recordNameOperator, recordName, categoryName, fieldControls, searchPath, iResultsStartIndex, iResultsCount, searchCaption);
        }

        public void SetCredentials(string endPoint, string repository, string userName, string password)
        {
            _integrationService.SetCredentials(endPoint, repository, userName, password);
        }

        public bool IsUIReady()
        {
            return _integrationService.IsUIReady();
        }

        public void ShowUI(bool show)
        {
            _integrationService.ShowUI(show);
        }

        public string AddDocument(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append)
        {
            return _integrationService.AddDocument(name, category, fields, sourceFile, append);
        }

        public string AddFile(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append, bool isCompoundDocument)
        {
            return _integrationService.AddFile(name, category, fields, sourceFile, append, isCompoundDocument);
        }

        public string FindDocument(string name, string category, Dictionary<string, object> fields)
        {
            return _integrationService.FindDocument(name, category, fields);
        }

        /// <summary>
        /// Null nameCondition or fieldConditions values are forwarded as is; TypeHelper can build
        /// the pair and dictionary values these parameters take.
        /// </summary>
        public string[] SearchDocuments(KeyValuePair<string, string>? nameCondition, string category, Dictionary<string, KeyValuePair<string, object>> fieldConditions)
        {
            return _integrationService.SearchDocuments(nameCondition, category, fieldConditions);
        }

        public string GetRepository()
        {
            return _integrationService.GetRepository();
        }

        public string[] GetRepositories()
        {
            return _integrationService.GetRepositories();
        }

        public bool Connect(string repository)
        {
            return _integrationService.Connect(repository);
        }

        public string[] GetCategories()
        {
            return _integrationService.GetCategories();
        }

        public string[] GetFields()
        {
            return _integrationService.GetFields();
        }

        public string[] GetCategoryFields(string category)
        {
            return _integrationService.GetCategoryFields(category);
        }

        /// <summary>
        /// LockLicense and ReleaseLicense take the same feature name; the control keeps no record
        /// of locks, so pairing the calls is up to the caller.
        /// </summary>
        public bool LockLicense(string feature)
        {
            return _integrationService.LockLicense(feature);
        }

        public void ReleaseLicense(string feature)
        {
            _integrationService.ReleaseLicense(feature);
        }

        public void Ping()
        {
            _integrationService.Ping();
        }

        public void ShowLoginDialog()
        {
            _integrationService.ShowLoginDialog();
        }
        
        public void ShowLoginDialogEx(IntPtr parentHandle)
        {
            _integrationService.ShowLoginDialogEx(parentHandle);
        }

        public void ShowImportDialog(string filePath)
        {
            _integrationService.ShowImportDialog(filePath);
        }

        public void ShowImportDialogEx(string[] filePaths, IntPtr parentHandle, bool async)
        {
            _integrationService.ShowImportDialogEx(filePaths, parentHandle, async);
        }

        public void ShowMessageImportDialog(Dictionary<string, InputRecordData> fileMap)
        {
            _integrationService.ShowMessageImportDialog(fileMap);
        }

        public void ShowMessageImportDialogEx(Dictionary<string, InputRecordData> fileMap, IntPtr parentHandle)
        {
            _integrationService.ShowMessageImportDialogEx(fileMap, parentHandle);
        }

        public void PreviewBarcodeCoverSheet(string name, string category, Dictionary<string, object> fields)
        {
            _integrationService.PreviewBarcodeCoverSheet(name, category, fields);
        }

        public void PrintBarcodeCoverSheet(string recordName, string category, Dictionary<string, object> fields)
        {
            _integrationService.PrintBarcodeCoverSheet(recordName, category, fields);
        }
    
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here, and only on an explicit Dispose rather
            // than during finalization.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            // UserControl then releases the window handle and child controls such as label1 on
            // every call.
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Status ";
            // 
            // ProxyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "ProxyControl";
            this.Size = new System.Drawing.Size(131, 56);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
