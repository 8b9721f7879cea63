using System;
using System.Web;

using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.BusinessObjects.Administration;
using HigherLogicService = Belvidex.Components.Crm.Integration.Social.HigherLogic.IntegrationService;

namespace Belvidex.Applications.Crm.Api.Social.HigherLogic
{
	public class Security
	{
		public static HigherLogicService ValidateSecurityKey(string password, string message) 
		{
			var decryptedSecurityKey = DefaultSettingsBusinessObject.Current.Decrypt(password);

			foreach (var clientService in DefaultSettingsBusinessObject.Current.SystemIntegrationServices)
			{
				if (clientService is HigherLogicService
					&& ((HigherLogicService) clientService).SecurityKey == decryptedSecurityKey)
					return (HigherLogicService) clientService;
			}

			throw new UnauthorizedAccessException(message);
		}
	}
}
