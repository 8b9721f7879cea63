/*
 * Defines the role, changed-member and user shapes that the API returns. RetrieveUserDetails
 * copies a cached CMS user's identity fields and custom attributes. It then uses RetrieveRoles
 * twice to split the user's roles from the authorization cache into groups and roles by their type
 * option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.Web.Authentication;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement;
using belvidex_cmsuserrole = Belvidex.Components.Crm.BusinessObjects.ContentManagement.Model.belvidex_cmsuserrole;

namespace Belvidex.Applications.Crm.Api.Model
{
	public class MembershipRole
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public Guid Id { get; set; }

		public string Type { get; set; }
	}

	public class ChangedMembershipUser
	{
		public Guid Id { get; set; }

		public DateTime LastChanged { get; set; }
	}

	public class MembershipUser
	{
		public string PrimaryEmailAddress { get; set; }

		public string FriendlyName { get; set; }

		public string UserName { get; set; }

		public Guid Id { get; set; }

		public IEnumerable<MembershipRole> UserGroups { get; set; }

		public IEnumerable<MembershipRole> UserRoles { get; set; }

		public Dictionary<string, string> CustomAttributes { get; set; }

		public static MembershipUser RetrieveUserDetails(CmsUserBusinessObject user)
		{
			var membershipUserDetails = new MembershipUser
			{
				Id = user.Id,
				UserName = user.UserName,
				FriendlyName = user.FriendlyName,
				PrimaryEmailAddress = user.PrimaryEmailAddress,
				CustomAttributes = user.EvaluateCustomAttributes(),
				UserGroups = RetrieveRoles(user, belvidex_cmsuserrole.belvidex_type_value.GROUP)
			};

			// Groups and roles come from separate RetrieveRoles calls. Each call reads all of the
			// user's roles and keeps only one type.
			var roles = new List<MembershipRole>();
			roles.AddRange(RetrieveRoles(user, belvidex_cmsuserrole.belvidex_type_value.ROLE));
			membershipUserDetails.UserRoles = roles.ToArray();

			return membershipUserDetails;
		}

		protected static List<MembershipRole> RetrieveRoles(CmsUserBusinessObject user, belvidex_cmsuserrole.belvidex_type_value type)
		{
			var roles = new List<MembershipRole>();

			var userRoles = AuthorizationCache.Current.RetrieveUserRoles(user);

			foreach (var role in userRoles)
			{
				var cmsUserRole = AuthorizationCache.Current.RetrieveUserRole(role);

				// A role with no type set lands in neither list. Otherwise its option value is
				// compared with the enum's integer value.
				if (null != cmsUserRole.belvidex_type
					&& cmsUserRole.belvidex_type.Value == (int) type)
				{
					roles.Add(new MembershipRole
					{
						Id = cmsUserRole.Id,
						Name = cmsUserRole.belvidex_name_displayvalue,
						Description = cmsUserRole.belvidex_description_displayvalue,
						Type = cmsUserRole.belvidex_type_displayvalue
					});
				}
			}

			return roles;
		}
	}
}
