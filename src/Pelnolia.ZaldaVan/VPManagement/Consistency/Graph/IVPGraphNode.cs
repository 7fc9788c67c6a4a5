using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    /// <summary>
    /// Node of an object graph.
    /// </summary>
    [ComVisible(false)]
    public interface IVPGraphNode
    {
        #region Properties

        /// <summary>
        /// The data (graph info) held by the node.
        /// </summary>
        object Data { get; set; }

        #endregion
    }
}
