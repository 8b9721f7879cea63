using System;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects.Activities;
using Belvidex.Components.Crm.BusinessObjects.Activities.Model;
using Belvidex.Components.Crm.BusinessObjects.Integration;

namespace Belvidex.Components.Crm.Integration.Social.HigherLogic
{
    /// <summary>
    /// The integration with the HigherLogic community platform: the key it calls with, the activity types
    /// that mark a member as changed (comma separated), and the notifications it sends.
    /// </summary>
    public class IntegrationService
    {
        public string SecurityKey { get; set; }

        public string ChangedMemberActivityTypeNames { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Creates the engagement activity that a CreateActivityNotification tells of, with the member as its customer.
        /// </summary>
        public object HandleTriggeredIntegration(ExternalTriggeredIntegrationNotification notification)
        {
            var createActivity = notification as CreateActivityNotification;
            if (null == createActivity)
            {
                throw new NotSupportedException(notification.GetType().Name);
            }

            var activity = new DynamicEntity { Name = belvidex_engagementactivity.EntityLogicalName };
            activity.Attributes[belvidex_engagementactivity.Fields.belvidex_typeid] = createActivity.ActivityTypeId;
            activity.Attributes["belvidex_activitydate"] = createActivity.ActivityDate;
            activity.Attributes["belvidex_link"] = createActivity.ActivityLink;
            var activityId = PlatformContext.Current.Create(activity);

            var customer = new DynamicEntity { Name = ActivityPartyBusinessObject.CrmEntityTypeName };
            customer.Attributes["activityid"] = activityId;
            customer.Attributes["partyid"] = createActivity.ActivityParentEntity.Id;
            PlatformContext.Current.Create(customer);

            return new CreateActivityResponse { ActivityId = activityId.ToString() };
        }
    }

    public class CreateActivityNotification : ExternalTriggeredIntegrationNotification
    {
        public DateTime ActivityDate { get; set; }

        public string ActivityLink { get; set; }

        public Guid ActivityTypeId { get; set; }

        public DynamicEntity ActivityParentEntity { get; set; }
    }

    public class CreateActivityResponse
    {
        public string ActivityId { get; set; }
    }
}
