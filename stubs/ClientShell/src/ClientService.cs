// Stand-in for the Beltator client shell's IClientService: one session (the signed-in user and
// repository) shared by every caller. Sign-in, scanner, printer and licence server are plain
// stand-ins; the dialogs do their work without showing anything.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using Beltator.Client.Integration;

namespace Beltator.ClientShell
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class ClientService : IClientService
    {
        private class Condition
        {
            public Func<Record, object> Value;
            public string Operator;
            public object Wanted;
        }

        private class RemoteService
        {
            public IClientServiceCallback Callback;
            public string RefId;
        }

        private readonly MainForm _form;
        private readonly object _sync = new object();
        private readonly Dictionary<string, RemoteService> _services = new Dictionary<string, RemoteService>();
        private string _userName;
        private Repository _repository;

        public ClientService(MainForm form)
        {
            _form = form;
        }

        private Repository Session
        {
            get
            {
                if (_repository == null)
                    throw new InvalidOperationException("Nobody is signed in to the Beltator client.");
                return _repository;
            }
        }

        public bool IsClientShellConnected()
        {
            return true;
        }

        public void EnsureClientShellAndSessionUp()
        {
        }

        public void SetLoginInfo(string endPoint, string repository, string userName, string password)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentException("A user name is needed to sign in.");

            lock (_sync)
            {
                if (_repository == null || _repository.Name != repository)
                    _repository = new Repository(repository);
                _userName = userName;
                _form.ShowRecords(_repository.Records, _repository.Name, null);
            }
        }

        public void SetCredentials(string endPoint, string repository, string userName, string password)
        {
            this.SetLoginInfo(endPoint, repository, userName, password);
        }

        /// <summary>
        /// The sign-in stand-in asks nothing: it signs the system's user in to the first repository.
        /// </summary>
        public void ShowLoginDialog()
        {
            this.SetLoginInfo(null, Repository.Names().First(), Environment.UserName, null);
        }

        public void ShowLoginDialogEx(IntPtr parentHandle)
        {
            this.ShowLoginDialog();
        }

        public bool Connect(string repository)
        {
            this.SetLoginInfo(null, repository, _userName, null);
            return true;
        }

        public string GetRepository()
        {
            return _repository == null ? null : _repository.Name;
        }

        public string[] GetRepositories()
        {
            return Repository.Names();
        }

        public string[] GetCategories()
        {
            return this.Session.Categories;
        }

        public string[] GetFields()
        {
            return this.Session.Fields;
        }

        public string[] GetCategoryFields(string category)
        {
            return this.Session.CategoryFields(category);
        }

        public void SetUIVisible(bool visible)
        {
            _form.Invoke(new Action(() => _form.Visible = visible));
        }

        public bool IsUIReady()
        {
            return _form.IsHandleCreated && _repository != null;
        }

        public void ShowUI(bool show)
        {
            this.SetUIVisible(show);
            if (show)
                _form.Invoke(new Action(_form.Activate));
        }

        public void ShowDocument(string id)
        {
            lock (_sync)
            {
                if (!this.Session.Records.Any(record => record.Id == id))
                    throw new ArgumentException("There is no record " + id + " in '" + _repository.Name + "'.");
                _form.ShowRecords(_repository.Records, _repository.Name, id);
            }
            this.ShowUI(true);
        }

        public string AddDocument(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append)
        {
            lock (_sync)
            {
                Record record = this.Session.Add(name, category, fields, sourceFile, _userName);
                _form.ShowRecords(_repository.Records, _repository.Name, record.Id);

                foreach (KeyValuePair<string, RemoteService> service in _services.Where(s => s.Value.RefId != null).ToList())
                {
                    try
                    {
                        service.Value.Callback.AssignReference(service.Value.RefId, record.Id, record.Name);
                    }
                    catch (CommunicationException)
                    {
                        _services.Remove(service.Key);
                    }
                }
                return record.Id;
            }
        }

        public string AddFile(string name, string category, Dictionary<string, object> fields, string sourceFile, bool append, bool isCompoundDocument)
        {
            return this.AddDocument(name, category, fields, sourceFile, append);
        }

        public string FindDocument(string name, string category, Dictionary<string, object> fields)
        {
            List<Condition> conditions = new List<Condition> { new Condition { Value = r => r.Name, Operator = "=", Wanted = name } };
            foreach (KeyValuePair<string, object> field in this.Session.FieldValues(fields))
                conditions.Add(FieldCondition(field.Key, "=", field.Value));

            return this.Search(category, conditions).Select(record => record.Id).LastOrDefault();
        }

        public string[] SearchDocuments(KeyValuePair<string, string>? nameCondition, string category, Dictionary<string, KeyValuePair<string, object>> fieldConditions)
        {
            List<Condition> conditions = new List<Condition>();
            if (nameCondition.HasValue)
                conditions.Add(new Condition { Value = r => r.Name, Operator = nameCondition.Value.Key, Wanted = nameCondition.Value.Value });
            foreach (KeyValuePair<string, KeyValuePair<string, object>> field in fieldConditions ?? new Dictionary<string, KeyValuePair<string, object>>())
                conditions.Add(FieldCondition(this.Session.Field(field.Key), field.Value.Key, field.Value.Value));

            return this.Search(category, conditions).Select(record => record.Id).ToArray();
        }

        public int ApplinkSearchResults(string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int? iResultsStartIndex, int? iResultsCount, string searchCaption)
        {
            return this.ApplinkSearchResultsEx(null, null, null, null, null, null, null, null, null, null, null, null, null, recordNameOperator, recordName, categoryName, fieldControls, null, iResultsStartIndex, iResultsCount, searchCaption);
        }

        /// <summary>
        /// Searches by what the records hold (owner, filing date, extension, id, name, fields); type,
        /// status, version, pages and search path are not kept by this stand-in.
        /// </summary>
        public int ApplinkSearchResultsEx(string recordType, string recordStatus, string recordOwner, string recordDateOperator, DateTime? recordDate, string recordExtentionOperator, string recordExtention, string recordIDOperator, string recordID, string recordVersionOperator, string recordVersion, string recordPagesOperator, string recordPages, string recordNameOperator, string recordName, string categoryName, List<SearchableFieldControl> fieldControls, int[] searchPath, int? iResultsStartIndex, int? iResultsCount, string searchCaption)
        {
            List<Condition> conditions = new List<Condition>
            {
                new Condition { Value = r => r.Owner, Operator = "=", Wanted = recordOwner },
                new Condition { Value = r => r.Filed, Operator = recordDateOperator, Wanted = recordDate },
                new Condition { Value = r => r.Extension, Operator = recordExtentionOperator, Wanted = recordExtention },
                new Condition { Value = r => r.Id, Operator = recordIDOperator, Wanted = recordID },
                new Condition { Value = r => r.Name, Operator = recordNameOperator, Wanted = recordName }
            };
            foreach (SearchableFieldControl field in fieldControls ?? new List<SearchableFieldControl>())
                conditions.Add(FieldCondition(this.Session.Field(field.FieldName), field.Operator, field.Value));

            lock (_sync)
            {
                List<Record> results = this.Search(categoryName, conditions.Where(c => c.Wanted != null));
                _form.ShowRecords(results.Skip(iResultsStartIndex ?? 0).Take(iResultsCount ?? results.Count), searchCaption, null);
                return results.Count;
            }
        }

        private static Condition FieldCondition(string field, string op, object wanted)
        {
            return new Condition { Value = r => r.Field(field), Operator = op, Wanted = wanted };
        }

        private List<Record> Search(string category, IEnumerable<Condition> conditions)
        {
            lock (_sync)
            {
                if (!string.IsNullOrEmpty(category))
                    category = this.Session.Category(category);
                return this.Session.Records.Where(r => (string.IsNullOrEmpty(category) || r.Category == category) && conditions.All(c => Meets(c.Value(r), c.Operator, c.Wanted))).ToList();
            }
        }

        private static bool Meets(object value, string op, object wanted)
        {
            switch ((op ?? "=").Trim().ToLowerInvariant())
            {
                case "=":
                    return Compare(value, wanted) == 0;
                case "<>":
                    return Compare(value, wanted) != 0;
                case "<":
                    return Compare(value, wanted) < 0;
                case ">":
                    return Compare(value, wanted) > 0;
                case "like":
                case "contains":
                    string pattern = Regex.Escape(Text(wanted));
                    if (pattern.Contains("%") || pattern.Contains("\\*"))
                        pattern = "^" + pattern.Replace("%", ".*").Replace("\\*", ".*") + "$";
                    return Regex.IsMatch(Text(value), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                default:
                    throw new ArgumentException("Unknown search operator '" + op + "'.");
            }
        }

        /// <summary>
        /// Dates compare as dates, numbers as numbers, anything else as text regardless of case.
        /// </summary>
        private static int Compare(object value, object wanted)
        {
            if (value is DateTime || wanted is DateTime)
                return Convert.ToDateTime(value, CultureInfo.InvariantCulture).CompareTo(Convert.ToDateTime(wanted, CultureInfo.InvariantCulture));

            double a, b;
            if (double.TryParse(Text(value), NumberStyles.Float, CultureInfo.InvariantCulture, out a) && double.TryParse(Text(wanted), NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                return a.CompareTo(b);

            return string.Compare(Text(value), Text(wanted), StringComparison.OrdinalIgnoreCase);
        }

        private static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }

        public void ShowImportDialog(string filePath)
        {
            this.ShowImportDialogEx(new[] { filePath }, IntPtr.Zero, false);
        }

        /// <summary>
        /// Files each file under its own name in the default category before returning, async or not:
        /// the callers delete the files right after.
        /// </summary>
        public void ShowImportDialogEx(string[] filePaths, IntPtr parentHandle, bool async)
        {
            foreach (string path in filePaths)
                this.AddDocument(Path.GetFileNameWithoutExtension(path), null, null, path, false);
        }

        public void ShowMessageImportDialog(Dictionary<string, InputRecordData> fileMap)
        {
            foreach (KeyValuePair<string, InputRecordData> message in fileMap)
                this.AddDocument(message.Value.Name, "Email", message.Value.Fields, message.Key, false);
        }

        public void ShowMessageImportDialogEx(Dictionary<string, InputRecordData> fileMap, IntPtr parentHandle)
        {
            this.ShowMessageImportDialog(fileMap);
        }

        /// <summary>
        /// The scanner stand-in scans one blank white page.
        /// </summary>
        public void ScanDocument(string name, string category, Dictionary<string, object> fields, bool append)
        {
            string page = Path.Combine(Repository.DataFolder, Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bitmap = new Bitmap(85, 110))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.White);
                bitmap.Save(page, ImageFormat.Png);
            }

            try
            {
                this.AddDocument(name, category, fields, page, append);
            }
            finally
            {
                File.Delete(page);
            }
        }

        public void AcquireImages(string name, string category, Dictionary<string, object> fields, bool append, bool isCompoundDocument)
        {
            this.ScanDocument(name, category, fields, append);
        }

        public void PreviewBarcodeCoverSheet(string name, string category, Dictionary<string, object> fields)
        {
            this.WriteCoverSheet("Preview", name, category, fields);
        }

        public void PrintBarcodeCoverSheet(string recordName, string category, Dictionary<string, object> fields)
        {
            this.WriteCoverSheet("Printed", recordName, category, fields);
        }

        /// <summary>
        /// The printer stand-in writes the sheet to CoverSheets/Preview or CoverSheets/Printed in the
        /// data folder, as <record name>.txt.
        /// </summary>
        private void WriteCoverSheet(string folder, string name, string category, Dictionary<string, object> fields)
        {
            StringBuilder sheet = new StringBuilder();
            sheet.AppendLine("Name: " + name).AppendLine("Category: " + this.Session.Category(category));
            foreach (KeyValuePair<string, object> field in this.Session.FieldValues(fields))
                sheet.AppendLine(field.Key + ": " + Text(field.Value));

            string path = Path.Combine(Repository.DataFolder, "CoverSheets", folder);
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, string.Join("_", name.Split(Path.GetInvalidFileNameChars())) + ".txt"), sheet.ToString());
        }

        /// <summary>
        /// The licence-server stand-in has no licences to give.
        /// </summary>
        public bool LockLicense(string feature)
        {
            return false;
        }

        public void ReleaseLicense(string feature)
        {
        }

        public void Ping()
        {
        }

        public void RegisterRemoteService(string serviceName, string url, string clientId)
        {
            lock (_sync)
                _services[serviceName] = new RemoteService { Callback = OperationContext.Current.GetCallbackChannel<IClientServiceCallback>() };
        }

        public void SetItemReference(string serviceName, string refId)
        {
            lock (_sync)
                _services[serviceName].RefId = refId;
        }

        public void UnregisterService(string serviceName)
        {
            lock (_sync)
                _services.Remove(serviceName);
        }
    }
}
