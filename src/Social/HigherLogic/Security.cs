/*
 * Matches a supplied encrypted key against the configured system integration services and returns
 * the service it belongs to.
 */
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

			// The first service whose key equals the decrypted value is returned. With no match,
			// the given message is thrown as UnauthorizedAccessException.
			foreach (var clientService in DefaultSettingsBusinessObject.Current.SystemIntegrationServices)
			{
				if (clientService.SecurityKey == decryptedSecurityKey)
					return clientService;
			}

			throw new UnauthorizedAccessException(message);
		}
	}
}
