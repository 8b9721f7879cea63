using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Stubs;

namespace Belvidex.Adapters.Platform.Core
{
    public enum DataRequestExecutionOption
    {
        Standard
    }

    public enum ConditionOperator
    {
        Equal,
        In,
        GreaterEqual,
        OnOrAfter
    }

    public enum LogicalOperator
    {
        And
    }

    public enum OrderType
    {
        Ascending
    }

    /// <summary>
    /// A query over the records of one entity: groups of conditions, order, paging and columns.
    /// </summary>
    public class QueryWrapper
    {
        private readonly List<Func<DynamicEntity, bool>> filters = new List<Func<DynamicEntity, bool>>();
        private readonly List<string> orders = new List<string>();

        public QueryWrapper(string entityName, DataRequestExecutionOption option = DataRequestExecutionOption.Standard)
        {
            EntityName = entityName;
            PageNumber = 1;
        }

        public string EntityName { get; private set; }

        /// <summary>
        /// Records a page; 0 gives all records.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// The page to give, from 1.
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// The attributes to give; null gives them all.
        /// </summary>
        public string[] Columns { get; set; }

        public void AppendFilter(string field, object value, ConditionOperator op = ConditionOperator.Equal, LogicalOperator logical = LogicalOperator.And)
        {
            AppendFilters(field, new[] { value }, op, logical);
        }

        /// <summary>
        /// Adds one condition per value, OR-ed together; the group is joined to the query by logical.
        /// </summary>
        public void AppendFilters(string field, IEnumerable values, ConditionOperator op, LogicalOperator logical)
        {
            var conditions = values.Cast<object>().ToList();
            filters.Add(e => conditions.Any(value => Matches(e, field, value, op)));
        }

        public void AppendOrder(string field, OrderType order)
        {
            orders.Add(field);
        }

        public T[] Execute<T>() where T : DynamicEntityBusinessObject, new()
        {
            var records = CrmOrganization.Current.RetrieveMultiple(EntityName).Where(e => filters.All(f => f(e)));

            // OrderBy is stable, so sorting by the last order first leaves the first order leading
            foreach (var field in Enumerable.Reverse(orders))
            {
                records = records.OrderBy(e => Value(e, field), Comparer<object>.Default);
            }

            if (Count > 0)
            {
                records = records.Skip((PageNumber - 1) * Count).Take(Count);
            }

            if (null != Columns)
            {
                records = records.Select(e => new DynamicEntity
                {
                    Name = e.Name,
                    Id = e.Id,
                    PrimaryFieldValue = e.PrimaryFieldValue,
                    Attributes = e.Attributes.Where(a => Columns.Contains(a.Key)).ToDictionary(a => a.Key, a => a.Value),
                    DisplayValues = e.DisplayValues.Where(a => Columns.Contains(a.Key)).ToDictionary(a => a.Key, a => a.Value)
                });
            }

            return records.Select(DynamicEntityBusinessObject.Create<T>).ToArray();
        }

        public T ExecuteFirstOrNull<T>() where T : DynamicEntityBusinessObject, new()
        {
            return Execute<T>().FirstOrDefault();
        }

        private static object Value(DynamicEntity entity, string field)
        {
            object value;
            entity.Attributes.TryGetValue(field, out value);
            return value;
        }

        /// <summary>
        /// Compares the stored value with the condition's value as the stored value's type: text is read
        /// in the current culture, and text that is no value of that type is compared with the display value.
        /// </summary>
        private static bool Matches(DynamicEntity entity, string field, object value, ConditionOperator op)
        {
            var stored = Value(entity, field);
            if (null == stored || null == value)
            {
                return false;
            }

            if (stored.GetType() != value.GetType())
            {
                try
                {
                    value = value is string
                        ? TypeDescriptor.GetConverter(stored.GetType()).ConvertFromString(null, CultureInfo.CurrentCulture, (string)value)
                        : Convert.ChangeType(value, stored.GetType());
                }
                catch (Exception)
                {
                    string display;
                    entity.DisplayValues.TryGetValue(field, out display);
                    stored = display;
                    value = Convert.ToString(value);
                }
            }

            var comparison = op == ConditionOperator.OnOrAfter
                ? ((DateTime)stored).Date.CompareTo(((DateTime)value).Date)
                : Comparer<object>.Default.Compare(stored, value);

            return op == ConditionOperator.GreaterEqual || op == ConditionOperator.OnOrAfter ? comparison >= 0 : comparison == 0;
        }
    }
}
