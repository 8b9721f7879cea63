/*
 * Checks query filtering, ordering and paging against the sample data of the site shared through
 * the "site" collection fixture, and checks access-path matching. Each query test builds a
 * QueryWrapper for belvidex_serviceconfiguration and compares the primary field values that Names
 * returns.
 */
using System.Linq;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects;
using Xunit;

namespace Belvidex.Applications.Crm.Api.Tests
{
    [Collection("site")]
    public class RuleTests : Security
    {
        private static string[] Names(QueryWrapper query)
        {
            // Keeps the order the query returns, so ordering tests can compare arrays directly.
            return query.Execute<DynamicEntityBusinessObject>().Select(c => c.PrimaryFieldValue).ToArray();
        }

        [Fact]
        public void QueryOrsTheValuesOfAGroupAndAndsTheGroups()
        {
            var query = new QueryWrapper("belvidex_serviceconfiguration");
            query.AppendFilters("belvidex_name", new[] { "API", "Reports", "Nothing" }.ToList(), ConditionOperator.In, LogicalOperator.And);
            // Only "Reports" appears in both groups, so it is the single expected match.
            query.AppendFilters("belvidex_name", new[] { "Reports", "Retired cache" }.ToList(), ConditionOperator.Equal, LogicalOperator.And);
            Assert.Equal(new[] { "Reports" }, Names(query));
        }

        [Fact]
        public void QueryComparesTextAsTheStoredType()
        {
            var query = new QueryWrapper("belvidex_serviceconfiguration");
            query.AppendFilter("belvidex_integrationsettingsid", "10000000-0000-0000-0000-000000000001");
            query.AppendFilter("statuscode", "Active");
            query.AppendFilter("statuscode", 1L, ConditionOperator.GreaterEqual);
            Assert.Equal(6, Names(query).Length);
            // The same query object is reused, so this statuscode condition joins the three
            // earlier ones.
            query.AppendFilter("statuscode", "2");
            Assert.Empty(Names(query));
        }

        [Fact]
        public void QueryOrdersAndPagesWithAnEmptyPagePastTheEnd()
        {
            // With 3 rows a page, page 2 holds rows 4 to 6 of the ordered set.
            var query = new QueryWrapper("belvidex_serviceconfiguration") { Count = 3, PageNumber = 2 };
            query.AppendOrder("belvidex_name", OrderType.Ascending);
            Assert.Equal(new[] { "Replica cache", "Reports", "Retired cache" }, Names(query));
            // A full second page followed by an empty third means exactly six rows match.
            query.PageNumber = 3;
            Assert.Empty(Names(query));
        }

        [Fact]
        public void AccessPathsCoverTheirFoldersAndWhatIsUnderThem()
        {
            Assert.True(HasAccess(new[] { "/api/" }, "/api/v1.0/MembershipUser/"));
            Assert.True(HasAccess(new[] { "/CacheServer/EntityCacheServer.svc" }, "/CacheServer/EntityCacheServer.svc"));
            // A sibling folder's path does not grant access.
            Assert.False(HasAccess(new[] { "/api/v1.0/MembershipRole/" }, "/api/v1.0/MembershipUser"));
            Assert.False(HasAccess(new[] { "/api/" }, "/CacheServer/EntityCacheServer.svc"));
        }
    }
}
