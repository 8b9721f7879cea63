/*
 * Holds the engagement activity entity's logical name and attribute names as constants for queries
 * and value reads.
 */
namespace Belvidex.Components.Crm.BusinessObjects.Activities.Model
{
    public class belvidex_engagementactivity
    {
        public const string EntityLogicalName = "belvidex_engagementactivity";

        public static class Fields
        {
            public const string belvidex_typeid = "belvidex_typeid";
            public const string CreatedOn = "createdon";
        }
    }
}
