using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// VPElement is the base of 
    /// VPCoreTree's Visualisation
    /// and Control.
    /// It is the anchor between the ProjectManager,
    /// which is VPCoreTree
    /// and the architecture
    /// outside of VPCoreTree.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPElement : IVPItem, IVPGlobalEventCacheOwner, IVPItemUIOwner
    {
        /// <summary>
        /// Just Initialize without
        /// any exceptions
        /// </summary>
        void Init();
    }
}
