/*
 * Wraps one generic symbol table and keeps its variable type T as the container's own.
 */
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiSymbolTableContainer<T> : IVPExchangeable
    {
        IVPHmiSymbolTable<T> HmiSymbolTable { get; }
    }
}
