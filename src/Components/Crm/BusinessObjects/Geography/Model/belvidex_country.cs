/*
 * Two lookup targets of an address, each with its logical name and a text field read by display
 * value first.
 */
namespace Belvidex.Components.Crm.BusinessObjects.Geography.Model
{
    public class belvidex_country : DynamicEntityBusinessObject
    {
        public const string EntityLogicalName = "belvidex_country";

        public string belvidex_isoalpha3code_displayvalue
        {
            get { return Text("belvidex_isoalpha3code"); }
        }
    }

    public class belvidex_stateprovince : DynamicEntityBusinessObject
    {
        public const string EntityLogicalName = "belvidex_stateprovince";

        public string belvidex_abbreviation
        {
            get { return Text("belvidex_abbreviation"); }
        }

        /// <summary>
        /// Reads the same attribute as belvidex_abbreviation, so both properties return the same
        /// text.
        /// </summary>
        public string belvidex_abbreviation_displayvalue
        {
            get { return Text("belvidex_abbreviation"); }
        }
    }
}
