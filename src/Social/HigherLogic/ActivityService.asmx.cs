/*
 * Lets a caller trade a password for an encrypted token, then use that token to record an activity
 * against a CRM member. GetToken checks the password and builds the token from the current
 * request. CreateActivity rechecks the token against the same request, looks the member up, wraps
 * the data in a CreateActivityNotification and passes it to each enabled system integration
 * service. CreateActivityTest parses plain strings into a request and follows the same path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Security;
using System.Web.Services.Protocols;
using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.BusinessObjects.Administration;
using Belvidex.Components.Crm.BusinessObjects.Integration;
using Belvidex.Components.Crm.Integration.Social.HigherLogic;
using Belvidex.Components.Crm.Web;
using Belvidex.Components.Crm.Web.Authentication;
using Belvidex.Applications.Crm.Api.Social.HigherLogic;

namespace Belvidex.Applications.Crm.Api.Social.HigherLogic
{
  /// <summary>
  /// Request body for CreateActivity; MemberId stays a string and becomes a Guid only inside
  /// CreateActivity, where a malformed value throws.
  /// </summary>
  [Serializable]
  [WebService(Namespace = "http://belvidex.example/")]
  public class CreateActivityRequest
  {
    public string MemberId { get; set; }

    public Guid ActivityTypeId { get; set; }

    public DateTime ActivityDate { get; set; }

    public string ActivityLink { get; set; }
  }

  [WebService(Namespace = "http://belvidex.example/")]
  [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
  [System.ComponentModel.ToolboxItem(false)]
  [System.Web.Script.Services.ScriptService]
  public class ActivityService : System.Web.Services.WebService
  {
    /// <summary>
    /// Retrieve a Security Token You can use this token when consuming web services
    /// </summary>
    /// <param name="password">The valid password associated with CRM</param>
    /// <returns>A string token to be used for more secure web services usage</returns>
    [WebMethod]
    public string GetToken(string password)
    {
      Security.ValidateSecurityKey(password, "The supplied password is invalid");

      if (Context.Request == null)
        throw new SoapException("Invalid Request", SoapException.ClientFaultCode);

      // The token records this request's user agent and address, so CreateActivity must later be
      // called from the same browser string and address.
      string token = Token.CreateToken(Context.Request, password);

      if (String.IsNullOrEmpty(token))
        throw new SoapException("Invalid Credentials", SoapException.ClientFaultCode);

      return token;
    }

    /// <summary>
    /// Send POST data to create an activity in crm.
    /// </summary>
    /// <param name="securityToken">The security token.</param>
    /// <param name="memberId">The CRM ID of the member the activity belongs to</param>
    /// <param name="activityTypeId">The CRM ID of the activity type</param>
    /// <param name="activityDate">The date of the activity</param>
    /// <param name="activityLink">Web address to the HigherLogic content item</param>
    /// <returns></returns>
    [WebMethod]
    public string CreateActivityTest(string securityToken, string memberId, string activityTypeId, string activityDate, string activityLink)
    {
      // Guid.Parse and DateTime.Parse throw FormatException on malformed text, and the date is
      // read with the server's current culture.
      CreateActivityRequest request = new CreateActivityRequest()
      {
        MemberId = memberId,
        ActivityTypeId = Guid.Parse(activityTypeId),
        ActivityDate = DateTime.Parse(activityDate),
        ActivityLink = activityLink
      };

      // Runs the same token and member checks as a direct CreateActivity call.
      return CreateActivity(securityToken, request);
    }

    [WebMethod]
    public string CreateActivity(string securityToken, CreateActivityRequest activityRequest)
    {
      if (Context.Request == null)
        throw new SoapException("Invalid Request", SoapException.ClientFaultCode);

      // Decrypts and deserializes the token; gives false when the user agent or address differs or
      // when 24 hours have passed since the token was created.
      if (!Token.ValidateToken(Context.Request, securityToken))
        throw new SoapException("Invalid or Expired Token Supplied", SoapException.ClientFaultCode);

      // new Guid throws FormatException when MemberId isn't in Guid form; a lookup that yields no
      // CrmMembershipUser ends in the Invalid Member fault.
      CrmMembershipUser loggedInUser = Providers.MembershipProvider.GetUser(new Guid(activityRequest.MemberId), false) as CrmMembershipUser;
      if (loggedInUser == null)
        throw new SoapException("Invalid Member", SoapException.ClientFaultCode);

      CreateActivityNotification notification = new CreateActivityNotification();
      notification.ActivityDate = activityRequest.ActivityDate;
      notification.ActivityLink = activityRequest.ActivityLink;
      notification.ActivityTypeId = activityRequest.ActivityTypeId;
      notification.ActivityParentEntity = loggedInUser.UserEntity;

      // Stays empty when no service is enabled; otherwise each enabled service overwrites it, so
      // the last service's ActivityId is the one returned.
      string activityId = string.Empty;

      foreach (IntegrationService service in RetrieveServicesToNotify(securityToken, notification))
      {
        if (service.Enabled)
        {
          activityId = (service.HandleTriggeredIntegration(notification) as CreateActivityResponse).ActivityId;
        }
      }

      return activityId;
    }

    /// <summary>
    /// Neither parameter is used here; because the method is virtual, a subclass may override it to
    /// pick services by token or notification.
    /// </summary>
    protected virtual IntegrationService[] RetrieveServicesToNotify(string securityToken, ExternalTriggeredIntegrationNotification notification)
    {
      return new List<IntegrationService>(DefaultSettingsBusinessObject.Current.SystemIntegrationServices)
            .Where(s => s.Enabled).ToArray();
    }

  }
}
