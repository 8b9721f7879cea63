using System;
using Belvidex.Adapters.Platform.Core.Metadata;
using Belvidex.Stubs;

namespace Belvidex.Adapters.Platform.Core
{
    /// <summary>
    /// The CRM organization that this application works with: its entity metadata, time zone and new records.
    /// </summary>
    public class PlatformContext
    {
        private static readonly PlatformContext current = new PlatformContext();

        public static PlatformContext Current
        {
            get { return current; }
        }

        public MetadataRequestHandler MetadataRequestHandler { get; } = new MetadataRequestHandler();

        public TimeZoneInfo GetTimeZone()
        {
            return CrmOrganization.Current.TimeZone;
        }

        public Guid Create(DynamicEntity entity)
        {
            return CrmOrganization.Current.Create(entity);
        }
    }
}
