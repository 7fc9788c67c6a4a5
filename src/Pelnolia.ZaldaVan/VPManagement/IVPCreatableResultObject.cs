using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Kennzeichnet Ergebnis-Objekte gespeicherter Prozeduren, die der IVPDataProvider über CreateObjectMappingInstance erzeugt.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCreatableResultObject
    {
    }
}
