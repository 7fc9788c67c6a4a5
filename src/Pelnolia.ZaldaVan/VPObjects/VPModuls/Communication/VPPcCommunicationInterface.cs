using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    /// <summary>
    /// Basisklasse für alle PC-Schnittstellen
    /// </summary>
    internal abstract class VPPcCommunicationInterface : VPObject, IVPPcCommunicationInterface
    {
        #region Fields

        private IVPDeviceCommunicationInterface _activeDeviceCommunicationInterface;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Liefert die Bezeichnung des Interfaces
        /// </summary>
        /// <value>
        /// Die Bezeichnung.
        /// </value>
        public abstract string InterfaceCaption { get; }

        /// <summary>
        /// Liefert oder setzt den Schnittstellentyp
        /// </summary>
        /// <value>
        /// Der Schnittstellentyp
        /// </value>
        public abstract VPOnlineManagerPortType PortType { get; set; }

        /// <summary>
        /// Liefert die VPItem Instanz.
        /// </summary>
        /// <value>
        /// Die VPItem Instanz.
        /// </value>
        public IVPItem OwnerItem { get; set; }

        /// <summary>
        /// Liefert oder setzt die aktive Geräte-Kommunikationsschnittstelle
        /// </summary>
        /// <value>
        /// Die aktive Geräte-Kommunikationsschnittstelle
        /// </value>
        public IVPDeviceCommunicationInterface ActiveDeviceCommunicationInterface
        {
            get { return _activeDeviceCommunicationInterface; }
            set
            {
                // Assigning the same instance returns early, so the owner is not marked as changed
                // and no notification is raised.
                if (_activeDeviceCommunicationInterface == value)
                    return;

                _activeDeviceCommunicationInterface = value;

                // While IsInitialized is false during LoadData, selecting an interface does not
                // mark the owning item as changed, so loading does not flag the project as
                // modified. OwnerItem must implement IVPItemUIOwner, or the cast throws.
                if (OwnerItem != null && IsInitialized)
                    ((IVPItemUIOwner)OwnerItem).SetObjectAsChanged();

                this.RaisePropertyChanged(p => p.ActiveDeviceCommunicationInterface);
            }
        }

        /// <summary>
        /// Liefert alle Verfügbaren Geräte-Schnittstellen
        /// </summary>
        /// <value>
        /// Alle verfügbaren Geräte-Schnittstellen
        /// </value>
        public IEnumerable<IVPDeviceCommunicationInterface> AvailableDeviceCommunictaionInterfaces { get; set; }

        /// <summary>
        /// Liefert die Port-Adresse
        /// </summary>
        /// <value>
        /// The port address.
        /// </value>
        public virtual string PortAddress { get; private set; }

        /// <summary>
        /// Liefert oder setzt das Protokoll
        /// </summary>
        /// <value>
        /// Das Protokoll
        /// </value>
        public EVPProtocolTypes ProtocolType { get; set; }

        /// <summary>
        /// LoadData sets this to true at its end. Subclasses reset it around their own loading
        /// steps.
        /// </summary>
        internal bool IsInitialized { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VPPcCommunicationInterface"/> Klasse.
        /// </summary>
        protected VPPcCommunicationInterface()
        {
            // The base default is a non-empty placeholder, so CreateData writes a portAddress
            // attribute unless an override returns null or empty.
            PortAddress = "@portAddress";
        }

        /// <summary>
        /// Lädt die Daten
        /// </summary>
        /// <param name="xElement">XML mit Daten</param>
        public virtual void LoadData(XElement xElement)
        {
            // A null element returns before IsInitialized is set, so it stays false.
            if (xElement == null)
                return;

            // Guids are compared as strings against DataGuid.ToString(). The first match wins, and
            // no match leaves the current active interface unchanged.
            // AvailableDeviceCommunictaionInterfaces must be set whenever this attribute is
            // present.
            if (xElement.Attribute("deviceInterfaceId") != null)
            {
                var guid = xElement.Attribute("deviceInterfaceId").Value;

                foreach (IVPDeviceCommunicationInterface deviceInterface in AvailableDeviceCommunictaionInterfaces)
                {
                    var item = deviceInterface as IVPItem;
                    if (item != null && item.ItemData != null)
                    {
                        if (item.ItemData.DataGuid.ToString() == guid)
                        {
                            ActiveDeviceCommunicationInterface = deviceInterface;
                            break;
                        }
                    }
                }
            }

            IsInitialized = true;
        }

        /// <summary>
        /// Erstellt ein XML mit alle verfügbaren Daten
        /// </summary>
        /// <returns>XML mit den Daten</returns>
        public virtual XElement CreateData()
        {
            var pcInterface = new XElement("pcInterface");
            pcInterface.Add(new XAttribute("type", PortType.Type));

            if (!String.IsNullOrEmpty(PortAddress))
                pcInterface.Add(new XAttribute("portAddress", PortAddress));

            // LoadData matches on the deviceInterfaceId written here. It is omitted when the
            // active interface is not an IVPItem with ItemData.
            if (ActiveDeviceCommunicationInterface != null)
            {
                var item = ActiveDeviceCommunicationInterface as IVPItem;
                if (item != null && item.ItemData != null)
                {
                    pcInterface.Add(new XAttribute("deviceInterfaceId", item.ItemData.DataGuid));
                }
            }

            return pcInterface;
        }

        #endregion Methods
    }
}
