/*
 * Represents a PC-side Ethernet connection: it holds the chosen network adapter and the
 * device-side Ethernet interface, and it works out the PC address to use from the adapter's IPv4
 * addresses. The constructor picks the first known adapter, and LoadData may replace it with the
 * saved one, matched by description. CreateData writes the adapter back next to the base data. The
 * simulation interface derives from this class.
 */
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    /// <summary>
    /// Beschreibt eine Ethernet Schnittstelle
    /// </summary>
    internal class VPPcEthernetInterface : VPPcCommunicationInterface, IVPPcEthernetInterface
    {
        /// <summary>
        /// Backing field for ActiveNetworkAdapter; it stays null when no binding manager or no
        /// adapter is available.
        /// </summary>
        private VPAdapterItem _activeNetworkAdapter;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VPPcEthernetInterface"/> Klasse.
        /// </summary>
        public VPPcEthernetInterface()
        {
            ProtocolType = EVPProtocolTypes.TcpIp;

            // Defaults to the first adapter the communication connector lists; without a binding
            // manager it stays null, and PortAddress then returns its fixed fallback.
            if (VPBindingManager.Instance != null)
                ActiveNetworkAdapter = VPBindingManager.Instance.CommunicationConnector.NetworkAdapters.FirstOrDefault();
        }

        #region IVPPcCommunicationInterface Members

        /// <summary>
        /// Liefert die Bezeichnung des Interfaces
        /// </summary>
        /// <value>
        /// Die Bezeichnung.
        /// </value>
        public override string InterfaceCaption
        {
            get
            {
                // The caption is looked up as localized text on every read.
                return ZaldaVanLanguageManager.Instance.GetText(100001194);
            }
        }

        /// <summary>
        /// Liefert oder setzt den Schnittstellentyp
        /// </summary>
        /// <value>
        /// Der Schnittstellentyp
        /// </value>
        public override VPOnlineManagerPortType PortType
        {
            get
            {
                // A new object is built on every read, and the setter below discards any value, so
                // the port type of this class always reads as Ethernet.
                return new VPOnlineManagerPortType { Caption = InterfaceCaption, Type = EVPPortTypes.Ethernet };
            }
            set { }
        }

        /// <summary>
        /// Liefert oder setzt den aktiven Netzwerkadapter
        /// </summary>
        /// <value>
        /// Der aktive Netzwerkadapter
        /// </value>
        public VPAdapterItem ActiveNetworkAdapter
        {
            get { return _activeNetworkAdapter; }
            set
            {
                // Same pattern as the other setters: the same instance is ignored, and the owner
                // is marked changed only once IsInitialized is set.
                if (_activeNetworkAdapter == value)
                    return;

                _activeNetworkAdapter = value;

                if (OwnerItem != null && IsInitialized)
                    ((IVPItemUIOwner)OwnerItem).SetObjectAsChanged();

                this.RaisePropertyChanged(p => p.ActiveDeviceCommunicationInterface);
            }
        }

        /// <summary>
        /// Liefert die Port-Adresse
        /// </summary>
        /// <value>
        /// The port address.
        /// </value>
        public override string PortAddress
        {
            get
            {
                // Reading this property has a side effect: it updates the adapter's
                // ActualIpV4Address and then returns that value.
                if (ActiveNetworkAdapter != null)
                {
                    if (ActiveNetworkAdapter != null)
                    {
                        foreach (var itemAddress in ActiveNetworkAdapter.Adapter.IpV4Addresses)
                        {
                            // An empty entry in the address list sets the unspecified address and
                            // ends the search.
                            if (String.IsNullOrEmpty(itemAddress))
                            {
                                ActiveNetworkAdapter.Adapter.ActualIpV4Address = "0.0.0.0";
                                break;
                            }

                            IPAddress ip, subnet;
                            if (String.IsNullOrEmpty(ActiveNetworkAdapter.Adapter.SubnetMask) || (IPAddress.TryParse(itemAddress, out ip) && IPAddress.TryParse(ActiveNetworkAdapter.Adapter.SubnetMask, out subnet) && (ActiveDeviceCommunicationInterface == null || ((IVPDeviceEthernetInterface)ActiveDeviceCommunicationInterface).IpAddress.IsInSameSubnet(ip, subnet))))
                            {
                                ActiveNetworkAdapter.Adapter.ActualIpV4Address = itemAddress;
                                break;
                            }
                        }
                    }

                    // If no address matched, the value left by an earlier read or set on the
                    // adapter itself is returned unchanged.
                    return ActiveNetworkAdapter.Adapter.ActualIpV4Address;
                }

                // Without an adapter, a fixed default is returned.
                return "192.168.0.0";
            }
        }

        #endregion IVPPcCommunicationInterface Members

        #region IVPPcEthernetInterface Members

        /// <summary>
        /// Liefert die Ethernet Portadresse
        /// </summary>
        /// <value>
        /// Die zu verwendende Ethernet Portadresse
        /// </value>
        public uint EthernetPort
        {
            get { return _ethernetPort; }
            // Unlike the other setters, this raises a notification on every assignment and does
            // not mark the owner as changed.
            set
            {
                _ethernetPort = value;
                this.RaisePropertyChanged(p => p.EthernetPort);
            }
        }

        /// <summary>
        /// Liefert die aktive, Ethernet-Geräteschnittstelle
        /// </summary>
        /// <value>
        /// Die aktive, Ethernet-Geräteschnittstelle
        /// </value>
        public IVPDeviceEthernetInterface EthernetDeviceInterface
        {
            // Null when the active device interface is not an Ethernet one.
            get { return ActiveDeviceCommunicationInterface as IVPDeviceEthernetInterface; }
        }

        /// <summary>
        /// Defaults to 102; the simulation subclass assigns its own port in its constructor.
        /// </summary>
        private uint _ethernetPort = 102;

        #endregion IVPPcEthernetInterface Members

        /// <summary>
        /// Lädt die Daten
        /// </summary>
        /// <param name="xElement">XML mit Daten</param>
        public override void LoadData(XElement xElement)
        {
            // The base resolves the device interface from deviceInterfaceId and sets
            // IsInitialized; clearing it again keeps the adapter selection below from marking the
            // owner as changed.
            base.LoadData(xElement);
            IsInitialized = false;

            // Without a saved adapter name, the adapter chosen by the constructor is kept.
            if (xElement == null || xElement.Attribute("adapterName") == null)
            {
                IsInitialized = true;
                return;
            }

            var adapterName = xElement.Attribute("adapterName").Value;

            if (VPBindingManager.Instance != null)
            {
                foreach (var networkAdapter in VPBindingManager.Instance.CommunicationConnector.NetworkAdapters)
                {
                    // Adapters are matched by description, the value CreateData writes; if none
                    // matches, the current adapter stays.
                    if (networkAdapter.Adapter.Description == adapterName)
                    {
                        ActiveNetworkAdapter = networkAdapter;
                        break;
                    }
                }
            }

            // Restored here just as on the early return above.
            IsInitialized = true;
        }

        /// <summary>
        /// Erstellt ein XML mit alle verfügbaren Daten
        /// </summary>
        /// <returns>XML mit den Daten</returns>
        public override XElement CreateData()
        {
            XElement root = base.CreateData();
            if (ActiveNetworkAdapter != null)
            {
                // adapterName is what LoadData matches on; the MAC address is written only when
                // known, and LoadData does not read it back.
                root.Add(new XAttribute("adapterName", ActiveNetworkAdapter.Adapter.Description));

                if (!String.IsNullOrEmpty(ActiveNetworkAdapter.Adapter.MacAddress))
                    root.Add(new XAttribute("adapterMacAddress", ActiveNetworkAdapter.Adapter.MacAddress));
            }

            return root;
        }
    }
}
