using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// Dialog frame window opened for an <see cref="IVPDialogFrameOwner"/>.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDialogWindowFrame
    {
    }
}
