/*
 * Communication setup of a device: the PC-side interfaces, one of which is active, and the
 * device-side interfaces; its four methods each take the IVPDevice they act on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPDeviceCommunicationManager {
        #region Properties
        IVPPcCommunicationInterface ActivePcCommunicationInterface { get; set; }

        /// <summary>
        /// Collection&lt;T&gt; lets callers add and remove entries in place as well as replace the
        /// list.
        /// </summary>
        Collection<IVPPcCommunicationInterface> AllPcCommunicationInterfaces { get; set; }

        IEnumerable<IVPDeviceCommunicationInterface> AllDeviceCommunicationInterfaces { get; set; }
        #endregion
        #region Public Methods
        void Initialize(IVPDevice device);
        void UpdatePcInterfaces(IVPDevice device);
        void Load(IVPDevice device);
        void Save(IVPDevice device);
        #endregion
    }
}
