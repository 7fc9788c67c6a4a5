/*
 * A device with CPU components: its PLC components and main PLC, communication settings and
 * download objects from IVPCommunicationManagerOwner, and logic analyzer signals held as XML.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls {
[ComVisible(false)]
    public interface IVPCpuDevice : IVPDevice, IVPCommunicationManagerOwner {
        #region Properties
        IEnumerable<VPComponentCpu> Plcs { get; }
        VPComponentCpu MainPlc { get; }
        XElement LogicAnalyzerSignalItemCollectionXml { get; set; }
        #endregion
        #region Public Methods
        void RefreshCommunicationSettings();
        #endregion
    }
}
