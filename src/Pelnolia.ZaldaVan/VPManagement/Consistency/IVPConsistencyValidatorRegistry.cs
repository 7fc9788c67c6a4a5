using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Supplies the consistency validators by their type.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyValidatorRegistry
    {
        #region Methods

        /// <summary>
        /// Gets the validator of type <typeparamref name="T"/>.
        /// </summary>
        IVPConsistencyValidator GetConsistencyValidator<T>() where T : IVPConsistencyValidator;

        #endregion
    }
}
