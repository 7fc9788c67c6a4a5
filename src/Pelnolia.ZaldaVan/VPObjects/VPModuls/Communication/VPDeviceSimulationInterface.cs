/*
 * Describes the communication interface to the PLC simulation engine and exposes it as an Ethernet
 * interface. The caption and IP address are not stored. Each read asks the binding manager's
 * simulation engine and falls back to a fixed text or IPAddress.Any when any link in that chain is
 * null, and assignments to these two properties are ignored. The constructor presets the port
 * type, protocol, slot number and PDU size; the remaining settings are plain auto-properties.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
    using System;
    using System.Linq;
    using System.Net;
    using Pelnolia.ZaldaVan.VPManagement;
    using Pelnolia.ZaldaVan.VPManagement.Language;
    using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
    using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
    using Pelnolia.ZaldaVan.VPTypes.Extension;

    internal class VPDeviceSimulationInterface : VPObject,
      IVPDeviceSimulationInterface,
      IVPDeviceEthernetInterface,
      IVPDeviceCommunicationInterface,
      Pelnolia.ZaldaVan.VPObjects.VPElements.IVPS7NetworkPropertiesHolder {
        public string InterfaceCaption {
            get {
                // Each link of the chain is null-checked before use; the fallback text is looked
                // up through the language manager by a fixed id.
                if ((VPBindingManager.Instance != null) && (VPBindingManager.Instance.ModelViewManager != null) && (VPBindingManager.Instance.ModelViewManager.PlcSimulationEngine != null))
                    return VPBindingManager.Instance.ModelViewManager.PlcSimulationEngine.PlcEngineName;

                return ZaldaVanLanguageManager.Instance.GetText(100001195);
            }
            // Assignments are ignored, so the caption always comes from the engine or the fallback
            // text.
            set { }
        }

        public VPOnlineManagerPortType PortType { get; set; }

        public EVPProtocolTypes ProtocolType { get; set; }

        public string AddressInfo {
            get { return this.IpAddressAsString; }
        }

        public IPAddress IpAddress {
            get {
                // The engine's address string is parsed on every read, so an invalid string makes
                // IPAddress.Parse throw FormatException. Without an engine the result is
                // IPAddress.Any, which prints as 0.0.0.0.
                if ((VPBindingManager.Instance != null) && (VPBindingManager.Instance.ModelViewManager != null) && (VPBindingManager.Instance.ModelViewManager.PlcSimulationEngine != null))
                    return IPAddress.Parse(VPBindingManager.Instance.ModelViewManager.PlcSimulationEngine.IpAddress);

                return IPAddress.Any;
            }
            set { }
        }

        public string IpAddressAsString {
            get { return IpAddress.ToString(); }
            // Text that is not a valid IP address throws FormatException before the notification
            // is raised. The parsed value goes to IpAddress, whose setter stores nothing, so later
            // reads still return the engine's address or IPAddress.Any.
            set {
                IpAddress = IPAddress.Parse(value);
                this.RaisePropertyChanged((VPDeviceSimulationInterface p) => p.IpAddressAsString);
            }
        }

        public IPAddress SubnetMask { get; set; }


        public byte SlotNumber { get; set; }

        public bool UseRouter { get; set; }

        public IPAddress IpAddressRouter { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public EVPPduSize PduSize { get; set; }

        /// <summary>
        /// Computed anew on each read by the ValidPduSizes extension.
        /// </summary>
        public System.Collections.Generic.IEnumerable<EVPPduSize> AllowedPduSizes => this.ValidPduSizes();

        public string NameOfBussystem { get; set; }

        public int NumberOfBussystem { get; set; }

        public int S7SubnetIdHiWord { get; set; }

        public int S7SubnetIdLoWord { get; set; }

        public string FtpRootPath { get; set; }

        public VPDeviceSimulationInterface(IVPDeviceCommunicationManager ownerManager) {

            // Get initial communication interace and port type of engine
            var selectEthernetPort = VPBindingManager.Instance.CommunicationConnector.PortTypes.FirstOrDefault(
                it => {
                    // Takes the first Ethernet port type offered by the communication connector,
                    // or the default value when there is none. Unlike the getters, this
                    // constructor does not null-check VPBindingManager.Instance.
                    return it.Type == EVPPortTypes.Ethernet;
                }
                );
            this.PortType = selectEthernetPort;
            this.ProtocolType = EVPProtocolTypes.TcpIp;
            this.SlotNumber = 2;
            this.PduSize = EVPPduSize.Bytes240;
        }
    }
}
