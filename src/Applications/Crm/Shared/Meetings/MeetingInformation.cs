/*
 * Specializes event information for meetings, and gathers a meeting's activities: the classes and
 * the events whose belvidex_meetingid equals this meeting's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Applications.Crm.Shared.Education;
using Belvidex.Applications.Crm.Shared.Events;
using Belvidex.Components.Crm.BusinessObjects.Education;
using Belvidex.Components.Crm.BusinessObjects.Events;
using Belvidex.Components.Crm.BusinessObjects.Meetings;

namespace Belvidex.Applications.Crm.Shared.Meetings
{
    public class MeetingInformation : EventInformation
    {
        /// <summary>
        /// The classes and events of the meeting.
        /// </summary>
        public IEnumerable<EventInformation> EventActivities
        {
            get
            {
                // Both queries run each time the getter is read, nothing is kept between reads,
                // and classes come before events in the result.
                return Retrieve<ClassInformation, ClassBusinessObject>(ClassBusinessObject.CrmEntityTypeName, "belvidex_meetingid", EventId, ConditionOperator.Equal)
                    .Concat(Retrieve<EventInformation, EventBusinessObject>(EventBusinessObject.CrmEntityTypeName, "belvidex_meetingid", EventId, ConditionOperator.Equal));
            }
        }

        public static IEnumerable<MeetingInformation> RetrieveCurrentMeetingInformation()
        {
            return RetrieveCurrent<MeetingInformation, MeetingBusinessObject>(MeetingBusinessObject.CrmEntityTypeName);
        }

        public static MeetingInformation RetrieveMeetingInformation(Guid meetingId)
        {
            return Retrieve<MeetingInformation, MeetingBusinessObject>(MeetingBusinessObject.CrmEntityTypeName, meetingId);
        }
    }
}
