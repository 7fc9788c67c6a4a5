using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency.Graph
{
    /// <summary>
    /// Graph of objects.
    /// </summary>
    [ComVisible(false)]
    public interface IVPObjectGraph
    {
        #region Methods

        /// <summary>
        /// Finds the node that holds <paramref name="value"/>.
        /// </summary>
        IVPGraphNode FindByValue(object value);

        #endregion
    }
}
