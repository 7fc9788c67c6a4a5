using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.OnlineManagement
{
    /// <summary>
    /// Kommunikations-Connector: liefert die Netzwerkadapter, COM-Schnittstellen und Baudraten dieses Rechners
    /// und verwaltet die Kommunikationsobjekte der verbundenen Zielobjekte.
    /// </summary>
    [ComVisible(false)]
    public class VPCommunicationConnector : IVPCommunicationConnector
    {
        #region Fields

        private readonly object _lock = new object();
        private readonly List<IVPCommunicationObject> _communicationObjects = new List<IVPCommunicationObject>();
        private ObservableCollection<VPOnlineManagerPortType> _portTypes;

        #endregion

        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VPCommunicationConnector"/> Klasse.
        /// </summary>
        public VPCommunicationConnector()
        {
            Baudrates = new Collection<VPBaudrate>
            {
                new VPBaudrate(9600),
                new VPBaudrate(19200),
                new VPBaudrate(38400),
                new VPBaudrate(57600),
                new VPBaudrate(115200)
            };
            ComPorts = new ObservableCollection<ushort>();
            NetworkAdapters = new ObservableCollection<VPAdapterItem>();
            SimulationAdapters = new ObservableCollection<VPAdapterItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Liste aller Baudraten.
        /// </summary>
        public Collection<VPBaudrate> Baudrates { get; set; }

        /// <summary>
        /// Liste aller registrierten com Schnittstellen.
        /// </summary>
        public ObservableCollection<ushort> ComPorts { get; set; }

        /// <summary>
        /// Liste aller möglichen Feldbusse: serielle, Ethernet- und Simulationsschnittstelle.
        /// Die Bezeichnungen kommen beim ersten Zugriff aus dem Sprachmanager.
        /// </summary>
        public ObservableCollection<VPOnlineManagerPortType> PortTypes
        {
            get
            {
                return _portTypes ?? (_portTypes = new ObservableCollection<VPOnlineManagerPortType>
                {
                    new VPOnlineManagerPortType { Caption = ZaldaVanLanguageManager.Instance.GetText(100001193), Type = EVPPortTypes.Com },
                    new VPOnlineManagerPortType { Caption = ZaldaVanLanguageManager.Instance.GetText(100001194), Type = EVPPortTypes.Ethernet },
                    new VPOnlineManagerPortType { Caption = ZaldaVanLanguageManager.Instance.GetText(100001195), Type = EVPPortTypes.Emulator }
                });
            }
            set { _portTypes = value; }
        }

        /// <summary>
        /// Liste aller netzwerkfähigen Adapter.
        /// </summary>
        public ObservableCollection<VPAdapterItem> NetworkAdapters { get; set; }

        /// <summary>
        /// Liste aller Simulationsadapter (die Loopback-Adapter dieses Rechners, an denen die Simulation läuft).
        /// </summary>
        public ObservableCollection<VPAdapterItem> SimulationAdapters { get; private set; }

        /// <summary>
        /// Interface für den zentralen Exceptionmanager
        /// </summary>
        public IVPExceptionManager ExceptionManager { get; set; }

        #endregion

        #region Adapters and ports

        /// <summary>
        /// Aktualisiert die Liste aller notwendigen Netzwerkadapter aus den Netzwerkschnittstellen des Rechners.
        /// </summary>
        public void RefreshNetworkAdapters()
        {
            NetworkAdapters.Clear();
            SimulationAdapters.Clear();

            short orderId = 0;
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (!networkInterface.Supports(NetworkInterfaceComponent.IPv4) ||
                    networkInterface.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                    continue;

                var adapter = CreateAdapter(networkInterface, orderId++);
                if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    SimulationAdapters.Add(new VPAdapterItem(adapter));
                else
                    NetworkAdapters.Add(new VPAdapterItem(adapter));
            }
        }

        private static VPNetworkAdapter CreateAdapter(NetworkInterface networkInterface, short orderId)
        {
            var unicastAddresses = networkInterface.GetIPProperties().UnicastAddresses;
            var ipV4 = unicastAddresses.Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork).ToList();
            var ipV6 = unicastAddresses.Where(u => u.Address.AddressFamily == AddressFamily.InterNetworkV6).ToList();
            var firstIpV4 = ipV4.FirstOrDefault();

            return new VPNetworkAdapter
            {
                OrderId = orderId,
                Description = networkInterface.Description,
                MacAddress = string.Join("-", networkInterface.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))),
                IpV4Addresses = ipV4.Select(u => u.Address.ToString()).ToList(),
                IpV6Addresses = ipV6.Select(u => u.Address.ToString()).ToList(),
                ActualIpV4Address = firstIpV4 != null ? firstIpV4.Address.ToString() : "0.0.0.0",
                ActualIpV6Address = ipV6.Select(u => u.Address.ToString()).FirstOrDefault(),
                SubnetMask = firstIpV4 != null && firstIpV4.IPv4Mask != null ? firstIpV4.IPv4Mask.ToString() : null
            };
        }

        /// <summary>
        /// Registriert alle Com-Ports (COM1, COM2, ...) dieses Rechners in dem Connector.
        /// </summary>
        public void RegisterComPorts()
        {
            ComPorts.Clear();

            ushort portNumber;
            var ports = SerialPort.GetPortNames()
                .Where(name => name.StartsWith("COM", StringComparison.OrdinalIgnoreCase) && ushort.TryParse(name.Substring(3), out portNumber))
                .Select(name => ushort.Parse(name.Substring(3)))
                .Distinct()
                .OrderBy(port => port);

            foreach (var port in ports)
                ComPorts.Add(port);
        }

        /// <summary>
        /// Ermittelt den Feldbustyp aus dem übergebenen Port (Name des Porttyps, z.B. "Com" oder "Ethernet").
        /// </summary>
        /// <param name="port">Name des Porttyps.</param>
        /// <returns>Der Porttyp oder null, wenn der Connector ihn nicht kennt.</returns>
        public VPOnlineManagerPortType ParsePortType(string port)
        {
            EVPPortTypes type;
            if (!Enum.TryParse(port, true, out type))
                return null;

            return PortTypes.FirstOrDefault(p => p.Type == type);
        }

        #endregion

        #region Communication objects

        /// <summary>
        /// Trennt die Kommunikations-Verbindung des Zielobjekts.
        /// </summary>
        /// <param name="item">Das Zielobjekt.</param>
        public void Disconnect(object item)
        {
            List<IVPCommunicationObject> removed;
            lock (_lock)
            {
                removed = _communicationObjects.Where(o => Equals(o.ItemOwner, item)).ToList();
                removed.ForEach(o => _communicationObjects.Remove(o));
            }

            DisposeAll(removed);
        }

        /// <summary>
        /// Liefert das Kommunikationsobjekt, mit dem das Zielobjekt verbunden ist, oder null.
        /// </summary>
        /// <param name="item">Das Zielobjekt.</param>
        public IVPCommunicationObject ConnectAndGetCommands(object item)
        {
            lock (_lock)
                return _communicationObjects.FirstOrDefault(o => Equals(o.ItemOwner, item));
        }

        /// <summary>
        /// Verbindet sich mit dem Zielobjekt: liefert sein Kommunikationsobjekt vom Typ T und legt es an, wenn es noch keines gibt.
        /// </summary>
        /// <param name="item">Das Zielobjekt.</param>
        /// <typeparam name="T">Typ des Kommunikationsobjekts.</typeparam>
        public IVPCommunicationObject ConnectAndGetCommands<T>(object item) where T : IVPCommunicationObject, new()
        {
            lock (_lock)
            {
                var existing = _communicationObjects.OfType<T>().FirstOrDefault(o => Equals(o.ItemOwner, item));
                if (existing != null)
                    return existing;

                var communicationObject = new T { ItemOwner = item, ConnectionId = Guid.NewGuid() };
                communicationObject.Initialize();
                _communicationObjects.Add(communicationObject);
                return communicationObject;
            }
        }

        /// <summary>
        /// Trennt alle bestehenden Verbindungen zu den Zielobjekten.
        /// </summary>
        public void DisconnectAll()
        {
            List<IVPCommunicationObject> removed;
            lock (_lock)
            {
                removed = _communicationObjects.ToList();
                _communicationObjects.Clear();
            }

            DisposeAll(removed);
        }

        /// <summary>
        /// Get the list of registered IVPCommunicationObjects.
        /// </summary>
        /// <param name="criteria">Filter, or null for all.</param>
        public IEnumerable<IVPCommunicationObject> GetCommunicationObjects(Expression<Func<IVPCommunicationObject, bool>> criteria = null)
        {
            lock (_lock)
                return criteria == null ? _communicationObjects.ToList() : _communicationObjects.Where(criteria.Compile()).ToList();
        }

        private static void DisposeAll(IEnumerable<IVPCommunicationObject> communicationObjects)
        {
            foreach (var disposable in communicationObjects.OfType<IDisposable>())
                disposable.Dispose();
        }

        #endregion
    }
}
