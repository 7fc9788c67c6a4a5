using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// Action item for consistency output entries that can also carry arbitrary Data and an
    /// ActionHandled flag. When its action succeeds and the action type is not None, it requeues
    /// the entry's consistency member on the entry's own engine, so the issue just acted on is
    /// checked again. One constructor accepts a handler for any output entry. The other accepts a
    /// handler typed for consistency entries and wraps it through Initialize so the entry is cast
    /// before the call.
    /// </summary>
    [ComVisible(false)]
    public class VPConsistencyMessageAction : Pelnolia.ZaldaVan.VPManagement.OutputManagement.VPActionItem, IVPConsistencyMessageAction
    {
        public object Data { get; set; }

        public bool ActionHandled { get; set; }

        public VPConsistencyMessageAction(EVPActionTypes actionType, Func<EVPActionTypes, IVPOutputEntry, bool> action)
            : base(actionType, action)
        { }

        /// <summary>
        /// Passes null to the base, which skips the base Initialize call, then builds Action and
        /// the click command here with IVPConsistencyOutputEntry as the cast target.
        /// </summary>
        public VPConsistencyMessageAction(EVPActionTypes actionType, Func<EVPActionTypes, Pelnolia.ZaldaVan.VPManagement.Consistency.IVPConsistencyOutputEntry, bool> action)
            : base(actionType, null)
        {
            Initialize<Pelnolia.ZaldaVan.VPManagement.Consistency.IVPConsistencyOutputEntry>(action);
        }
        public override void OnExecuteAction(IVPOutputEntry entry)
        {
            var consistencyEntry = entry as Pelnolia.ZaldaVan.VPManagement.Consistency.IVPConsistencyOutputEntry;
            // Entries that are not consistency entries are ignored. Unlike the base method, a
            // false result shows no error.
            if (Action != null && consistencyEntry != null)
            {
                try
                {
                    // The wait cursor is set before the action runs and cleared in the finally,
                    // even when the action throws.
                    VPApplicationDispatcherContainer.SetApplicationCursor(Cursors.Wait);
                    // The expression is compiled again on every call, and the original entry is
                    // passed, cast inside the compiled lambda.
                    if (Action.Compile().Invoke(ActionType, entry))
                    {
                        if ((EVPActionTypes.None != ActionType) 
                            && consistencyEntry.ConsistencyEngineAsMessageContext != null 
                            && consistencyEntry.ConsistencyMemberAsIdentifier != null)
                        {
                            // A recheck is queued only when the entry names both the engine
                            // context and the member. The engine's own deduplication then decides
                            // whether the check runs now or after a running one.
                            consistencyEntry.ConsistencyEngineAsMessageContext
                                .ConsistencyEngine.QueueConsistencyCheck(consistencyEntry.ConsistencyMemberAsIdentifier);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures are wrapped and flushed, not rethrown to the caller.
                    new ZaldaVanException(this, "::OnExecuteAction", e).Flush();
                }
                finally
                {
                    VPApplicationDispatcherContainer.SetApplicationCursor(null);
                }
            }
        }

        /// <summary>
        /// Overload for a caller that already holds a consistency entry. triggerConsistencyCheck
        /// set to false runs the action without queueing a recheck, and this overload leaves the
        /// cursor unchanged.
        /// </summary>
        public void OnExecuteAction(Pelnolia.ZaldaVan.VPManagement.Consistency.IVPConsistencyOutputEntry entry, bool triggerConsistencyCheck)
        {
            if (Action != null && entry != null)
            {
                try
                {
                    if (Action.Compile().Invoke(ActionType, entry))
                    {
                        if (triggerConsistencyCheck && (EVPActionTypes.None != ActionType) 
                            && entry.ConsistencyEngineAsMessageContext != null
                            && entry.ConsistencyMemberAsIdentifier != null)
                        {
                            entry.ConsistencyEngineAsMessageContext
                                .ConsistencyEngine.QueueConsistencyCheck(entry.ConsistencyMemberAsIdentifier);
                        }
                    }
                }
                catch (Exception e)
                {
                    new ZaldaVanException(this, "::OnExecuteAction", e).Flush();
                }
            }
        }

        public override void OnDispose()
        {
            try
            {
                // Data is cleared first; base.OnDispose runs in the finally so Action and the
                // command are cleared regardless.
                Data = null;

            }
            finally
            {
                base.OnDispose();
            }
        }
    }
}
