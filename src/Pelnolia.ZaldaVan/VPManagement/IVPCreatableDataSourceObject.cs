using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Kennzeichnet Objekte, deren Instanz die Datenquelle (z. B. IVPUserManagement.CreateObjectInstance) erzeugt.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCreatableDataSourceObject
    {
    }
}
