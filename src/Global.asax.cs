using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Routing;
using System.Web.Http;
using System.Web.Mvc;

using Belvidex.Components.Crm.Integration;
using Belvidex.Components.Crm.Web;
using Belvidex.Adapters.Platform.Core.CacheReader;

namespace Belvidex.Applications.Crm.Api
{		
	public class Global : System.Web.HttpApplication
	{
 
		protected void Application_Start(object sender, EventArgs e)
		{
      GlobalConfiguration.Configure(WebApiConfig.Register);
      AreaRegistration.RegisterAllAreas();

      // Make sure the cache is primed - this will avoid slowness on the first page load
      DynamicEntityCacheSpecification.PreCache();
		}
		
		protected void Session_Start(object sender, EventArgs e)
		{		
			// Fires when the session is started			
		}

    protected void Application_BeginRequest(object sender, EventArgs e)
    {
      Application["baseUrl"] = Request.Url.Scheme + "://" + Request.Url.Authority + Request.ApplicationPath.TrimEnd('/');
    }

    protected void Application_AuthenticateRequest(object sender, EventArgs e)
		{		
		}
		
		protected void Application_Error(object sender, EventArgs e)
		{
		}

		protected void Session_End(object sender, EventArgs e)
		{
		}
    /// <summary>
    /// Fetch ping.aspx to ensure web application remains warmed up.
    /// Prevents application pool being restarted after cycling due to inactivity.
    /// </summary>
    protected void Application_End(object sender, EventArgs e)
    {
      using (var client = new System.Net.WebClient())
      {
        var webAddress = "Ping.aspx";
        // Null when no request has arrived since start; then no ping is sent.
        var baseUrl = Application["baseUrl"] as string;

        if (!string.IsNullOrEmpty(baseUrl))
        {
          webAddress = baseUrl + "/" + webAddress;
          client.DownloadString(webAddress);
        }
      }
    }
	}
}
