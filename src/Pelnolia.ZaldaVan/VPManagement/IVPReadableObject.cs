using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Kennzeichnet Objekte, die ein Accessor über ReadData aus der Datenquelle lesen kann.
    /// </summary>
    [ComVisible(false)]
    public interface IVPReadableObject
    {
    }
}
