namespace Belvidex.Components.Crm.BusinessObjects.ContentManagement
{
    /// <summary>
    /// Names the entity whose records are users, and which of its attributes hold the user name,
    /// password and e-mail address, and the custom attributes given with a user (comma separated).
    /// </summary>
    public class CmsUserIdentityDefinitionBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = Model.belvidex_cmsuseridentitydefinition.EntityLogicalName;

        public string belvidex_userentity
        {
            get { return Text("belvidex_userentity"); }
        }

        public string belvidex_usernameattribute
        {
            get { return Text("belvidex_usernameattribute"); }
        }

        public string belvidex_passwordattribute
        {
            get { return Text("belvidex_passwordattribute"); }
        }

        public string belvidex_emailattribute
        {
            get { return Text("belvidex_emailattribute"); }
        }

        public string belvidex_customattributes
        {
            get { return Text("belvidex_customattributes"); }
        }
    }
}
