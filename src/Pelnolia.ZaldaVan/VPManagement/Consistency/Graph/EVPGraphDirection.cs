using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    /// <summary>
    /// Direction in which the relations of an object graph point.
    /// </summary>
    [ComVisible(false)]
    public enum EVPGraphDirection
    {
        /// <summary>
        /// Relations point from an object to the objects it uses.
        /// </summary>
        Forward,

        /// <summary>
        /// Relations point from an object to the objects that use it.
        /// </summary>
        Backward
    }
}
