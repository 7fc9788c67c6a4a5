using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Interface eines Ausgabe Controllers.
    /// </summary>
    [ComVisible(false)]
    public interface IVPOutputController
    {
        /// <summary>
        /// Ansicht des Controllers.
        /// </summary>
        object View { get; set; }

        /// <summary>
        /// Image Source des Controllers.
        /// </summary>
        string ImageSource { get; set; }
               
        /// <summary>
        /// Anzeige Titel des Controller im UI.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Name der Ansicht des Controllers.
        /// </summary>
        string ViewName { get; set; }

        /// <summary>
        /// Command des Controllers.
        /// </summary>
        VPCommand Command { get; set; }

        /// <summary>
        /// Id des Controller.
        /// </summary>
        Guid ControllerId { get; }

        /// <summary>
        /// Anzeige Titel des Controller im UI.
        /// </summary>
        string UICaption { get; }
                
        /// <summary>
        /// Setter for any output suspension.
        /// </summary>
        bool IsTraceOutSuspended { get; set; }

        /// <summary>
        /// Liste aller Nachrichten in der Controller Ausgabe.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IVPOutputEntry> GetOutputList();

        /// <summary>
        /// Einen Eintrag zur Ausgabe hinzufügen.
        /// </summary>
        /// <param name="entry"></param>
        void AddEntry(IVPOutputEntry entry);

        /// <summary>
        /// Mehrere Einträge zur Ausgabe hinzufügen. 
        /// </summary>
        /// <param name="entries"></param>
        void AddEntries(IVPOutputEntry[] entries);

        /// <summary>
        /// Löscht Einträge im Controller.
        /// </summary>
        void ClearOutput(Expression<Func<IVPOutputEntry, bool>> criteria = null);

        /// <summary>
        /// Erstellen einer Ausgabe.
        /// </summary>
        /// <returns></returns>
        IVPOutputEntry CreateOutputEntry();
    }
}
