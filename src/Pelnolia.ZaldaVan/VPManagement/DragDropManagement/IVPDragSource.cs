using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DragDropManagement
{
    /// <summary>
    /// Kennzeichnet ein Objekt, das per Drag and Drop gezogen werden kann.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDragSource
    {
    }
}
