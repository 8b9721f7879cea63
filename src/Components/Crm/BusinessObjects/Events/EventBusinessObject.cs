/*
 * Reads an event record's fields through the base class helpers. Dates come back nullable: null
 * when the attribute is missing or holds something other than a DateTime. Text fields prefer the
 * record's display value.
 */
using System;

namespace Belvidex.Components.Crm.BusinessObjects.Events
{
    /// <summary>
    /// An event, meeting or class record: its type, dates, description, details page and location.
    /// </summary>
    public class EventBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = "belvidex_event";

        /// <summary>
        /// Read through Text, so when the record carries a display value for the type, that wins
        /// over the stored value.
        /// </summary>
        public string EventType
        {
            get { return Text("belvidex_eventtype"); }
        }

        public DateTime? belvidex_begindate
        {
            get { return Value<DateTime>("belvidex_begindate"); }
        }

        public DateTime? belvidex_enddate
        {
            get { return Value<DateTime>("belvidex_enddate"); }
        }

        public string belvidex_description
        {
            get { return Text("belvidex_description"); }
        }

        public string belvidex_detailsurl
        {
            get { return Text("belvidex_detailsurl"); }
        }

        public string belvidex_locationdescription
        {
            get { return Text("belvidex_locationdescription"); }
        }
    }
}
