using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// A single consistency rule checked by a consistency provider.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyValidator
    {
        #region Methods

        /// <summary>
        /// Checks the consistency of <paramref name="consistencyMember"/>.
        /// </summary>
        /// <returns>true, if the member is consistent</returns>
        bool CheckConsistency(IVPConsistencyMember consistencyMember);

        #endregion
    }
}
