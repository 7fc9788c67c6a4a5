using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DragDropManagement
{
    /// <summary>
    /// Kennzeichnet ein Objekt, auf dem per Drag and Drop abgelegt werden kann.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDropTarget
    {
    }
}
