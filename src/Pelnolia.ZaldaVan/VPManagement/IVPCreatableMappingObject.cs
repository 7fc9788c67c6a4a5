using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Kennzeichnet Tabellen-Objekte, deren Mapping-Instanz der IVPDataProvider über CreateObjectMappingInstance/GetResult erzeugt.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCreatableMappingObject
    {
    }
}
