using System.Net;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Creates the services of the device and bus model at start-up and sets them where their callers look for them:
    /// the communication connector and the PLC simulation engine.
    /// </summary>
    [ComVisible(false)]
    public static class VPDeviceServicesStartup
    {
        #region Settings

        /// <summary>
        /// Setting: IP address of the PLC simulation engine. It points at this machine.
        /// </summary>
        public static string PlcSimulationIpAddress { get; set; } = IPAddress.Loopback.ToString();

        #endregion

        #region Start-up

        /// <summary>
        /// Creates the communication connector (with this machine's network adapters and COM ports) and sets it on
        /// <see cref="VPBindingManager"/>.
        /// </summary>
        public static void Initialize()
        {
            var connector = new VPCommunicationConnector();
            connector.RefreshNetworkAdapters();
            connector.RegisterComPorts();
            VPBindingManager.Instance.CommunicationConnector = connector;
        }

        /// <summary>
        /// Creates the PLC simulation engine (stand-in) at <see cref="PlcSimulationIpAddress"/>, for the model-view manager.
        /// </summary>
        public static IVPPlcSimulationEngine CreatePlcSimulationEngine()
        {
            return new VPPlcSimulationEngine(PlcSimulationIpAddress);
        }

        #endregion
    }
}
