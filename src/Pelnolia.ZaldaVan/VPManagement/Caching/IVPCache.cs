/*
 * Declares a general cache contract. It pairs a non-generic, dictionary-style surface
 * (object-keyed indexer, Keys, Values, Add, Remove, Contains, CopyTo and the synchronization pair)
 * with typed lookups: Fetch returns one value and FetchGroup returns a sequence under one key.
 */
#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    #region Definitions

    /// <summary>
    /// General cache interface
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCache
    {
        #region Properties

        /// <summary>
        /// Unique identifier of this cache instance
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Object that contains the cache type
        /// </summary>
        object Source { get; }

        int Count { get; }

        ICollection Keys { get; }

        bool IsSynchronized { get; }

        object SyncRoot { get; }

        ICollection Values { get; }

        object this[object key] { get; set; }

        #endregion

        #region Functions

        void Add(object key, object value);

        void Clear();

        bool Contains(object key);

        void CopyTo(Array array, int index);

        void Remove(object key);

        /// <summary>
        /// The caller picks the result type, but the key is a plain object, so the compiler does
        /// not check that the key and result types match.
        /// </summary>
        TResult Fetch<TResult>(object key);

        IEnumerable<TResult> FetchGroup<TResult>(object key);

        void ClearCache();

        #endregion
    }

    #endregion
}
