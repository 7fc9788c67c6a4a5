using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Checks the consistency of its owner with the registered validators and creates the consistency messages.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyProvider
    {
        #region Properties

        /// <summary>
        /// Shows whether the owner has to be compiled again.
        /// </summary>
        bool IsCompileRequiredNeeded { get; set; }

        /// <summary>
        /// Shows whether the owner needs a new code timestamp.
        /// </summary>
        bool IsNewCodeTimestampNeeded { get; set; }

        /// <summary>
        /// Name of the consistency source.
        /// </summary>
        string ConsistencySourceName { get; }

        /// <summary>
        /// The consistency message of the owner.
        /// </summary>
        IVPConsistencyOutputEntry MessageOutputEntryInternal { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a consistency message.
        /// </summary>
        IVPConsistencyOutputEntry CreateConsistencyMessage(EVPErrorTypes type, string message, EVPConsistencyMessageType msgType, bool createDefaultAction, VPConsistencyJumpToDataItem consistencyJumpToDataItem = null);

        /// <summary>
        /// Adds a sub message to the consistency message.
        /// </summary>
        void AddConsistencyMessage(IVPConsistencyOutputEntry subMessage);

        /// <summary>
        /// Checks the consistency of the owner.
        /// </summary>
        /// <returns>true, if all validators report consistency</returns>
        bool CheckConsistency();

        /// <summary>
        /// Called back by the action of a consistency message.
        /// </summary>
        bool CallbackConsistencyAction(EVPActionTypes type, IVPConsistencyOutputEntry context);

        /// <summary>
        /// Queues a consistency check of the owner in its engine.
        /// </summary>
        void QueueConsistencyCheck();

        #endregion
    }
}
