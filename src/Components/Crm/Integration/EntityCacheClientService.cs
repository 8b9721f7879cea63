/*
 * Sends one record change to a remote cache server over a basic HTTP binding. Each call builds a
 * fresh channel factory and adds the encrypted security key as a message header. It then invokes
 * the operation and aborts the factory. All yields each client service among the default settings'
 * active services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects.Administration;

namespace Belvidex.Components.Crm.Integration
{
    /// <summary>
    /// Forwards cache changes to the entity cache server at HostAddress, sending its security key.
    /// </summary>
    public class EntityCacheClientService
    {
        public string HostAddress { get; set; }

        public string SecurityKey { get; set; }

        public static IEnumerable<EntityCacheClientService> All
        {
            get { return DefaultSettingsBusinessObject.Current.ActiveServices.OfType<EntityCacheClientService>(); }
        }

        public void UpdateCacheItem(DynamicEntity entity)
        {
            Call(server => server.UpdateCacheItem(entity));
        }

        public void RemoveCacheItem(DynamicEntity entity)
        {
            Call(server => server.RemoveCacheItem(entity));
        }

        /// <summary>
        /// The header is added to OperationContext.Current, which the using scope binds to this
        /// channel, so both the header and the call must stay inside the scope.
        /// </summary>
        private void Call(Action<IEntityCacheServer> call)
        {
            var factory = new ChannelFactory<IEntityCacheServer>(new BasicHttpBinding(), HostAddress);
            try
            {
                var server = factory.CreateChannel();
                using (new OperationContextScope((IContextChannel)server))
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(
                        "BelvidexSecurityKey", "http://belvidex.example", DefaultSettingsBusinessObject.Current.Encrypt(SecurityKey)));
                    call(server);
                }
            }
            finally
            {
                // In finally, so the factory is torn down whether the call succeeds or throws; an
                // exception still reaches the caller.
                factory.Abort();
            }
        }
    }
}
