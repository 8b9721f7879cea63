using System;
using System.Configuration;
using System.Linq;
using Belvidex.Stubs;

namespace Belvidex.Adapters.Platform.Core.CacheReader
{
    /// <summary>
    /// How the records of one entity are cached; the CachedEntities setting names the cached entities.
    /// </summary>
    public class DynamicEntityCacheSpecification
    {
        private DynamicEntityCacheSpecification(string entityName)
        {
            EntityName = entityName;
        }

        public string EntityName { get; private set; }

        public string CacheKey
        {
            get { return "DynamicEntity:" + EntityName; }
        }

        private static string[] CachedEntityNames
        {
            get { return (ConfigurationManager.AppSettings["CachedEntities"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        /// <summary>
        /// The specification of an entity, or null when the entity is not cached.
        /// </summary>
        public static DynamicEntityCacheSpecification Create(string entityName)
        {
            return CachedEntityNames.Contains(entityName) ? new DynamicEntityCacheSpecification(entityName) : null;
        }

        public void UpdateCacheItem(DynamicEntity entity)
        {
            CacheStore.Change(this, items =>
            {
                var index = items.FindIndex(e => e.Id == entity.Id);
                if (index < 0)
                {
                    items.Add(entity);
                }
                else
                {
                    items[index] = entity;
                }
            });
        }

        public void RemoveCacheItem(DynamicEntity entity)
        {
            CacheStore.Change(this, items => items.RemoveAll(e => e.Id == entity.Id));
        }

        /// <summary>
        /// Drops the cached records, so that the next read loads them again from the CRM.
        /// </summary>
        public void InvalidateCache()
        {
            CacheStore.Clear(CacheKey);
        }

        public static void ClearCache()
        {
            CacheStore.Clear(null);
        }

        /// <summary>
        /// Loads every cached entity.
        /// </summary>
        public static void PreCache()
        {
            foreach (var entityName in CachedEntityNames)
            {
                CacheStore.Cache<DynamicEntity>(Create(entityName)).RetrieveAll();
            }
        }

        internal DynamicEntity[] Load()
        {
            return CrmOrganization.Current.RetrieveMultiple(EntityName);
        }
    }
}
