/*
 * Abstract manager that maps source objects of type T to graph nodes of type TNode. It declares
 * the operations for adding and removing nodes and relations between sources. Its only state is a
 * concurrent collection of non-generic IVPGraphNode entries, which subclasses fill and search.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    [ComVisible(false)]
    public abstract class VPObjectGraphManager<T, TNode> where T : class
    {
        #region Properties (1) 

        /// <summary>
        /// Holds nodes as IVPGraphNode, not as TNode, so subclasses cast when they return a TNode.
        /// </summary>
        protected readonly VPConcurrentCollection<IVPGraphNode> InternalList;

        #endregion Properties 

        #region Constructors (1) 

        protected VPObjectGraphManager()
        {
            InternalList = new VPConcurrentCollection<IVPGraphNode>();
        }

        #endregion Constructors 

        #region Methods (7) 

        public abstract bool ExistsGraphNodeBySource(T source);
        public abstract TNode GetGraphNodeBySource(T source);
        public abstract bool AppendGraphRelation(T from, T to);
        public abstract TNode AppendGraphNode(T source);
        public abstract bool RemoveGraphNode(T source);
        public abstract bool RemoveGraphRelation(T from, T to);
        public abstract bool RemoveGraphRelationOfSource(T source);

        #endregion Methods 
    }
}
