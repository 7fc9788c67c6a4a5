/*
 * Wraps one reference-type source object and exposes it both as the typed T and, through the
 * non-generic IVPGraphInfo interface, as a plain object.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    [ComVisible(false)]
    public class VPGraphInfo<T> : IVPGraphInfo where T : class
    {
        #region Properties (2) 

        public T Source
        {
            get;
            private set;
        }

        object IVPGraphInfo.Source
        {
            get { return Source; }
        }

        #endregion Properties 

        #region Constructors (1) 

        public VPGraphInfo(T source)
        {
            Source = source;
        }

        #endregion Constructors 
    }
}
