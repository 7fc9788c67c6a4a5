using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Manager of the consistency engines.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyManager
    {
        #region Properties

        /// <summary>
        /// Gets the registered engine with the id <paramref name="id"/>, or null.
        /// </summary>
        IVPConsistencyEngine this[Guid id] { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Registers an engine.
        /// </summary>
        bool Register(IVPConsistencyEngine engine);

        /// <summary>
        /// Unregisters an engine.
        /// </summary>
        bool Unregister(IVPConsistencyEngine engine);

        /// <summary>
        /// Starts all registered engines that are not running.
        /// </summary>
        void StartEngines();

        /// <summary>
        /// Stops all registered engines.
        /// </summary>
        void StopEngines();

        #endregion
    }
}
