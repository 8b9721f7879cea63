/*
 * Wraps a CRM user record as a membership user of the configured provider, keeping the record as
 * UserEntity.
 */
using System;
using System.Web.Security;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement;

namespace Belvidex.Components.Crm.Web.Authentication
{
    /// <summary>
    /// A membership user over a CRM user record.
    /// </summary>
    public class CrmMembershipUser : MembershipUser
    {
        /// <summary>
        /// The record id is the provider user key. The user is approved and not locked out. A
        /// missing creation date and every activity, password and lockout date become
        /// DateTime.MinValue.
        /// </summary>
        public CrmMembershipUser(CmsUserBusinessObject user)
            : base(Membership.Provider.Name, user.UserName, user.Id, user.PrimaryEmailAddress, null, null, true, false,
                user.CreatedDate ?? DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue)
        {
            UserEntity = user.CrmEntity;
        }

        public DynamicEntity UserEntity { get; private set; }
    }
}
