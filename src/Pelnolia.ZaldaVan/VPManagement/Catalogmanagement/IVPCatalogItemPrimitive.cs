using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    /// <summary>
    /// Base of catalog items of a primitive kind (HMI catalog items).
    /// </summary>
    [ComVisible(false)]
    public interface IVPCatalogItemPrimitive
    {
    }
}
