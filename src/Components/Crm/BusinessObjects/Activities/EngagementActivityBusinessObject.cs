/*
 * Wraps engagement activity records and their type records, and finds an activity's customers
 * through the activity party records whose activityid points at the activity.
 */
using System;
using System.Linq;
using Belvidex.Adapters.Platform.Core;

namespace Belvidex.Components.Crm.BusinessObjects.Activities
{
    public class EngagementActivityTypeBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = "belvidex_engagementactivitytype";
    }

    /// <summary>
    /// An engagement activity of a type, whose customers are its activity parties.
    /// </summary>
    public class EngagementActivityBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = Model.belvidex_engagementactivity.EntityLogicalName;

        public DateTime? createdon
        {
            // The attribute name comes from the model constants, so queries and reads share one
            // spelling.
            get { return Value<DateTime>(Model.belvidex_engagementactivity.Fields.CreatedOn); }
        }

        public DynamicEntity[] customers
        {
            get
            {
                // Each read runs a fresh query and returns the party records themselves; each one
                // carries in partyid the person or organization it links.
                var query = new QueryWrapper(ActivityPartyBusinessObject.CrmEntityTypeName);
                query.AppendFilter("activityid", Id);
                return query.Execute<ActivityPartyBusinessObject>().Select(party => party.CrmEntity).ToArray();
            }
        }
    }

    /// <summary>
    /// Links an activity (activityid) with a person or organization (partyid).
    /// </summary>
    public class ActivityPartyBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = "activityparty";

        public Guid? partyid
        {
            get { return Value<Guid>("partyid"); }
        }
    }
}
