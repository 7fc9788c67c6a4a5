using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Interface der Ausgabe Einträge.
    /// </summary>
    [ComVisible(false)]
    public interface IVPOutputEntry
    {
        /// <summary>
        /// Identifier
        /// </summary>
        object Identifier { get; }

        /// <summary>
        /// Source des Ausgabe Eintrag.
        /// </summary>
        string Source { get; set; }

        /// <summary>
        /// Type der Fehlermeldung (Error/Info/Warning)
        /// </summary>
        IVPErrorType ErrorType { get; set; }

        /// <summary>
        /// Mögliche Aktionen eines Eintrages.
        /// </summary>
        IEnumerable<IVPActionItem> Actions { get; }

        /// <summary>
        /// Referenz des Projektes.
        /// </summary>
        IVPProject Project { get; set; }

        /// <summary>
        /// Fehlerspalte im Editor.
        /// </summary>
        uint Column { get; set; }

        /// <summary>
        /// Fehlerindex im Editor.
        /// </summary>
        uint Index { get; set; }

        /// <summary>
        /// Fehlerzeile im Editor.
        /// </summary>
        uint Line { get; set; }

        /// <summary>
        /// Meldung des Fehlers.
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Meldung des Fehlers objektbasiert.
        /// </summary>
        object MessageObject { get; set; }

        /// <summary>
        /// Zeitpunkt des Fehler.
        /// </summary>
        DateTime TimeStamp { get; }

        /// <summary>
        /// Detailierte Meldung des Fehlers (z.B. Compiler Meldung).
        /// </summary>
        string MessageDetail { get; set; }

        /// <summary>
        /// Fehlennummer des Einträges.
        /// </summary>
        int ErrorCode { get; set; }

        /// <summary>
        /// Weitere Ausgabeeinträge.
        /// </summary>
        IEnumerable<IVPOutputEntry> SubItems { get; }

        /// <summary>
        /// Für welches Device ist der Output/Ausgabe
        /// </summary>
        IVPDevice Device { get; set; }

        /// <summary>
        /// Name des Device der Ausgabe.
        /// </summary>
        string DeviceName { get; }

        /// <summary>
        /// Clone des Eintrages.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        IVPOutputEntry Clone(IVPOutputEntry entry);

        /// <summary>
        /// Setter that flags the entry as deleted. 
        /// </summary>
        bool Deleted { get; set; }
    }
}
