using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.Logging
{
    /// <summary>
    /// Schnittstelle für alle Logeinträge. 
    /// </summary>
    [ComVisible(false)]
    public interface IVPLogEntry
    {
        #region public properties

        /// <summary>
        /// Gibt den Logeintrag als XML zurück.
        /// </summary>
        /// <returns></returns>
        string ToString();

        /// <summary>
        /// Gibt den Logeintrag als XML mit XElement Klasse zurück.
        /// </summary>
        /// <returns></returns>
        XElement ToStringXml();

        /// <summary>
        /// Logeintrag Level
        /// </summary>
        string Level { get; set; }
        
        /// <summary>
        /// Logeintrag Nachricht.
        /// </summary>
        string Message { get; set; }
        
        /// <summary>
        /// Logeintrag Nummer.
        /// </summary>
        uint Number { get; set; }
        
        /// <summary>
        /// Logeintrag Zeit als DateTime.
        /// </summary>
        DateTime Time { get; set; }
        
        /// <summary>
        /// Logeintrag Zeit als Datums- und Zeitformat String.
        /// </summary>
        string TimeFormat { get; }

        /// <summary>
        /// Aktuell angemeldeter Benutzer.
        /// </summary>
        string User { get; set; }

        #endregion
    }
}
