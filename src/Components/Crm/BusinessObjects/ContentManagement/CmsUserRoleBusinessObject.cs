/*
 * Wraps role and group records and the membership records that tie a user to one of them. A
 * membership holds the two ids, the user's in belvidex_userid and the role's in
 * belvidex_cmsuserroleid.
 */
using System;

namespace Belvidex.Components.Crm.BusinessObjects.ContentManagement
{
    /// <summary>
    /// A security role or a community group, told apart by belvidex_type.
    /// </summary>
    public class CmsUserRoleBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = Model.belvidex_cmsuserrole.EntityLogicalName;

        public string belvidex_name_displayvalue
        {
            get { return Text("belvidex_name"); }
        }

        public string belvidex_description_displayvalue
        {
            get { return Text("belvidex_description"); }
        }

        public int? belvidex_type
        {
            // The stored option value, to compare with belvidex_cmsuserrole.belvidex_type_value
            // ROLE or GROUP; belvidex_type_displayvalue gives its label instead.
            get { return Value<int>("belvidex_type"); }
        }

        public string belvidex_type_displayvalue
        {
            get { return Text("belvidex_type"); }
        }
    }

    /// <summary>
    /// A user's membership of a role or group.
    /// </summary>
    public class CmsUserRoleMembershipBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = "belvidex_cmsuserrolemembership";

        public Guid? belvidex_userid
        {
            get { return Value<Guid>("belvidex_userid"); }
        }

        public Guid? belvidex_cmsuserroleid
        {
            get { return Value<Guid>("belvidex_cmsuserroleid"); }
        }
    }
}
