using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// View model of a group dialog, opened by VPDialogProviderFactory.OpenDialog.
    /// </summary>
    [ComVisible(false)]
    public interface IVPGroupDialogOwner
    {
    }
}
