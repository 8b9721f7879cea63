/*
 * Turns event-like CRM records into read-only display objects. Every public retrieval funnels into
 * the protected Retrieve that builds a one-condition QueryWrapper, runs it as TEvent business
 * objects and wraps each result in a new T with Event and LocationAddress set. Subclasses reuse
 * these helpers with their own entity name and types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.BusinessObjects.Events;
using Belvidex.Components.Crm.BusinessObjects.Geography;

namespace Belvidex.Applications.Crm.Shared.Events
{
    /// <summary>
    /// What is shown of an event, meeting or class record.
    /// </summary>
    public class EventInformation
    {
        public EventBusinessObject Event { get; private set; }

        public Guid EventId
        {
            get { return Event.Id; }
        }

        public string Name
        {
            get { return Event.PrimaryFieldValue; }
        }

        public DateTime BeginDate
        {
            // A missing begin or end date reads as DateTime.MinValue, not null.
            get { return Event.belvidex_begindate ?? DateTime.MinValue; }
        }

        public DateTime EndDate
        {
            get { return Event.belvidex_enddate ?? DateTime.MinValue; }
        }

        public string Description
        {
            get { return Event.belvidex_description; }
        }

        public string DetailsUrl
        {
            get { return Event.belvidex_detailsurl; }
        }

        public string LocationDescription
        {
            get { return Event.belvidex_locationdescription; }
        }

        /// <summary>
        /// The location's address, or null when the record has none.
        /// </summary>
        public Address LocationAddress { get; private set; }

        public static IEnumerable<EventInformation> RetrieveCurrentEventInformation()
        {
            return RetrieveCurrent<EventInformation, EventBusinessObject>(EventBusinessObject.CrmEntityTypeName);
        }

        public static EventInformation RetrieveEventInformation(Guid eventId)
        {
            return Retrieve<EventInformation, EventBusinessObject>(EventBusinessObject.CrmEntityTypeName, eventId);
        }

        /// <summary>
        /// The records of an entity that have not yet ended.
        /// </summary>
        protected static List<T> RetrieveCurrent<T, TEvent>(string entityName) where T : EventInformation, new() where TEvent : EventBusinessObject, new()
        {
            // DateTime.Now is compared with the full stored time, so an event that ended at 09:00
            // today is left out when the query runs at 10:00; records with no end date never
            // match.
            return Retrieve<T, TEvent>(entityName, "belvidex_enddate", DateTime.Now, ConditionOperator.GreaterEqual);
        }

        /// <summary>
        /// The record of an entity with this id, or null.
        /// </summary>
        protected static T Retrieve<T, TEvent>(string entityName, Guid id) where T : EventInformation, new() where TEvent : EventBusinessObject, new()
        {
            // The id is matched against the entity's primary key attribute from metadata; an
            // unknown id gives an empty list, so the result is null.
            return Retrieve<T, TEvent>(entityName, PlatformContext.Current.MetadataRequestHandler.RetrieveEntityMetadata(entityName).PrimaryKey, id, ConditionOperator.Equal).FirstOrDefault();
        }

        protected static List<T> Retrieve<T, TEvent>(string entityName, string field, object value, ConditionOperator op) where T : EventInformation, new() where TEvent : EventBusinessObject, new()
        {
            var query = new QueryWrapper(entityName);
            query.AppendFilter(field, value, op);
            return query.Execute<TEvent>().Select(e => new T
            {
                Event = e,
                LocationAddress = e.CrmEntity.Attributes.ContainsKey("address1_line1") ? new Address(e.CrmEntity, "address1", "Location") : null
            }).ToList();
        }
    }
}
