using System.Runtime.Serialization;

namespace Beltator.Client.Integration
{
    /// <summary>
    /// One field condition of a search: the field, the operator and the value it is compared to.
    /// </summary>
    [DataContract]
    public class SearchableFieldControl
    {
        [DataMember]
        public string FieldName { get; set; }

        [DataMember]
        public string Operator { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
