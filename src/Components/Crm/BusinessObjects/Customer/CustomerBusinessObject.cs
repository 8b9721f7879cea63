/*
 * Wraps contact and account records. The shared base gives phone and website display values and
 * builds address views from the record's attribute prefixes. Contact adds name parts, job, phones,
 * birth date and parent customer, and Account adds its parent account.
 */
using System;
using Belvidex.Components.Crm.BusinessObjects.Geography;

namespace Belvidex.Components.Crm.BusinessObjects.Customer
{
    /// <summary>
    /// A contact or account: its addresses, phones and website.
    /// </summary>
    public class CustomerBusinessObject : DynamicEntityBusinessObject
    {
        public string telephone1_displayvalue
        {
            get { return Text("telephone1"); }
        }

        public string telephone2_displayvalue
        {
            get { return Text("telephone2"); }
        }

        public string websiteurl_displayvalue
        {
            get { return Text("websiteurl"); }
        }

        /// <summary>
        /// Passes the record, the attribute prefix and a label to Address; a new Address is
        /// returned even when the record has no address1 attributes, unlike the null check in
        /// EventInformation.
        /// </summary>
        public Address RetrievePrimaryAddress()
        {
            return new Address(CrmEntity, "address1", "Primary");
        }

        /// <summary>
        /// The same as the primary address, using the address2 attributes under the label
        /// Secondary.
        /// </summary>
        public Address RetrieveSecondaryAddress()
        {
            return new Address(CrmEntity, "address2", "Secondary");
        }
    }

    public class ContactBusinessObject : CustomerBusinessObject
    {
        public const string CrmEntityTypeName = "contact";

        public string firstname_displayvalue
        {
            get { return Text("firstname"); }
        }

        public string middlename_displayvalue
        {
            get { return Text("middlename"); }
        }

        public string lastname_displayvalue
        {
            get { return Text("lastname"); }
        }

        public string belvidex_prefix_displayvalue
        {
            get { return Text("belvidex_prefix"); }
        }

        public string suffix_displayvalue
        {
            get { return Text("suffix"); }
        }

        public string jobtitle_displayvalue
        {
            get { return Text("jobtitle"); }
        }

        public string mobilephone_displayvalue
        {
            get { return Text("mobilephone"); }
        }

        public string fax_displayvalue
        {
            get { return Text("fax"); }
        }

        public DateTime? birthdate
        {
            get { return Value<DateTime>("birthdate"); }
        }

        /// <summary>
        /// The id of the parent customer; parentcustomerid_displayvalue reads the same attribute's
        /// display value, such as the parent's name, instead.
        /// </summary>
        public Guid? parentcustomerid
        {
            get { return Value<Guid>("parentcustomerid"); }
        }

        public string parentcustomerid_displayvalue
        {
            get { return Text("parentcustomerid"); }
        }
    }

    public class AccountBusinessObject : CustomerBusinessObject
    {
        public const string CrmEntityTypeName = "account";

        /// <summary>
        /// The id of the parent account, or null when the record has none.
        /// </summary>
        public Guid? parentaccountid
        {
            get { return Value<Guid>("parentaccountid"); }
        }
    }
}
