// Stand-in for a Beltator repository: a folder. Its fields and categories come from the sample
// shipped beside the program (SampleRepositories/<name>/Fields.txt and Categories.txt); its
// records (<id>.xml with the filed copy <id><extension>) are kept in the shell's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Beltator.ClientShell
{
    [DataContract]
    public class Record
    {
        [DataMember] public string Id;
        [DataMember] public string Name;
        [DataMember] public string Category;
        [DataMember] public string Owner;
        [DataMember] public DateTime Filed;
        [DataMember] public string Extension;
        [DataMember] public Dictionary<string, object> Fields;

        public object Field(string name)
        {
            object value;
            this.Fields.TryGetValue(name, out value);
            return value;
        }
    }

    public class Repository
    {
        public static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Beltator", "ClientShell");
        private static readonly string SampleFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleRepositories");
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Record));

        private readonly Dictionary<string, string> _fields = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> _categories = new Dictionary<string, string[]>();
        private readonly string _folder;

        public readonly string Name;
        public readonly List<Record> Records = new List<Record>();

        public Repository(string name)
        {
            if (string.IsNullOrEmpty(name) || !Names().Contains(name))
                throw new ArgumentException("There is no repository named '" + name + "'.");

            this.Name = name;
            foreach (string[] line in Lines(name, "Fields.txt"))
                _fields.Add(line[0], line[1]);
            foreach (string[] line in Lines(name, "Categories.txt"))
                _categories.Add(line[0], line.Skip(1).Select(number => _fields[number]).ToArray());

            _folder = Path.Combine(DataFolder, name);
            Directory.CreateDirectory(_folder);
            foreach (string path in Directory.GetFiles(_folder, "*.xml"))
            {
                using (FileStream stream = File.OpenRead(path))
                    this.Records.Add((Record)Serializer.ReadObject(stream));
            }
            this.Records.Sort((a, b) => int.Parse(a.Id).CompareTo(int.Parse(b.Id)));
        }

        public static string[] Names()
        {
            return Directory.GetDirectories(SampleFolder).Select(Path.GetFileName).OrderBy(name => name).ToArray();
        }

        private static IEnumerable<string[]> Lines(string name, string file)
        {
            return File.ReadAllLines(Path.Combine(SampleFolder, name, file)).Where(line => line.Length > 0 && line[0] != '#').Select(line => line.Split('\t'));
        }

        public string[] Categories
        {
            get { return _categories.Keys.ToArray(); }
        }

        public string[] Fields
        {
            get { return _fields.Values.ToArray(); }
        }

        public string[] CategoryFields(string category)
        {
            return _categories[this.Category(category)];
        }

        /// <summary>
        /// No category means the first one.
        /// </summary>
        public string Category(string category)
        {
            if (string.IsNullOrEmpty(category))
                return _categories.Keys.First();
            if (!_categories.ContainsKey(category))
                throw new ArgumentException("The repository '" + this.Name + "' has no category '" + category + "'.");
            return category;
        }

        /// <summary>
        /// A field is named by its name ("Subject") or by its number as a string ("25").
        /// </summary>
        public string Field(string key)
        {
            string name;
            if (_fields.TryGetValue(key, out name))
                return name;
            name = _fields.Values.FirstOrDefault(field => string.Equals(field, key, StringComparison.OrdinalIgnoreCase));
            if (name == null)
                throw new ArgumentException("The repository '" + this.Name + "' has no field '" + key + "'.");
            return name;
        }

        public Dictionary<string, object> FieldValues(Dictionary<string, object> fields)
        {
            return (fields ?? new Dictionary<string, object>()).ToDictionary(field => this.Field(field.Key), field => field.Value);
        }

        /// <summary>
        /// Copies the file in and records it under the next id.
        /// </summary>
        public Record Add(string name, string category, Dictionary<string, object> fields, string sourceFile, string owner)
        {
            Record record = new Record
            {
                Id = (this.Records.Count == 0 ? 1 : int.Parse(this.Records.Last().Id) + 1).ToString(),
                Name = name,
                Category = this.Category(category),
                Owner = owner,
                Filed = DateTime.Now,
                Extension = Path.GetExtension(sourceFile),
                Fields = this.FieldValues(fields)
            };

            File.Copy(sourceFile, Path.Combine(_folder, record.Id + record.Extension));
            using (FileStream stream = File.Create(Path.Combine(_folder, record.Id + ".xml")))
                Serializer.WriteObject(stream, record);

            this.Records.Add(record);
            return record;
        }
    }
}
