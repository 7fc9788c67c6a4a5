using System.Linq;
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
    internal class VPPcSerialInterface : VPPcCommunicationInterface, IVPPcSerialInterface
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VPPcSerialInterface"/> Klasse.
        /// </summary>
        public VPPcSerialInterface()
        {
            // The defaults are COM 1 and the 115200 baud entry. Without a communication connector,
            // ComBaudrate stays null and ProtocolType is not set to Mpi.
            ComPort = 1;
            if (VPBindingManager.Instance != null && VPBindingManager.Instance.CommunicationConnector != null)
            {
                // FirstOrDefault gives null if the connector lists no 115200 entry, and CreateData
                // then omits comBaudrate.
                ComBaudrate = VPBindingManager.Instance.CommunicationConnector.Baudrates.FirstOrDefault(b => b.Value == 115200);
                ProtocolType = EVPProtocolTypes.Mpi;
            }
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
                return ZaldaVanLanguageManager.Instance.GetText(100001193);
            }
        }

        /// <summary>
        /// Liefert oder setzt den Schnittstellentyp
        /// </summary>
        /// <value>
        /// Der Schnittstellentyp
        /// </value>
        public override VPOnlineManagerPortType PortType
        {
            get
            {
                return new VPOnlineManagerPortType { Caption = InterfaceCaption, Type = EVPPortTypes.Com };
            }
            set { }
        }

        #endregion IVPPcCommunicationInterface Members

        #region IVPPcSerialInterface Members

        /// <summary>
        /// Liefert oder setzt den Com-Port
        /// </summary>
        /// <value>
        /// Der Com-Port
        /// </value>
        public ushort ComPort { get; set; }

        /// <summary>
        /// Liefert oder setzt die  Baudrate
        /// </summary>
        /// <value>
        /// Die Baudrate
        /// </value>
        public VPBaudrate ComBaudrate { get; set; }

        /// <summary>
        /// Liefert die aktive, serielle-Geräteschnittstelle
        /// </summary>
        /// <value>
        /// Die aktive, serielle-Geräteschnittstelle
        /// </value>
        public IVPDeviceSerialInterface SerialDeviceInterface
        {
            get { return ActiveDeviceCommunicationInterface as IVPDeviceSerialInterface; }
        }

        #endregion IVPPcSerialInterface Members

        /// <summary>
        /// Lädt die Daten
        /// </summary>
        /// <param name="xElement">XML mit Daten</param>
        public override void LoadData(XElement xElement)
        {
            base.LoadData(xElement);
            // Without a comPort attribute the constructor defaults stay in place, even if
            // comBaudrate is present.
            if (xElement == null || xElement.Attribute("comPort") == null)
                return;

            var baudrate = xElement.Attribute("comBaudrate") != null ? xElement.Attribute("comBaudrate").Value : null;
            var comPort = xElement.Attribute("comPort").Value;

            // ushort.Parse throws for non-numeric text or values above 65535. An empty attribute
            // falls back to port 1.
            ComPort = !string.IsNullOrEmpty(comPort) ? ushort.Parse(comPort) : (ushort)1;
            // uint.Parse throws on invalid text, and a baud value missing from the connector's
            // list yields null. An empty or missing comBaudrate resets the rate to the 115200
            // entry.
            if (!string.IsNullOrEmpty(baudrate) && VPBindingManager.Instance != null && VPBindingManager.Instance.CommunicationConnector != null)
                ComBaudrate = VPBindingManager.Instance.CommunicationConnector.Baudrates.FirstOrDefault(b => b.Value == uint.Parse(baudrate));
            else
            {
                if(VPBindingManager.Instance != null && VPBindingManager.Instance.CommunicationConnector != null)
                    ComBaudrate = VPBindingManager.Instance.CommunicationConnector.Baudrates.FirstOrDefault(b => b.Value == 115200);
            }
        }

        /// <summary>
        /// Erstellt ein XML mit alle verfügbaren Daten
        /// </summary>
        /// <returns>XML mit den Daten</returns>
        public override XElement CreateData()
        {
            XElement root = base.CreateData();

            // ComPort is always written, so data saved here always passes the comPort check in
            // LoadData.
            root.Add(new XAttribute("comPort", ComPort));
            if (ComBaudrate != null)
                root.Add(new XAttribute("comBaudrate", ComBaudrate.Value));

            return root;
        }
    }
}
