namespace Belvidex.Components.Crm.Web
{
    /// <summary>
    /// The base of the application's pages.
    /// </summary>
    public class PortalPage : System.Web.UI.Page
    {
    }
}
