using System;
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

    public class ClassRegistrationBusinessObject : DynamicEntityBusinessObject
    {
        public Guid? belvidex_contactid
        {
            get { return Value<Guid>(Model.belvidex_classregistration.Fields.belvidex_contactid); }
        }

        public DateTime? createdon
        {
            get { return Value<DateTime>(Model.belvidex_classregistration.Fields.CreatedOn); }
        }
    }
}
