using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// List holding its entries by weak references: an entry does not keep its object alive.
    /// Entries whose objects were collected are skipped and removed by <see cref="PurgeList"/>.
    /// </summary>
    /// <typeparam name="T">Type of the entries</typeparam>
    [ComVisible(false)]
    public class VPWeakList<T> : IEnumerable<T> where T : class
    {
        #region Fields

        private readonly List<WeakReference<T>> _items = new List<WeakReference<T>>();
        private readonly object _lock = new object();

        #endregion

        #region Methods

        /// <summary>
        /// Adds an entry.
        /// </summary>
        public void Add(T item)
        {
            lock (_lock)
            {
                _items.Add(new WeakReference<T>(item));
            }
        }

        /// <summary>
        /// Removes the entry of <paramref name="item"/>.
        /// </summary>
        /// <returns>true, if the entry was found and removed</returns>
        public bool Remove(T item)
        {
            lock (_lock)
            {
                var index = IndexOf(item);
                if (index < 0)
                    return false;
                _items.RemoveAt(index);
                return true;
            }
        }

        /// <summary>
        /// Checks whether <paramref name="item"/> is in the list.
        /// </summary>
        public bool Contains(T item)
        {
            lock (_lock)
            {
                return IndexOf(item) >= 0;
            }
        }

        /// <summary>
        /// Removes the entries whose objects were collected.
        /// </summary>
        public void PurgeList()
        {
            lock (_lock)
            {
                T target;
                _items.RemoveAll(reference => !reference.TryGetTarget(out target));
            }
        }

        /// <summary>
        /// Enumerates a snapshot of the living entries.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            var living = new List<T>();
            lock (_lock)
            {
                foreach (var reference in _items)
                {
                    T target;
                    if (reference.TryGetTarget(out target))
                        living.Add(target);
                }
            }
            return living.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int IndexOf(T item)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                T target;
                if (_items[i].TryGetTarget(out target) && Equals(target, item))
                    return i;
            }
            return -1;
        }

        #endregion
    }
}
