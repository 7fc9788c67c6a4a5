/*
 * Contract for an item that owns a folder: it exposes its child items, a settable name and,
 * through IVPExchangeable, Exchange.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPFolders {
[ComVisible(false)]
    public interface IVPFolderOwner : IVPExchangeable {
        VPItemCollection SubItems { get; }
        String Name { get; set; }
    }
}
