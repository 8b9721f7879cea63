/*
 * Holds the identity definition entity's logical name and its state attribute name as constants.
 */
namespace Belvidex.Components.Crm.BusinessObjects.ContentManagement.Model
{
    public class belvidex_cmsuseridentitydefinition
    {
        public const string EntityLogicalName = "belvidex_cmsuseridentitydefinition";

        public static class Fields
        {
            public const string statecode = "statecode";
        }
    }
}
