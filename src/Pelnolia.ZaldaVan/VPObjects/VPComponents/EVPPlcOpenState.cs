using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Enum for the motion state.
    /// </summary>
    [ComVisible(false)]
    public enum EVPPlcOpenState
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UndefinedState = 0,

        /// <summary>
        /// PLCopen Disabled State also DISABLED.
        /// </summary>
        Disabled = 1,

        /// <summary>
        /// PLCopen STANDSTILL State.
        /// </summary>
        Standstill = 2,

        /// <summary>
        /// PLCopen HOMING State.
        /// </summary>
        Homing = 3,

        /// <summary>
        /// PLCopen DISCRETE_MOTION State.
        /// </summary>
        DiscreteMotion = 4,

        /// <summary>
        /// PLCopen CONTINUOUS_MOTION State.
        /// </summary>
        ContinousMotion = 5,

        /// <summary>
        /// PLCopen SYNCHRONIZED_MOTION State.
        /// </summary>
        SynchronisedMotion = 6,

        /// <summary>
        /// PLCopen STOPPING State.
        /// </summary>
        Stopping = 7,

        /// <summary>
        /// PLCopen ERRORSTOP State.
        /// </summary>
        ErrorStop = 8
    }
}
