/*
 * Calls the REST API through Site.Api, which returns parsed JSON. The tests cover authentication,
 * paged membership users including the change feed, single users and roles, and key checks. Paging
 * uses pageSize and a pageIndex counted from zero, so page 1 with a size of 3 holds the fourth and
 * fifth users. Unknown names or ids give JSON null, and failed logins give the empty id.
 */
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Belvidex.Applications.Crm.Api.Tests
{
    [Collection("site")]
    public class RestApiTests
    {
        private const string Jane = "70000000-0000-0000-0000-000000000001", John = "70000000-0000-0000-0000-000000000002", Acme = "80000000-0000-0000-0000-000000000001";
        private const string Members = "a0000000-0000-0000-0000-000000000001";

        /// <summary>
        /// Names reduces each JSON item to one string field, UserName by default.
        /// </summary>
        private static string[] Names(JToken items, string name = "UserName")
        {
            return items.Select(i => (string)i[name]).ToArray();
        }

        [Fact]
        public void AuthenticatesUsersAndIssuesAndValidatesTokens()
        {
            Assert.Equal(Jane, (string)Site.Api("Authentication?userName=jdoe&password=jane-pass", "POST"));
            // Both a person and an organization can sign in, and each gets its own id back.
            Assert.Equal(Acme, (string)Site.Api("Authentication?userName=acme&password=acme-pass", "POST"));
            // A wrong password gives Guid.Empty as text rather than an error.
            Assert.Equal(Guid.Empty.ToString(), (string)Site.Api("Authentication?userName=jdoe&password=john-pass", "POST"));
            var token = (string)Site.Api("Authentication?membershipUserId=" + Jane);
            // The GET above issues a token, and posting it back returns the same member id. The
            // token is escaped so that any reserved characters in it survive the query string.
            Assert.Equal(Jane, (string)Site.Api("Authentication?token=" + Uri.EscapeDataString(token), "POST"));
            Assert.Equal(Guid.Empty.ToString(), (string)Site.Api("Authentication?token=" + Uri.EscapeDataString(Site.Encrypt("not a user")), "POST"));
            // Encrypted text that is not a token, or that is only a member id, gives the empty id.
            Assert.Equal(Guid.Empty.ToString(), (string)Site.Api("Authentication?token=" + Uri.EscapeDataString(Site.Encrypt(Jane)), "POST"));
            // Asking for a token for an unknown member gives an empty string, not the empty id.
            Assert.Equal("", (string)Site.Api("Authentication?membershipUserId=" + Guid.NewGuid()));
        }

        [Fact]
        public void PagesAllUsersOfEveryIdentityDefinitionWithGroupsRolesAndCustomAttributes()
        {
            var first = Site.Api("MembershipUser?pageSize=3&pageIndex=0");
            // Five users over pages of three: three on page 0 and two on page 1.
            Assert.Equal(new[] { "jdoe", "jsmith", "mmajor", "srivers", "acme" }, Names(first).Concat(Names(Site.Api("MembershipUser?pageSize=3&pageIndex=1"))));
            // The first user carries its groups, roles and custom attributes, with jobtitle keyed
            // by that name.
            Assert.Equal(new[] { "Members" }, Names(first[0]["UserGroups"], "Name"));
            Assert.Equal(new[] { "Administrators" }, Names(first[0]["UserRoles"], "Name"));
            Assert.Equal("Editor", (string)first[0]["CustomAttributes"]["jobtitle"]);
        }

        [Fact]
        public void GivesOneUserByNameOrIdAndNothingForAnUnknownOne()
        {
            var acme = Site.Api("MembershipUser?userName=acme");
            Assert.Equal(new[] { "Board" }, Names(acme["UserGroups"], "Name"));
            // An organization with no roles gets an empty array rather than null.
            Assert.Empty(acme["UserRoles"]);
            Assert.Equal("John Smith", (string)Site.Api("MembershipUser/" + John)["FriendlyName"]);
            Assert.Equal(JTokenType.Null, Site.Api("MembershipUser?userName=nobody").Type);
            Assert.Equal(JTokenType.Null, Site.Api("MembershipUser/70000000-0000-0000-0000-000000000004").Type);
        }

        [Fact]
        public void ChangedMembersHaveTheirLatestActivityOfTheConfiguredTypes()
        {
            // updatedSince takes a plain date here. Each changed member's LastChanged is its
            // latest activity, with the same dates the SOAP test expects.
            var changed = Site.Api("MembershipUser?updatedSince=2026-02-01&pageSize=10&pageIndex=0").ToDictionary(c => (string)c["Id"], c => (DateTime)c["LastChanged"]);
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 0), changed[Jane]);
            Assert.Equal(new DateTime(2026, 2, 1, 10, 0, 0), changed[John]);
            Assert.False(changed.ContainsKey("70000000-0000-0000-0000-000000000003"));
            // Under the reports key the change feed comes back empty instead of being refused.
            Assert.Empty(Site.Api("MembershipUser?updatedSince=2026-02-01&pageSize=10&pageIndex=0", "GET", "reports-key"));
            // With one member per page, page 1 holds the second changed member.
            Assert.Equal(new[] { John }, Names(Site.Api("MembershipUser?updatedSince=2026-02-01&pageSize=1&pageIndex=1"), "Id"));
        }

        [Fact]
        public void ListsActiveRolesAndGroupsAndPagesTheirUsers()
        {
            // Roles list both community and security groups, four in all.
            Assert.Equal(new[] { "Members", "Board", "Administrators", "Editors" }, Names(Site.Api("MembershipRole"), "Name"));
            Assert.Equal("Member community", (string)Site.Api("MembershipRole/" + Members)["Type"]);
            Assert.Equal(JTokenType.Null, Site.Api("MembershipRole/a0000000-0000-0000-0000-000000000005").Type);
            // Page 1 with a size of 2 in a three-member group holds only the third member.
            Assert.Equal(new[] { "mmajor" }, Names(Site.Api("MembershipRole/" + Members + "?pageSize=2&pageIndex=1")));
        }

        [Fact]
        public void RefusesMissingWrongAndUncoveredKeys()
        {
            Assert.Throws<WebException>(() => Site.Api("MembershipRole", "GET", null));
            Assert.Throws<WebException>(() => Site.Api("MembershipRole", "GET", "wrong-key"));
            // The reports key may not request tokens, yet it may read a single role, as the last
            // line shows.
            Assert.Throws<WebException>(() => Site.Api("Authentication?membershipUserId=" + Jane, "GET", "reports-key"));
            Assert.Equal(Members, (string)Site.Api("MembershipRole/" + Members, "GET", "reports-key")["Id"]);
        }
    }
}
