namespace Pelnolia.ZaldaVan.VPObjects.VPEngines
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// State of a PLC simulation engine.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPPlcSimulationEngineState
    {
        Stopped = 0,
        PlcSimulation = 1,
    }
}
