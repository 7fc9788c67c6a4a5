/*
 * A keyed cache built on HybridDictionary with case-sensitive keys; it carries an Id and an
 * optional Source object. Fetch reads one entry under the dictionary's SyncRoot lock and returns
 * it only when it has the requested type. FetchGroup treats entries that are themselves IVPCache
 * as child caches and collects the key's value from each of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    [ComVisible(false)]
    public class VPCacheBase :HybridDictionary, IVPCache
    {
        /// <summary>
        /// Without an id, a fresh Guid is generated, so each parameterless instance gets its own
        /// Id.
        /// </summary>
        public VPCacheBase() : base(false)
        {
            Initialize(Guid.NewGuid());
        }

        public VPCacheBase(Guid id) : base(false)
        {
            Initialize(id);
        }

        public VPCacheBase(Guid id, object source) : base(false)
        {
            Initialize(id, source);
        }

        public Guid Id
        {
            get; 
            protected set;
        }

        public object Source
        {
            get; 
            protected set;
        }

        private void Initialize(Guid id, object source = null)
        {
            Id = id;
            Source = source;
        }

        #region IVPCache - Implementation
        public virtual TResult Fetch<TResult>(object key)
        {
            var retVal = default(TResult);

            if (null == key)
            {
                return retVal;
            }

            var lockTaken = false;

            object syncRoot = null;

            try
            {
                // Passing lockTaken to Monitor.Enter lets the finally block call Exit only when
                // the lock was actually acquired.
                Monitor.Enter(syncRoot = SyncRoot, ref lockTaken);

                if (Contains(key))
                {
                    var temp = this[key];

                    // A stored value of another type, or a stored null, gives default(TResult),
                    // just as a missing key does.
                    if (temp is TResult)
                    {
                        retVal = (TResult) temp;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Because this is an iterator, none of it runs, not even the null check, until enumeration
        /// starts.
        /// </summary>
        public virtual IEnumerable<TResult> FetchGroup<TResult>(object key)
        {
            if (null == key)
            {
                yield break;
            }

            List<IVPCache> cacheHashTables;

            var lockTaken = false;

            object syncRoot = null;

            try
            {
                Monitor.Enter(syncRoot = SyncRoot, ref lockTaken);

                // The child caches are copied to a list under the lock. Each child is queried only
                // after the lock is released, so this cache's lock is never held while a child's
                // Fetch runs.
                cacheHashTables = Values.OfType<IVPCache>().ToList();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }

            // A child that holds the key yields its Fetch result, which can be default(TResult)
            // when the stored value has another type.
            foreach (var temp in from hashItem in cacheHashTables where hashItem.Contains(key) select hashItem.Fetch<TResult>(key))
            {
                yield return temp;
            }
        }



        public virtual void ClearCache()
        {
            try
            {
                Clear();
            }
            finally
            {
                // Source is reset in finally, so it is cleared even if Clear throws.
                Source = null;
            }
        }

        #endregion
    }
}
