/*
 * PC-side end of a communication link. It belongs to an owner item, picks one active device-side
 * interface out of the available ones, and exposes port type, port address and protocol; LoadData
 * takes and CreateData returns an XElement for its settings.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPPcCommunicationInterface {
        #region Properties
        IVPItem OwnerItem { get; set; }
        string InterfaceCaption { get; }
        IVPDeviceCommunicationInterface ActiveDeviceCommunicationInterface { get; set; }
        IEnumerable<IVPDeviceCommunicationInterface> AvailableDeviceCommunictaionInterfaces { get; set; }
        VPOnlineManagerPortType PortType { get; set; }
        string PortAddress { get; }
        EVPProtocolTypes ProtocolType { get; }
        #endregion
        #region Public Methods
        void LoadData(XElement xElement);
        XElement CreateData();
        #endregion
    }
}
