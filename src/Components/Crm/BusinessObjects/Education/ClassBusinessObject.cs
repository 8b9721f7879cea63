/*
 * A class is an event record under its own entity name, with an optional credits value; class
 * registrations add nothing to event registrations.
 */
using Belvidex.Components.Crm.BusinessObjects.Events;

namespace Belvidex.Components.Crm.BusinessObjects.Education
{
    public class ClassBusinessObject : EventBusinessObject
    {
        public new const string CrmEntityTypeName = "belvidex_class";

        public decimal? belvidex_credits
        {
            get { return Value<decimal>("belvidex_credits"); }
        }
    }

    public class ClassRegistrationBusinessObject : EventRegistrationBusinessObject
    {
    }
}
