using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface for Tooltip information.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItemTooltipOwner
    {
        /// <summary>
        /// The header string for the tooltip root element.
        /// </summary>
        string TooltipHeader { get; }

        /// <summary>
        /// The Message string for the tooltip root element.
        /// </summary>
        string TooltipMessage { get; }

        /// <summary>
        /// The description string for the tooltip root element.
        /// </summary>
        string TooltipDescription { get; }

        /// <summary>
        /// The remark string for the tooltip root element.
        /// </summary>
        string TooltipRemark { get; }

        /// <summary>
        /// BitmapSouce picture (ToolTipPreview).
        /// </summary>
        BitmapSource TooltipPreviewImage { get; }
    }
}
