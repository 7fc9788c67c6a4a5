using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// Group dialog window opened for an <see cref="IVPGroupDialogOwner"/>.
    /// </summary>
    [ComVisible(false)]
    public interface IVPGroupDialogWindow
    {
    }
}
