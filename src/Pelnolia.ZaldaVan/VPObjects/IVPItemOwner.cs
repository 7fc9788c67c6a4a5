using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects
{
    /// <summary>
    /// Interface marks an interface as owner of an item.
    /// </summary>
    [ComVisible(false)]
    public interface IVPItemOwner
    {
        /// <summary>
        /// Gets the Itemowner.
        /// </summary>
        IVPItem ItemOwner { get; }
    }
}
