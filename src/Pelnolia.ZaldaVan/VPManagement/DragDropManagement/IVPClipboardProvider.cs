using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPManagement.DragDropManagement
{
    /// <summary>
    /// Schnittstelle der Zwischenablage für Projekt-Elemente.
    /// </summary>
    [ComVisible(false)]
    public interface IVPClipboardProvider
    {
        #region Public Methods

        /// <summary>
        /// Kopiert ein Element in die Zwischenablage.
        /// </summary>
        /// <param name="item">Das zu kopierende Element.</param>
        /// <param name="configurationFilter">Liefert true für jede Konfiguration, die mitkopiert wird.</param>
        void Copy(IVPItem item, Func<string, bool> configurationFilter);

        /// <summary>
        /// Kopiert Komponenten in die Zwischenablage.
        /// </summary>
        /// <param name="components">Die zu kopierenden Komponenten.</param>
        /// <param name="configurationFilter">Liefert true für jede Konfiguration, die mitkopiert wird.</param>
        void Copy(VPComponentCopyPasteWrapper components, Func<string, bool> configurationFilter);

        /// <summary>
        /// Fügt den Inhalt der Zwischenablage in das Projekt ein.
        /// </summary>
        /// <param name="project">Das Projekt, in das eingefügt wird.</param>
        void Paste(IVPProject project);

        /// <summary>
        /// Liefert die Komponenten in der Zwischenablage, oder null.
        /// </summary>
        /// <returns>Die kopierten Komponenten.</returns>
        VPComponentCopyPasteWrapper GetCopyPasteWrapper();

        #endregion
    }
}
