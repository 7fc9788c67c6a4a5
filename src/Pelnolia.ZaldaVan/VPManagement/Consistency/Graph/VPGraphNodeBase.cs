/*
 * Abstract graph node whose data is held as T. Subclasses supply the neighbor sequence, the
 * storage behind GraphInfo and an Initialize step. The non-generic IVPGraphNode.Data property
 * reads and writes that same GraphInfo.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    [ComVisible(false)]
    public abstract class VPGraphNodeBase<T> : IVPGraphNode where T : class
    {
        #region Properties (2) 

        protected abstract IEnumerable<VPGraphNodeBase<T>> Neighbors
        {
            get;
        }

        public abstract T GraphInfo
        {
            get;
            set;
        }

        object IVPGraphNode.Data
        {
            get { return GraphInfo; }
            set
            {
                // Only values whose runtime type is exactly T are stored. A value of a type
                // derived from T fails this equality test and is ignored without any error.
                if (typeof (T) == value.GetType())
                {
                    GraphInfo = (T) value;
                }
            }
        }

        #endregion Properties 

        #region Methods (1) 

        protected abstract void Initialize(T data);

        #endregion Methods 
    }
}
