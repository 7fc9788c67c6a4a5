using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// Content (view) of a dialog or wizard page.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDialogContent
    {
    }
}
