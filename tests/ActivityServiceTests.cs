/*
 * Tests the activity service over SOAP. A key is exchanged for a token through GetToken, and the
 * token is sent back with CreateActivity or CreateActivityTest. The ids returned are then checked
 * against the REST change feed. Whether a token is accepted depends on the user agent, the address
 * and the expiration it carries, so some tests build and encrypt Token objects by hand. Being in
 * the "site" collection stops these tests from running in parallel with the other classes that
 * share the site.
 */
using System;
using System.Linq;
using Belvidex.Applications.Crm.Api.Social.HigherLogic;
using Xunit;

namespace Belvidex.Applications.Crm.Api.Tests
{
    [Collection("site")]
    public class ActivityServiceTests
    {
        private const string Sam = "70000000-0000-0000-0000-000000000005", Acme = "80000000-0000-0000-0000-000000000001";

        /// <summary>
        /// Tokens in these tests are issued to the default user agent "tests". A call made with any
        /// other agent has its token refused, as the last checks of the refusal test expect.
        /// </summary>
        private static string Call(string method, string body, string userAgent = "tests")
        {
            return Site.Soap("ActivityService", "http://belvidex.example/", method, body, userAgent).Value;
        }

        /// <summary>
        /// The key is encrypted with Site.Encrypt before it is sent as the password. Only one of
        /// the keys used here is accepted.
        /// </summary>
        private static string GetToken(string key)
        {
            return Call("GetToken", "<password>" + Site.Encrypt(key) + "</password>");
        }

        /// <summary>
        /// Unlike CreateActivity, this method takes flat lower-case parameters with no
        /// activityRequest wrapper, and its reply text is the new id.
        /// </summary>
        private static string CreateActivityTest(string token, string userAgent = "tests")
        {
            return Call("CreateActivityTest", "<securityToken>" + token + "</securityToken><memberId>" + Acme + "</memberId><activityTypeId>40000000-0000-0000-0000-000000000002</activityTypeId>"
                + "<activityDate>2026-12-01</activityDate><activityLink>http://community.example/2</activityLink>", userAgent);
        }

        [Fact]
        public void GivesATokenForTheHigherLogicKeyOnly()
        {
            Assert.NotEmpty(GetToken("higherlogic-key"));
            // A refused key comes back from the call as an InvalidOperationException that carries
            // the service's message.
            Assert.Contains("The supplied password is invalid", Assert.Throws<InvalidOperationException>(() => GetToken("api-key")).Message);
        }

        [Fact]
        public void CreatesActivitiesThatMakeTheirMembersChanged()
        {
            var token = GetToken("higherlogic-key");
            var ids = new[]
            {
                Call("CreateActivity", "<securityToken>" + token + "</securityToken><activityRequest><MemberId>" + Sam + "</MemberId><ActivityTypeId>40000000-0000-0000-0000-000000000001</ActivityTypeId>"
                    + "<ActivityDate>2026-12-01T10:00:00</ActivityDate><ActivityLink>http://community.example/1</ActivityLink></activityRequest>"),
                CreateActivityTest(token)
            };

            // Guid.Parse throws on any reply that is not an id, so this checks that both calls
            // created records.
            Assert.All(ids, id => Guid.Parse(id));
            // Both members appear in the feed from the start of today, because the activities
            // created just above count as changes to them.
            var changed = Site.Api("MembershipUser?updatedSince=" + DateTime.Today.ToString("yyyy-MM-dd") + "&pageSize=10&pageIndex=0").Select(c => (string)c["Id"]);
            Assert.Contains(Sam, changed);
            Assert.Contains(Acme, changed);
        }

        [Fact]
        public void RefusesTokensFromAnotherUserAgentOrAddressExpiredOrNotTokens()
        {
            // A token built by hand, with the agent and loopback address of the test client and
            // five minutes left, is accepted. So a locally encrypted token works the same as an
            // issued one.
            var token = new Token { UserAgent = "tests", UserIp = "127.0.0.1", Expiration = DateTime.Now.AddMinutes(5) };
            Guid.Parse(CreateActivityTest(Site.Encrypt(token.Serialize())));
            // Each refused token differs from the accepted one in a single field: first the
            // address, then an expiration set to the moment of creation.
            foreach (var refused in new[] { new Token { UserAgent = "tests", UserIp = "127.0.0.2", Expiration = token.Expiration }, new Token { UserAgent = "tests", UserIp = "127.0.0.1", Expiration = DateTime.Now } })
            {
                Assert.Contains("Invalid or Expired Token Supplied", Assert.Throws<InvalidOperationException>(() => CreateActivityTest(Site.Encrypt(refused.Serialize()))).Message);
            }

            Assert.Contains("Invalid or Expired Token Supplied", Assert.Throws<InvalidOperationException>(() => CreateActivityTest(GetToken("higherlogic-key"), "other")).Message);
            // Encrypted text that is not a serialized token is refused as well; the message is not
            // checked.
            Assert.Throws<InvalidOperationException>(() => CreateActivityTest(Site.Encrypt("not a token")));
        }

        [Fact]
        public void NotifiesTheEnabledServicesOnly()
        {
            Assert.Equal(new[] { "higherlogic-key" }, new Notifier().Keys());
        }

        /// <summary>
        /// This subclass lets the test call RetrieveServicesToNotify directly, with both arguments
        /// null, and reduce each service to its SecurityKey.
        /// </summary>
        private class Notifier : ActivityService
        {
            public string[] Keys()
            {
                return RetrieveServicesToNotify(null, null).Select(s => s.SecurityKey).ToArray();
            }
        }
    }
}
