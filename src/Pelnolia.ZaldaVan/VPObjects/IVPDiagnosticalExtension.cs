using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects
{
    /// <summary>
    /// Interface to show the diagnostical information.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDiagnosticalExtension
    {
        #region Properties

        /// <summary>
        /// Gets current Name of the object type.
        /// </summary>
        string DiagnosticObjectTypeName { get; }

        /// <summary>
        /// Gets current object name.
        /// </summary>
        string DiagnosticObjectName { get; }

        /// <summary>
        /// Gets current owner of the object.
        /// </summary>
        string DiagnosticObjectOwnerName { get; }

        #endregion
    }
}
