/*
 * Concrete exception that can also serve as an entry in the output manager. Construction stamps
 * the local time and, when the sender is an output owner, uses that owner's caption as Owner.
 * Flush names the entry "Owner.Source" if no caption was set and raises it to the log output
 * controller. The output manager is fetched from VPBindingManager on every access. ShowError hands
 * the exception to the system error dialog. The explicit interface members map the entry's
 * message, source, caption and error code onto the base exception's state, and the inner exception
 * becomes the entry's sub-item when it is itself an output entry.
 */
using System;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPException
{
    /// <summary>
    /// Basisklasse für ZaldaVan-Exceptions
    /// </summary>
    [ComVisible(false)]
    public class ZaldaVanException : VPExceptionBase, IVPOutputEntryExt, IVPOutputEntry, IVPOutputOwner
    {
        /// <summary>
        /// Backing field for Path; a null value is replaced by an empty string on the first read.
        /// </summary>
        private string _path;

        /// <summary>
        /// Fetched from the binding manager on each access and not cached, so it may be null; both
        /// Flush overloads check for that before use.
        /// </summary>
        protected IVPOutputManager OutputManager
        {
            get
            {
                return VPBindingManager.Instance.OutputManager;
            }
        }


        /// <summary>
        /// Redirects the base context to MessageObject, so both names share one value.
        /// </summary>
        public override object MessageContext
        {
            get { return MessageObject; }
            set { MessageObject = value; }
        }

        #region Konstruktors

        public ZaldaVanException() : base()
        {
            Initialize();
        }

        public ZaldaVanException(object sender, string func) : base(sender, func)
        {
            Initialize();
        }

        public ZaldaVanException(object sender, string func, Exception e) : base(sender, func, e)
        {
            Initialize();
        }

        public ZaldaVanException(object sender, string func, string message, IVPException e) : base(sender, func, message, e)
        {
            Initialize();
        }

        public ZaldaVanException(object sender, string func, string message, Exception e) : base(sender, func, message, e)
        {
            Initialize();
        }

        public ZaldaVanException(object sender, string func, string message) : base(sender, func, message)
        {
            Initialize();
        }

        public ZaldaVanException(object sender, string func, uint errorCode) : base(sender, func, errorCode)
        {
            Initialize();
        }

        public ZaldaVanException(object sender, string func, uint errorCode, IVPException exception) : base(sender, func, errorCode, exception)
        {
            Initialize();
        }

        #endregion

        /// <summary>
        /// Runs after every base constructor, so Owner and Source are already set when this may
        /// replace Owner.
        /// </summary>
        private void Initialize()
        {
            // The only place TimeStamp is set, so it records the local time of construction, not
            // of Flush.
            TimeStamp = DateTime.Now;

            if (Sender is IVPOutputOwner)
            {
                // A sender that is an output owner replaces the type-name Owner with its caption,
                // and that caption then feeds the Flush caption.
                Owner = (Sender as IVPOutputOwner).Caption;
            }
            // Reading Message here already copies the inner exception's message into the explicit
            // text when none was set.
            if (InnerException != null && string.IsNullOrEmpty(Message))
            {
                ((IVPMessageContentOwner)this).Message = InnerException.Message;
            }
        }



        #region Protected methods

        /// <summary>
        /// Sends the entry to a controller chosen by the caller without filling
        /// OutputSourceCaption; failures from the output manager are discarded.
        /// </summary>
        protected void Flush(Guid controllerId)
        {
            try
            {
                if (OutputManager != null)
                    OutputManager.RaiseEvent(this, controllerId);
            }
            catch (Exception)
            { }
        }

        #endregion

        #region Overrided methods

        /// <summary>
        /// Systemfehlermeldung formatieren und im OutputManager darstellen
        /// </summary>
        public override void Flush()
        {
            try
            {
                if (OutputManager == null)
                    return;

                if (string.IsNullOrEmpty(OutputSourceCaption))
                {
                    // Example: Owner "Pump" and Source "Start" give "Pump.Start"; a caption set
                    // earlier is kept.
                    OutputSourceCaption = string.Format("{0}.{1}", Owner, Source);
                }

                // Exceptions thrown while raising the event are caught below and dropped, so Flush
                // never passes them on.
                OutputManager.RaiseEvent(this, VPTypes.Constants.SVPOutputControllerIds.LogOutputController);
            }
            catch (Exception)
            { }
        }

        public override void ShowError()
        {
            VPDialogProviderFactory.ShowSystemErrorDialog(this);
        }

        /// <summary>
        /// The finally block makes the base cleanup run even if clearing MessageContext throws in
        /// an override.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                MessageContext = null;
            }
            finally
            {
                base.Dispose();
            }
        }

        #endregion

        #region IVPOutputEntry Member

        /// <summary>
        /// Maps to the base ErrorCode, which stores the value unsigned.
        /// </summary>
        int IVPOutputEntry.ErrorCode
        {
            get
            {
                return ErrorCode;
            }
            set
            {
                ErrorCode = value;
            }
        }

        string IVPOutputEntry.Message
        {
            get
            {
                return Message;
            }
            set
            {
                ((IVPMessageContentOwner)this).Message = value;
            }
        }

        /// <summary>
        /// The entry's Source is the output caption, not Exception.Source, and it stays null until
        /// it is set or Flush fills it.
        /// </summary>
        string IVPOutputEntry.Source
        {
            get
            {
                return OutputSourceCaption;
            }
            set
            {
                OutputSourceCaption = value;
            }
        }

        /// <summary>
        /// Converted through the output manager on each read. Setting null stores Error; any other
        /// value stores its wrapped enumeration value.
        /// </summary>
        public virtual IVPErrorType ErrorType
        {
            get
            {
                return OutputManager.CreateErrorType(Type);
            }
            set
            {
                Type = value == null ? VPTypes.Enumeration.EVPErrorTypes.Error : value.ErrorType;
            }
        }

        /// <summary>
        /// Empty by default; subclasses can override this to offer actions.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<IVPActionItem> Actions
        {
            get
            {
                yield break;
            }
        }

        public VPObjects.VPProjectManagement.IVPProject Project { get; set; }

        public virtual void RemoveOutput(System.Linq.Expressions.Expression<Func<IVPOutputEntry, bool>> criteria)
        {
            // nicht implementiert
        }

        public uint Column
        {
            get;
            set;
        }

        public uint Index
        {
            get;
            set;
        }

        public uint Line
        {
            get;
            set;
        }

        public object MessageObject
        {
            get;
            set;
        }

        public DateTime TimeStamp
        {
            get;
            private set;
        }

        /// <summary>
        /// Yields at most one item, the direct inner exception, and only when it implements
        /// IVPOutputEntry; deeper levels are reachable only through that item.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<IVPOutputEntry> SubItems
        {
            get
            {
                if (InnerException is IVPOutputEntry)
                    yield return InnerException as IVPOutputEntry;
            }
        }

        #endregion

        #region IVPOutputEntryExt Member

        public IVPDevice Device
        {
            get;
            set;
        }

        public bool Deleted
        {
            get; set;
        }

        /// <summary>
        /// Device must be a VPItem, because any other IVPDevice fails the cast; without a device
        /// the name is empty.
        /// </summary>
        public string DeviceName
        {
            get
            {
                if (Device == null)
                    return string.Empty;
                return ((VPItem)Device).ItemData.Configurations.Name;
            }
        }

        public virtual string Path
        {
            get
            {
                return _path ?? (_path = string.Empty);
            }
            set
            {
                _path = value;
            }
        }

        #endregion

        #region IVPOutputEntryExt Member


        public IVPOutputEntry Clone(IVPOutputEntry entry)
        {
            return this;
        }

        #endregion

        #region IVPOutputEntryExt Member


        public uint Network
        {
            get;
            set;
        }

        #endregion

        #region IVPOutputEntryExt Member

        public IVPItem ModelSource
        {
            get;
            set;
        }

        #endregion

        #region IVPOutputOwner Member

        /// <summary>
        /// Caption and the entry's Source share OutputSourceCaption, so setting either one changes
        /// both.
        /// </summary>
        string IVPOutputOwner.Caption
        {
            get
            {
                return OutputSourceCaption;
            }
            set
            {
                OutputSourceCaption = value;
            }
        }
        #endregion

    }
}
