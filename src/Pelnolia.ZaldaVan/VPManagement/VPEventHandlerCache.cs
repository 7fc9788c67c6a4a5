using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelnolia.ZaldaVan.VPManagement.Caching;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    ///     Caching Class for public EventHandler. <br />
    ///     The key has to be a string which is the name of the event<br />
    /// </summary>
    internal sealed class VPEventHandlerCache : VPCacheBase, IVPEventCache
    {
        #region Member
        private VPBackgroundWorker _weakKiller;

        #endregion

        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        internal VPEventHandlerCache()
            : base(VPCacheHolder.EventCacheId)
        {
            InitKiller();
        }

        #endregion
        #region Public Methods

        public void CleanUp()
        {
            try
            {
                if (Count == 0)
                    return;

                lock (SyncRoot)
                {
                    // remove all no longer valid DictionaryEntries
                    var delegates = new DictionaryEntry[Count];
                    CopyTo(delegates, 0);

                    var entries = delegates.Where(entry => entry.Key != null).Where(entry => entry.Value == null);

                    foreach (var item in entries)
                    {
                        Remove(item.Key);
                    }

                    var delegateList = delegates.Where(entry => entry.Value as VPCacheBase != null);
                    foreach (var item in delegateList)
                    {
                        var combineCount = ((VPCacheBase)item.Value).Count; // check if not 0
                        if (combineCount != 0)
                        {
                            // if not => check if these values are still valid
                            var subList = new DictionaryEntry[((VPCacheBase)item.Value).Count];
                            ((VPCacheBase)item.Value).CopyTo(subList, 0);
                            var invalid = subList.Where(x => x.Value == null || (x.Value as MulticastDelegate != null && !((MulticastDelegate)x.Value).GetInvocationList().Any()));
                            foreach (var inv in invalid)
                            {
                                ((VPCacheBase)item.Value).Remove(inv.Key);
                            }
                            combineCount = ((VPCacheBase)item.Value).Count; // check again if 0

                        }
                        if (combineCount == 0)
                        {
                            // if all delegates are removed... => remove also the key of the DictionaryEntry
                            Remove(item.Key);
                        }
                    }

#if DEBUG
                    // start a secure thread to test for memory leak in the Cache object itself
                    if (!_weakKiller.Instance.IsBusy)
                        _weakKiller.Instance.RunWorkerAsync();
#endif
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (VPBindingManager.Instance.ModelViewManager != null &&
                    VPBindingManager.Instance.ModelViewManager.RecycleManager != null)
                    VPBindingManager.Instance.ModelViewManager.RecycleManager.Collect();
            }
        }

        public void CleanUpProjectEventMapping()
        {
            try
            {
                if (Count == 0)
                    return;

                lock (SyncRoot)
                {
                    var delegates = new DictionaryEntry[Count];
                    CopyTo(delegates, 0);
                    
                    var entries = delegates.Where(entry => entry.Key as IVPGlobalEventCacheOwner != null).Where(entry => ((IVPGlobalEventCacheOwner)entry.Key).IsProjectChildren);

                    foreach (var item in entries)
                    {
                        ClearDelegates(item.Key);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (VPBindingManager.Instance.ModelViewManager != null &&
                    VPBindingManager.Instance.ModelViewManager.RecycleManager != null)
                    VPBindingManager.Instance.ModelViewManager.RecycleManager.Collect();
            }

        }

        /// <summary>
        ///     This method will add a specific handler to a given owner of that handler
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="instance"></param>
        /// <param name="key"></param>
        public void Add(Delegate handler, object instance, object key)
        {
            if (instance == null) return;

            try
            {
                lock (SyncRoot)
                {
                    var instHash = GetInstanceHash(instance);
                    instHash[key] = Delegate.Combine((Delegate)instHash[key], handler);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     This method will remove a specific handler from a given owner of that handler
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="instance"></param>
        /// <param name="key"></param>
        public void Remove(Delegate handler, object instance, object key)
        {
            if (instance == null) return;

            try
            {
                lock (SyncRoot)
                {
                    var instHash = GetInstanceHash(instance);
                    instHash[key] = Delegate.Remove((Delegate)instHash[key], handler);
                    if (instHash[key] is MulticastDelegate)
                    {
                        Delegate[] delegates = ((MulticastDelegate)instHash[key]).GetInvocationList();
                        if (!delegates.Any())
                        {
                            Remove(key);

                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns a Delegate for a defined Owner and the KeyName of the Event
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="instance"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public TResult Fetch<TResult>(object instance, object key)
        {
            var retVal = default(TResult);
            if (instance == null || key == null) return retVal;

            try
            {
                var hash = (VPCacheBase)GetInstanceHash(instance);
                if (hash != null)
                {
                    retVal = hash.Fetch<TResult>(key);
                }
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        public override IEnumerable<TResult> FetchGroup<TResult>(object key)
        {
            lock (SyncRoot)
            {
                var entries = new DictionaryEntry[Count];
                CopyTo(entries, 0);
                foreach (var hash in entries.Select(entry => entry.Value).Cast<VPCacheBase>().Where(hash => hash.Contains(key)))
                {
                    yield return hash.Fetch<TResult>(key);
                }
            }
        }

        /// <summary>
        ///     Clears all Delegates for a certain InstanceHash
        /// </summary>
        /// <param name="instance"></param>
        public void ClearDelegates(object instance)
        {
            if (instance == null)
                return;
            try
            {
                var hash = base[instance] as VPCacheBase;
                if (hash == null)
                    return;

                // Don't for each Loop, because of collection changed
                var entryList = new DictionaryEntry[hash.Count];
                hash.CopyTo(entryList, 0);
                foreach (var entry in entryList)
                {
                    var del = Fetch<MulticastDelegate>(instance, entry.Key);
                    if (del != null)
                    {
                        var dels = del.GetInvocationList();
                        foreach (var item in dels)
                        {
                            Remove(item, instance, entry.Key);
                        }
                    }
                }
                base.Remove(instance);

            }
            catch (Exception)
            {
            }
        }


        #endregion

        #region Private Methods
        private VPCacheBase GetInstanceHash(object instance)
        {
            var hash = (VPCacheBase)base[instance];
            if (hash == null)
            {
                hash = new VPCacheBase();
                base[instance] = hash;
            }
            return hash;
        }
        
        private void InitKiller()
        {
            // ReSharper disable once PossibleNullReferenceException
            _weakKiller = new VPBackgroundWorker();
            _weakKiller.Instance.WorkerReportsProgress = true;
            _weakKiller.Instance.WorkerSupportsCancellation = true;
            _weakKiller.DoWork += (args) =>
            {
                int i = 0;
                var delegates = new DictionaryEntry[Count]; // specifically to avoid exception "Collection was modified"
                CopyTo(delegates, 0);
                foreach (var entry in delegates.Where(entry => entry.Value as VPCacheBase != null).Where(entry => ((VPCacheBase)entry.Value).Count == 0))
                {
                    _weakKiller.Instance.ReportProgress(i++, entry.Key);
                }
            };
            _weakKiller.DoProcessing += (args) =>
            {
                try
                {
                    if (args.UserState == null) return;

                    base.Remove(args.UserState);
                }
                catch (Exception)
                {
                }
            };
            _weakKiller.DoComplete += (args) =>
            {
            };
        }
        #endregion
    }
}
