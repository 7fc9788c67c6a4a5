/*
 * Base for consistency providers that run a set of validators against one owning member. It can
 * also ask the consistency engine to re-check that member in the background. Subclasses register
 * validators by type, and those instances come from the shared cached registry. Disposal empties
 * the validator list and sets it to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Pelnolia.ZaldaVan.VPManagement.Consistency;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public abstract class VPConsistencyProviderBase : IVPConsistencyProvider, IDisposable
    {
        #region Properties

        public abstract bool IsCompileRequiredNeeded { get; set; }
        public abstract bool IsNewCodeTimestampNeeded { get; set; }

        protected virtual IVPConsistencyMember Owner { get; private set; }

        protected IVPConsistencyEngineContext ConsistencyEngineContext { get; set; }

        public virtual string ConsistencySourceName => ToString();

        public IVPConsistencyOutputEntry MessageOutputEntryInternal { get; protected set; }

        protected IList<IVPConsistencyValidator> ConsistencyValidators { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The owner is required and checked here. The engine context may be null, which only turns
        /// QueueConsistencyCheck into a no-op.
        /// </summary>
        protected VPConsistencyProviderBase(IVPConsistencyMember owner, IVPConsistencyEngineContext consistencyEngineContext)
        {
            if (owner == null)
                throw new ArgumentNullException(nameof(owner));

            Owner = owner;
            ConsistencyEngineContext = consistencyEngineContext;
            ConsistencyValidators = new List<IVPConsistencyValidator>();
        }
        #endregion


        #region Public methods

        public abstract IVPConsistencyOutputEntry CreateConsistencyMessage(EVPErrorTypes type, string message, EVPConsistencyMessageType msgType, bool createDefaultAction, VPConsistencyJumpToDataItem consistencyJumpToDataItem = null);

        public abstract void AddConsistencyMessage(IVPConsistencyOutputEntry subMessage);

        public virtual bool CheckConsistency()
        {
            // The non-short-circuit & runs every validator even after one fails. For example,
            // true, false, true gives false with all three called, and an empty list gives true.
            return ConsistencyValidators.Aggregate(true, (current, validator) => current & validator.CheckConsistency(Owner));
        }

        public virtual bool CallbackConsistencyAction(EVPActionTypes type, IVPConsistencyOutputEntry context)
        {
            return false;
        }

        /// <summary>
        /// Returns at once: the request to the engine is made on a task started through
        /// VPThreadProvider, so it is not queued yet when this returns.
        /// </summary>
        public void QueueConsistencyCheck()
        {
            if (ConsistencyEngineContext == null)
                return;

            VPThreadProvider.Instance.StartTask(new ThreadStart(() => { ConsistencyEngineContext.ConsistencyEngine.QueueConsistencyCheck(Owner); }));
        }

        #endregion

        #region Protected methods

        protected void RegisterConsistencyValidator<T>() where T : IVPConsistencyValidator
        {
            // The cached registry hands out one instance per validator type, so the same object
            // may be shared with other providers.
            ConsistencyValidators.Add(VPConsistencyValidatorRegistryCached.Instance.GetConsistencyValidator<T>());
        }
        protected void UnregisterConsistencyValidator<T>() where T : IVPConsistencyValidator
        {
            var validator = VPConsistencyValidatorRegistryCached.Instance.GetConsistencyValidator<T>();
            if (ConsistencyValidators.Contains(validator))
            {
                ConsistencyValidators.Remove(validator);
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// After this ConsistencyValidators is null, so the provider must not check, register or
        /// unregister validators once disposed.
        /// </summary>
        public virtual void OnDispose()
        {
            ConsistencyValidators.Clear();
            ConsistencyValidators = null;
        }

        public void Dispose()
        {
            OnDispose();
        }

        #endregion


    }
}
