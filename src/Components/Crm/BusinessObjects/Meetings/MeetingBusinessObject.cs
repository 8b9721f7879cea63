/*
 * A meeting is an event record under its own entity name with one more date, when registration
 * ends; meeting registrations add nothing to event registrations.
 */
using System;
using Belvidex.Components.Crm.BusinessObjects.Events;

namespace Belvidex.Components.Crm.BusinessObjects.Meetings
{
    public class MeetingBusinessObject : EventBusinessObject
    {
        public new const string CrmEntityTypeName = "belvidex_meeting";

        public DateTime? belvidex_registrationenddate
        {
            get { return Value<DateTime>("belvidex_registrationenddate"); }
        }
    }

    public class MeetingRegistrationBusinessObject : EventRegistrationBusinessObject
    {
    }
}
