using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// An object whose consistency is checked by a consistency engine.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyMember
    {
        #region Properties

        /// <summary>
        /// Name of the member (used in the engine's log output).
        /// </summary>
        string Name { get; }

        #endregion
    }
}
