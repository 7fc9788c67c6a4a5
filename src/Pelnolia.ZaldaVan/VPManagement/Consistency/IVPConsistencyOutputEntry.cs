using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Entry of the output window holding a consistency message.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyOutputEntry : IVPOutputEntry
    {
        #region Properties

        /// <summary>
        /// Order of the message among its siblings.
        /// </summary>
        int Sequence { get; set; }

        /// <summary>
        /// Context of the engine that created the message.
        /// </summary>
        IVPConsistencyEngineContext ConsistencyEngineAsMessageContext { get; set; }

        /// <summary>
        /// The checked member the message is about.
        /// </summary>
        IVPConsistencyMember ConsistencyMemberAsIdentifier { get; set; }

        /// <summary>
        /// Kind of the consistency message.
        /// </summary>
        EVPConsistencyMessageType ConsistencyMessageType { get; set; }

        /// <summary>
        /// Name of the project of the message.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Name of the engine that created the message.
        /// </summary>
        string ConsitencyEngineName { get; set; }

        /// <summary>
        /// Start time of a repair.
        /// </summary>
        DateTime? ConsistencyRepairStartTime { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shows whether the message or one of its sub messages is an error.
        /// </summary>
        bool ContainsError();

        /// <summary>
        /// Shows whether the message or one of its sub messages is a warning.
        /// </summary>
        bool ContainsWarning();

        /// <summary>
        /// Creates an action of the message.
        /// </summary>
        IVPConsistencyMessageAction CreateAction(EVPActionTypes actionType, Func<EVPActionTypes, IVPConsistencyOutputEntry, bool> action);

        /// <summary>
        /// Adds a sub message.
        /// </summary>
        void AddSubMessage(IVPConsistencyOutputEntry subMessage);

        #endregion
    }
}
