/*
 * Tests the communication connector's adapter lists, how the PC Ethernet interface chooses its
 * adapter and port address, and how the address image allocates byte ranges. The first test
 * compares against the network interfaces of the machine it runs on. The PC interface test puts
 * its own connector into the VPBindingManager singleton before it creates the interface, by full
 * type name, through reflection. The address image tests follow the allocations step by step in
 * small areas. DeviceEthernetInterface is a plain implementation with settable properties, so a
 * test can supply just an IP address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    public class DeviceServicesTests
    {
        [Fact]
        public void Connector_ListsThisMachinesAdapters_LoopbackOnlyAsSimulationAdapter()
        {
            var connector = new VPCommunicationConnector();
            connector.RefreshNetworkAdapters();

            // The expected list holds the IPv4 unicast addresses of every interface that is
            // neither loopback nor tunnel. Both sides are sorted, so only the set of addresses and
            // how often each appears must match.
            var expected = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString()).OrderBy(a => a);
            Assert.Equal(expected, connector.NetworkAdapters.SelectMany(a => a.Adapter.IpV4Addresses).OrderBy(a => a));
            // The loopback address must appear among the simulation adapters instead.
            Assert.Contains("127.0.0.1", connector.SimulationAdapters.SelectMany(a => a.Adapter.IpV4Addresses));
            // IPAddress.Parse throws on a subnet mask that is not a valid address, and that
            // exception fails the test. Adapters without an IPv4 address are skipped.
            Assert.All(connector.NetworkAdapters.Where(a => a.Adapter.IpV4Addresses.Any()), a => IPAddress.Parse(a.Adapter.SubnetMask));
        }

        [Fact]
        public void PcEthernetInterface_PicksAdapterAddressInDeviceSubnet_AndLoadsAdapterByName()
        {
            var connector = new VPCommunicationConnector();
            var adapter = new VPAdapterItem(new VPNetworkAdapter
            {
                Description = "Test adapter",
                IpV4Addresses = new List<string> { "10.0.0.5", "192.168.1.20" },
                SubnetMask = "255.255.255.0",
                ActualIpV4Address = "10.0.0.5"
            });
            connector.NetworkAdapters.Add(adapter);
            // The interface reads the connector from the singleton, so the connector must be set
            // before Activator creates the interface.
            VPBindingManager.Instance.CommunicationConnector = connector;

            var type = typeof(VPCommunicationConnector).Assembly.GetType("Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication.VPPcEthernetInterface");
            var pcInterface = (IVPPcEthernetInterface)Activator.CreateInstance(type);
            // With only one adapter in the connector, a new interface makes that adapter its
            // active one.
            Assert.Same(adapter, pcInterface.ActiveNetworkAdapter);

            pcInterface.ActiveDeviceCommunicationInterface = new DeviceEthernetInterface { IpAddress = IPAddress.Parse("192.168.1.7") };
            Assert.Equal("192.168.1.20", pcInterface.PortAddress);

            pcInterface.ActiveNetworkAdapter = null;
            // The attribute adapterName="Test adapter" is matched against the adapter's
            // Description to find the adapter again.
            pcInterface.LoadData(new XElement("pcInterface", new XAttribute("adapterName", "Test adapter")));
            Assert.Same(adapter, pcInterface.ActiveNetworkAdapter);
        }

        [Fact]
        public void AddressImage_AssignsLowestFreeRange_KeepsFreeAddress_DiagnosticFromTop()
        {
            // A 2048-byte area covers the addresses 0 to 2047.
            var inputs = new VPAddressImage(2048);
            var digitalIn = Entry(1);
            var analogIn = Entry(8);
            var loaded = Entry(4);

            // The trace runs as follows. digitalIn takes byte 0. analogIn asks for 0, which is
            // taken, so it moves to the next free byte, 1, and ends at 8, since the end is
            // inclusive (1 + 8 - 1). loaded asks for 100, which is free, so it keeps 100 to 103.
            Assert.True(inputs.Allocate(digitalIn, 0, false));
            Assert.True(inputs.Allocate(analogIn, 0, false));
            Assert.True(inputs.Allocate(loaded, 100, false));
            Assert.Equal(new uint[] { 0, 1, 100 }, new[] { digitalIn.StartAdress, analogIn.StartAdress, loaded.StartAdress });
            Assert.Equal(8u, analogIn.EndAdress);

            var firstDiagnostic = Entry(1);
            var secondDiagnostic = Entry(1);
            // Diagnostic entries with no requested start are placed from the top of the area
            // downward: 2047 first, then 2046.
            Assert.True(inputs.Allocate(firstDiagnostic, null, true));
            Assert.True(inputs.Allocate(secondDiagnostic, null, true));
            Assert.Equal(new uint[] { 2047, 2046 }, new[] { firstDiagnostic.StartAdress, secondDiagnostic.StartAdress });

            var collides = Entry(2);
            // The request for 102 and 103 overlaps loaded (100 to 103), so the entry gets the
            // lowest free range that fits: 9 to 10, just after analogIn.
            Assert.True(inputs.Allocate(collides, 102, false));
            Assert.Equal(9u, collides.StartAdress);
        }

        [Fact]
        public void AddressImage_ReleaseFreesRange_FullAreaRefuses()
        {
            // A 16-byte area covers 0 to 15.
            var outputs = new VPAddressImage(16);
            var digitalOut = Entry(2);
            var analogOut = Entry(8);
            // digitalOut takes 0 to 1, and analogOut, asked for at 0, moves to 2 to 9. That leaves
            // 10 to 15, only six free bytes.
            Assert.True(outputs.Allocate(digitalOut, 0, false));
            Assert.True(outputs.Allocate(analogOut, 0, false));

            var tooBig = Entry(8);
            // Eight bytes do not fit into the six free bytes, so Allocate returns false and does
            // not add the entry.
            Assert.False(outputs.Allocate(tooBig, null, false));
            Assert.DoesNotContain(tooBig, outputs.Entries);
            // Two bytes starting at 15 would reach byte 16, which is past the end of the area.
            Assert.False(outputs.IsFree(15, 2));

            // Remove returns the number of entries it removed.
            Assert.Equal(1, outputs.Remove(e => e == digitalOut));
            var replacement = Entry(1);
            // The requested start 5 lies inside analogOut (2 to 9), so the entry goes to the
            // lowest free byte. That byte is 0, freed when digitalOut was removed.
            Assert.True(outputs.Allocate(replacement, 5, false));
            Assert.Equal(0u, replacement.StartAdress);
            // digitalOut's second byte, 1, stays free after the one-byte replacement.
            Assert.True(outputs.IsFree(1, 1));
        }

        private static VPAddressImageEntry Entry(uint byteSize)
        {
            // The size is passed both in bytes and in bits (bytes × 8); the three leading
            // arguments are null.
            return new VPAddressImageEntry(null, null, null, byteSize, byteSize * 8);
        }

        /// <summary>
        /// AddressInfo uses IpAddress, so it throws while no address is set. AllowedPduSizes
        /// returns only the current PduSize.
        /// </summary>
        private class DeviceEthernetInterface : IVPDeviceEthernetInterface
        {
            public IPAddress IpAddress { get; set; }
            public string IpAddressAsString { get; set; }
            public IPAddress SubnetMask { get; set; }
            public byte SlotNumber { get; set; }
            public bool UseRouter { get; set; }
            public IPAddress IpAddressRouter { get; set; }
            public string User { get; set; }
            public string Password { get; set; }
            public string InterfaceCaption { get; set; }
            public VPOnlineManagerPortType PortType { get; set; }
            public EVPProtocolTypes ProtocolType { get; set; }
            public string AddressInfo { get { return IpAddress.ToString(); } }
            public EVPPduSize PduSize { get; set; }
            public IEnumerable<EVPPduSize> AllowedPduSizes { get { return new[] { PduSize }; } }
            public string NameOfBussystem { get; set; }
            public int NumberOfBussystem { get; set; }
            public int S7SubnetIdHiWord { get; set; }
            public int S7SubnetIdLoWord { get; set; }
        }
    }
}
