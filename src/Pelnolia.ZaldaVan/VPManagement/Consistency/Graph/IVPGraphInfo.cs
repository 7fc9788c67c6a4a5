using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    /// <summary>
    /// Information held by a graph node about its source object.
    /// </summary>
    [ComVisible(false)]
    public interface IVPGraphInfo
    {
        #region Properties

        /// <summary>
        /// The source object of the node.
        /// </summary>
        object Source { get; }

        #endregion
    }
}
