/*
 * Contract for an item that owns S7 documents. It exposes them as a sequence next to its item
 * data, and carries the same tree-item, folder, exchange, rename, tooltip, delete and disposal
 * interfaces as IVPS7Document. Each document in turn lists its owners through Folders, so the two
 * types refer to each other.
 */
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPDocument
{
  [ComVisible(false)]
  public interface IVPDocumentOwner : IVPTreeItemExtension, IVPFolderOwner, IVPExchangeable, IVPTreeItemRename, IVPTreeItemTooltipOwner, IVPTreeItemDelete, IDisposable
  {
    /// <summary>
    /// Get-only and typed IEnumerable, so callers can only read the documents.
    /// </summary>
    IEnumerable<IVPS7Document> Documents { get;}

    IVPItemDataObject ItemData { get; }
  }
}
