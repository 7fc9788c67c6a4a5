/*
 * Minimal concrete node: Initialize stores the data in an auto-property, and Neighbors always
 * returns null rather than an empty sequence, so callers must test for null before enumerating.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    [ComVisible(false)]
    public class VPGraphNodeBaseImpl<T> : VPGraphNodeBase<T> where T : class
    {
        #region Properties (2) 

        protected override IEnumerable<VPGraphNodeBase<T>> Neighbors
        {
            get { return null; }
        }

        public override T GraphInfo
        {
            get;
            set;
        }

        #endregion Properties 

        #region Methods (1) 

        protected override void Initialize(T data)
        {
            GraphInfo = data;
        }

        #endregion Methods 
    }
}
