using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Netzwerkadapter des Rechners mit seinen Adressen (gefüllt vom Kommunikations-Connector).
    /// </summary>
    [ComVisible(false)]
    public class VPNetworkAdapter : IVPNetworkAdapter
    {
        #region Properties

        /// <summary>
        /// Liefert oder setzt die Broadcast-MAC-Adresse.
        /// </summary>
        public string BroadcastMac { get; set; }

        /// <summary>
        /// Liefert oder setzt die Bezeichnung des Adapters.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Liefert oder setzt die aktuell verwendete IPv4-Adresse.
        /// </summary>
        public string ActualIpV4Address { get; set; }

        /// <summary>
        /// Liefert oder setzt die aktuell verwendete IPv6-Adresse.
        /// </summary>
        public string ActualIpV6Address { get; set; }

        /// <summary>
        /// Liefert oder setzt die Subnetzmaske.
        /// </summary>
        public string SubnetMask { get; set; }

        /// <summary>
        /// Liefert oder setzt die MAC-Adresse.
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Liefert oder setzt die Position des Adapters in der Liste.
        /// </summary>
        public short OrderId { get; set; }

        /// <summary>
        /// Liefert oder setzt alle IPv4-Adressen des Adapters.
        /// </summary>
        public List<string> IpV4Addresses { get; set; }

        /// <summary>
        /// Liefert oder setzt alle IPv6-Adressen des Adapters.
        /// </summary>
        public List<string> IpV6Addresses { get; set; }

        #endregion
    }
}
