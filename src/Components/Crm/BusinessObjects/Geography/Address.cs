/*
 * Builds an address from one record's prefixed fields. The lines, city and postal code are copied
 * as text in the constructor, so later changes to the record do not reach them. The country and
 * state lookups each cost one query, made only when the lookup holds an id.
 */
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects.Geography.Model;

namespace Belvidex.Components.Crm.BusinessObjects.Geography
{
    /// <summary>
    /// An address made from a record's address fields, those named with one prefix (address1, address2),
    /// whose country and state are lookups of belvidex_country and belvidex_stateprovince records.
    /// </summary>
    public class Address
    {
        public Address(DynamicEntity entity, string prefix, string addressTypeName)
        {
            // Wraps the record in the plain base type only to reuse Text and Value; prefix
            // "address1" reads "address1_line1", "address1_city", "address1_countryid" and so on.
            var fields = DynamicEntityBusinessObject.Create<DynamicEntityBusinessObject>(entity);
            Entity = entity;
            AddressTypeName = addressTypeName;
            Line1 = fields.Text(prefix + "_line1");
            Line2 = fields.Text(prefix + "_line2");
            Line3 = fields.Text(prefix + "_line3");
            City = fields.Text(prefix + "_city");
            PostalCode = fields.Text(prefix + "_postalcode");
            // Value<Guid> gives null when the lookup is empty or not a Guid, and Retrieve then
            // skips the query and leaves Country null.
            Country = Retrieve<belvidex_country>(belvidex_country.EntityLogicalName, fields.Value<System.Guid>(prefix + "_countryid"));
            StateProvince = Retrieve<belvidex_stateprovince>(belvidex_stateprovince.EntityLogicalName, fields.Value<System.Guid>(prefix + "_stateprovinceid"));
        }

        public DynamicEntity Entity { get; private set; }

        public string AddressTypeName { get; private set; }

        public string Line1 { get; private set; }

        public string Line2 { get; private set; }

        public string Line3 { get; private set; }

        public string City { get; private set; }

        public string PostalCode { get; private set; }

        public belvidex_country Country { get; private set; }

        public belvidex_stateprovince StateProvince { get; private set; }

        /// <summary>
        /// Filters on the entity's primary key, whose name comes from metadata; a null id returns
        /// null without any query.
        /// </summary>
        private static T Retrieve<T>(string entityName, System.Guid? id) where T : DynamicEntityBusinessObject, new()
        {
            if (null == id)
            {
                return null;
            }

            var query = new QueryWrapper(entityName);
            query.AppendFilter(PlatformContext.Current.MetadataRequestHandler.RetrieveEntityMetadata(entityName).PrimaryKey, id.Value);
            return query.ExecuteFirstOrNull<T>();
        }
    }
}
