/*
 * Exposes web methods through which an external community system reads CRM data: member keys and
 * details, members changed since a date, community groups and security roles with their members,
 * current events and their registrants, the server clock, and short-lived member tokens. Every web
 * method first passes its securityKey to Security.ValidateSecurityKey before touching any data. A
 * member key is the Id Guid of a website user record. A user is found by name through the
 * membership and role providers and the authentication cache, or by Id through queries against
 * each active user identity definition's entity. The class holds no fields, so the Groups, Roles
 * and WebsiteUsers properties query the store again on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Applications.Crm.Shared.Education;
using Belvidex.Applications.Crm.Shared.Events;
using Belvidex.Applications.Crm.Shared.Meetings;
using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.BusinessObjects.Administration;
using Belvidex.Components.Crm.BusinessObjects.Geography;
using Belvidex.Components.Crm.BusinessObjects.Geography.Model;
using Belvidex.Components.Crm.BusinessObjects.Customer;
using Belvidex.Components.Crm.BusinessObjects.Administration.Model;
using Belvidex.Components.Crm.BusinessObjects.Education;
using Belvidex.Components.Crm.BusinessObjects.Meetings;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement.Model;
using Belvidex.Components.Crm.BusinessObjects.Activities;
using Belvidex.Components.Crm.Integration.Social.HigherLogic;
using Belvidex.Components.Crm.BusinessObjects.Education.Model;
using Belvidex.Components.Crm.BusinessObjects.Activities.Model;
using Belvidex.Components.Crm.BusinessObjects.Meetings.Model;
using Belvidex.Components.Crm.Web.Authentication;
using Belvidex.Adapters.Platform.Core.Metadata;

namespace Belvidex.Applications.Crm.Api.Social.HigherLogic
{
    /// <summary>
    /// Web service used by HigherLogic to extract CRM data.
    /// </summary>
    [WebService(Namespace = "http://refreshservice.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class RefreshService : System.Web.Services.WebService
    {
        /// <summary>
        /// The service keeps no state of its own, so nothing needs to be set up here; each request
        /// builds its data from fresh queries.
        /// </summary>
        public RefreshService()
        {
        }

        #region Exposed Web Methods

        /// <summary>
        /// Returns the matching website user's Id as a string when the membership provider accepts
        /// the name and password, and an empty string otherwise, so callers tell failure apart only
        /// by the empty result.
        /// </summary>
        [WebMethod]
        public virtual string AuthenticateUser(string securityKey, string userName, string password)
        {
            // The key check comes before the credentials reach the membership provider.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            string userKey = string.Empty;
            if (Providers.MembershipProvider.ValidateUser(userName, password))
            {
                // The Id comes from GetUser(string), which reads the authentication cache by name
                // rather than querying the user entities.
                userKey = GetUser(userName).Id.ToString();
            }

            return userKey;
        }

        /// <summary>
        /// Returns one ChangedMember per customer party on engagement activities of the configured
        /// types created on or after updatedSince. LastUpdated holds the creation time of that
        /// party's latest such activity. When the calling integration has no type names configured,
        /// or none of them match a type, the result is an empty array.
        /// </summary>
        [WebMethod]
        public virtual ChangedMember[] GetChangedMembers(string securityKey, DateTime updatedSince)
        {
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            // Keyed by party id, so a member on many activities appears only once in the result.
            Dictionary<Guid, ChangedMember> changedMembersResult = new Dictionary<Guid, ChangedMember>();
            // The supplied key is decrypted and compared with each system integration service's
            // SecurityKey to find the calling integration, whose settings choose the activity
            // types to report.
            string securityKeyValue = DefaultSettingsBusinessObject.Current.Decrypt(securityKey);
            IntegrationService integrationRecord = DefaultSettingsBusinessObject.Current.SystemIntegrationServices.Where(i => i.SecurityKey == securityKeyValue).FirstOrDefault();

            // This stays null when the integration lists no type names, and the check below then
            // skips the activity query entirely.
            List<Guid> engagementActivityTypes = null;
            if (!string.IsNullOrEmpty(integrationRecord.ChangedMemberActivityTypeNames))
            {
                // The names are split on commas and trimmed, so spaces after the commas are allowed.
                string[] types = integrationRecord.ChangedMemberActivityTypeNames.Split(',').Select(t => t.Trim()).ToArray();

                // Resolves the configured names to engagement activity type Ids. For example,
                // "Webinar, Post" becomes the names "Webinar" and "Post", and only types whose
                // belvidex_name matches one of them contribute Ids.
                QueryWrapper activityTypeQuery = new QueryWrapper(EngagementActivityTypeBusinessObject.CrmEntityTypeName);
                activityTypeQuery.AppendFilters("belvidex_name", types.ToList(), ConditionOperator.Equal, LogicalOperator.And);
                engagementActivityTypes = activityTypeQuery.Execute<EngagementActivityTypeBusinessObject>().Select(e => e.Id).ToList();
            }

            // An empty Id list means no configured name matched a type, so no activity query is
            // run.
            if (engagementActivityTypes != null && engagementActivityTypes.Count > 0)
            {
                QueryWrapper activityQuery = new QueryWrapper(EngagementActivityBusinessObject.CrmEntityTypeName);
                activityQuery.AppendFilters(belvidex_engagementactivity.Fields.belvidex_typeid, engagementActivityTypes, ConditionOperator.Equal, LogicalOperator.And);
                // The cutoff is inclusive: an activity created exactly at updatedSince is
                // reported. The DateTime is passed to the filter as its ToString text.
                activityQuery.AppendFilter(belvidex_engagementactivity.Fields.CreatedOn, updatedSince.ToString(), ConditionOperator.GreaterEqual, LogicalOperator.And);
                // Activities are read in pages of 1000, starting at page 1, until a page comes
                // back empty. For example, 2500 matching activities give pages of 1000, 1000 and
                // 500, and the empty fourth page ends the loop, so the query runs four times.
                activityQuery.Count = 1000;
                activityQuery.PageNumber = 1;

                EngagementActivityBusinessObject[] activities = activityQuery.Execute<EngagementActivityBusinessObject>();
                while (activities.Length > 0)
                {
                    foreach (EngagementActivityBusinessObject engagementActivity in activities)
                    {
                        // Activities with no customer parties add nothing to the result.
                        if (engagementActivity.customers != null)
                        {
                            foreach (DynamicEntity customer in engagementActivity.customers)
                            {
                                // Each customer entry is wrapped as an activity party so that its
                                // partyid can be read; parties without a partyid are skipped by
                                // the check below.
                                ActivityPartyBusinessObject partyEntity = DynamicEntityBusinessObject.Create<ActivityPartyBusinessObject>(customer);
                                // A party's entry is replaced by each later activity, so LastUpdated is
                                // the creation date of its latest one, whatever the order of the pages.
                                if (partyEntity.partyid != null && (!changedMembersResult.ContainsKey(partyEntity.partyid.Value) || changedMembersResult[partyEntity.partyid.Value].LastUpdated < engagementActivity.createdon))
                                {
                                    // An activity with no creation date still adds a member it has
                                    // not seen, with LastUpdated set to DateTime.MinValue.
                                    // Comparing an existing LastUpdated with a null createdon is
                                    // false, so such an activity never replaces an entry that is
                                    // already there.
                                    DateTime updateDate = DateTime.MinValue;
                                    if (engagementActivity.createdon != null)
                                    {
                                        updateDate = engagementActivity.createdon.Value;
                                    }
                                    changedMembersResult[partyEntity.partyid.Value] = new ChangedMember() { LastUpdated = updateDate, MemberKey = partyEntity.partyid.Value.ToString() };
                                }
                            }
                        }
                    }

                    // Moves to the next page; the loop condition stops on the first empty page.
                    activityQuery.PageNumber = activityQuery.PageNumber + 1;
                    activities = activityQuery.Execute<EngagementActivityBusinessObject>();
                }
            }

            // The array has one entry per distinct party, in the dictionary's enumeration order;
            // no sorting is done here.
            return changedMembersResult.Values.ToArray<ChangedMember>();
        }

        /// <summary>
        /// Lists the website users in one community group. groupKey must be Guid text, so malformed
        /// text makes the Guid constructor throw. groupType is not read.
        /// </summary>
        [WebMethod]
        public virtual GroupMember[] GetCommunityGroupMembers(string securityKey, string groupKey, string groupType)
        {
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            List<GroupMember> result = new List<GroupMember>();
            Guid groupId = new Guid(groupKey);
            // The group is looked up among the active community groups only; a key that belongs to
            // a security role, or to no group, gives an empty array.
            CmsUserRoleBusinessObject group = Groups.FirstOrDefault(g => g.Id == groupId);
            if (group == null)
            {
                return result.ToArray();
            }
            // Role membership is resolved by the group's display name, so the role provider must
            // know the group under that same name.
            string groupName = group.belvidex_name_displayvalue;
            string[] users = Providers.RoleProvider.GetUsersInRole(groupName);
            foreach (string user in users)
            {
                // Names the authentication cache cannot resolve are left out of the result.
                CmsUserBusinessObject websiteUser = GetUser(user);
                if (websiteUser != null)
                {
                    // startDate is always MinValue here, so the next line uses the user's
                    // CreatedDate whenever it has one, and MinValue when it is null.
                    DateTime startDate = DateTime.MinValue; // Website User doesn't give us this information
                    DateTime endDate = DateTime.MinValue; // Website User doesn't give us this information
                    DateTime sinceDate = websiteUser.CreatedDate != null && websiteUser.CreatedDate.Value > startDate ? websiteUser.CreatedDate.Value : startDate;
                    // Every member of the group gets the group's description display value as
                    // MemberRole.
                    result.Add(new GroupMember()
                    {
                        EndDate = endDate,
                        MemberKey = websiteUser.Id.ToString(),
                        SinceDate = sinceDate,
                        StartDate = startDate,
                        MemberRole = group.belvidex_description_displayvalue
                    });
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns one GroupInfo per active community group. GroupType carries the description
        /// display value, which the member methods also report as MemberRole.
        /// </summary>
        [WebMethod]
        public virtual GroupInfo[] GetCommunityGroups(string securityKey)
        {
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            List<GroupInfo> result = new List<GroupInfo>();
            foreach (CmsUserRoleBusinessObject group in Groups)
            {
                result.Add(new GroupInfo()
                {
                    GroupKey = group.Id.ToString(),
                    GroupName = group.belvidex_name_displayvalue,
                    GroupType = group.belvidex_description_displayvalue
                });
            }
            return result.ToArray();
        }

        /// <summary>
        /// info for an event
        /// </summary>
        /// <param name="securityKey"></param>
        /// <param name="eventKey">id of event to search for</param>
        /// <returns></returns>
        [WebMethod]
        public virtual EventInfo GetEventInfo(string securityKey, string eventKey)
        {
            // Returns null when no meeting, class or event has this key, because CreateEventInfo
            // maps a null event to null. Malformed key text throws while the Guid is being parsed.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            EventInformation theEvent = RetrieveEventByEventKey(eventKey);
            var result = CreateEventInfo(theEvent);

            return result;
        }

        /// <summary>
        /// info for registrants of an event
        /// </summary>
        /// <param name="securityKey"></param>
        /// <param name="eventKey">id of event to search for</param>
        /// <returns></returns>
        [WebMethod]
        public virtual EventRegistrant[] GetEventRegistrants(string securityKey, string eventKey)
        {
            // Returns registrants only for meetings and classes. Plain events and unknown keys
            // give an empty array, and malformed key text throws while the Guid is parsed.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            List<EventRegistrant> registrants = new List<EventRegistrant>();
            EventInformation theEvent = RetrieveEventByEventKey(eventKey);
            if (theEvent != null)
            {
                // The outer type test lets only meeting and class business objects through; the
                // casts below then pick which registration entity to query.
                if (theEvent.Event is MeetingBusinessObject || theEvent.Event is ClassBusinessObject)
                {
                    var theMeeting = theEvent.Event as MeetingBusinessObject;
                    if (theMeeting != null)
                    {
                        // Meeting registrations count when they are active, not waitlisted and
                        // linked to this meeting. Only the Id, contact and creation date columns
                        // are fetched, since those are all the EventRegistrant needs.
                        QueryWrapper query = new QueryWrapper(belvidex_meetingregistration.EntityLogicalName, DataRequestExecutionOption.Standard);
                        query.AppendFilter(belvidex_meetingregistration.Fields.statecode, "Active");
                        query.AppendFilter("belvidex_waitlisted", false);
                        query.AppendFilter("belvidex_meetingid", theMeeting.Id);
                        query.Columns = new string[] { belvidex_meetingregistration.Fields.belvidex_meetingregistrationid, belvidex_meetingregistration.Fields.belvidex_contactid, belvidex_meetingregistration.Fields.CreatedOn };

                        foreach (MeetingRegistrationBusinessObject registration in query.Execute<MeetingRegistrationBusinessObject>())
                        {
                            // Registrations without a contact or a creation date are skipped,
                            // because both fields of EventRegistrant come from them.
                            if (registration.belvidex_contactid != null && registration.createdon != null)
                            {
                                registrants.Add(new EventRegistrant() { MemberKey = registration.belvidex_contactid.Value.ToString(), RegistrationDate = registration.createdon.Value });
                            }
                        }
                    }
                    else
                    {
                        var theClass = theEvent.Event as ClassBusinessObject;
                        if (theClass != null)
                        {
                            // Class registrations count when they are not waitlisted, belong to
                            // this class and have one of the statuscode values in statii. They are
                            // ordered by waitlist number ascending, and that order carries into
                            // the returned array.
                            QueryWrapper query = new QueryWrapper(belvidex_classregistration.EntityLogicalName, DataRequestExecutionOption.Standard);
                            query.AppendFilter("belvidex_waitlisted", false);
                            query.AppendFilter("belvidex_classid", theClass.Id);
                            query.AppendOrder("belvidex_waitlistnumber", OrderType.Ascending);
                            List<int> statii = new List<int>();
                            statii.Add(533470002);
                            statii.Add(533470001);
                            query.AppendFilters("statuscode", statii, ConditionOperator.Equal, LogicalOperator.And);
                            query.Columns = new string[] { belvidex_classregistration.Fields.belvidex_classregistrationid, belvidex_classregistration.Fields.CreatedOn, belvidex_classregistration.Fields.belvidex_contactid };

                            foreach (ClassRegistrationBusinessObject registration in query.Execute<ClassRegistrationBusinessObject>())
                            {
                                if (registration.belvidex_contactid != null && registration.createdon != null)
                                {
                                    registrants.Add(new EventRegistrant() { MemberKey = registration.belvidex_contactid.Value.ToString(), RegistrationDate = registration.createdon.Value });
                                }
                            }
                        }
                    }
                }
            }
            return registrants.ToArray();
        }

        /// <summary>
        /// info for all current events
        /// </summary>
        /// <param name="securityKey"></param>
        /// <returns></returns>
        [WebMethod]
        public virtual EventListItem[] GetEvents(string securityKey)
        {
            // Returns every current class, then every current meeting, then every current event,
            // in that order. Nothing is de-duplicated across the three lists.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            List<EventListItem> result = new List<EventListItem>();

            List<EventInformation> theEvents = new List<EventInformation>();
            theEvents.AddRange(ClassInformation.RetrieveCurrentClassInformation());
            theEvents.AddRange(MeetingInformation.RetrieveCurrentMeetingInformation());
            theEvents.AddRange(EventInformation.RetrieveCurrentEventInformation());

            foreach (EventInformation theEvent in theEvents)
            {
                // Each item's dates are formatted as text by CreateEventListItem.
                result.Add(CreateEventListItem(securityKey, theEvent));
            }

            return result.ToArray();
        }

        [WebMethod]
        public virtual MemberInfo GetMemberInfo(string securityKey, string memberKey)
        {
            // Returns null when memberKey names no website user in any active identity
            // definition's entity. Malformed key text throws while the Guid is parsed.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            MemberInfo result = null;
            Guid userAccountId = new Guid(memberKey);
            // Looks the member up by Id through the user entities, not through the authentication
            // cache.
            CmsUserBusinessObject user = GetUser(userAccountId);
            if (user != null)
            {
                result = CreateMemberInfo(securityKey, user);
            }
            return result;
        }

        [WebMethod]
        public virtual string GetMemberKeyUsingEmail(string securityKey, string emailAddress)
        {
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            // If no user has this email, or no cached user matches the name, GetUser returns null
            // and the key is an empty string.
            var userName = Providers.MembershipProvider.GetUserNameByEmail(emailAddress);
            CmsUserBusinessObject user = GetUser(userName);
            return user != null ? user.Id.ToString() : string.Empty;
        }

        [WebMethod]
        public virtual GroupMember[] GetSecurityGroupMembers(string securityKey, string groupKey, string groupType)
        {
            // Lists the members of one security role. Malformed groupKey text throws while the
            // Guid is parsed.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            List<GroupMember> result = new List<GroupMember>();
            Guid groupId = new Guid(groupKey);
            // The role is looked up among active security roles only; an unknown groupKey gives an
            // empty array. groupType is not used.
            CmsUserRoleBusinessObject role = Roles.FirstOrDefault(r => r.Id == groupId);
            if (role == null)
            {
                return result.ToArray();
            }
            string groupName = role.belvidex_name_displayvalue;
            string[] users = Providers.RoleProvider.GetUsersInRole(groupName);
            foreach (string user in users)
            {
                CmsUserBusinessObject websiteUser = GetUser(user);
                if (websiteUser == null)
                {
                    continue;
                }
                // Unlike community group members, security role members always get EndDate
                // MaxValue and SinceDate MinValue, and CreatedDate is never used.
                result.Add(new GroupMember()
                {
                    EndDate = DateTime.MaxValue, // Website User doesn't give us this information
                    MemberKey = websiteUser.Id.ToString(),
                    SinceDate = DateTime.MinValue, // Website User doesn't give us this information
                    StartDate = DateTime.MinValue, // Website User doesn't give us this information
                    MemberRole = role.belvidex_description_displayvalue
                });
            }
            return result.ToArray();
        }

        [WebMethod]
        public virtual GroupInfo[] GetSecurityGroups(string securityKey)
        {
            // Gives the same shape as GetCommunityGroups, but built from the active security
            // roles.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            List<GroupInfo> result = new List<GroupInfo>();
            foreach (CmsUserRoleBusinessObject role in Roles)
            {
                result.Add(new GroupInfo()
                {
                    GroupKey = role.Id.ToString(),
                    GroupName = role.belvidex_name_displayvalue,
                    GroupType = role.belvidex_description_displayvalue
                });
            }
            return result.ToArray();
        }

        [WebMethod]
        public virtual DateTime GetServerTime(string securityKey)
        {
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");
            // Returns the server's local time, with DateTimeKind.Local. A caller can use it to
            // choose the updatedSince value it passes to GetChangedMembers.
            return DateTime.Now;
        }

        [WebMethod]
        public virtual string IssueAuthenticationToken(string securityKey, string memberKey)
        {
            // Returns an empty string unless memberKey parses as a Guid and names an existing
            // website user, so tokens are only issued for members that resolve.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            Guid memberId;
            string result = string.Empty;

            // The token is the member key and an expiry, encrypted with the same settings object
            // that decrypts security keys.
            if (Guid.TryParse(memberKey, out memberId) && GetUser(memberId) != null)
            {
                result = Token.CreateMemberToken(memberKey);
            }
            return result;
        }

        [WebMethod]
        public virtual string ValidateAuthenticationToken(string securityKey, string token)
        {
            // Returns the member key held in the token only when that member can still be found by
            // Id. A token for a user who no longer resolves therefore gives an empty string.
            Security.ValidateSecurityKey(securityKey, "The supplied securityKey is invalid");

            // Any failure while decrypting, such as a token that was not issued here, is swallowed
            // and gives an empty string, as does an expired token.
            try
            {
                string memberKey = Token.ValidateMemberToken(token);
                Guid memberId;
                if (Guid.TryParse(memberKey, out memberId) && GetUser(memberId) != null)
                {
                    return memberKey;
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Tries the key as a meeting, then as a class, then as a generic event, and the first
        /// non-null result wins. It returns null when none of the three lookups finds the Id.
        /// </summary>
        private EventInformation RetrieveEventByEventKey(string eventKey)
        {
            Guid eventId = new Guid(eventKey);
            EventInformation theEvent = MeetingInformation.RetrieveMeetingInformation(eventId);
            if (theEvent == null)
            {
                theEvent = ClassInformation.RetrieveClassInformation(eventId);
                if (theEvent == null)
                {
                    theEvent = EventInformation.RetrieveEventInformation(eventId);
                }
            }
            return theEvent;
        }
        /// <summary>
        /// Builds the groups from the given list that the user belongs to, with membership checked
        /// by user name and group name through the role provider. The role text is looked up first
        /// in the community groups and then in the security roles.
        /// </summary>
        private MemberGroup[] GetMemberGroups(GroupInfo[] groups, CmsUserBusinessObject user)
        {
            List<MemberGroup> result = new List<MemberGroup>();
            foreach (GroupInfo group in groups)
            {
                if (Providers.RoleProvider.IsUserInRole(user.UserName, group.GroupName))
                {
                    string memberRole = string.Empty;
                    Guid groupId = new Guid(group.GroupKey);
                    DateTime startDate = DateTime.MinValue;
                    DateTime endDate = DateTime.MinValue;
                    // Each access to Groups or Roles runs its query again, so each matching group
                    // costs up to three queries here: Groups once, then Roles twice.
                    if (Groups.FirstOrDefault(r => r.Id == groupId) != null)
                    {
                        memberRole = Groups.FirstOrDefault(r => r.Id == groupId).belvidex_description_displayvalue;
                    }
                    else if (Roles.FirstOrDefault(r => r.Id == groupId) != null)
                    {
                        memberRole = Roles.FirstOrDefault(r => r.Id == groupId).belvidex_description_displayvalue;
                        startDate = DateTime.MinValue; // We don't have this info in the site context
                        endDate = DateTime.MinValue; // We don't have this info in the site context
                    }

                    // startDate is MinValue on both branches, so SinceDate is the user's
                    // CreatedDate whenever it is set, and MinValue when it is null.
                    DateTime sinceDate = user.CreatedDate != null && user.CreatedDate.Value > startDate ? user.CreatedDate.Value : startDate;
                    result.Add(new MemberGroup()
                    {
                        EndDate = endDate,
                        GroupName = group.GroupName,
                        GroupKey = group.GroupKey,
                        GroupType = group.GroupType,
                        SinceDate = sinceDate,
                        StartDate = startDate,
                        MemberRole = memberRole
                    });
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// create the detailed information about a single member
        /// </summary>
        /// <param name="securityKey"></param>
        /// <param name="user">WebsiteUser that has the metadata</param>
        /// <returns></returns>
        protected virtual MemberInfo CreateMemberInfo(string securityKey, CmsUserBusinessObject user)
        {
            // Fills a MemberInfo from the website user and its CRM record. IsActive is always
            // true, and IsOrganization becomes true only for users backed by an account.
            MemberInfo result = new MemberInfo();

            result.IsActive = true;
            result.MemberKey = user.Id.ToString();
            result.EmailAddress = user.PrimaryEmailAddress;
            result.InformalName = user.FriendlyName;
            result.IsOrganization = false;

            CustomerBusinessObject theCustomer = null;
            // The user's CRM entity name picks the contact or account wrapper. For any other
            // entity theCustomer stays null, leaving Addresses, Phones, names and the website URL
            // unset while the groups are still filled.
            if (user.CrmEntityName == ContactBusinessObject.CrmEntityTypeName)
            {
                theCustomer = DynamicEntityBusinessObject.Create<ContactBusinessObject>(user.CrmEntity);
            }
            else if (user.CrmEntityName == AccountBusinessObject.CrmEntityTypeName)
            {
                theCustomer = DynamicEntityBusinessObject.Create<AccountBusinessObject>(user.CrmEntity);
                result.IsOrganization = true;
            }
            if (theCustomer != null)
            {
                Address primaryAddress = theCustomer.RetrievePrimaryAddress();
                Address alternateAddress = theCustomer.RetrieveSecondaryAddress();
                // Always two addresses: the primary one marked preferred for mail and the
                // secondary one marked preferred for billing.
                result.Addresses = new MemberAddress[] { CreateMemberAddress(securityKey, primaryAddress, true), CreateMemberAddress(securityKey, alternateAddress, false) };

                List<MemberPhone> phones = new List<MemberPhone>();
                // telephone1 is reported as WORK and telephone2 as HOME for every customer.
                // Entries are added even when the number is empty.
                phones.Add(new MemberPhone() { PhoneType = "WORK", PhoneNumber = theCustomer.telephone1_displayvalue });
                phones.Add(new MemberPhone() { PhoneType = "HOME", PhoneNumber = theCustomer.telephone2_displayvalue });

                if (theCustomer is ContactBusinessObject)
                {
                    // Only contacts add CELL and FAX entries, so a contact has four phone entries
                    // and an account has two.
                    phones.Add(new MemberPhone() { PhoneType = "CELL", PhoneNumber = ((ContactBusinessObject)theCustomer).mobilephone_displayvalue });
                    phones.Add(new MemberPhone() { PhoneType = "FAX", PhoneNumber = ((ContactBusinessObject)theCustomer).fax_displayvalue });

                    if (((ContactBusinessObject)theCustomer).birthdate != null)
                    {
                        result.DateOfBirth = ((ContactBusinessObject)theCustomer).birthdate.Value;
                    }
                    result.FirstName = ((ContactBusinessObject)theCustomer).firstname_displayvalue;
                    result.LastName = ((ContactBusinessObject)theCustomer).lastname_displayvalue;
                    result.MiddleName = ((ContactBusinessObject)theCustomer).middlename_displayvalue;
                    result.Prefix = ((ContactBusinessObject)theCustomer).belvidex_prefix_displayvalue;
                    result.Suffix = ((ContactBusinessObject)theCustomer).suffix_displayvalue;
                    result.Title = ((ContactBusinessObject)theCustomer).jobtitle_displayvalue;
                    // A contact reports its parent customer's display name and Id only when
                    // parentcustomerid is set.
                    if (((ContactBusinessObject)theCustomer).parentcustomerid != null)
                    {
                        result.OrganizationName = ((ContactBusinessObject)theCustomer).parentcustomerid_displayvalue;
                        result.ParentMemberKey = ((ContactBusinessObject)theCustomer).parentcustomerid.Value.ToString();
                    }
                }
                else if (theCustomer is AccountBusinessObject)
                {
                    // For an account, OrganizationName is the account's own primary field value,
                    // and ParentMemberKey comes from parentaccountid.
                    result.OrganizationName = theCustomer.PrimaryFieldValue;
                    if (((AccountBusinessObject)theCustomer).parentaccountid != null)
                    {
                        result.ParentMemberKey = ((AccountBusinessObject)theCustomer).parentaccountid.Value.ToString();
                    }
                }

                result.WebsiteUrl = theCustomer.websiteurl_displayvalue;
                result.Phones = phones.ToArray();
            }

            // Groups
            result.CommunityGroups = GetMemberGroups(GetCommunityGroups(securityKey), user);
            result.SecurityGroups = GetMemberGroups(GetSecurityGroups(securityKey), user);

            return result;
        }

        /// <summary>
        /// Create a member address from the common data structure
        /// </summary>
        /// <param name="securityKey"></param>
        /// <param name="address">Adddress</param>
        /// <param name="mailing">bool is mailing address</param>
        /// <returns></returns>
        protected virtual MemberAddress CreateMemberAddress(string securityKey, Address address, bool mailing)
        {
            // AddressKey is the customer record's Id text followed directly by AddressTypeName,
            // with no separator. Country and state become empty strings when the related record is
            // missing. Here the state uses belvidex_abbreviation, while CreateEventInfo uses its
            // display value.
            MemberAddress result = new MemberAddress()
            {
                AddressKey = string.Format("{0}{1}", address.Entity.Id.ToString(), address.AddressTypeName),
                AddressLine1 = address.Line1,
                AddressLine2 = address.Line2,
                AddressLine3 = address.Line3,
                AddressType = address.AddressTypeName,
                City = address.City,
                Country = address.Country != null ? address.Country.belvidex_isoalpha3code_displayvalue : string.Empty,
                IsPreferredMail = mailing,
                IsPreferredBill = !mailing,
                PostalCode = address.PostalCode,
                StateProvince = address.StateProvince != null ? address.StateProvince.belvidex_abbreviation : string.Empty
            };
            return result;
        }

        /// <summary>
        /// Create an event list item from the common data structure
        /// </summary>
        /// <param name="securityKey"></param>
        /// <param name="theEvent">EventInformation</param>
        /// <returns></returns>
        protected virtual EventListItem CreateEventListItem(string securityKey, EventInformation theEvent)
        {
            // The dates are plain text in the form "{date} ID: {zone id}". The date uses the
            // default DateTime.ToString, so its format follows the current culture, and the zone
            // is the platform context's time zone rather than anything stored on the event.
            EventListItem result = new EventListItem()
            {
                EventKey = theEvent.EventId.ToString(),
                Title = theEvent.Name,
                StartDate = string.Format("{0} ID: {1}", theEvent.BeginDate, Belvidex.Adapters.Platform.Core.PlatformContext.Current.GetTimeZone().Id),
                EndDate = string.Format("{0} ID: {1}", theEvent.EndDate, Belvidex.Adapters.Platform.Core.PlatformContext.Current.GetTimeZone().Id)
            };
            return result;
        }

        /// <summary>
        /// Create detailed event info from common data
        /// </summary>
        /// <param name="theEvent">EventInformation</param>
        /// <returns></returns>
        protected virtual EventInfo CreateEventInfo(EventInformation theEvent)
        {
            // A null event gives a null EventInfo; otherwise IsActive is always true.
            EventInfo result = null;
            if (theEvent != null)
            {
                result = new EventInfo();
                result.IsActive = true;
                // With a structured location address the address fields are filled. Without one,
                // the free-text location description goes into AddressLine1 and the other address
                // fields stay unset.
                if (theEvent.LocationAddress != null)
                {
                    result.AddressLine1 = theEvent.LocationAddress.Line1;
                    result.AddressLine2 = theEvent.LocationAddress.Line2;
                    result.AddressLine3 = theEvent.LocationAddress.Line3;
                    result.City = theEvent.LocationAddress.City;
                    if (theEvent.LocationAddress.StateProvince != null)
                    {
                        result.StateProvince = theEvent.LocationAddress.StateProvince.belvidex_abbreviation_displayvalue;
                    }
                    if (theEvent.LocationAddress.Country != null)
                    {
                        result.Country = theEvent.LocationAddress.Country.belvidex_isoalpha3code_displayvalue;
                    }
                    result.PostalCode = theEvent.LocationAddress.PostalCode;
                }
                else
                {
                    result.AddressLine1 = theEvent.LocationDescription;
                }
                result.Description = theEvent.Description;
                // A missing DetailsUrl gives an empty DetailUrl rather than the bare portal URL.
                result.DetailUrl = GetFullyQualifiedDetailUrl(theEvent.DetailsUrl);
                result.EndDate = string.Format("{0} ID: {1}", theEvent.EndDate, Belvidex.Adapters.Platform.Core.PlatformContext.Current.GetTimeZone().Id);
                result.EventKey = theEvent.EventId.ToString();
                result.EventType = theEvent.Event.EventType;
                result.StartDate = string.Format("{0} ID: {1}", theEvent.BeginDate, Belvidex.Adapters.Platform.Core.PlatformContext.Current.GetTimeZone().Id);
                result.Title = theEvent.Name;

                // Only meetings get a registration end date and a Functions list; for classes and
                // events Functions stays null.
                MeetingInformation theMeeting = theEvent as MeetingInformation;
                if (theMeeting != null)
                {
                    if (((MeetingBusinessObject)theMeeting.Event).belvidex_registrationenddate != null)
                    {
                        result.FinalRegistrationEndDate = ((MeetingBusinessObject)theMeeting.Event).belvidex_registrationenddate.Value;
                    }
                    List<EventFunction> functions = new List<EventFunction>();
                    // Each meeting activity becomes an EventFunction. Its EndDate stays a
                    // DateTime, unlike the event's text dates, and only class activities carry
                    // CECredits.
                    foreach (EventInformation activity in theMeeting.EventActivities)
                    {
                        EventFunction function = new EventFunction();
                        function.FunctionKey = activity.EventId.ToString();
                        function.Description = activity.Description;
                        function.EndDate = activity.EndDate;
                        function.FunctionType = activity.Event.EventType;
                        function.IsActive = true;
                        function.Title = activity.Name;
                        if (activity is ClassInformation)
                        {
                            function.CECredits = ((ClassInformation)activity).Credits;
                        }
                        functions.Add(function);
                    }
                    result.Functions = functions.ToArray();
                }
            }
            return result;
        }

        /// <summary>
        /// Add the base URL to the unqualified URL
        /// </summary>
        /// <param name="unqualifiedUrl">Unqualified URL</param>
        /// <returns>Fully qualified URL</returns>
        private static string GetFullyQualifiedDetailUrl(string unqualifiedUrl)
        {
            string result = "";
            if (!string.IsNullOrEmpty(unqualifiedUrl))
            {
                if (DefaultSettingsBusinessObject.Current.belvidex_portalurl_displayvalue.EndsWith("/") && unqualifiedUrl.StartsWith("/"))
                {
                    result = DefaultSettingsBusinessObject.Current.belvidex_portalurl_displayvalue + unqualifiedUrl.Substring(1);
                }
                else if (!DefaultSettingsBusinessObject.Current.belvidex_portalurl_displayvalue.EndsWith("/") && !unqualifiedUrl.StartsWith("/"))
                {
                    result = DefaultSettingsBusinessObject.Current.belvidex_portalurl_displayvalue + "/" + unqualifiedUrl;
                }
                else
                {
                    result = DefaultSettingsBusinessObject.Current.belvidex_portalurl_displayvalue + unqualifiedUrl;
                }
            }
            return result;
        }

        /// <summary>
        /// Retrieve the CmsUserBusinessObject based on user Id
        /// </summary>
        /// <param name="id">user Id guid</param>
        /// <returns>CmsUserBusinessObject</returns>
        protected virtual CmsUserBusinessObject GetUser(Guid id)
        {
            foreach (var userIdentityDefinition in WebsiteUsers.OrderByDescending(u => u.belvidex_userentity))
            {
                if (!string.IsNullOrEmpty(userIdentityDefinition.belvidex_userentity))
                {
                    TopLevelEntityMetadata meta = PlatformContext.Current.MetadataRequestHandler.RetrieveEntityMetadata(userIdentityDefinition.belvidex_userentity);
                    QueryWrapper query = new QueryWrapper(userIdentityDefinition.belvidex_userentity, DataRequestExecutionOption.Standard);
                    query.AppendFilter(meta.PrimaryKey, id);
                    CmsUserBusinessObject websiteUser = query.ExecuteFirstOrNull<CmsUserBusinessObject>();

                    if (websiteUser != null)
                    {
                        websiteUser.Initialize(userIdentityDefinition);
                        return websiteUser;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Retrieve the CmsUserBusinessObject search by user name
        /// </summary>
        /// <param name="userName">user name</param>
        /// <returns>CmsUserBusinessObject</returns>
        protected virtual CmsUserBusinessObject GetUser(string userName)
        {
            foreach (var userIdentityDefinition in WebsiteUsers)
            {
                List<CmsUserBusinessObject> users = AuthenticationCache.Current.RetrieveUsers(userName);
                if (users.Count > 0)
                {
                    return users[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Active user identity definitions, queried again on every get; GetUser(Guid) uses them to
        /// choose which entities to search.
        /// </summary>
        protected virtual List<CmsUserIdentityDefinitionBusinessObject> WebsiteUsers
        {
            get
            {
                QueryWrapper identityDefinitionsQuery = new QueryWrapper(CmsUserIdentityDefinitionBusinessObject.CrmEntityTypeName, DataRequestExecutionOption.Standard);
                identityDefinitionsQuery.AppendFilter(belvidex_cmsuseridentitydefinition.Fields.statecode, "Active");
                return identityDefinitionsQuery.Execute<CmsUserIdentityDefinitionBusinessObject>().ToList();
            }
        }

        /// <summary>
        /// Active community groups, queried again on every get, so callers that read this property
        /// several times run several queries.
        /// </summary>
        protected virtual List<CmsUserRoleBusinessObject> Groups
        {
            get
            {
                QueryWrapper groupQuery = new QueryWrapper(CmsUserRoleBusinessObject.CrmEntityTypeName);
                // Community groups and security roles share one entity and differ only in
                // belvidex_type; this value selects community groups.
                groupQuery.AppendFilter(belvidex_cmsuserrole.Fields.belvidex_type, (int)belvidex_cmsuserrole.belvidex_type_value.GROUP);
                groupQuery.AppendFilter(belvidex_cmsuserrole.Fields.statecode, "Active");
                return groupQuery.Execute<CmsUserRoleBusinessObject>().ToList();
            }
        }

        /// <summary>
        /// Active security roles, queried again on every get.
        /// </summary>
        protected virtual List<CmsUserRoleBusinessObject> Roles
        {
            get
            {
                QueryWrapper rolesQuery = new QueryWrapper(belvidex_cmsuserrole.EntityLogicalName);
                // This belvidex_type value selects security roles.
                rolesQuery.AppendFilter(belvidex_cmsuserrole.Fields.belvidex_type, (int)belvidex_cmsuserrole.belvidex_type_value.ROLE);
                rolesQuery.AppendFilter(belvidex_cmsuserrole.Fields.statecode, "Active");
                return rolesQuery.Execute<CmsUserRoleBusinessObject>().ToList();
            }
        }
        /// <summary>
        /// Keyed by the Id's default Guid text, which is lowercase with hyphens. Grouping by Id
        /// keeps only the first record for each Id, so duplicate rows cannot make ToDictionary
        /// throw.
        /// </summary>
        [Obsolete("Recommend using List<CmsUserRoleBusinessObject> Roles instead and key on Id to avoid case sensitive mismatches.")]
        protected virtual Dictionary<string, CmsUserIdentityDefinitionBusinessObject> CachedWebsiteUserRoles
        {
            get
            {
                return WebsiteUsers.GroupBy(r => r.Id).ToDictionary(r => r.Key.ToString(), r => r.First());
            }
        }

        /// <summary>
        /// Same keying as above, built from the community groups.
        /// </summary>
        [Obsolete("Recommend using List<CmsUserRoleBusinessObject> Roles instead and key on Id to avoid case sensitive mismatches.")]
        protected virtual Dictionary<string, CmsUserRoleBusinessObject> CachedGroups
        {
            get
            {
                return Groups.GroupBy(r => r.Id).ToDictionary(r => r.Key.ToString(), r => r.First());
            }
        }
        /// <summary>
        /// Same keying as above, built from the security roles.
        /// </summary>
        [Obsolete("Recommend using List<CmsUserRoleBusinessObject> Roles instead and key on Id to avoid case sensitive mismatches.")]
        protected virtual Dictionary<string, CmsUserRoleBusinessObject> CachedRoles
        {
            get
            {
                return Roles.GroupBy(r => r.Id).ToDictionary(r => r.Key.ToString(), r => r.First());
            }
        }
    }

}
