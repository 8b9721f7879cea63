/*
 * Maps attribute routes first, then the fallback route api/v1.0/{controller}/{id}, where id is
 * optional.
 */
using System.Web.Http;

namespace Belvidex.Applications.Crm.Api
{
  public static class WebApiConfig
  {
    public static void Register(HttpConfiguration config)
    {           
      // Web API routes
      config.MapHttpAttributeRoutes();

      config.Routes.MapHttpRoute(
          name: "DefaultApi",
          routeTemplate: "api/v1.0/{controller}/{id}",
          defaults: new { id = RouteParameter.Optional }
      );
    }
  }
}
