/*
 * Contract for a device that owns communication settings and lists of download objects: all of
 * them, those to delete, and those of one EVPDownloadObjectTypes value.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPCommunicationManagerOwner {
        #region Properties
        IVPDeviceCommunicationManager CommunicationSettings { get; set; }
        IEnumerable<IVPDownloadObject> AllDownloadObjects { get; }
        IEnumerable<IVPDownloadObject> ObjectsToDelete { get; }
        /// <summary>
        /// Takes one enum value; EVPDownloadObjectTypes numbers its members 0 to 3 without Flags,
        /// so OR-ing them does not describe a set.
        /// </summary>
        IEnumerable<IVPDownloadObject> GetDownloadObjects(EVPDownloadObjectTypes types);
        #endregion
    }
}
