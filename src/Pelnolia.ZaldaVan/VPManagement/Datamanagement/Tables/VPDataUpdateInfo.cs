using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Das Ergebnis eines Schreib- oder Löschvorgangs: Schlüssel und Id der Zeile, Rückgabecode und Meldung.
    /// </summary>
    [ComVisible(false)]
    public class VPDataUpdateInfo : IVPDataUpdateInfo
    {
        public string ReturnMessage { get; set; }

        public int ReturnCode { get; set; }

        public Guid ReturnGuid { get; set; }

        public int ReturnId { get; set; }
    }
}
