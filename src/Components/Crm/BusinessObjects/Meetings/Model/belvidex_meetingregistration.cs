/*
 * Holds the logical names of the meeting registration entity and its fields as constants; unlike
 * the class registration names, these also include statecode.
 */
namespace Belvidex.Components.Crm.BusinessObjects.Meetings.Model
{
    public class belvidex_meetingregistration
    {
        public const string EntityLogicalName = "belvidex_meetingregistration";

        public static class Fields
        {
            public const string belvidex_meetingregistrationid = "belvidex_meetingregistrationid";
            public const string belvidex_contactid = "belvidex_contactid";
            public const string CreatedOn = "createdon";
            public const string statecode = "statecode";
        }
    }
}
