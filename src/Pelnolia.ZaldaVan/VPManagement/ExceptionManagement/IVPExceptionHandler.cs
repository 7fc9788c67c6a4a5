using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.ExceptionManagement
{
    /// <summary>
    /// Schnittstelle der zentralen Ausnahmebehandlung.
    /// </summary>
    [ComVisible(false)]
    public interface IVPExceptionHandler
    {
    }
}
