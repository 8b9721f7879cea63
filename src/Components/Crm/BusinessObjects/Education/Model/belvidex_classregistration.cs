/*
 * Holds the logical names of the class registration entity and its fields, as constants for
 * queries and attribute lookups; it wraps no record.
 */
namespace Belvidex.Components.Crm.BusinessObjects.Education.Model
{
    public class belvidex_classregistration
    {
        public const string EntityLogicalName = "belvidex_classregistration";

        public static class Fields
        {
            public const string belvidex_classregistrationid = "belvidex_classregistrationid";
            public const string belvidex_contactid = "belvidex_contactid";
            public const string CreatedOn = "createdon";
        }
    }
}
