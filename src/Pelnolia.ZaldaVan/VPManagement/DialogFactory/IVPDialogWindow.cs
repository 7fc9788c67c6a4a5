using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// Dialog window opened for an <see cref="IVPDialogOwner"/>.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDialogWindow
    {
    }
}
