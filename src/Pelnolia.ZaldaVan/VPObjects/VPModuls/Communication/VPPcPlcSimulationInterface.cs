using System;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    /// <summary>
    /// Repräsentiert die Simulations Schnittstelle
    /// </summary>
    /// <seealso>
    ///     <cref>Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication.VPPcEthernetInterface</cref>
    /// </seealso>
    internal class VPPcPlcSimulationInterface : VPPcEthernetInterface, IVPPcSimulationInterface
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VPPcPlcSimulationInterface"/> Klasse.
        /// </summary>
        public VPPcPlcSimulationInterface()
        {
            // This overrides the Ethernet default of 102. By this point the base constructor has
            // already selected the first network adapter.
            EthernetPort = 7777;
            ProtocolType = EVPProtocolTypes.TcpIp;

            PortType = new VPOnlineManagerPortType { Caption = InterfaceCaption, Type = EVPPortTypes.Emulator };
        }

        #region IVPPcCommunicationInterface Members

        /// <summary>
        /// Liefert die Bezeichnung des Interfaces
        /// </summary>
        /// <value>
        /// Die Bezeichnung.
        /// </value>
        public override string InterfaceCaption
        {
            get
            {
                return ZaldaVanLanguageManager.Instance.GetText(100001195);
            }
        }

        #endregion

        /// <summary>
        /// Lädt die Daten
        /// </summary>
        /// <param name="xElement">XML mit Daten</param>
        public override void LoadData(XElement xElement)
        {
            base.LoadData(xElement);
        }

        /// <summary>
        /// Erstellt ein XML mit alle verfügbaren Daten
        /// </summary>
        /// <returns>XML mit den Daten</returns>
        public override XElement CreateData()
        {
            // An active device communication interface must be set before saving, because its
            // AddressInfo is read without a null check. The two extra attributes are added after
            // all Ethernet and base attributes.
            var root = base.CreateData();
            root.Add(new XAttribute("isSimulationInterface", "true"));
            root.Add(new XAttribute("ipAddress", ActiveDeviceCommunicationInterface.AddressInfo));
            return root;
        }
    }
}
