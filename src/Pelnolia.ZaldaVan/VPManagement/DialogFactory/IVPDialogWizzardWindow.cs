using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// Wizard dialog window opened for an <see cref="IVPDialogWizzardOwner"/>.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDialogWizzardWindow
    {
    }
}
