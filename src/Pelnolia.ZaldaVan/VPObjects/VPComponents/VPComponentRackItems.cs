/*
 * Typed collection that holds the items of a component rack.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public class VPComponentRackItems : Collection<VPComponentRackItem>
    {
    }
}
