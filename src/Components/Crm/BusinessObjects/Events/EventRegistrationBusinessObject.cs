using System;

namespace Belvidex.Components.Crm.BusinessObjects.Events
{
    /// <summary>
    /// A contact's registration for a meeting or class.
    /// </summary>
    public class EventRegistrationBusinessObject : DynamicEntityBusinessObject
    {
        public Guid? belvidex_contactid
        {
            get { return Value<Guid>("belvidex_contactid"); }
        }

        public DateTime? createdon
        {
            get { return Value<DateTime>("createdon"); }
        }
    }
}
