using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    /// <summary>
    /// T is the type of the Variables value; the interface places no constraint on it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiSymbolTable<T> : IVPExchangeable
    {
        T Variables { get; }

        /// <summary>
        /// mark symbol tables for compiling (after change something)
        /// </summary>
        bool IsCompileRequired { get; set; }
        
        void SynchronizeVariableTables();
    }
}
