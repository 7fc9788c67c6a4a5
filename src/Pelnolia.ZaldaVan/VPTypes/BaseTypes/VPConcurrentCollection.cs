using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Thread safe collection; enumeration runs over a snapshot, so the collection
    /// may be changed while it is enumerated.
    /// </summary>
    /// <typeparam name="T">Type of the entries</typeparam>
    [ComVisible(false)]
    public class VPConcurrentCollection<T> : IEnumerable<T>
    {
        #region Fields

        private readonly List<T> _items = new List<T>();
        private readonly object _lock = new object();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of entries.
        /// </summary>
        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return _items.Count;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an entry.
        /// </summary>
        public void Add(T item)
        {
            lock (_lock)
            {
                _items.Add(item);
            }
        }

        /// <summary>
        /// Removes one occurrence of <paramref name="item"/>.
        /// </summary>
        /// <returns>true, if the entry was found and removed</returns>
        public bool TryRemove(T item)
        {
            lock (_lock)
            {
                return _items.Remove(item);
            }
        }

        /// <summary>
        /// Enumerates a snapshot of the entries.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            T[] snapshot;
            lock (_lock)
            {
                snapshot = _items.ToArray();
            }
            return ((IEnumerable<T>)snapshot).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
