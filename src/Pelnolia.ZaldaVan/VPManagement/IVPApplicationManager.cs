using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Manager of the open applications (editors) of the items.
    /// </summary>
    [ComVisible(false)]
    public interface IVPApplicationManager
    {
        #region Methods

        /// <summary>
        /// Closes all applications open for <paramref name="device"/> and its items.
        /// </summary>
        void CloseAllApplications(IVPDevice device);

        /// <summary>
        /// Closes the applications open for <paramref name="item"/>.
        /// </summary>
        void CloseApplications(IVPItem item);

        /// <summary>
        /// Called when the project context has changed.
        /// </summary>
        void OnChangeProjectContext();

        #endregion
    }
}
