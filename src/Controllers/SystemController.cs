/*
 * Exposes Web API endpoints for authentication, membership users and membership roles. Each action
 * runs the security key check before any lookup. User data comes from the authentication cache,
 * and role data from the authorization cache. AuthenticationController.GetUser(Guid) resolves a
 * user id by querying each configured user entity, and MembershipRoleController reuses it to turn
 * role member ids into users. GetChangedMembers builds a list of changed people from engagement
 * activities instead of from the user caches, keeping one entry per party.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.UI;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.BusinessObjects.Activities;
using Belvidex.Components.Crm.BusinessObjects.Administration;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement;
using Belvidex.Components.Crm.Integration;
using Belvidex.Components.Crm.Web.Authentication;

namespace Belvidex.Applications.Crm.Api.Controllers
{
    public class SystemController : ApiController
    {
    }

    public class AuthenticationController : ApiController
    {
        public virtual Guid AuthenticateUser(string userName, string password)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            // Returns the user's Id when the membership provider accepts the credentials, and
            // Guid.Empty when it does not. The Id comes from a separate lookup by name after the
            // credential check.
            return System.Web.Security.Membership.Provider.ValidateUser(userName, password) ? GetUser(userName).Id : Guid.Empty;
        }

        public virtual string GetToken(Guid membershipUserId)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            // The token is built from the id's string form, so ValidateToken can parse it back to
            // the same Guid. An unknown id gets an empty string.
            return GetUser(membershipUserId) != null ? Token.CreateMemberToken(membershipUserId.ToString()) : string.Empty;
        }

        public virtual Guid ValidateToken(string token)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            // Any exception while validating or parsing the token is swallowed and yields
            // Guid.Empty, the same result as a token whose Guid matches no user.
            try
            {
                var decryptedToken = Token.ValidateMemberToken(token);
                Guid decryptedMembershipUserId;
                if (Guid.TryParse(decryptedToken, out decryptedMembershipUserId))
                {
                    if (GetUser(decryptedMembershipUserId) != null)
                    {
                        return new Guid(decryptedToken);
                    }
                }
            }
            catch
            {
            }

            return Guid.Empty;
        }

		public static CmsUserBusinessObject GetUser(string userName)
		{
			var user = AuthenticationCache.Current.RetrieveUsers(userName);

			// When several users share the name only the first is returned; when none match the
			// result is null.
			return (user.Count > 0) ? user[0] : null;
		}

		public static CmsUserBusinessObject GetUser(Guid id)
		{
			// Each active identity definition names an entity that holds users. Definitions are
			// tried in descending order of that name, and the first entity whose primary key
			// equals id supplies the user, so this order decides which entity answers.
			foreach (var userIdentityDefinition in AuthenticationCache.Current.ActiveCmsUserIdentityDefinitions.OrderByDescending(u => u.belvidex_userentity))
			{
				// A definition without an entity name cannot be queried and is skipped.
				if (!string.IsNullOrEmpty(userIdentityDefinition.belvidex_userentity))
				{
					var entityMetadata = PlatformContext.Current.MetadataRequestHandler.RetrieveEntityMetadata(userIdentityDefinition.belvidex_userentity);
					var q = new QueryWrapper(userIdentityDefinition.belvidex_userentity);
					q.AppendFilter(entityMetadata.PrimaryKey, id);

					var user = q.ExecuteFirstOrNull<CmsUserBusinessObject>();

					if (null != user)
					{
						// Before being returned, the user is bound to the definition it was found
						// under.
						user.Initialize(userIdentityDefinition);
						return user;
					}
				}
			}

			return null;
		}
	}

	public class MembershipUserController : ApiController
    {
        public virtual IEnumerable<Model.MembershipUser> Get(int pageSize, int pageIndex)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            var membershipUsers = new List<Model.MembershipUser>();
			// Paging is zero-based over the cached users: pageSize 20 and pageIndex 1 return users
			// 21 to 40.
			foreach (var user in AuthenticationCache.Current.CurrentCmsUsers.Skip(pageSize * pageIndex).Take(pageSize))
            {
                membershipUsers.Add(Model.MembershipUser.RetrieveUserDetails(user));
            }

            return membershipUsers;
        }

        public virtual Model.MembershipUser Get(string userName)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            var membershipUser = AuthenticationCache.Current.RetrieveUser(userName);

            if (membershipUser != null)
            {
                return Model.MembershipUser.RetrieveUserDetails(membershipUser);
            }

            return null;
        }

        public virtual Model.MembershipUser Get(Guid id)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            var membershipUser = AuthenticationCache.Current.RetrieveUserById(id);

            if (membershipUser != null)
            {
                return Model.MembershipUser.RetrieveUserDetails(membershipUser);
            }

            return null;
        }

        public virtual IEnumerable<Model.ChangedMembershipUser> GetChangedMembers(DateTime updatedSince, int pageSize, int pageIndex)
        {
            // The key check returns the calling service. Only a MembershipApiService carries
            // activity type names, so any other service, or an empty setting, leaves typeIds null
            // and the method returns an empty result.
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid") as MembershipApiService;

			var personIds = new Dictionary<Guid, Model.ChangedMembershipUser>();
			List<Guid> typeIds = null;

			if (null != service && !string.IsNullOrEmpty(service.ChangedMemberActivityTypeNames))
			{
				// The setting is a comma-separated list of type names, each trimmed. For example,
				// "Login, Profile Update" becomes two names matched with In.
				var changedMemberActivityTypeNames = service.ChangedMemberActivityTypeNames.Split(',').Select(n => n.Trim());

				var activityTypesQuery = new QueryWrapper("belvidex_engagementactivitytype");
				activityTypesQuery.AppendFilters("belvidex_name", changedMemberActivityTypeNames.ToList(), ConditionOperator.In, LogicalOperator.And);
				typeIds = activityTypesQuery.Execute<EngagementActivityTypeBusinessObject>().Select(e => e.Id).ToList();
			}

			if (null != typeIds && typeIds.Count > 0)
			{

                var activitesQuery = new QueryWrapper("belvidex_engagementactivity");
                activitesQuery.AppendFilters("belvidex_typeid", typeIds, ConditionOperator.In, LogicalOperator.And);
                // Activities of those types created on or after updatedSince are read 1000 at a
                // time from page 1 until a page comes back empty.
                activitesQuery.AppendFilter("createdon", updatedSince.ToString(), ConditionOperator.OnOrAfter, LogicalOperator.And);
                activitesQuery.Count = 1000;
                activitesQuery.PageNumber = 1;

                var activities = activitesQuery.Execute<EngagementActivityBusinessObject>();
                while (activities.Length != 0)
                {
                    foreach (var activity in activities)
                    {
                        if (activity.customers != null)
                        {
                            foreach (var customer in activity.customers)
                            {
                                var customerParty =
                                    DynamicEntityBusinessObject.Create<ActivityPartyBusinessObject>(
                                        customer);

                                if (null != customerParty.partyid)
                                {
                                    // Each party keeps the latest activity date seen: activities
                                    // at 10:00 and 12:00 for one party leave LastChanged at 12:00
                                    // whatever their order. A null createdon never replaces an
                                    // entry because the lifted comparison is false, but a first
                                    // entry with a null createdon is stored as DateTime.MinValue.
                                    if (!personIds.ContainsKey(customerParty.partyid.Value) || personIds[customerParty.partyid.Value].LastChanged < activity.createdon)
                                    {
                                        var lastChanged = DateTime.MinValue;

                                        if (null != activity.createdon)
                                        {
                                            lastChanged = activity.createdon.Value;
                                        }

                                        personIds[customerParty.partyid.Value] =
                                            new Model.ChangedMembershipUser
                                            {
                                                LastChanged = lastChanged,
                                                Id = customerParty.partyid.Value
                                            };
                                    }
                                }
                            }
                        }
                    }

                    activitesQuery.PageNumber = activitesQuery.PageNumber + 1;
                    activities = activitesQuery.Execute<EngagementActivityBusinessObject>();
                }
            }

			// Paging is applied to the collected parties after all activity pages are read, not to
			// the activities themselves.
			return personIds.Values.Skip(pageSize * pageIndex).Take(pageSize).ToArray();
        }
    }

    public class MembershipRoleController : ApiController
    {
        public IEnumerable<Model.MembershipRole> Get()
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            var roles = new List<Model.MembershipRole>();
            foreach (var userRole in AuthorizationCache.Current.ActiveCmsUserRoles)
            {
                // Name takes the role's name display value and Type its description display value.
                roles.Add(new Model.MembershipRole
                {
                    Name = userRole.belvidex_name_displayvalue,
                    Id = userRole.Id,
                    Type = userRole.belvidex_description_displayvalue
                });
            }

            return roles;
        }

        public Model.MembershipRole Get(Guid id)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            // Only active roles are searched, so an unknown or inactive id gives null.
            var userRole = AuthorizationCache.Current.ActiveCmsUserRoles.FirstOrDefault(r => r.Id == id);

            if (null == userRole)
            {
                return null;
            }

            return new Model.MembershipRole
            {
                Name = userRole.belvidex_name_displayvalue,
                Id = userRole.Id,
                Type = userRole.belvidex_description_displayvalue
            };
        }

        public IEnumerable<Model.MembershipUser> GetUsersInRole(Guid id, int pageSize, int pageIndex)
        {
            var service = Security.ValidateSecurityKey("The supplied securityKey is invalid");

            var users = new List<Model.MembershipUser>();

            var role = AuthorizationCache.Current.ActiveCmsUserRoles.FirstOrDefault(r => r.Id == id);

            // Members are looked up by the role's name, so a role without a name returns no users.
            // Each page of member ids is resolved to a user through
            // AuthenticationController.GetUser.
            if (null != role && !string.IsNullOrEmpty(role.belvidex_name_displayvalue))
            {
                foreach (var roleMembershipUserId in AuthorizationCache.Current.RetrieveUsersInRole(role.belvidex_name_displayvalue).Skip(pageSize * pageIndex).Take(pageSize))
                {
                    var roleMembershipUser = AuthenticationController.GetUser(roleMembershipUserId);
                    users.Add(Model.MembershipUser.RetrieveUserDetails(roleMembershipUser));
                }
            }

            return users;
        }
    }
}
