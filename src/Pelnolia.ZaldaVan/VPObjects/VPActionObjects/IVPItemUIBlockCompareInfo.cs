using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface to the block compare error
    /// </summary>
    [ComVisible(false)]
    public interface IVPItemUIBlockCompareInfo
    {
        /// <summary>
        /// Messages as a string
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Description as a string
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// IsEqual flag
        /// </summary>
        bool IsEqual { get; set; }
    }
}
