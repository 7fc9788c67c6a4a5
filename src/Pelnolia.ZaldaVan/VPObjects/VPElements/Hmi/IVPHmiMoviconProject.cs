/*
 * Extends the HMI project contract with a Movicon-typed owning device, the owning component and a
 * method to open the project.
 */
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiMoviconProject : IVPHmiProject
    {
        /// <summary>
        /// Typed by the component interface, unlike the untyped OwnerDevice of the base interface.
        /// </summary>
        IVPHmiDevice<IVPHmiMoviconComponent> OwnerMoviconDevice { get; }

        IVPHmiMoviconComponent OwnerMoviconComponent { get; }

        /// <summary>
        /// Open an existing Movicon Project defined in the visualization
        /// </summary>
        void OpenMoviconProject();
    }
}
