using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Belvidex.Adapters.Platform.Core
{
    /// <summary>
    /// One CRM record: its entity's logical name, its id, its attribute values and the display values
    /// of its lookups and option sets.
    /// </summary>
    [DataContract(Namespace = "http://belvidex.example")]
    public class DynamicEntity
    {
        public DynamicEntity()
        {
            Attributes = new Dictionary<string, object>();
            DisplayValues = new Dictionary<string, string>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string PrimaryFieldValue { get; set; }

        [DataMember]
        public Dictionary<string, object> Attributes { get; set; }

        [DataMember]
        public Dictionary<string, string> DisplayValues { get; set; }
    }
}
