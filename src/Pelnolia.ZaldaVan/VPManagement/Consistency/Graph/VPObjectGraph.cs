/*
 * Abstract graph of nodes that carry T data, with a direction fixed at construction. Nodes live in
 * a concurrent collection that subclasses fill through AddNode. Enumeration goes over a list built
 * from that collection. The non-generic FindByValue forwards to the typed overload, and subclasses
 * decide how nodes are added and matched.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    [ComVisible(false)]
    public abstract class VPObjectGraph<T> : IEnumerable<VPGraphNodeBase<T>>, IVPObjectGraph where T : class
    {
        #region Properties (2) 

        public EVPGraphDirection GraphDirection
        {
            get;
            private set;
        }

        /// <summary>
        /// Shared with subclasses, which add to it in AddNode and search it in the FindByValue
        /// overloads.
        /// </summary>
        protected readonly VPConcurrentCollection<VPGraphNodeBase<T>> InternalList;

        #endregion Properties 

        #region Constructors (1) 

        protected VPObjectGraph(EVPGraphDirection direction)
        {
            GraphDirection = direction;
            InternalList = new VPConcurrentCollection<VPGraphNodeBase<T>>();
        }

        #endregion Constructors 

        #region Interface Implementations 

        #region IVPObjectGraph

        IVPGraphNode IVPObjectGraph.FindByValue(object value)
        {
            // The as cast turns a value that is not a T into null, so the typed overload receives
            // null for mismatched input. With an argument of static type T, overload resolution
            // picks the non-generic FindByValue(T), not FindByValue<TV>.
            return FindByValue(value as T);
        }

        #endregion 

        #region IEnumerable<VPGraphNodeBase<T>>

        public IEnumerator<VPGraphNodeBase<T>> GetEnumerator()
        {
            // Enumerates the list produced by ToList instead of InternalList itself.
            return InternalList.ToList().GetEnumerator();
        }

        #endregion 

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion 

        #endregion 

        #region Methods (3) 

        public abstract bool AddNode(VPGraphNodeBase<T> node);
        public abstract VPGraphNodeBase<T> FindByValue(T value);
        public abstract VPGraphNodeBase<T> FindByValue<TV>(TV value);

        #endregion Methods 
    }
}
