/*
 * Hosts a cache server over WCF and lets callers read, update, remove, invalidate and prime entity
 * caches. EntityCacheServerFactory builds the host with a plain HTTP endpoint, an optional HTTPS
 * endpoint and HTTP GET metadata. Each EntityCacheServer operation first runs the security key
 * check. Update and remove then change the local cache through the entity's cache specification
 * and pass the same entity to every registered cache client, so one call keeps the server and all
 * clients in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Activation;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Adapters.Platform.Core.CacheReader;
using Belvidex.Components.Crm.BusinessObjects;
using Belvidex.Components.Crm.BusinessObjects.Logging;
using Belvidex.Components.Crm.Integration;

namespace Belvidex.Applications.Crm.Api.CacheServer
{
	public class EntityCacheServerFactory : ServiceHostFactory
	{
		private bool disableSsl = false;

		public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
		{
			// bool.TryParse leaves disableSsl false when the setting is missing or not a boolean,
			// so the HTTPS endpoint is added unless DisableSsl parses as true.
			var sslSetting = ConfigurationManager.AppSettings["DisableSsl"];
			bool.TryParse(sslSetting, out disableSsl);

			var host = new ServiceHost(typeof(EntityCacheServer), baseAddresses);

			host.AddServiceEndpoint(typeof(IEntityCacheServer), new BasicHttpBinding(), "");
			if (!disableSsl)
			{
				host.AddServiceEndpoint(typeof(IEntityCacheServer), new BasicHttpBinding(BasicHttpSecurityMode.Transport), baseAddresses[0].ToString().Replace("http", "https"));
			}

			// Publishing metadata over HTTP GET lets clients fetch the service description.
			var behavior = new ServiceMetadataBehavior();
			behavior.HttpGetEnabled = true;
			host.Description.Behaviors.Add(behavior);

			return host;
		}
	}

	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	public class EntityCacheServer : IEntityCacheServer
	{
		public void RemoveCacheItem(DynamicEntity entity)
		{
			Security.ValidateSecurityKey("The supplied securityKey is invalid");

			// The local cache changes first, then each client is told in turn. A failure on one
			// client is logged and the loop moves on to the next. Any other exception, including
			// the one a null entity raises at entity.Name, is logged by the outer catch and not
			// passed to the caller.
			try
			{
				var spec = DynamicEntityCacheSpecification.Create(entity.Name);
				// An entity name with no cache specification skips the local removal but is still
				// sent to every client.
				if (null != spec)
				{
					spec.RemoveCacheItem(entity);
					Trace.Current.LogMessage(string.Format("Removing Cache Item: {0}", spec.CacheKey));
				}

				var clients = EntityCacheClientService.All;

				foreach (var client in clients)
				{
					try
					{
						Trace.Current.LogMessage(string.Format("Removing Cache Item: {0}", entity.PrimaryFieldValue));
						Trace.Current.LogMessage(string.Format("Removing Cache Item from Host: {0} {1}", entity.PrimaryFieldValue, client.HostAddress));
						client.RemoveCacheItem(entity);
					}
					catch (Exception ex)
					{
						if (null != spec)
						{
							Trace.Current.LogMessage(string.Format("Exception Updating Cache Item: {0} {1} {2}", spec.CacheKey, Environment.NewLine, ex.Message + ex.StackTrace));
						}
						else
						{
							Trace.Current.LogMessage(string.Format("Exception Updating Cache Item: {0}", ex.Message + ex.StackTrace));
						}
					}
				}
			}
			catch (Exception ex)
			{
				Trace.Current.LogMessage(string.Format("Exception removing cache item in cache server {0}", ex));
			}
		}

		public void UpdateCacheItem(DynamicEntity entity)
		{
			// A null entity returns at once, before the key check and without touching any cache.
			if (null != entity)
			{
				Trace.Current.LogMessage("Validating Security Key");
				Security.ValidateSecurityKey("The supplied securityKey is invalid");

				try
				{
					Trace.Current.LogMessage("Retrieving Cache Spec");
					var spec = DynamicEntityCacheSpecification.Create(entity.Name);
					if (null != spec)
					{
						Trace.Current.LogMessage(string.Format("Updating Cache Item: {0}", spec.CacheKey));
						spec.UpdateCacheItem(entity);
						Trace.Current.LogMessage(string.Format("Updating Cache Item: {0}", spec.CacheKey));
					}

					Trace.Current.LogMessage("Retrieving Cache Client Services");
					var clients = EntityCacheClientService.All;
					foreach (var client in clients)
					{
						try
						{
							Trace.Current.LogMessage(string.Format("Updating Cache Item: {0}", entity.PrimaryFieldValue));
							Trace.Current.LogMessage(string.Format("Updating Cache Item on Host: {0} {1}", entity.PrimaryFieldValue, client.HostAddress));
							client.UpdateCacheItem(entity);
						}
						catch (Exception ex)
						{
							if (null != spec)
							{
								Trace.Current.LogMessage(string.Format("Exception Updating Cache Item: {0} {1} {2}", spec.CacheKey, Environment.NewLine, ex.Message + ex.StackTrace));
							}
							else
							{
								Trace.Current.LogMessage(string.Format("Exception Updating Cache Item: {0}", ex.Message + ex.StackTrace));
							}
						}
					}
				}
				catch (Exception ex)
				{
					Trace.Current.LogMessage(string.Format("Exception updating cache item in cache server {0}", ex));
				}
			}
		}

		public List<DynamicEntity> All(string entityName, int pageSize, int pageIndex)
		{
			Security.ValidateSecurityKey("The supplied securityKey is invalid");

			var cacheSpecification = DynamicEntityCacheSpecification.Create(entityName);

			var items = new List<DynamicEntity>();
			// An entity name with no specification gives an empty list. Paging is zero-based:
			// pageSize 50 and pageIndex 2 skip 100 items and return items 101 to 150.
			if (null != cacheSpecification)
			{
				items = CacheStore.Cache<DynamicEntity>(cacheSpecification).RetrieveAll().Skip(pageSize * pageIndex).Take(pageSize).ToList();
			}

			return items;
		}

		public void Invalidate(string entityName)
		{
			Security.ValidateSecurityKey("The supplied securityKey is invalid");

			// A null or empty name clears every entity cache. A named entity with no specification
			// changes nothing.
			if (!string.IsNullOrEmpty(entityName))
			{
				var spec = DynamicEntityCacheSpecification.Create(entityName);
				if (null != spec)
				{
					spec.InvalidateCache();
				}
			}
			else
			{
				DynamicEntityCacheSpecification.ClearCache();
			}
		}

		public void Prime()
		{
			Security.ValidateSecurityKey("The supplied securityKey is invalid");

			DynamicEntityCacheSpecification.PreCache();
		}
	}
}
