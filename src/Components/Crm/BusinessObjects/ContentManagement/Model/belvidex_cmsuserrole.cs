/*
 * Holds the role entity's logical name, attribute names and the option values that tell a role
 * from a group.
 */
namespace Belvidex.Components.Crm.BusinessObjects.ContentManagement.Model
{
    public class belvidex_cmsuserrole
    {
        public const string EntityLogicalName = "belvidex_cmsuserrole";

        /// <summary>
        /// The values that belvidex_type can hold, read as int through
        /// CmsUserRoleBusinessObject.belvidex_type.
        /// </summary>
        public enum belvidex_type_value
        {
            ROLE = 533470001,
            GROUP = 533470002
        }

        public static class Fields
        {
            public const string belvidex_name = "belvidex_name";
            public const string belvidex_type = "belvidex_type";
            public const string statecode = "statecode";
        }
    }
}
