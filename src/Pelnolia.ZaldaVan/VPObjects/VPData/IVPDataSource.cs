/*
 * Looks up an item data object by an unsigned 32-bit identifier.
 */
using System;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    [ComVisible(false)]
    public interface IVPDataSource
    {
        VPItemDataObject GetDataObject(UInt32 id);
    }
}
