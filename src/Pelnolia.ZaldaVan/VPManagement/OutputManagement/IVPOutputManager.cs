using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Interface des Ausgabe Managers.
    /// </summary>
    [ComVisible(false)]
    public interface IVPOutputManager
    {
        /// <summary>
        /// Event fired by the output Manager.
        /// </summary>
        event EventHandler<VPOutputControllerEventArgs> ControllerEventHandler;

        /// <summary>
        /// Controller registry.
        /// </summary>
        Dictionary<Guid, IVPOutputController> Controllers { get; }

        /// <summary>
        /// Erstellen einer Aktion mit Standardeigenschaften.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        IVPActionItem CreateDefaultActionItem(Func<EVPActionTypes, IVPOutputEntry, bool> action);

        /// <summary>
        /// Erstellt einen Standard Eintrag in der Ausgabe.
        /// </summary>
        /// <param name="controllerId"></param>
        /// <returns></returns>
        IVPOutputEntry CreateDefaultOutputEntry(Guid controllerId);

        /// <summary>
        /// Erstellt einen Ausgabe Error Type.
        /// </summary>
        IVPErrorType CreateErrorType(EVPErrorTypes errorType);

        /// <summary>
        /// Erstellt einen Ausgabe Controller.
        /// </summary>
        IVPOutputController CreateOutputController(Guid controllerId, string caption = null);

        /// <summary>
        /// Raise the global event for the controller <paramref name="controllerId"/> to update UI routines.
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="controllerId"></param>
        void RaiseEvent(IVPOutputEntry entry, Guid controllerId);

        /// <summary>
        /// Bereinigt die Ausgabeliste einer ID.
        /// </summary>
        /// <param name="controllerId"></param>
        void ClearList(Guid controllerId);

        /// <summary>
        /// Bereinigt alle Ausgabelisten.
        /// </summary>
        void ClearList();

        /// <summary>
        /// Registriert einen Ausgabe Controller.
        /// </summary>
        /// <param name="controller"></param>
        void RegisterOutputController(IVPOutputController controller);

        /// <summary>
        /// Entfernt einen Ausgabe Controller.
        /// </summary>
        /// <param name="controller"></param>
        void UnregisterOutputController(IVPOutputController controller);

        /// <summary>
        /// Wechselt den aktiven Controller
        /// </summary>
        /// <param name="controllerId"></param>
        void ActivateOutputController(Guid controllerId);

     
    }
}
