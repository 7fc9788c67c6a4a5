using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DragDropManagement
{
    /// <summary>
    /// Schnittstelle des zentralen Drag-and-Drop-Managers.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDragDropManager
    {
    }
}
