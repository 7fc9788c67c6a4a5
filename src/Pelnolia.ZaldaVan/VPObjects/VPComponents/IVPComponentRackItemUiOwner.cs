using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Interface to describe an object as owner of a rack item UI.
    /// </summary>
    [ComVisible(false)]
    public interface IVPComponentRackItemUiOwner
    {
        #region public properties

        /// <summary>
        /// Gets or sets the rack item UI.
        /// </summary>
        IVPComponentRackItemUi IComponentRackItemUi { get; set; }

        #endregion
    }
}
