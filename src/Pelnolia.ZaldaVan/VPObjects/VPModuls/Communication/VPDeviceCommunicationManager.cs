/*
 * Builds and persists the set of PC-side connections for one device. Initialize stores the owner
 * and calls UpdatePcInterfaces, which collects the device-side interface elements from the
 * device's components. It then wraps the first Ethernet element, the first serial element and, for
 * CPU devices, a simulation interface in PC interface objects, and the first one added becomes
 * active. Load reads the saved settings element from the device's configuration, hands each
 * pcInterface child to the matching PC interface and restores the active one; Save writes the same
 * element back. Load and Save use AllPcCommunicationInterfaces, so they assume Initialize has run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.Xml.XPath;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    /// <summary>
    /// Das VPDeviceCommunicationManager kümmert sich um die Verwaltung der PC- und Geräteschnittstellen der VPItems.
    /// </summary>
    [ComVisible(false)]
    public class VPDeviceCommunicationManager : VPObject, IVPDeviceCommunicationManager
    {
        #region Fields

        /// <summary>
        /// The selected PC interface; first set by AddToAllPcCommunicationInterfaces, later by Load
        /// or from outside through the property.
        /// </summary>
        private IVPPcCommunicationInterface _activePcCommunicationInterface;
        /// <summary>
        /// The device passed to Initialize; it is handed to every PC interface created here so each
        /// can mark it as changed.
        /// </summary>
        private IVPItem _ownerItem;
        /// <summary>
        /// Set only at the end of Initialize, so selecting the first active interface while the
        /// list is being built does not mark the owner as changed.
        /// </summary>
        private bool _isInitialized;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Liefert oder setzt die aktive PC-Kommunikationsschnittstelle
        /// </summary>
        /// <value>
        /// Die aktive PC-Kommunikationsschnittstelle
        /// </value>
        public IVPPcCommunicationInterface ActivePcCommunicationInterface
        {
            get { return _activePcCommunicationInterface; }

            // Assigning the same instance returns early, so the owner is not marked and no
            // notification is raised. After Initialize, every real change marks the owner as
            // changed, including changes made by Load.
            set
            {
                if (_activePcCommunicationInterface == value)
                    return;

                _activePcCommunicationInterface = value;

                if (_ownerItem != null && _isInitialized)
                    ((IVPItemUIOwner)_ownerItem).SetObjectAsChanged();

                this.RaisePropertyChanged(p => p.ActivePcCommunicationInterface);
            }
        }

        /// <summary>
        /// Stellt die verfügbaren PC-Schnittstellen zur Verfügung.
        /// </summary>
        /// <value>
        /// Alle verfügbaren PC-Schnittstellen
        /// </value>
        public Collection<IVPPcCommunicationInterface> AllPcCommunicationInterfaces { get; set; }

        /// <summary>
        /// Stellt die verfügbaren Geräte-Schnittstellen zur Verfügung.
        /// </summary>
        /// <value>
        /// Alle verfügbaren Geräte-Schnittstellen
        /// </value>
        public IEnumerable<IVPDeviceCommunicationInterface> AllDeviceCommunicationInterfaces { get; set; }

        /// <summary>
        /// Stellt alle Geräte-Schnittstellen zur Verfügung, die nur über eine Serielle-Verbindung verhanden sind.
        /// </summary>
        /// <value>
        /// Alle seriellen Verbindungen
        /// </value>
        public IEnumerable<IVPDeviceCommunicationInterface> AllSerialDeviceCommunicationInterfaces
        {
            // Filters lazily on each read, so it follows the current
            // AllDeviceCommunicationInterfaces; UpdatePcInterfaces must have assigned that
            // property first, because OfType throws on a null source.
            get { return AllDeviceCommunicationInterfaces.OfType<IVPDeviceSerialInterface>(); }
        }

        /// <summary>
        /// Stellt alle Geräte-Schnittstellen zur Verfügung, die nur über eine Ethernet-Verbindung verhanden sind.
        /// </summary>
        /// <value>
        /// Alle Ethernet Verbindungen
        /// </value>
        public IEnumerable<IVPDeviceCommunicationInterface> AllEthernetDeviceCommunicationInterfaces
        {
            // Same lazy filter for Ethernet elements; the Ethernet PC interface uses it as its
            // list of selectable device interfaces.
            get { return AllDeviceCommunicationInterfaces.OfType<IVPDeviceEthernetInterface>(); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initialisiert das Modul.
        /// </summary>
        public void Initialize(IVPDevice device)
        {
            // The owner must be set before UpdatePcInterfaces runs, because each PC interface
            // created there copies it.
            _ownerItem = device;
            // A fresh collection drops interfaces from an earlier Initialize, since
            // UpdatePcInterfaces itself only adds.
            AllPcCommunicationInterfaces = new Collection<IVPPcCommunicationInterface>();
            UpdatePcInterfaces(device);
            _isInitialized = true;
        }

        /// <summary>
        /// Erstellt die PC-Schittstellen.
        /// </summary>
        /// <param name="device">Das <see cref="IVPDevice"/>, für das die Verbindungen erstellt werden sollen.</param>
        public void UpdatePcInterfaces(IVPDevice device)
        {
            // Takes every element of every VPComponent that is a device communication interface;
            // ToArray fixes the result, so later component changes need another call.
            AllDeviceCommunicationInterfaces =
                   device.Components.OfType<VPComponent>().SelectMany(cmp => cmp.Elements).OfType<IVPDeviceCommunicationInterface>().ToArray();

            // A device without any communication elements gets no PC interfaces at all, not even
            // the simulation one.
            if (AllDeviceCommunicationInterfaces.Any())
            {
                // A CP Ethernet element is preferred as the initial Ethernet target; any other
                // Ethernet element is the fallback.
                IVPDeviceEthernetInterface ethernetInterface = AllDeviceCommunicationInterfaces.OfType<IVPElementCpEthernet>().FirstOrDefault();
                if (ethernetInterface == null)
                    ethernetInterface = AllDeviceCommunicationInterfaces.OfType<IVPDeviceEthernetInterface>().FirstOrDefault();

                if (ethernetInterface != null)
                {
                    // The Ethernet PC interface is added first, so on a fresh collection it
                    // becomes the active one whenever the device has an Ethernet element.
                    var pcInterface = new VPPcEthernetInterface();
                    pcInterface.OwnerItem = _ownerItem;
                    pcInterface.ActiveDeviceCommunicationInterface = ethernetInterface;
                    pcInterface.AvailableDeviceCommunictaionInterfaces = AllEthernetDeviceCommunicationInterfaces;
                    AddToAllPcCommunicationInterfaces(pcInterface);
                }

                // The first serial element becomes the target of a serial PC interface, which
                // becomes active only if no Ethernet interface was added before it.
                var serialInterface = AllDeviceCommunicationInterfaces.OfType<IVPDeviceSerialInterface>().FirstOrDefault();
                if (serialInterface != null)
                {
                    var pcInterface = new VPPcSerialInterface();
                    pcInterface.OwnerItem = _ownerItem;
                    pcInterface.ActiveDeviceCommunicationInterface = serialInterface;
                    pcInterface.AvailableDeviceCommunictaionInterfaces = AllSerialDeviceCommunicationInterfaces;
                    AddToAllPcCommunicationInterfaces(pcInterface);
                }

                // A device of either CPU type counts as a PLC and also gets a simulation
                // interface.
                bool isPlc = false;
                if (device as IVPCpuSlioDevice != null)
                {
                    isPlc = true;
                }
                else
                {
                    if (device as IVPCpuDevice != null)
                    {
                        isPlc = true;
                    }
                }

                if (isPlc)
                {
                    // PlcSimulation is replaced on every call;
                    // AllSimulationDeviceCommunicationInterfaces yields whichever instance is
                    // current when it is enumerated.
                    PlcSimulation = new VPDeviceSimulationInterface(this);
                    var pcInterface = new VPPcPlcSimulationInterface();
                    pcInterface.OwnerItem = _ownerItem;
                    pcInterface.ActiveDeviceCommunicationInterface = PlcSimulation;
                    pcInterface.AvailableDeviceCommunictaionInterfaces = AllSimulationDeviceCommunicationInterfaces;
                    AddToAllPcCommunicationInterfaces(pcInterface);
                }
            }
        }

        /// <summary>
        /// Adds an interface only if no existing one has an active device interface with the same
        /// InterfaceCaption, so repeated UpdatePcInterfaces calls do not duplicate entries. The
        /// first interface added while nothing is active becomes active.
        /// </summary>
        private void AddToAllPcCommunicationInterfaces(VPPcCommunicationInterface pcInterface)
        {
            var exists = AllPcCommunicationInterfaces.Where(p => p.ActiveDeviceCommunicationInterface.InterfaceCaption == pcInterface.ActiveDeviceCommunicationInterface.InterfaceCaption);
            if (!exists.Any())
            {
                AllPcCommunicationInterfaces.Add(pcInterface);
                if (ActivePcCommunicationInterface == null)
                    ActivePcCommunicationInterface = pcInterface;
            }
        }

        /// <summary>
        /// Set by UpdatePcInterfaces for PLC devices; otherwise it stays null.
        /// </summary>
        internal VPDeviceSimulationInterface PlcSimulation { get; set; }

        /// <summary>
        /// Stellt alle Geräte-Schnittstellen zur Verfügung, die eine Simulationsschnittstelle haben.
        /// </summary>
        /// <value>
        /// Alle Simulationsschnittstellen
        /// </value>
        public IEnumerable<IVPDeviceCommunicationInterface> AllSimulationDeviceCommunicationInterfaces
        {
            // An iterator: PlcSimulation is read when the sequence is enumerated, not when the
            // property is read, and exactly one element is produced, which is null if no
            // simulation was created.
            get { yield return PlcSimulation; }
        }

        /// <summary>
        /// Lädt das Module.
        /// </summary>
        /// <param name="device">The device, <see cref="IVPDevice"/> devices.</param>
        public void Load(IVPDevice device)
        {
            // Without a device or its item data there is nothing to read, and the current
            // selection is kept.
            if (device == null || device.ItemData == null)
                return;

            // Reads the element Save stores under the same two keys; if nothing was saved, the
            // defaults from UpdatePcInterfaces remain.
            var communicationSettings = device.ItemData.Configurations.GetXmlValue("commuicationSettings", "x_value");
            if (communicationSettings == null)
                return;

            // If these attributes are missing, activeInterface stays empty and isSimulation false,
            // so nothing below gets activated.
            string activeInterface = string.Empty;
            bool isSimulation = false;
            if (communicationSettings.Attribute("activeInterface") != null)
                activeInterface = communicationSettings.Attribute("activeInterface").Value;

            if (communicationSettings.Attribute("isSimulation") != null)
                isSimulation = Boolean.Parse(communicationSettings.Attribute("isSimulation").Value.ToUpper());

            var pcInterfaces = communicationSettings.XPathSelectElements("pcInterface");
            foreach (var pcInterface in pcInterfaces)
            {
                // Each pcInterface element needs a type attribute, as CreateData writes it; any
                // other type value matches no case and the element is ignored.
                string interfaceType = pcInterface.Attribute("type").Value;
                switch (interfaceType)
                {
                    case "Com":
                        {
                            // The serial interface is found by its port type, and its data is
                            // loaded even when it is not the active one.
                            IVPPcCommunicationInterface pcConnection = AllPcCommunicationInterfaces.FirstOrDefault(pI => pI.PortType.Type == EVPPortTypes.Com);
                            if (pcConnection != null)
                                pcConnection.LoadData(pcInterface);

                            // activeInterface holds the port type name that Save wrote, so only a
                            // saved Com selection reactivates the serial interface.
                            if (activeInterface != "Com")
                                continue;

                            if (pcConnection != null)
                                ActivePcCommunicationInterface = pcConnection;
                        }
                        break;

                    case "Ethernet":
                        {
                            // The simulation interface also reports the Ethernet port type, so
                            // Save writes activeInterface as Ethernet for it too; its element
                            // carries isSimulationInterface, and that attribute is what separates
                            // the two.
                            if (pcInterface.Attribute("isSimulationInterface") != null)
                            {
                                bool isSimulationInterface = Boolean.Parse(pcInterface.Attribute("isSimulationInterface").Value);
                                if (isSimulationInterface)
                                {
                                    var sim = AllPcCommunicationInterfaces.OfType<IVPPcSimulationInterface>().FirstOrDefault();
                                    if (sim != null)
                                        sim.LoadData(pcInterface);

                                    // With a saved Ethernet selection, isSimulation decides
                                    // between this branch and the plain Ethernet branch below; for
                                    // example, Ethernet with isSimulation true reactivates the
                                    // simulation interface.
                                    if (activeInterface == "Ethernet")
                                    {
                                        if (isSimulation)
                                            ActivePcCommunicationInterface = sim;
                                    }

                                    // When the simulation was active and the engine is already in
                                    // simulation state, the engine gets the saved portAddress, or
                                    // the simulation interface's own PortAddress if none was
                                    // saved.
                                    if (isSimulation && sim != null && VPBindingManager.Instance != null && VPBindingManager.Instance.ModelViewManager != null && VPBindingManager.Instance.ModelViewManager.PlcSimulationEngine != null)
                                    {
                                        if (VPBindingManager.Instance.ModelViewManager.PlcSimulationEngine.PlcState == VPEngines.EVPPlcSimulationEngineState.PlcSimulation)
                                        {
                                            string ip = sim.PortAddress;
                                            if (pcInterface.Attribute("portAddress") != null)
                                                ip = pcInterface.Attribute("portAddress").Value;

                                            VPBindingManager.Instance.ModelViewManager.PlcSimulationEngine.IpAddress = ip;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Takes the first interface reporting Ethernet; the plain Ethernet
                                // interface is added before the simulation one, so it is the one
                                // found whenever it exists.
                                IVPPcCommunicationInterface pcConnection = AllPcCommunicationInterfaces.FirstOrDefault(pI => pI.PortType.Type == EVPPortTypes.Ethernet);
                                if (pcConnection != null)
                                    pcConnection.LoadData(pcInterface);

                                if (activeInterface == "Ethernet")
                                {
                                    // Only a saved non-simulation Ethernet selection activates it;
                                    // if no Ethernet interface exists, this assigns null.
                                    if (!isSimulation)
                                        ActivePcCommunicationInterface = pcConnection;
                                }
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Speichert das gesamte Modul.
        /// </summary>
        /// <param name="device">The device, <see cref="IVPDevice"/> devices.</param>
        public void Save(IVPDevice device)
        {
            // As in Load, nothing happens without a device or its item data.
            if (device == null || device.ItemData == null)
                return;

            // The element and attribute names match what Load reads.
            var rootElement = new XElement("commuicationSettings");
            if (ActivePcCommunicationInterface != null)
                rootElement.Add(new XAttribute("activeInterface", ActivePcCommunicationInterface.PortType.Type));
            // Always written, and true only for the simulation interface, so Load can tell it
            // apart from the plain Ethernet interface that shares its port type.
            if (ActivePcCommunicationInterface is IVPPcSimulationInterface)
                rootElement.Add(new XAttribute("isSimulation", "true"));
            else
                rootElement.Add(new XAttribute("isSimulation", "false"));

            // Every PC interface serializes itself, inactive ones included, so their settings
            // survive a reload.
            foreach (IVPPcCommunicationInterface pcCommunicationInterface in AllPcCommunicationInterfaces)
            {
                rootElement.Add(pcCommunicationInterface.CreateData());
            }

            // Replaces the stored settings under the keys Load reads.
            device.ItemData.Configurations.SetValue("commuicationSettings", "x_value", rootElement);
        }

        #endregion Methods
    }
}
