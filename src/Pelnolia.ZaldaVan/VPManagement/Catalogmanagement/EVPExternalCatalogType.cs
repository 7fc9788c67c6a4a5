/*
 * Enumerates the two external catalog kinds: device and component.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    [ComVisibleAttribute(false)]
    public enum EVPExternalCatalogType
    {
        Device,

        Component
    }
}
