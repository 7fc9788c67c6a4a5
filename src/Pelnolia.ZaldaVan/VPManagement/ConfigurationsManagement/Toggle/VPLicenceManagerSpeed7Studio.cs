/*
 * Declares a licence manager that hands out its key as a SecureString.
 */
#region Imports

using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

#endregion


namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPLicenceManagerSpeed7Studio
    {
        /// <summary>
        /// Returning a SecureString keeps the key out of an ordinary managed string.
        /// </summary>
        SecureString GetLicenseKey();
    }

    #endregion
}
