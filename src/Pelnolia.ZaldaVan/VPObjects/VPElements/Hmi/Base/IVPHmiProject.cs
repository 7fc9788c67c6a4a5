/*
 * Defines the shared HMI project contract: item, event cache and UI ownership, plus a generic
 * symbol table container, a settable compile flag and the owning device.
 */
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiProject : IVPItem, IVPGlobalEventCacheOwner, IVPItemUIOwner
    {
        /// <summary>
        /// The caller chooses T, the variable type of the returned container.
        /// </summary>
        IVPHmiSymbolTableContainer<T> HmiProjectSymbolTableContainer<T>();

        bool IsCompileRequired { get; set; }

        IVPHmiDevice OwnerDevice { get; }

        IVPFolderOwner CurrentUsedVariableTable { get; set; }

        void RemoveCommandBindings();
    }
}
