using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.DragDropManagement;
using Pelnolia.ZaldaVan.VPObjects.VPElements;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// UI Interface eines Rack-Eintrags.
    /// </summary>
    [ComVisible(false)]
    public interface IVPComponentRackItemUi : IVPDragSource, IVPDropTarget
    {
        #region public properties

        /// <summary>
        /// Gets or sets the component rack item.
        /// </summary>
        VPComponentRackItem ComponentRackItem { get; set; }

        /// <summary>
        /// Gets the element.
        /// </summary>
        VPElement OnBoardElement { get; set; }

        #endregion
    }
}
