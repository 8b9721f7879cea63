/*
 * Holds the service configuration entity's logical name and attribute names as constants for the
 * settings queries.
 */
namespace Belvidex.Components.Crm.BusinessObjects.Administration.Model
{
    public class belvidex_serviceconfiguration
    {
        public const string EntityLogicalName = "belvidex_serviceconfiguration";

        public static class Fields
        {
            public const string belvidex_serviceconfigurationid = "belvidex_serviceconfigurationid";
            public const string belvidex_integrationsettingsid = "belvidex_integrationsettingsid";
            /// <summary>
            /// The settings compare this with 1 to select active configurations.
            /// </summary>
            public const string statuscode = "statuscode";
        }
    }
}
