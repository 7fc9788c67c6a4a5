using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// View model of a dialog frame around an inner control, opened by VPDialogProviderFactory.OpenDialog.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDialogFrameOwner
    {
    }
}
