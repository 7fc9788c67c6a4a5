using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Context of a consistency engine, handed to its providers and messages.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyEngineContext
    {
        #region Properties

        /// <summary>
        /// The engine that the context belongs to.
        /// </summary>
        IVPConsistencyEngine ConsistencyEngine { get; }

        #endregion
    }
}
