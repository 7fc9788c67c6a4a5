using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects;

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    /// <summary>
    /// Process-wide registry of caches keyed by their Id. The static constructor creates Instance
    /// before any static member is used.
    /// </summary>
    [ComVisible(false)]
    public class VPCacheHolder : HybridDictionary
    {
        #region static memebers

        /// <summary>
        /// CacheHolder instance.
        /// </summary>
        // ReSharper disable InconsistentNaming
        public static VPCacheHolder Instance;
        // ReSharper restore InconsistentNaming

        public static Guid EventCacheId
        {
            get; 
            private set;
        }

        public static IVPEventCache EventCache
        {
            get { return Instance[EventCacheId] as IVPEventCache; }
        }

        /// <summary>
        /// Register nicht-singleton cache to cache holder.
        /// </summary>
        /// <param name="cache">IVPCacheBase Object</param>
        public static void Register(IVPCache cache)
        {
            if (null == cache)
            {
                return;
            }

            // A cache whose Id is already registered is ignored, not replaced.
            if (!Instance.Contains(cache.Id))
            {
                Instance.Add(cache.Id, cache);
            }
        }

        /// <summary>
        /// Unregister nicht-singleton Cache from cache holder
        /// </summary>
        /// <param name="cache">IVPCacheBase Object</param>
        public static void Unregister(IVPCache cache)
        {
            if (null == cache)
            {
                return;
            }

            if (Instance.Contains(cache.Id))
            {
                Instance.Remove(cache.Id);
            }
        }

        /// <summary>
        /// CacheHolder constructor.
        /// </summary>
        static VPCacheHolder()
        {
            // Instance must exist before Register runs, since Register adds to it; the private
            // constructor assigns EventCacheId here.
            Instance = new VPCacheHolder();

            //System Event Cache
            Register(new VPEventHandlerCache());
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        private VPCacheHolder()
        {
            EventCacheId = Guid.NewGuid();
        }

        /// <summary>
        /// Find IVPCache with Guid.
        /// </summary>
        /// <param name="id">Guid of the cache to find</param>
        /// <returns>IVPCacheBase that corresponding to Guid</returns>
        public IVPCache this[Guid id]
        {
            // Searches the values by Id rather than the keys; since Register keys by Id, both
            // agree for registered caches.
            get { return Values.OfType<IVPCache>().FirstOrDefault(value => Equals(value.Id, id)); }
        }

        /// <summary>
        /// Find IVPCache with Source Object of the IVPCache.
        /// </summary>
        /// <param name="source">source object related with IVPCache</param>
        /// <returns>IVPCacheBase correspoding to Source Object</returns>
        public IVPCache this[IVPItem source]
        {
            get { return Values.OfType<IVPCache>().FirstOrDefault(value => Equals(value.Source, source)); }
        }

        /// <summary>
        /// Determine whether cache Exists or not.
        /// </summary>
        /// <param name="cacheId">Guid of cache</param>
        /// <returns>Returns true if cache exists</returns>
        public bool Exists(Guid cacheId)
        {
            return this[cacheId] != null;
        }

        /// <summary>
        /// Determines whether cache which has source object Exists or not.
        /// </summary>
        /// <param name="source">Source Object</param>
        /// <returns>Returns true if cache exists</returns>
        public bool Exists(object source)
        {
            return Values.OfType<IVPCache>().Any(c => Equals(c.Source, source));
        }

        /// <summary>
        /// Hides HybridDictionary.Clear instead of overriding it, so the event cache is kept only
        /// when Clear is called through a VPCacheHolder reference.
        /// </summary>
        public void Clear()
        {
            var keyValues = new DictionaryEntry[Count];

            // Entries are copied first because removing while enumerating the dictionary would
            // throw.
            CopyTo(keyValues, 0);

            foreach (var keyValue in keyValues)
            {
                Remove(keyValue.Key);
            }
        }

        public void Remove(object key)
        {
            // The entry keyed by EventCacheId is never removed through this method.
            if (Equals(key, EventCacheId))
            {
                return;
            }

            base.Remove(key);
        }
    }
}
