using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Belvidex.Components.Crm.BusinessObjects.Administration;
using Belvidex.Components.Crm.Web;

namespace Belvidex.Applications.Crm.Api
{
  /// <summary>
  /// Application_End fetches this page; it has no content beyond what PortalPage loads.
  /// </summary>
  public class Ping : PortalPage
  {
    protected void Page_Load(object sender, EventArgs e)
    {
    }
  }
}
