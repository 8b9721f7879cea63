/*
 * Answers role questions from two record types: the active roles, queried again on each read of
 * ActiveCmsUserRoles, and membership records that link a user id to a role id. Each lookup goes
 * through the active list, so only active roles count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement.Model;

namespace Belvidex.Components.Crm.Web.Authentication
{
    /// <summary>
    /// Finds roles and groups and their members.
    /// </summary>
    public class AuthorizationCache
    {
        private static readonly AuthorizationCache current = new AuthorizationCache();

        public static AuthorizationCache Current
        {
            get { return current; }
        }

        public IEnumerable<CmsUserRoleBusinessObject> ActiveCmsUserRoles
        {
            get
            {
                var query = new QueryWrapper(CmsUserRoleBusinessObject.CrmEntityTypeName);
                query.AppendFilter(belvidex_cmsuserrole.Fields.statecode, "Active");
                return query.Execute<CmsUserRoleBusinessObject>();
            }
        }

        /// <summary>
        /// The ids of the active roles and groups that the user is a member of.
        /// </summary>
        public IEnumerable<Guid> RetrieveUserRoles(CmsUserBusinessObject user)
        {
            // First collects the role ids from the user's memberships, then keeps those that
            // belong to an active role; memberships in roles A and B with only A active give A.
            var roleIds = Memberships("belvidex_userid", user.Id).Select(m => m.belvidex_cmsuserroleid).ToList();
            return ActiveCmsUserRoles.Select(r => r.Id).Where(id => roleIds.Contains(id)).ToList();
        }

        public CmsUserRoleBusinessObject RetrieveUserRole(Guid roleId)
        {
            return ActiveCmsUserRoles.FirstOrDefault(r => r.Id == roleId);
        }

        /// <summary>
        /// The ids of the members of the active roles and groups with this name.
        /// </summary>
        public IEnumerable<Guid> RetrieveUsersInRole(string roleName)
        {
            // Several active roles may share a name, so members of each are merged. Memberships
            // without a user are skipped, and duplicate user ids are removed.
            return ActiveCmsUserRoles.Where(r => r.belvidex_name_displayvalue == roleName)
                .SelectMany(r => Memberships("belvidex_cmsuserroleid", r.Id))
                .Where(m => null != m.belvidex_userid).Select(m => m.belvidex_userid.Value).Distinct().ToList();
        }

        /// <summary>
        /// Finds membership records whose given field, the user id or the role id, equals this id.
        /// </summary>
        private static CmsUserRoleMembershipBusinessObject[] Memberships(string field, Guid id)
        {
            var query = new QueryWrapper(CmsUserRoleMembershipBusinessObject.CrmEntityTypeName);
            query.AppendFilter(field, id);
            return query.Execute<CmsUserRoleMembershipBusinessObject>();
        }
    }
}
