/*
 * Keeps one shared in-memory list of records per cache key, loaded through the specification the
 * first time any read or change touches that key. Every read and change goes through Change, which
 * holds a lock on the dictionary for the lookup, the load and the callback, so callbacks on the
 * shared lists run one at a time. Clear drops lists, and the next Change loads them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvidex.Adapters.Platform.Core.CacheReader
{
    /// <summary>
    /// Holds the cached records of each specification, loaded from the CRM on first use.
    /// </summary>
    public static class CacheStore
    {
        private static readonly Dictionary<string, List<DynamicEntity>> caches = new Dictionary<string, List<DynamicEntity>>();

        public static CacheStore<T> Cache<T>(DynamicEntityCacheSpecification specification) where T : DynamicEntity
        {
            return new CacheStore<T>(specification);
        }

        internal static void Change(DynamicEntityCacheSpecification specification, Action<List<DynamicEntity>> change)
        {
            lock (caches)
            {
                List<DynamicEntity> items;
                if (!caches.TryGetValue(specification.CacheKey, out items))
                {
                    // Loading happens under the lock, so a slow load holds up every other cache
                    // call; if Load throws, nothing is stored and the next call loads again.
                    caches[specification.CacheKey] = items = specification.Load().ToList();
                }

                // The callback gets the shared list itself, so its changes are what later reads
                // see.
                change(items);
            }
        }

        /// <summary>
        /// Drops the records cached under a key, or all of them when the key is null.
        /// </summary>
        internal static void Clear(string cacheKey)
        {
            lock (caches)
            {
                if (null == cacheKey)
                {
                    caches.Clear();
                }
                else
                {
                    caches.Remove(cacheKey);
                }
            }
        }
    }

    public class CacheStore<T> where T : DynamicEntity
    {
        private readonly DynamicEntityCacheSpecification specification;

        internal CacheStore(DynamicEntityCacheSpecification specification)
        {
            this.specification = specification;
        }

        /// <summary>
        /// Cast throws InvalidCastException for any cached record that is not a T.
        /// </summary>
        public List<T> RetrieveAll()
        {
            var all = new List<T>();
            // The records are copied into a new list while the lock is held, so the caller never
            // holds the shared list.
            CacheStore.Change(specification, items => all.AddRange(items.Cast<T>()));
            return all;
        }
    }
}
