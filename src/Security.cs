using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.BusinessObjects.Administration;
using Belvidex.Components.Crm.Integration;
using System.Web.Services.Protocols;
using System.ServiceModel.Activation;
using System.Web.Http;
using System.ServiceModel.Dispatcher;

namespace Belvidex.Applications.Crm.Api
{
  /// <summary>
  /// Checks the BelvidexSecurityKey header against cached ApiService configurations.
  /// </summary>
  public class Security
  {
    /// <summary>
    /// Caching for the ApiServices to avoid the db retrieval for every iteration fire.
    /// Very lightweight as it should only contain the amount of ApiServices enabled for this server.
    /// </summary>
    private static ConcurrentDictionary<string, ApiService> apiServices = new ConcurrentDictionary<string, ApiService>();

    /// <summary>
    /// Ensures the request has the correct security key that matches a configured ApiService and that the path 
    /// being accessed is within the ApiService's AccessPath.
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    /// <exception cref="UnauthorizedAccessException"></exception>
    public static ApiService ValidateSecurityKey(string message)
    {      
      // If neither context supplies a key, path stays "/" and is refused even when a service
      // matches.
      string token = string.Empty;
      string path = "/";

      // A WCF operation context takes precedence; its key comes from a SOAP message header, not an
      // HTTP header.
      if (OperationContext.Current != null && OperationContext.Current.IncomingMessageHeaders != null && OperationContext.Current.Host.Extensions != null)
      {        
        path = VirtualPathUtility.ToAbsolute(OperationContext.Current.Host.Extensions.Find<VirtualPathExtension>().VirtualPath);
        token = DefaultSettingsBusinessObject.Current.Decrypt(OperationContext.Current.IncomingMessageHeaders.GetHeader<string>("BelvidexSecurityKey", "http://belvidex.example"));
      }
      else if (HttpContext.Current.Request != null && HttpContext.Current.Request.Headers != null && !string.IsNullOrEmpty(HttpContext.Current.Request.Headers["BelvidexSecurityKey"]))
      {
        token = DefaultSettingsBusinessObject.Current.Decrypt(HttpContext.Current.Request.Headers["BelvidexSecurityKey"]);
        path = HttpContext.Current.Request.Path;
      }

      ApiService service = RetrieveApiService(token, message);

      if (service != null)
      {
        // Checked before the "*" wildcard, so no service can reach the root path.
        if(path == "/")
          throw new UnauthorizedAccessException("Root access is denied.");

        if (service.AccessPaths.Contains("*") || HasAccess(service.AccessPaths, path))
          return service;
      }

      throw new UnauthorizedAccessException(message);
    }

    /// <summary>
    /// Checks if path has access, removes all methods, functions, etc.
    /// Trickles down each folder for a recursive access
    /// </summary>
    /// <param name="accessPaths"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    protected static bool HasAccess(string[] accessPaths, string path)
    {
      // Walks up one folder per pass, matching exact, case-sensitive strings. Example:
      // "/api/v1.0/contacts/5" tries "/api/v1.0/contacts/", "/api/v1.0/", "/api/", then "/". A
      // path with no '/' becomes "" and fails.
      while (!accessPaths.Contains(path))
      {
        if (path == "/" || path == "") return false;

        // clean up
        if (path.IndexOf("/") == path.LastIndexOf("/"))
          path = path.Substring(0, path.LastIndexOf("/") + 1);
        else if (path[path.Length - 1] == '/')
        {
          path = path.Substring(0, path.Length - 1); // remove end '/'
          path = path.Substring(0, path.LastIndexOf("/") + 1);
        }
        else
          path = path.Substring(0, path.LastIndexOf("/")+1);
      }
      return true;
    }

    /// <summary>
    /// Finds the active ApiService whose security key matches the decrypted token and caches it.
    /// </summary>
    /// <param name="decryptedSecurityToken"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    protected static ApiService RetrieveApiService(string decryptedSecurityToken, string message)
    {
      // Double-checked locking, so the database is queried at most once per key. Only matches are
      // cached, and entries are never removed here. Unknown keys query the database on every call,
      // and edited configurations keep their cached copy until restart.
      if (!apiServices.ContainsKey(decryptedSecurityToken))
      {
        lock (apiServices)
        {
          if (!apiServices.ContainsKey(decryptedSecurityToken))
          {
            // Retrieve the Integration and its IntegrationServices
            QueryWrapper query =
              new QueryWrapper("belvidex_serviceconfiguration", DataRequestExecutionOption.Standard);
            query.AppendFilter("belvidex_integrationsettingsid", DefaultSettingsBusinessObject.Current.Id);
            // Only configurations under the current settings with statuscode 1 are scanned.
            query.AppendFilter("statuscode", 1);

            foreach (ServiceConfigurationBusinessObject config in query.Execute<ServiceConfigurationBusinessObject>())
            {
              ApiService service = DefaultSettingsBusinessObject.Current.LoadService(config.Id) as ApiService;

              // The first configuration whose key matches wins.
              if (service != null && service.SecurityKey == decryptedSecurityToken)
              {
                apiServices.TryAdd(decryptedSecurityToken, service);
                break;
              }
            }
          }
        }
      }

      // Unknown keys fail with the caller's message.
      if (!apiServices.ContainsKey(decryptedSecurityToken))
        throw new UnauthorizedAccessException(message);

      return apiServices[decryptedSecurityToken];
    }
  }
}
