using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvidex.Components.Crm.BusinessObjects.ContentManagement
{
    /// <summary>
    /// A user: a record of the entity that its identity definition names.
    /// </summary>
    public class CmsUserBusinessObject : DynamicEntityBusinessObject
    {
        private CmsUserIdentityDefinitionBusinessObject definition;

        public string UserName
        {
            get { return Text(definition.belvidex_usernameattribute); }
        }

        public string Password
        {
            get { return Text(definition.belvidex_passwordattribute); }
        }

        public string PrimaryEmailAddress
        {
            get { return Text(definition.belvidex_emailattribute); }
        }

        public string FriendlyName
        {
            get { return PrimaryFieldValue; }
        }

        public DateTime? CreatedDate
        {
            get { return Value<DateTime>("createdon"); }
        }

        /// <summary>
        /// Binds the record to the identity definition that says which attributes hold what.
        /// </summary>
        public void Initialize(CmsUserIdentityDefinitionBusinessObject definition)
        {
            this.definition = definition;
        }

        /// <summary>
        /// The display values of the custom attributes that the identity definition names.
        /// </summary>
        public Dictionary<string, string> EvaluateCustomAttributes()
        {
            return (definition.belvidex_customattributes ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .ToDictionary(attribute => attribute, attribute => Text(attribute));
        }
    }
}
