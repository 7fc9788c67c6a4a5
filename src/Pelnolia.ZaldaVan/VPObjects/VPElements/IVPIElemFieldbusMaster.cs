/*
 * Base contract of a fieldbus master item: a settable configuration, a default slave name,
 * read-only virtual and Ethernet flags and an appendable slave count.
 */
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes;
using System.Windows.Controls;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.Bus;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Base-Interface for Fieldbus-System
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPIElemFieldbusMaster : IVPItem, IVPGlobalEventCacheOwner
    {
        /// <summary>
        /// Reference to the Fieldbus-Configuration-Interface
        /// </summary>
        IVPFieldbusConfiguration FieldbusConfiguration { get; set; }
        
        string GetSlaveDefaultName();
        
        bool IsVirtuellBusMaster { get; }

        bool HasEthernet { get; }

        /// <summary>
        /// Declared as int, so the interface itself does not rule out zero or negative counts.
        /// </summary>
        int NumberOfAppendableSlaves { get; }
    }
}
