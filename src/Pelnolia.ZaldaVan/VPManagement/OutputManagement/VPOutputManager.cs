/*
 * Keeps the output controllers in a dictionary keyed by their controller id and passes output
 * entries on to them. Registering, unregistering and activating a controller raise
 * ControllerEventHandler with the matching event type. RaiseEvent adds an entry to the controller
 * with that id if one is registered, then forwards it to the dynamic event manager in either case.
 * The factory methods build action items, error types, controllers and entries, but a controller
 * made by CreateOutputController is not in Controllers until it is passed to
 * RegisterOutputController.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Ausgabe Manager: verwaltet die Ausgabe Controller und reicht Einträge an sie weiter.
    /// </summary>
    [ComVisible(false)]
    public class VPOutputManager : IVPOutputManager
    {
        #region Ctor

        public VPOutputManager()
        {
            Controllers = new Dictionary<Guid, IVPOutputController>();
        }

        #endregion

        #region IVPOutputManager

        public event EventHandler<VPOutputControllerEventArgs> ControllerEventHandler;

        public Dictionary<Guid, IVPOutputController> Controllers { get; private set; }

        public IVPActionItem CreateDefaultActionItem(Func<EVPActionTypes, IVPOutputEntry, bool> action)
        {
            // The action type is always None here, whatever action is passed.
            return new VPActionItem(EVPActionTypes.None, action);
        }

        public IVPOutputEntry CreateDefaultOutputEntry(Guid controllerId)
        {
            // The indexer throws KeyNotFoundException for an id that was never registered, so the
            // controller must be registered first.
            return Controllers[controllerId].CreateOutputEntry();
        }

        public IVPErrorType CreateErrorType(EVPErrorTypes errorType)
        {
            return new VPErrorType(errorType);
        }

        public IVPOutputController CreateOutputController(Guid controllerId, string caption = null)
        {
            return new VPOutputController(controllerId, caption);
        }

        /// <summary>
        /// Gibt den Eintrag an den Controller <paramref name="controllerId"/> und löst das globale Ereignis
        /// mit der Controller-Id (Besitzer: <see cref="VPBindingManager.Instance"/>) für die Oberfläche aus.
        /// </summary>
        public void RaiseEvent(IVPOutputEntry entry, Guid controllerId)
        {
            IVPOutputController controller;
            // TryGetValue lets an unknown id through: the entry is then not stored anywhere, but
            // the global event below is still raised.
            if (Controllers.TryGetValue(controllerId, out controller))
                controller.AddEntry(entry);

            VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, controllerId, entry);
        }

        public void ClearList(Guid controllerId)
        {
            // Like CreateDefaultOutputEntry, this throws for an unregistered id, whereas the
            // parameterless overload clears only the registered controllers.
            Controllers[controllerId].ClearOutput();
        }

        public void ClearList()
        {
            foreach (var controller in Controllers.Values)
                controller.ClearOutput();
        }

        public void RegisterOutputController(IVPOutputController controller)
        {
            // Indexer assignment replaces any controller already stored under the same id. The
            // Register event is raised in that case as well.
            Controllers[controller.ControllerId] = controller;
            OnControllerEvent(controller, EVPOutputControllerEventType.Register);
        }

        public void UnregisterOutputController(IVPOutputController controller)
        {
            // Remove goes by id alone, so it removes whatever controller is stored under that id,
            // even another instance. The Remove event is raised only when something was removed.
            if (Controllers.Remove(controller.ControllerId))
                OnControllerEvent(controller, EVPOutputControllerEventType.Remove);
        }

        public void ActivateOutputController(Guid controllerId)
        {
            OnControllerEvent(Controllers[controllerId], EVPOutputControllerEventType.Activate);
        }

        #endregion

        #region Private Methods

        private void OnControllerEvent(IVPOutputController controller, EVPOutputControllerEventType eventType)
        {
            // Copying the delegate to a local keeps the null check and the call on the same value,
            // even if a handler unsubscribes in between.
            var handler = ControllerEventHandler;
            if (handler != null)
                handler(this, new VPOutputControllerEventArgs(controller, eventType));
        }

        #endregion
    }
}
