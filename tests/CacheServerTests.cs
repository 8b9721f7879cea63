/*
 * Tests the cache service through Site.Cache. It covers paging, updating, removing, invalidating
 * and priming the cached country records, the refusal of bad keys, and the forwarding of changes
 * to a replica listening on another port. All tests share one cache. The update test ends by
 * priming, which restores the three original countries, so later reads can expect that list.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using Belvidex.Adapters.Platform.Core;
using Xunit;

namespace Belvidex.Applications.Crm.Api.Tests
{
    [Collection("site")]
    public class CacheServerTests
    {
        /// <summary>
        /// Page size ten is larger than the three cached countries, so one page returns all of
        /// them, in cache order.
        /// </summary>
        private static string[] Countries(int port = Site.Port, string key = "api-key")
        {
            return Site.Cache(key, s => s.All("belvidex_country", 10, 0), port).Select(e => e.PrimaryFieldValue).ToArray();
        }

        private static DynamicEntity Country(string id, string name)
        {
            // The id is a fixed prefix with one digit appended: "2" gives an id ending in 2. Only
            // the id and the name matter to the cache calls.
            return new DynamicEntity { Name = "belvidex_country", Id = new Guid("30000000-0000-0000-0000-00000000000" + id), PrimaryFieldValue = name };
        }

        [Fact]
        public void SiteStartsAndAnswersPing()
        {
            using (var response = (HttpWebResponse)WebRequest.Create("http://127.0.0.1:8090/Ping.aspx").GetResponse())
            {
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            }
        }

        [Fact]
        public void AllPagesTheCachedRecords()
        {
            // With a page size of 2, page 0 holds the first two countries and page 1 holds only
            // the third.
            Assert.Equal(new[] { "United States", "Canada" }, Site.Cache("api-key", s => s.All("belvidex_country", 2, 0)).Select(e => e.PrimaryFieldValue));
            Assert.Equal(new[] { "Mexico" }, Site.Cache("api-key", s => s.All("belvidex_country", 2, 1)).Select(e => e.PrimaryFieldValue));
        }

        [Fact]
        public void UpdateRemoveInvalidateAndPrime()
        {
            // Each lambda returns 0 only because Site.Cache expects a result from it.
            Site.Cache("api-key", s => { s.UpdateCacheItem(Country("2", "Kanada")); return 0; });
            Assert.Equal(new[] { "United States", "Kanada", "Mexico" }, Countries());
            // Removal still works after invalidation: id 1, the first country, disappears from the
            // reloaded list.
            Site.Cache("api-key", s => { s.Invalidate("belvidex_country"); s.RemoveCacheItem(Country("1", null)); return 0; });
            Assert.Equal(new[] { "Canada", "Mexico" }, Countries());
            // Invalidating with an empty string and then priming reloads everything, which brings
            // back the original names and the removed country.
            Site.Cache("api-key", s => { s.Invalidate(""); s.Prime(); return 0; });
            Assert.Equal(new[] { "United States", "Canada", "Mexico" }, Countries());
        }

        [Fact]
        public void RefusesMissingWrongAndUncoveredKeysAndChangesNothing()
        {
            // A missing key, a wrong key and a key that does not cover the cache each fault, on
            // reads and on every kind of write.
            foreach (var key in new[] { null, "wrong-key", "reports-key" })
            {
                Assert.ThrowsAny<FaultException>(() => Countries(Site.Port, key));
                Assert.ThrowsAny<FaultException>(() => Site.Cache(key, s => { s.RemoveCacheItem(Country("1", null)); return 0; }));
                Assert.ThrowsAny<FaultException>(() => Site.Cache(key, s => { s.UpdateCacheItem(Country("2", "Kanada")); return 0; }));
                Assert.ThrowsAny<FaultException>(() => Site.Cache(key, s => { s.Prime(); return 0; }));
            }

            // The unchanged list shows that none of the refused writes took effect.
            Assert.Equal(new[] { "United States", "Canada", "Mexico" }, Countries());
        }

        [Fact]
        public void ForwardsChangesToTheCacheClientsAndLogsAnUnreachableOne()
        {
            // A country added through the main port shows up at the replica port under the
            // replica's own key, and its removal is forwarded too.
            Site.Cache("api-key", s => { s.UpdateCacheItem(Country("9", "France")); return 0; });
            Assert.Contains("France", Countries(Site.ReplicaPort, "replica-key"));
            Site.Cache("api-key", s => { s.RemoveCacheItem(Country("9", null)); return 0; });
            Assert.DoesNotContain("France", Countries(Site.ReplicaPort, "replica-key"));
            // The trace log records an error for a cache client that could not be reached, even
            // though the replica received the change.
            Assert.Contains("Exception Updating Cache Item", File.ReadAllText(Path.Combine(Site.Root, "tests/trace.log")));
        }
    }
}
