using System;
using Belvidex.Adapters.Platform.Core;

namespace Belvidex.Components.Crm.BusinessObjects
{
    /// <summary>
    /// A business object over one CRM record; its subclasses name the record's attributes.
    /// </summary>
    public class DynamicEntityBusinessObject
    {
        public DynamicEntity CrmEntity { get; private set; }

        public Guid Id
        {
            get { return CrmEntity.Id; }
        }

        public string PrimaryFieldValue
        {
            get { return CrmEntity.PrimaryFieldValue; }
        }

        public string CrmEntityName
        {
            get { return CrmEntity.Name; }
        }

        public static T Create<T>(DynamicEntity entity) where T : DynamicEntityBusinessObject, new()
        {
            return new T { CrmEntity = entity };
        }

        /// <summary>
        /// The attribute's value, or null when the record has none of that type.
        /// </summary>
        public T? Value<T>(string attributeName) where T : struct
        {
            object value;
            return CrmEntity.Attributes.TryGetValue(attributeName, out value) && value is T ? (T)value : (T?)null;
        }

        /// <summary>
        /// The attribute's display value, else its value as text.
        /// </summary>
        public string Text(string attributeName)
        {
            string display;
            object value;
            if (CrmEntity.DisplayValues.TryGetValue(attributeName, out display))
            {
                return display;
            }

            return CrmEntity.Attributes.TryGetValue(attributeName, out value) ? Convert.ToString(value) : null;
        }
    }
}
