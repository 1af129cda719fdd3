/*
 * Declares the duplex WCF contract with the shell: CallbackContract names IClientServiceCallback,
 * so a client needs a duplex channel with an InstanceContext, as IntegrationService builds. Only
 * members marked OperationContract travel, so IClientShell's IsClientShellConnected and
 * EnsureClientShellAndSessionUp stay on the caller's side. IntegrationService forwards each member
 * declared here over its channel, and keeps SetLoginInfo locally until it brings the session up.
 * Values in the Dictionary<string, object> parameters go out as object, so each must be a type the
 * data contract serializer knows, such as string or DateTime.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Beltator.Client.Integration
{
    /// <summary>
    /// The operations of the Beltator client shell: documents, repositories, categories, fields,
    /// dialogs, licences and remote services. The shell hosts it; callers reach it through
    /// IntegrationService.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IClientServiceCallback))]
    public interface IClientService : IClientShell
    {
        [OperationContract]
        void RegisterRemoteService(string serviceName, string url, string clientId);

        [OperationContract]
        void SetItemReference(string serviceName, string refId);

        [OperationContract]
        void UnregisterService(string serviceName);

        [OperationContract]
        void ShowDocument(string id);

        [OperationContract]
        void ScanDocument(string name, string category, Dictionary<string, object> fields, bool append);

        [OperationContract]
        void AcquireImages(string name, string category, Dictionary<string, object> fields, bool append, bool isCompoundDocument);

        /// <summary>
        /// Operators come as strings next to the value they apply to, as recordNameOperator with
        /// recordName; the start index and count are nullable.
        /// </summary>
        [OperationContract]
        int ApplinkSearchResults(string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int? iResultsStartIndex, int? iResultsCount, string searchCaption);

        /// <summary>
        /// Every record property here takes the same operator-then-value pairing as the name, with
        /// recordDate as a nullable DateTime.
        /// </summary>
        [OperationContract]
        int ApplinkSearchResultsEx(string recordType, string recordStatus, string recordOwner, string recordDateOperator, DateTime? recordDate, string recordExtentionOperator, string recordExtention, string recordIDOperator, string recordID, string recordVersionOperator, string recordVersion, string recordPagesOperator, string recordPages, string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int[] searchPath, int? iResultsStartIndex, int? iResultsCount, string searchCaption);

        [OperationContract]
        void SetCredentials(string endPoint, string repository, string userName, string password);

        [OperationContract]
        string AddDocument(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append);

        [OperationContract]
        string AddFile(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append, bool isCompoundDocument);

        [OperationContract]
        string FindDocument(string name, string category, Dictionary<string, object> fields);

        /// <summary>
        /// As the example builds it, the name condition has the operator as key and the name as
        /// value; Nullable lets a caller pass none.
        /// </summary>
        [OperationContract]
        string[] SearchDocuments(KeyValuePair<string, string>? nameCondition, string category, Dictionary<string, KeyValuePair<string, object>> fieldConditions);

        [OperationContract]
        string GetRepository();

        [OperationContract]
        string[] GetRepositories();

        [OperationContract]
        bool Connect(string repository);

        [OperationContract]
        string[] GetCategories();

        [OperationContract]
        string[] GetFields();

        [OperationContract]
        string[] GetCategoryFields(string category);

        [OperationContract]
        bool LockLicense(string feature);

        [OperationContract]
        void ReleaseLicense(string feature);

        /// <summary>
        /// IntegrationService calls this to tell whether the shell answers; it carries no data
        /// either way.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        void ShowLoginDialog();

        /// <summary>
        /// A window handle is valid across processes on one desktop, so the shell can parent its
        /// dialog to the caller's window.
        /// </summary>
        [OperationContract]
        void ShowLoginDialogEx(IntPtr parentHandle);

        [OperationContract]
        void ShowImportDialog(string filePath);

        [OperationContract]
        void ShowImportDialogEx(string[] filePaths, IntPtr parentHandle, bool async);

        /// <summary>
        /// Each entry pairs a string key with the record name and fields for one file of the
        /// import.
        /// </summary>
        [OperationContract]
        void ShowMessageImportDialog(Dictionary<string, InputRecordData> fileMap);

        [OperationContract]
        void ShowMessageImportDialogEx(Dictionary<string, InputRecordData> fileMap, IntPtr parentHandle);

        [OperationContract]
        void PreviewBarcodeCoverSheet(string name, string category, Dictionary<string, object> fields);

        [OperationContract]
        void PrintBarcodeCoverSheet(string recordName, string category, Dictionary<string, object> fields);
    }
}
