using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Kennzeichnet Objekte, die ein Accessor über WriteData/DeleteData in die Datenquelle schreiben oder dort löschen kann.
    /// </summary>
    [ComVisible(false)]
    public interface IVPWriteableObject
    {
    }
}
