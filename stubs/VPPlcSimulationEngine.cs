// Stand-in for the PLC simulation engine, a device: the simulator that runs a CPU's program on this PC and is reached
// over TCP/IP (IVPPlcSimulationEngine, held by the model-view manager). Nothing is simulated here: the stand-in keeps the
// IP address and the state that its callers set, and start/stop switch the state. Its address comes from the setting
// VPDeviceServicesStartup.PlcSimulationIpAddress, which points at this machine.

using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPEngines;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Stand-in for the PLC simulation engine: keeps IP address and state.
    /// </summary>
    [ComVisible(false)]
    public class VPPlcSimulationEngine : IVPPlcSimulationEngine
    {
        #region Constructors

        /// <summary>
        /// Creates the stand-in, stopped, at the given IP address.
        /// </summary>
        /// <param name="ipAddress">IP address of the simulated PLC.</param>
        public VPPlcSimulationEngine(string ipAddress)
        {
            IpAddress = ipAddress;
            PlcState = EVPPlcSimulationEngineState.Stopped;
            CanStartEngine = true;
            CanStopEngine = false;
            CanSettingEngine = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the engine can be started.
        /// </summary>
        public bool CanStartEngine { get; set; }

        /// <summary>
        /// Gets or sets whether the engine can be stopped.
        /// </summary>
        public bool CanStopEngine { get; set; }

        /// <summary>
        /// Gets or sets whether the settings of the engine can be changed.
        /// </summary>
        public bool CanSettingEngine { get; set; }

        /// <summary>
        /// Gets or sets the IP address of the simulated PLC.
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the state of the engine.
        /// </summary>
        public EVPPlcSimulationEngineState PlcState { get; set; }

        /// <summary>
        /// Gets the name of the engine.
        /// </summary>
        public string PlcEngineName
        {
            get { return "PLC simulation (stand-in)"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Puts the engine into the simulation state.
        /// </summary>
        public void StartPlcSimulationEngine()
        {
            PlcState = EVPPlcSimulationEngineState.PlcSimulation;
            CanStartEngine = false;
            CanStopEngine = true;
            CanSettingEngine = false;
        }

        /// <summary>
        /// Puts the engine into the stopped state.
        /// </summary>
        public void StopPlcSimulationEngine()
        {
            PlcState = EVPPlcSimulationEngineState.Stopped;
            CanStartEngine = true;
            CanStopEngine = false;
            CanSettingEngine = true;
        }

        #endregion
    }
}
