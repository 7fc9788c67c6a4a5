/*
 * PLC simulation engine with settable start, stop and settings flags, start and stop calls, an IP
 * address, a settable engine state and a read-only engine name.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPObjects.VPEngines;

    [ComVisible(false)]
    public interface IVPPlcSimulationEngine
    {
        /// <summary>
        /// The Can flags have setters, so the engine's owner can change them.
        /// </summary>
        bool CanStartEngine { get; set; }

        bool CanStopEngine { get; set; }

        bool CanSettingEngine { get; set; }

        void StartPlcSimulationEngine();

        void StopPlcSimulationEngine();

        string IpAddress { get; set; }

        /// <summary>
        /// State uses the engine state enum and can be set from outside.
        /// </summary>
        EVPPlcSimulationEngineState PlcState { get; set; }

        string PlcEngineName { get; }
    }
}
