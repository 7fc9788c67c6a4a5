using System.Net;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CompilerManagement;
using Pelnolia.ZaldaVan.VPManagement.Hmi.HmiMovicon;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Creates the services of the device and bus model at start-up and sets them where their callers look for them:
    /// the communication connector, the PLC compiler managers, the PLC simulation engine and the Movicon project service.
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
        /// Creates the communication connector (with this machine's network adapters and COM ports) and the compiler managers
        /// and sets them on <see cref="VPBindingManager"/> and <see cref="VPCompilerManagerHolder"/>.
        /// </summary>
        public static void Initialize()
        {
            var connector = new VPCommunicationConnector();
            connector.RefreshNetworkAdapters();
            connector.RegisterComPorts();
            VPBindingManager.Instance.CommunicationConnector = connector;

            VPCompilerManagerHolder.Instance.RegisterCompilerManager(new VPPlcCompilerManager { Id = VPCompilerConstants.SystemCompilerManagerId });
            VPCompilerManagerHolder.Instance.RegisterCompilerManager(new VPPlcCompilerManager { Id = VPCompilerConstants.BackgroundCompilerManagerId });
        }

        /// <summary>
        /// Creates the PLC simulation engine (stand-in) at <see cref="PlcSimulationIpAddress"/>, for the model-view manager.
        /// </summary>
        public static IVPPlcSimulationEngine CreatePlcSimulationEngine()
        {
            return new VPPlcSimulationEngine(PlcSimulationIpAddress);
        }

        /// <summary>
        /// Creates the Movicon project service (stand-in), for the model-view manager.
        /// </summary>
        public static IVPHmiMoviconProjectService CreateHmiMoviconProjectService()
        {
            return new VPHmiMoviconProjectService();
        }

        #endregion
    }
}
