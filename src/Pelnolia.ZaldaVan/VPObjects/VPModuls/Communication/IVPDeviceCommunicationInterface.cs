/*
 * Device-side end of a communication link: a caption, port and protocol type, a read-only address
 * text and a PDU size chosen from a list of allowed sizes, on top of the S7 network properties it
 * inherits.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPDeviceCommunicationInterface : IVPS7NetworkPropertiesHolder {
        #region Properties
        string InterfaceCaption { get; set; }
        VPOnlineManagerPortType PortType { get; set; }
        EVPProtocolTypes ProtocolType { get; set; }
        string AddressInfo { get; }
        EVPPduSize PduSize { get; set; }
        IEnumerable<EVPPduSize> AllowedPduSizes { get; }
        #endregion
    }
}
