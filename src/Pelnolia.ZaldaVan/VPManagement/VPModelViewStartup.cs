using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPGui;
using Pelnolia.ZaldaVan.VPManagement.DragDropManagement;
using Pelnolia.ZaldaVan.VPManagement.ExceptionManagement;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Die Einstiege der Start-up-Phase in die Modell-Sicht-Schicht.
    /// </summary>
    [ComVisible(false)]
    public static class VPModelViewStartup
    {
        #region Methods

        /// <summary>
        /// Erzeugt den Model-View-Manager mit seinen Managern (Kommandos, Projekt, Anwendungen, Ereignisse,
        /// Speicher) und setzt ihn, den Drag-and-Drop-Manager, die Ausnahmebehandlung und die Zwischenablage
        /// im <see cref="VPBindingManager"/>. Danach, wenn Konfiguration, Datenverwaltung und Benutzerverwaltung
        /// gesetzt sind, startet <see cref="Run"/> die Oberfläche.
        /// </summary>
        /// <returns>Der neue Model-View-Manager.</returns>
        public static IVPModelViewManager Initialize()
        {
            var modelViewManager = new VPModelViewManager();
            VPBindingManager.Instance.ModelViewManager = modelViewManager;
            VPBindingManager.Instance.DragDropManager = new VPDragDropManager();
            VPBindingManager.Instance.ExceptionHandler = new VPExceptionHandler();
            VPBindingManager.Instance.Clipboard = new VPClipboardProvider();
            return modelViewManager;
        }

        /// <summary>
        /// Startet die WPF-Anwendung mit dem Hauptfenster und kehrt zurück, wenn es geschlossen ist.
        /// Muss auf einem STA-Thread laufen (Program.Main mit [STAThread]).
        /// </summary>
        /// <returns>Der Exit-Code der Anwendung.</returns>
        public static int Run()
        {
            return new VPMainApplication().Run();
        }

        #endregion
    }
}
