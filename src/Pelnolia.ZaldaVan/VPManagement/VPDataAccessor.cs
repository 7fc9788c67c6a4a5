/*
 * Abstract base for data accessors that read, write and delete objects through an IVPDataProvider.
 * The constructor binds the provider, copies its trace level and checks that the requested context
 * fits the provider's binding type, throwing a ZaldaVanException with code 102 when it does not.
 * Errors are collected in AccessorException, which wraps each new exception around the previous
 * one and logs the resulting chain. Derived classes implement the generic read, write and delete
 * members. Dispose calls OnDispose, which drops the provider and clears the exception chain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public abstract class VPDataAccessor : IVPDataAccessor
    {
        #region Member

        private IVPDataProvider _dataBinding;
        private VPAccessorDataContext.EVPDataSourceBaseContext _accessorContext;
        /// <summary>
        /// Head of the error chain: the newest error is outermost and wraps the earlier ones.
        /// </summary>
        private IVPException _exception;

        #endregion

        #region Ctor

        /// <summary>
        /// Creates an accessor without a provider; neither the null check nor the context
        /// validation runs.
        /// </summary>
        protected VPDataAccessor()
        { }

        protected VPDataAccessor(IVPDataProvider source, VPAccessorDataContext.EVPDataSourceBaseContext accessorContext)
        {
            // A null provider is rejected with code 101.
            if (source == null)
                throw new ZaldaVanException(this, "::VPDataAccessor", 101u);

            _dataBinding = source;
            _accessorContext = accessorContext;

            if (_dataBinding == null)
                throw new ZaldaVanException(this, "::VPDataAccessor", 101u);

            // The trace level is copied once, so assigning DataSource later does not update it.
            TraceLevel = _dataBinding.TraceLevel;

            // Catalogmanagement rejects the UserManagement and LockManagement contexts, and
            // Projectmanagement also rejects Template. Usermanagement and Lockmanagement accept
            // only their own context, and any other binding type accepts every context. For
            // example, a Projectmanagement provider with the Template context throws code 102.
            switch (_dataBinding.TypeOfBinding)
            {
                case VPAccessorDataContext.EVPBindingType.Catalogmanagement:
                    if (_accessorContext == VPAccessorDataContext.EVPDataSourceBaseContext.UserManagement ||
                        _accessorContext == VPAccessorDataContext.EVPDataSourceBaseContext.LockManagement)
                        throw new ZaldaVanException(this, "::VPDataAccessor", 102u);
                    break;
                case VPAccessorDataContext.EVPBindingType.Projectmanagement:
                    if (_accessorContext == VPAccessorDataContext.EVPDataSourceBaseContext.Template ||
                        _accessorContext == VPAccessorDataContext.EVPDataSourceBaseContext.UserManagement ||
                        _accessorContext == VPAccessorDataContext.EVPDataSourceBaseContext.LockManagement)
                        throw new ZaldaVanException(this, "::VPDataAccessor", 102u);
                    break;
                case VPAccessorDataContext.EVPBindingType.Usermanagement:
                    if (_accessorContext != VPAccessorDataContext.EVPDataSourceBaseContext.UserManagement)
                        throw new ZaldaVanException(this, "::VPDataAccessor", 102u);
                    break;
                case VPAccessorDataContext.EVPBindingType.Lockmanagement:
                    if (_accessorContext != VPAccessorDataContext.EVPDataSourceBaseContext.LockManagement)
                        throw new ZaldaVanException(this, "::VPDataAccessor", 102u);
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Assigning Context or DataSource after construction bypasses the binding-type validation.
        /// </summary>
        public virtual VPAccessorDataContext.EVPDataSourceBaseContext Context
        {
            get { return _accessorContext; }
            set { _accessorContext = value; }
        }

        public IVPDataProvider DataSource
        {
            get { return _dataBinding; }
            set { _dataBinding = value; }
        }

        public VPLogCategory TraceLevel { get; set; }

        public virtual IVPException AccessorException
        {
            get { return _exception; }
            set
            {
                // null clears the whole chain, and no logging follows because _exception is then
                // null.
                if (value == null)
                    _exception = null;
                else
                {
                    if (_exception != null)
                    {
                        // When A is already stored and B arrives, a new exception built from B's
                        // sender, source, message and detail wraps A. The stored object is that
                        // wrapper, not B itself.
                        var outerException = new ZaldaVanException(value.Sender, value.Source, value.Message,  _exception)
                                                 {MessageDetail = value.MessageDetail};

                        _exception = outerException;
                    }
                    else
                        _exception = value;
                }

                // The full chain is logged on every non-null assignment when TraceLevel is Error
                // or higher in enum order.
                if (_exception != null && TraceLevel >= VPLogCategory.Error)
                    VPLoggingFunctions.Error(_exception.Sender, _exception);
            }
        }

        #endregion

        #region Abstract Methods
       
        public abstract void ReadData<TResult>(Action<TResult> callback, VPDataAccessorReadArguments arg) where TResult : IVPReadableObject;
        public abstract TData WriteData<TData>(TData data) where TData : IVPWriteableObject;
        public abstract TResult WriteData<TData, TResult>(TData data, params object[] args) where TData : IVPWriteableObject;
        public abstract bool DeleteData<TData>(TData data) where TData : IVPWriteableObject;
        public abstract bool DeleteData<TData>(IList<TData> data) where TData : IVPWriteableObject;
        public abstract TResult DeleteData<TData,TResult>(TData data) where TData : IVPWriteableObject where TResult : IVPCreatableResultObject;

        #endregion

        #region Public Methods

        /// <summary>
        /// Combines the base context with the sub-context matching the attribute kind; an attribute
        /// context outside the three cases returns 0.
        /// </summary>
        public uint MakeAttributContext(VPAccessorDataContext.EVPDataSourceBaseContext baseContext, VPItemDataAttribut.EVPAttributContext attribContext)
        {
            uint context = 0;
            switch (attribContext)
            {
                case VPItemDataAttribut.EVPAttributContext.Content:
                    context = VPAccessorDataContext.MakeContext(baseContext, VPAccessorDataContext.EVPDataSourceSubContext.ContentAttribut);
                    break;
                case VPItemDataAttribut.EVPAttributContext.Definition:
                    context = VPAccessorDataContext.MakeContext(baseContext, VPAccessorDataContext.EVPDataSourceSubContext.DefinitionAttribut);
                    break;
                case VPItemDataAttribut.EVPAttributContext.Config:
                    context = VPAccessorDataContext.MakeContext(baseContext, VPAccessorDataContext.EVPDataSourceSubContext.ConfigurationAttribut);
                    break;
            }
            return context;
        }

        /// <summary>
        /// By default, publicKey is ignored and value is returned unchanged; derived classes can
        /// override this to encrypt.
        /// </summary>
        public virtual string Encrypt(string publicKey, string value)
        {
            return value;
        }

        public virtual string Decrypt(string publicKey, string value)
        {
            return value;
        }

        #endregion

        /// <summary>
        /// Overrides should call this base so that the provider and the error chain are released.
        /// </summary>
        protected virtual void OnDispose()
        {
            DataSource = null;
            AccessorException = null;
        }

        #region IVPAccessorDataFactory Member
        
        /// <summary>
        /// Delegates straight to OnDispose with no guard, so each call runs the cleanup again.
        /// </summary>
        public void Dispose()
        {
            OnDispose();
        }
        #endregion
    }
}
