namespace Belvidex.Components.Crm.BusinessObjects.Integration
{
    /// <summary>
    /// A notification that an outside system sends to the integration services.
    /// </summary>
    public abstract class ExternalTriggeredIntegrationNotification
    {
    }
}
