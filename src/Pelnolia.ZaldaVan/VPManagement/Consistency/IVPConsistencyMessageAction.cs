using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Action of a consistency message (for example a repair).
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyMessageAction : IVPActionItem
    {
        #region Properties

        /// <summary>
        /// Data of the action.
        /// </summary>
        object Data { get; set; }

        /// <summary>
        /// Shows whether the action has been handled.
        /// </summary>
        bool ActionHandled { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the action on <paramref name="entry"/>; after success, queues a new consistency check if <paramref name="triggerConsistencyCheck"/> is set.
        /// </summary>
        void OnExecuteAction(IVPConsistencyOutputEntry entry, bool triggerConsistencyCheck);

        #endregion
    }
}
