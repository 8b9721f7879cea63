namespace Belvidex.Components.Crm.BusinessObjects.Administration
{
    /// <summary>
    /// A service configuration: the service class it builds (belvidex_servicetype) and that service's
    /// settings as XML (belvidex_settings).
    /// </summary>
    public class ServiceConfigurationBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = Model.belvidex_serviceconfiguration.EntityLogicalName;

        public string belvidex_servicetype
        {
            get { return Text("belvidex_servicetype"); }
        }

        public string belvidex_settings
        {
            get { return Text("belvidex_settings"); }
        }
    }
}
