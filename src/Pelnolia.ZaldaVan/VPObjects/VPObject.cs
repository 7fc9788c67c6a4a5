/*
 * Base class of model objects that provides property and structural change events, a veto query
 * through CheckBool, a free data context and disposal that runs once. Both notification methods
 * return without raising anything while IsObjectChangeNotificationSuspended is true, so
 * notifications in that time are dropped, not queued. OnCheckBool asks subscribers one by one and
 * stops at the first false. Dispose calls OnDispose, which removes every event subscriber and the
 * data context, and only then marks the object as disposed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects
{
    /// <summary>
    /// Basis aller Objekte des Modells: Änderungsbenachrichtigung, Datenkontext und Freigabe.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPObject : IVPObject, INotifyPropertyChanged, IDisposable
    {
        #region Delegates
        /// <summary>
        /// A handler returns false to veto; OnCheckBool collects the answers.
        /// </summary>
        public delegate bool VPCheckBoolEventHandler(object sender);
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Strukturelle Änderung des Objekts (Gerät hinzugefügt, entfernt, verschoben, geändert).
        /// </summary>
        public event Action<IVPObject, EVPStatusChangeType> ObjectChanged;

        public event VPCheckBoolEventHandler CheckBool;
        #endregion

        #region Properties
        public object DataContext { get; set; }

        /// <summary>
        /// Virtual with a protected setter, so only derived classes switch notification suspension
        /// on or off.
        /// </summary>
        public virtual bool IsObjectChangeNotificationSuspended { get; protected set; }

        public virtual bool IsProjectChildren => true;

        public bool IsDisposed { get; private set; }
        #endregion

        #region Notification
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (IsObjectChangeNotificationSuspended)
                return;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void OnObjectChanged(EVPStatusChangeType message)
        {
            if (IsObjectChangeNotificationSuspended)
                return;
            ObjectChanged?.Invoke(this, message);
        }

        /// <summary>
        /// Fragt die Abonnenten von CheckBool; wahr, wenn keiner widerspricht.
        /// </summary>
        public bool OnCheckBool()
        {
            // The local copy keeps the handler list fixed even if a handler subscribes or
            // unsubscribes during the loop.
            var handlers = CheckBool;
            // No subscribers means no objection, so the answer is true.
            if (handlers == null)
                return true;
            // Invoking the multicast delegate directly would return only the last handler's
            // result; with handlers answering false then true, that gives true, while this loop
            // returns false at the first one.
            foreach (VPCheckBoolEventHandler handler in handlers.GetInvocationList())
            {
                // Handlers after the first false are not called.
                if (!handler(this))
                    return false;
            }
            return true;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Meldet die Kommandos des Objekts beim Kommandomanager ab.
        /// </summary>
        public void RemoveCommandBinding(IVPObject commandObject)
        {
            // Only objects that implement IVPCommandExecuter are unregistered; when the model view
            // manager or its command manager is null the call does nothing.
            if (commandObject is IVPCommandExecuter executer)
                VPBindingManager.Instance.ModelViewManager?.CommandManager?.UnregisterCommands(executer);
        }
        #endregion

        #region IDisposable
        public virtual void Dispose()
        {
            // Repeated calls return here, so OnDispose runs only once.
            if (IsDisposed)
                return;
            // OnDispose runs while IsDisposed is still false, so overrides still see the object as
            // live.
            OnDispose();
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Setting the events to null drops all subscribers, so the object no longer holds
        /// references to their targets.
        /// </summary>
        protected virtual void OnDispose()
        {
            PropertyChanged = null;
            ObjectChanged = null;
            CheckBool = null;
            DataContext = null;
        }
        #endregion
    }
}
