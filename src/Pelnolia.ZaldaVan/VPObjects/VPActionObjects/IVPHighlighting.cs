using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface for an item which should highlighted.
    /// </summary>
    [ComVisible(false)]
    public interface IVPHighlighting
    {
        /// <summary>
        /// Getter and Setter for highlight flag.
        /// </summary>
        bool IsHighlight { get; set; }
    }
}
