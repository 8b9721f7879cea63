/*
 * Answers metadata requests by asking the current CRM organization for an entity's primary key
 * attribute name.
 */
using Belvidex.Stubs;

namespace Belvidex.Adapters.Platform.Core.Metadata
{
    public class TopLevelEntityMetadata
    {
        public string PrimaryKey { get; set; }
    }

    public class MetadataRequestHandler
    {
        public TopLevelEntityMetadata RetrieveEntityMetadata(string entityName)
        {
            return new TopLevelEntityMetadata { PrimaryKey = CrmOrganization.Current.PrimaryKey(entityName) };
        }
    }
}
