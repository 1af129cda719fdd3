using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Beltator.Client.Integration
{
    /// <summary>
    /// The record name and fields that go with one file of a message import.
    /// </summary>
    [DataContract]
    public class InputRecordData
    {
        private Dictionary<string, object> _fields = new Dictionary<string, object>();

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Dictionary<string, object> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
    }
}
