/*
 * Returns a symbol table of a caller-chosen variable type G for a given HMI project.
 */
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiTypedRepresentation
    {
        IVPHmiSymbolTable<G> GetSymbolTable<G>(IVPHmiProject hmiProject);
    }
}
