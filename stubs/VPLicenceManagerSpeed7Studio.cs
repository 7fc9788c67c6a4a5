// Stand-in for the licence service of the product (the SPEED7 Studio licence manager), which can't be had here.
// It always answers that there is no licence key: no key is made, so the features behind a licence stay off.

#region Imports

using System.Runtime.InteropServices;
using System.Security;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    #region Classes

    [ComVisibleAttribute(false)]
    public class VPLicenceManagerSpeed7Studio : IVPLicenceManagerSpeed7Studio
    {
        // There is no licence here: no licence key
        public SecureString GetLicenseKey()
        {
            return null;
        }
    }

    #endregion
}
