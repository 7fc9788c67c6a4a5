using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Aufzählung von möglichen Mapping-Typen.
    /// </summary>
    [ComVisible(false)]
    public enum EVPMotionMappingType
    {
        /// <summary>
        /// Unknown,
        /// </summary>
        Unknown,

        /// <summary>
        /// DefaultMotionMapping
        /// </summary>
        DefaultMotionMapping,

        /// <summary>
        /// ExtendedMotionMapping
        /// </summary>
        ExtenedMotionMapping
    }
}
