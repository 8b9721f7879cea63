/*
 * Answers role membership by role name only, joining AuthorizationCache's memberships with
 * AuthenticationCache's users; every other operation throws NotSupportedException.
 */
using System;
using System.Linq;

namespace Belvidex.Components.Crm.Web.Authentication
{
    /// <summary>
    /// Answers by name which users are in the CRM's roles and groups.
    /// </summary>
    public class RoleProvider : System.Web.Security.RoleProvider
    {
        public override string ApplicationName { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        /// <summary>
        /// Maps each member id to a user by record id. Ids with no user under any active definition
        /// are dropped, so there can be fewer names than ids.
        /// </summary>
        public override string[] GetUsersInRole(string roleName)
        {
            return AuthorizationCache.Current.RetrieveUsersInRole(roleName).Select(AuthenticationCache.Current.RetrieveUserById)
                .Where(user => null != user).Select(user => user.UserName).ToArray();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            // The member ids are computed once; the user is in the role if any user with this
            // name, from any definition, has one of them.
            var userIds = AuthorizationCache.Current.RetrieveUsersInRole(roleName);
            return AuthenticationCache.Current.RetrieveUsers(username).Any(user => userIds.Contains(user.Id));
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override void CreateRole(string roleName) { throw new NotSupportedException(); }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) { throw new NotSupportedException(); }
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }
        public override string[] GetAllRoles() { throw new NotSupportedException(); }
        /// <summary>
        /// Throws like the other operations, so only name-based checks through IsUserInRole and
        /// GetUsersInRole work.
        /// </summary>
        public override string[] GetRolesForUser(string username) { throw new NotSupportedException(); }
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override bool RoleExists(string roleName) { throw new NotSupportedException(); }
    }
}
