/*
 * Contract for a document whose content is a WPF FlowDocument. It links back to its
 * IVPDocumentOwner folders and to its item data object.
 */
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPDocument
{
  [ComVisible(false)]
  public interface IVPS7Document: IVPTreeItemExtension, IVPFolderOwner, IVPExchangeable, IVPTreeItemRename, IVPTreeItemTooltipOwner, IVPTreeItemDelete, IDisposable
  {
     IEnumerable<IVPDocumentOwner> Folders { get; }
     
     IVPItemDataObject ItemData { get; }

     /// <summary>
     /// FlowDocument is a WPF DispatcherObject, so Content must be used on the thread that created
     /// it.
     /// </summary>
     FlowDocument Content { get; set; }

     /// <summary>
     /// Settable by callers; the interface does not tie this flag to changes in Content.
     /// </summary>
     bool IsChanged { get; set; }
    }
}
