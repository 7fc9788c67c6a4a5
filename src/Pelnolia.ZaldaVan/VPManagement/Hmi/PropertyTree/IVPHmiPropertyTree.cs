using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Hmi.PropertyTree
{
    /// <summary>
    /// Global property tree model of the HTML5 SVG HMI editor.
    /// </summary>
    [ComVisible(false)]
    public interface IVPHmiPropertyTree
    {
        #region Methods

        /// <summary>
        /// Collapses all items of the property tree.
        /// </summary>
        void CollapseAllTreeItems();

        /// <summary>
        /// Expands all items of the property tree.
        /// </summary>
        void ExpandAllTreeItems();

        #endregion
    }
}
