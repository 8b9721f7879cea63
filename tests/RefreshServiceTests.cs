/*
 * Calls each method of the refresh service over SOAP with an encrypted security key and checks the
 * XML results against the test data. The areas covered are user login, changed members, community
 * and security groups, member details for people and organizations, events and their registrants,
 * server time and member tokens. Replies are searched by local element name at any depth, so the
 * order of expected values in an assertion follows document order. Each listed method is also
 * called with a key it must reject.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Belvidex.Applications.Crm.Api.Tests
{
    [Collection("site")]
    public class RefreshServiceTests
    {
        private const string Jane = "70000000-0000-0000-0000-000000000001", John = "70000000-0000-0000-0000-000000000002", Mary = "70000000-0000-0000-0000-000000000003";
        private const string Acme = "80000000-0000-0000-0000-000000000001";
        private const string Meeting = "d0000000-0000-0000-0000-000000000001", Class = "d0000000-0000-0000-0000-000000000002", Event = "d0000000-0000-0000-0000-000000000003";

        /// <summary>
        /// Call puts the encrypted key in front of every body. The default key is accepted; passing
        /// "api-key" makes each method refuse.
        /// </summary>
        private static XElement Call(string method, string body = "", string key = "higherlogic-key")
        {
            return Site.Soap("RefreshService", "http://refreshservice.example/", method, "<securityKey>" + Site.Encrypt(key) + "</securityKey>" + body);
        }

        /// <summary>
        /// Values matches on local name only, so namespaces are ignored. It collects nested matches
        /// at any depth and keeps document order.
        /// </summary>
        private static string[] Values(XElement result, string name)
        {
            return result.Descendants().Where(e => e.Name.LocalName == name).Select(e => e.Value).ToArray();
        }

        [Fact]
        public void AuthenticatesUsers()
        {
            // The matching password returns the member key. Another member's password returns
            // empty text rather than a fault.
            Assert.Equal(Jane, Call("AuthenticateUser", "<userName>jdoe</userName><password>jane-pass</password>").Value);
            Assert.Equal("", Call("AuthenticateUser", "<userName>jdoe</userName><password>mary-pass</password>").Value);
        }

        [Fact]
        public void ChangedMembersHaveTheirLatestActivityOfTheConfiguredTypes()
        {
            // Each changed-member element becomes a pair of member key and LastUpdated.
            // ToDictionary throws on a repeated key, so this also checks that each member is
            // listed once.
            var changed = Call("GetChangedMembers", "<updatedSince>2026-02-01T00:00:00</updatedSince>").Elements()
                .ToDictionary(c => Values(c, "MemberKey")[0], c => DateTime.Parse(Values(c, "LastUpdated")[0]));
            // The first member's date is its latest activity, in May, even though the cutoff is
            // February. The second member's activity at ten on the cutoff day counts. The third
            // member is absent.
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 0), changed[Jane]);
            Assert.Equal(new DateTime(2026, 2, 1, 10, 0, 0), changed[John]);
            Assert.False(changed.ContainsKey(Mary));
        }

        [Fact]
        public void ListsGroupsAndRolesAndTheirMembers()
        {
            // Community groups and security groups come back as separate lists.
            Assert.Equal(new[] { "Members", "Board" }, Values(Call("GetCommunityGroups"), "GroupName"));
            Assert.Equal(new[] { "Administrators", "Editors" }, Values(Call("GetSecurityGroups"), "GroupName"));
            // Group members are returned in a fixed order: all three people belong to the first
            // community group, and one belongs to the given security group.
            Assert.Equal(new[] { Jane, John, Mary }, Values(Call("GetCommunityGroupMembers", "<groupKey>a0000000-0000-0000-0000-000000000001</groupKey>"), "MemberKey"));
            Assert.Equal(new[] { John }, Values(Call("GetSecurityGroupMembers", "<groupKey>a0000000-0000-0000-0000-000000000004</groupKey>"), "MemberKey"));
        }

        [Fact]
        public void GivesContactsAsPeopleAndAccountsAsOrganizations()
        {
            var jane = Call("GetMemberInfo", "<memberKey>" + Jane + "</memberKey>");
            // Single fails if a field repeats, so each of these name fields appears once for a
            // person. The organization the person belongs to is given by name and as the parent
            // key.
            Assert.Equal(new[] { "Dr.", "Jane", "Q", "Doe", "Acme Corporation", Acme }, new[] { "Prefix", "FirstName", "MiddleName", "LastName", "OrganizationName", "ParentMemberKey" }.Select(n => Values(jane, n).Single()));
            Assert.Equal(new[] { "Chicago", "Toronto" }, Values(jane, "City"));
            // The reply holds two addresses. Zipping Country with StateProvince interleaves them
            // per address: country, state, country, state.
            Assert.Equal(new[] { "USA", "IL", "CAN", "ON" }, Values(jane, "Country").Zip(Values(jane, "StateProvince"), (c, s) => new[] { c, s }).SelectMany(a => a));
            Assert.Equal(new[] { "WORK", "HOME", "CELL", "FAX" }, Values(jane, "PhoneType"));
            Assert.Equal(new[] { "Members", "Administrators" }, Values(jane, "GroupName"));
            // A person's reply leaves out IsOrganization altogether rather than setting it to
            // false.
            Assert.Empty(Values(jane, "IsOrganization"));

            var acme = Call("GetMemberInfo", "<memberKey>" + Acme + "</memberKey>");
            // An organization carries IsOrganization set to true and its name, and has no
            // FirstName.
            Assert.Equal(new[] { "true", "Acme Corporation" }, new[] { "IsOrganization", "OrganizationName" }.Select(n => Values(acme, n).Single()));
            Assert.Empty(Values(acme, "FirstName"));
            Assert.Equal(John, Call("GetMemberKeyUsingEmail", "<emailAddress>jsmith@example.org</emailAddress>").Value);
            // An unknown email gives empty text, not a fault.
            Assert.Equal("", Call("GetMemberKeyUsingEmail", "<emailAddress>nobody@example.org</emailAddress>").Value);
        }

        [Fact]
        public void ListsCurrentEventsWithTheirDetailsAndRegistrants()
        {
            // Events are listed in the order class, meeting, event, which is not the order of
            // their ids.
            Assert.Equal(new[] { Class, Meeting, Event }, Values(Call("GetEvents"), "EventKey"));
            var meeting = Call("GetEventInfo", "<eventKey>" + Meeting + "</eventKey>");
            Assert.Equal(new[] { "http://portal.example/events/annual-conference", "Chicago", "IL", "USA" }, new[] { "DetailUrl", "City", "StateProvince", "Country" }.Select(n => Values(meeting, n).Single()));
            // The meeting's reply lists the other two events as its functions, and its credits as
            // the text "1.5".
            Assert.Equal(new[] { Class, Event }, Values(meeting, "FunctionKey"));
            Assert.Equal(new[] { "1.5" }, Values(meeting, "CECredits"));
            var ethics = Call("GetEventInfo", "<eventKey>" + Class + "</eventKey>");
            // The class reply gives a room as its first address line.
            Assert.Equal(new[] { "http://portal.example/classes/ethics", "Room 101" }, new[] { "DetailUrl", "AddressLine1" }.Select(n => Values(ethics, n).Single()));

            Assert.Equal(new[] { Jane }, Values(Call("GetEventRegistrants", "<eventKey>" + Meeting + "</eventKey>"), "MemberKey"));
            // Registrants come in a set order. An event with none gives no MemberKey elements.
            Assert.Equal(new[] { John, Jane }, Values(Call("GetEventRegistrants", "<eventKey>" + Class + "</eventKey>"), "MemberKey"));
            Assert.Empty(Values(Call("GetEventRegistrants", "<eventKey>" + Event + "</eventKey>"), "MemberKey"));
        }

        [Fact]
        public void GivesTheServerTimeAndIssuesAndValidatesMemberTokens()
        {
            // The server time only has to fall within five minutes of the test clock on either
            // side.
            Assert.InRange(DateTime.Parse(Call("GetServerTime").Value), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
            var token = Call("IssueAuthenticationToken", "<memberKey>" + Jane + "</memberKey>").Value;
            Assert.Equal(Jane, Call("ValidateAuthenticationToken", "<token>" + token + "</token>").Value);
            // Three values are refused: a random id, a bare member key, and a token for the member
            // whose expiration is the moment it was made. Each is encrypted before it is sent.
            foreach (var refused in new[] { Guid.NewGuid().ToString(), Jane, new Token { Pass = Jane, Expiration = DateTime.Now }.Serialize() })
            {
                Assert.Equal("", Call("ValidateAuthenticationToken", "<token>" + Site.Encrypt(refused) + "</token>").Value);
            }
            // Issuing a token for an unknown member gives empty text.
            Assert.Equal("", Call("IssueAuthenticationToken", "<memberKey>" + Guid.NewGuid() + "</memberKey>").Value);
        }

        [Fact]
        public void RefusesAWrongKeyOnEveryMethod()
        {
            // The bodies are empty, so the refusal message is expected even without any of the
            // fourteen methods' own parameters.
            foreach (var method in new[] { "AuthenticateUser", "GetChangedMembers", "GetCommunityGroupMembers", "GetCommunityGroups", "GetEventInfo", "GetEventRegistrants", "GetEvents", "GetMemberInfo",
                "GetMemberKeyUsingEmail", "GetSecurityGroupMembers", "GetSecurityGroups", "GetServerTime", "IssueAuthenticationToken", "ValidateAuthenticationToken" })
            {
                Assert.Contains("The supplied securityKey is invalid", Assert.Throws<InvalidOperationException>(() => Call(method, "", "api-key")).Message);
            }
        }
    }
}
