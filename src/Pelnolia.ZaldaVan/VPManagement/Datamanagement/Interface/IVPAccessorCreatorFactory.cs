using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Erzeugt die Accessoren einer Datenquelle (IVPDataProvider.AccessorCreatorFactory).
    /// </summary>
    [ComVisible(false)]
    public interface IVPAccessorCreatorFactory
    {
    }
}
