using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Engine that checks queued consistency members in the background.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyEngine : IDisposable
    {
        #region Properties

        /// <summary>
        /// Id of the engine, key in the consistency manager.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Name of the engine.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Shows whether the engine has been started and not stopped since.
        /// </summary>
        bool IsRunning { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the engine.
        /// </summary>
        void StartEngine();

        /// <summary>
        /// Stops the engine.
        /// </summary>
        void StopEngine();

        /// <summary>
        /// Queues a consistency check of <paramref name="consistencyMember"/>.
        /// </summary>
        void QueueConsistencyCheck(IVPConsistencyMember consistencyMember);

        #endregion
    }
}
