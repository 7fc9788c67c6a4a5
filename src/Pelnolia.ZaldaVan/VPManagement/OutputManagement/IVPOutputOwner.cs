using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Marker for objects that serve the caption or name for the output view.
    /// </summary>
    [ComVisible(false)]
    public interface IVPOutputOwner
    {
        /// <summary>
        /// Gets or sets the Caption.
        /// </summary>
        string Caption { get; set; }
    }
}
