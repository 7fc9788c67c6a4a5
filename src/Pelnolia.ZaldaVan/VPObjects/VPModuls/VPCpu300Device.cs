/*
 * Models a CPU 300 device in a project: a nested factory creator builds it from item data, and the
 * constructor then sets up bus options, module counts and rack limits from the item's definitions
 * and its first CPU component. Its properties are live LINQ views over the device's sub-items,
 * grouping bus components by type and picking out the CPUs. The tree getters lazily create the
 * local and decentral component groups the first time they are enumerated. TestAddItem checks
 * module placement by rack and slot, the download members gather files from the first CPU, and
 * ExchangeData saves communication settings and logic analyzer XML after the base exchange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a CPU 300 device.
    /// </summary>
    [ComVisible(false)]
    public class VPCpu300Device : VPDevice, IVPCpuDevice, IVPActiveableDevice
    {
        /// <summary>
        /// Created on first need by the TreeItems or TreeBusinessItems getters, or assigned through
        /// LocalComponents; it stays null until one of these runs.
        /// </summary>
        private VPCpuLocalComponents _localComponents;

        /// <summary>
        /// Only TreeItems creates this, and only when a first CPU exists, its config class is not
        /// 12 and HasMasterComponent is true; once created it is kept.
        /// </summary>
        private VPCpuDezentralComponents _dezentralComponents;

        /// <summary>
        /// Represents member property NameChanged.
        /// </summary>
        public VPCpu300NameChangedDelegate NameChanged;

        #region Register

        /// <summary>
        /// Counts calls to OnPropertyChanged and is used only in the debug output there; the
        /// pre-increment means the first message shows 1.
        /// </summary>
        private uint _propChangedCount;

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <returns></returns>
        public static bool RegisterCreator()
        {
            // Registers creators for the components and elements a CPU device can contain, then
            // the device's own creator; the return value reflects only that last registration.
            VPComponentCpu.RegisterCreator();
            VPComponentCpuMaster.RegisterCreator();
            VPComponentCp.RegisterCreator();
            VPComponentIo.RegisterCreator();
            VPComponentIm.RegisterCreator();
            VPVBusMasterComponent.RegisterCreator();
            VPVBusSlaveComponent.RegisterCreator();
            VPVBusMasterElement.RegisterCreator();
            VPVBusSlaveElement.RegisterCreator();
            VPElementCp.RegisterCreator();
            VPElementOnBoardIO.RegisterCreator();
            VPElementParameter.RegisterCreator();
            VPElementVariables.RegisterCreator();
            VPElemS7HardwareConfiguration.RegisterCreator();
            return VPItemFactory.Instance.RegisterCreator(new VPCpu300DeviceCreator());
        }

        /// <summary>
        /// Turns item data into a VPCpu300Device when the data describes a CPU 300 device, and
        /// returns null otherwise.
        /// </summary>
        private sealed class VPCpu300DeviceCreator : VPItemFactoryCreator
        {
            /// <summary>
            /// Creates the specified owner.
            /// </summary>
            /// <param name="owner">The owner.</param>
            /// <param name="data">The data.</param>
            /// <param name="ownerProject">The owner project.</param>
            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                // Null data yields null rather than an exception.
                if (data == null)
                {
                    return null;
                }

                // All three strings must match exactly (ordinal, case-sensitive equality); any
                // other combination falls through to the null result.
                if (data.ItemClass.Value == "device"
                    && data.ItemCategory.Value == "cpuDevice"
                    && data.ItemBaseType.Value == "cpu300")
                {
                    IVPCatalogItem catalogItem = data.OwnerItem as IVPCatalogItem;
                    VPCpu300Device device = new VPCpu300Device(owner, data, ownerProject);
                    // A catalog item with a non-empty id restricts the device's components to that
                    // id; without one, the general 300 filter id is used.
                    if (catalogItem != null && catalogItem.Id != Guid.Empty)
                    {
                        device.ComponentFilter = new Guid[] { catalogItem.Id };
                    }
                    else
                    {
                        device.ComponentFilter = new Guid[] { VPCatalogItemFilterIds.Filter300 };
                    }

                    return device;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the digital input components.
        /// </summary>
        public IEnumerable<VPComponent> DigitalInputComponents
        {
            get
            {
                // The query is deferred, so each enumeration re-reads SubItems and reflects
                // modules added or removed since the property was read.
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusDigitalInputComponent);
            }
        }

        /// <summary>
        /// Gets the analog input components.
        /// </summary>
        public IEnumerable<VPComponent> AnalogInputComponents
        {
            get
            {
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusAnalogInputComponent);
            }
        }

        /// <summary>
        /// Gets the in/output components that are no CPUs.
        /// </summary>
        public IEnumerable<VPComponent> InOutputComponents
        {
            get
            {
                // CPU components that also report the in/out bus type are excluded, so only true
                // I/O modules are returned.
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusInOutComponent && !(component is ICmpCpu));
            }
        }

        /// <summary>
        /// Gets the IM components.
        /// </summary>
        public IEnumerable<VPComponent> ImComponents
        {
            get
            {
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusImComponent);
            }
        }

        /// <summary>
        /// Gets the digital output components.
        /// </summary>
        public IEnumerable<VPComponent> DigitalOutputComponents
        {
            get
            {
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusDigitalOutputComponent);
            }
        }

        /// <summary>
        /// Gets the analog output components.
        /// </summary>
        public IEnumerable<VPComponent> AnalogOutputComponents
        {
            get
            {
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusAnalogOutputComponent);
            }
        }

        /// <summary>
        /// Gets the digital in/output components.
        /// </summary>
        public IEnumerable<VPComponent> DigitalInOutComponents
        {
            get
            {
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusDigitalInOutComponent);
            }
        }

        /// <summary>
        /// Gets the analog in/output components.
        /// </summary>
        public IEnumerable<VPComponent> AnalogInOutComponents
        {
            get
            {
                return VBusComponents.Where(component => component.BusComponentType == EVPBusComponentType.VBusAnalogInOutComponent);
            }
        }

        #region Racks

        /// <summary>
        /// Gets the number of racks.
        /// </summary>
        /// <value>The rack count.</value>
        public int RackCount
        {
            get
            {
                // One counts the base rack 0; each component whose item type is exactly "IM 361"
                // adds one. For example, two IM 361 modules give 1 + 2 = 3. This reads Components,
                // while the other views read SubItems.
                return 1 + ((from cmp in this.Components.Cast<VPComponent>() where cmp.ItemData.ItemType.Value == "IM 361" select cmp).Count());
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the LocalComponents.
        /// </summary>
        public VPCpuLocalComponents LocalComponents
        {
            get { return _localComponents; }
            set { _localComponents = value; }
        }

        #region Baugruppen

        /// <summary>
        /// Gets the plcs.
        /// </summary>
        /// <value>The plcs.</value>
        public IEnumerable<VPComponentCpu> Plcs
        {
            get
            {
                // CPUs come back in SubItems order; the first one is treated as the main PLC
                // throughout this class.
                return from item in SubItems
                       where item is VPComponentCpu
                       select item as VPComponentCpu;
            }
        }

        /// <summary>
        /// Gets the main plc.
        /// </summary>
        /// <value>The main plc.</value>
        public VPComponentCpu MainPlc
        {
            get
            {
                // ElementAt(0) throws when the device has no CPU component, whereas the other
                // members use FirstOrDefault and check for null.
                return Plcs.ElementAt(0);
            }
        }

        #endregion


        /// <summary>
        /// Gets the bus components.
        /// </summary>
        public IEnumerable<VPBusComponent> VBusComponents
        {
            get
            {
                // Deferred like the typed views above, which all filter this sequence further by
                // BusComponentType.
                return from item in SubItems
                       where item is VPBusComponent
                       select item as VPBusComponent;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [with speed bus].
        /// </summary>
        /// <value><c>true</c> if [with speed bus]; otherwise, <c>false</c>.</value>
        public bool WithSpeedBus { get; set; }

        /// <summary>
        /// Gets a list of all commands, which are childs for the current member.
        /// </summary>
        /// <value>The tree items.</value>
        /// <returns>The child commands.</returns>
        public override IEnumerable<object> TreeItems
        {
            get
            {
                // Yields tree nodes in a fixed order: command nodes, the motion control setup
                // node, the S7 project node, the local components node, and the decentral node
                // when it applies.
                foreach (VPCommand cmd in this.Commands)
                {
                    if (cmd.ItemUI.IsItemTree)
                    {
                        yield return cmd.ItemUI.ItemTree;
                    }
                }

                // Both lookups search the sub-items of every CPU and return null when the element
                // is missing or has no tree UI, so absent elements are simply skipped.
                var element = GetMasterCpuElementTreeItem<IVPElemS7MotionControlSetup>();
                if (element != null)
                {
                    yield return element;
                }

                var s7ProjectElement = GetMasterCpuElementTreeItem<IElemS7Project>();
                if (s7ProjectElement != null)
                {
                    yield return s7ProjectElement;
                }

                // Creation here is a side effect of enumeration and happens only once a caller
                // iterates this far.
                if (this._localComponents == null)
                {
                    this._localComponents = new VPCpuLocalComponents(this) { OwnerDevice = this };
                }

                yield return this._localComponents.ItemUI.ItemTree;

                VPComponentCpu mainPlc = this.Plcs.FirstOrDefault();
                // Without a CPU, or with config class 12 (the case the constructor limits to a
                // single structure), no decentral node is yielded.
                if (mainPlc == null || mainPlc.CpuConfigClass == 12)
                {
                    yield break;
                }

                // The group is created only when a master component exists; once created it is
                // reused and yielded even if that condition changes later.
                if (this._dezentralComponents == null && this.HasMasterComponent)
                {
                    this._dezentralComponents = new VPCpuDezentralComponents(this) { OwnerDevice = this };
                }

                if (this._dezentralComponents != null)
                {
                    yield return this._dezentralComponents.ItemUI.ItemTree;
                }
            }
        }

        /// <summary>
        /// Returns the tree node of the first T found among the sub-items of all CPUs, in order; if
        /// that first match has no UI or is not a tree item, null is returned and later matches are
        /// not tried.
        /// </summary>
        private IVPTreeItem GetMasterCpuElementTreeItem<T>()
            where T : class
        {
            var s7ProjectElements = this.SubItems.OfType<VPComponentCpu>().SelectMany(cpu => cpu.SubItems);
            var s7ProjectElement = s7ProjectElements.OfType<T>().FirstOrDefault();
            if (s7ProjectElement != null)
            {
                var s7ProjectElementUI = s7ProjectElement as IVPItemUIOwner;
                if (s7ProjectElementUI != null && s7ProjectElementUI.ItemUI != null && s7ProjectElementUI.ItemUI.IsItemTree)
                {
                    return s7ProjectElementUI.ItemUI.ItemTree;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a list of all logical child business items for the current member.
        /// </summary>
        /// <value>The tree business items.</value>
        /// <returns>The child business items.</returns>
        public override IEnumerable<VPObject> TreeBusinessItems
        {
            get
            {
                // For each CPU, only the first IElemS7Project sub-item is considered; the break
                // stops the search whether or not that element was yielded.
                foreach (VPItem item in this.SubItems)
                {
                    if (item is VPComponentCpu)
                    {
                        foreach (VPItem s7Project in item.SubItems)
                        {
                            if (s7Project is IElemS7Project)
                            {
                                IVPItemUIOwner owner = s7Project as IVPItemUIOwner;
                                if (owner != null && owner.ItemUI != null && owner.ItemUI.IsItemTree)
                                {
                                    yield return s7Project;
                                }

                                break;
                            }
                        }
                    }
                }

                // Runs only after the caller has enumerated every business item, and creates the
                // local components group if TreeItems has not already done so.
                if (_localComponents == null)
                {
                    _localComponents = new VPCpuLocalComponents(this);
                }
            }
        }

        /// <summary>
        /// Gets the language manager.
        /// </summary>
        public IVPLanguageManager LanguageManager
        {
            get
            {
                // Always returns the shared language manager instance used for the captions below.
                return ZaldaVanLanguageManager.Instance;
            }
        }

        /// <summary>
        /// Gets the combobox device settings.
        /// </summary>
        public string ComboboxDeviceSettings
        {
            get
            {
                // Selects the CP components; fieldbus masters are skipped, so the first remaining
                // CP alone decides the result.
                List<IVPComponent> components = Components.Where(item => item is VPComponentCp).ToList();

                foreach (var component in components)
                {
                    if (component is ICmpFieldbusMaster)
                    {
                        // no action
                        continue;
                    }

                    VPComponentCp cp = component as VPComponentCp;
                    if (cp != null)
                    {
                        // get interface
                        IVPElement element = cp.Elements.FirstOrDefault(item => item is IVPElementCpEthernet);
                        IVPElementCpEthernet ethernetInterface = element as IVPElementCpEthernet;
                        if (ethernetInterface == null)
                        {
                            // A CP without an Ethernet element returns null right away, and no
                            // later CP is checked.
                            return null;
                        }

                        // Any connected device makes the caption show text 5000038 (fallback
                        // "@belegt"); otherwise it shows text 5000037 (fallback "@frei"), both
                        // appended to TreeCaption in parentheses.
                        if (ethernetInterface.ConnectedDevices.Any())
                        {
                            return this.TreeCaption + " (" + this.LanguageManager.GetText(5000038, "@belegt") + ")";
                        }

                        return this.TreeCaption + " (" + this.LanguageManager.GetText(5000037, "@frei") + ")";
                    }
                }

                // Reached when there is no CP, or every CP is a fieldbus master.
                return null;
            }
        }

        #endregion

        #region Structor

        /// <summary>
        /// Initializes a new instance of the <see cref="VPCpu300Device"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="data">The data.</param>
        /// <param name="ownerProject">The owner project.</param>
        public VPCpu300Device(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // after base constructor!
            // Das CpuDevice hat immer ein Rack 0 mit variablem Aufbau der Baugruppen
            this.ComponentRackType = VPComponentRackType.VBUS_STRUCTUR;

            // Defaults to false; a parsable "withSPEEDBus" definition sets it to true for any
            // nonzero number, so "1" gives true and "0" gives false, while a missing or
            // non-numeric value leaves false.
            this.WithSpeedBus = false;
            int withSPEEDBusConfig = 0;
            if (int.TryParse(this.ItemData.Definitions.GetValue("withSPEEDBus", "value"), out withSPEEDBusConfig))
            {
                this.WithSpeedBus = (withSPEEDBusConfig == 0 ? false : true);
            }

            // With no CPU, the module counts and structure limits keep the base class values.
            VPComponentCpu mainPlc = this.Plcs.FirstOrDefault();
            if (mainPlc != null)
            {
                switch (mainPlc.CpuConfigClass)
                {
                    case 10:
                        // The chained assignment sets the current and default local module counts
                        // to the same value; class 10 allows up to 4 structures, class 12 only 1,
                        // and other classes get 32 modules and 4 structures.
                        this.CountOfLocalModuls = DefaultCountOfLocalModuls = 8;
                        this.HardwareStructur.CountOfComponentStructurs = 1;
                        this.HardwareStructur.MaxCountOfComponentStructurs = 4;
                        break;
                    case 12:
                        this.CountOfLocalModuls = DefaultCountOfLocalModuls = 8;
                        this.HardwareStructur.CountOfComponentStructurs = 1;
                        this.HardwareStructur.MaxCountOfComponentStructurs = 1;
                        break;
                    default:
                        this.CountOfLocalModuls = DefaultCountOfLocalModuls = 32;
                        this.HardwareStructur.CountOfComponentStructurs = 1;
                        this.HardwareStructur.MaxCountOfComponentStructurs = 4;
                        break;
                }
            }

            int countOfVBusModuls = 0;
            // A parsable "countOfVBusModuls" definition overrides only the current count and
            // leaves the default unchanged; for example, class 10 with a definition of 16 gives
            // CountOfLocalModuls 16 and DefaultCountOfLocalModuls 8.
            if (int.TryParse(this.ItemData.Definitions.GetValue("countOfVBusModuls", "value"), out countOfVBusModuls))
            {
                this.CountOfLocalModuls = countOfVBusModuls;
            }

            // Communication settings and logic analyzer XML are loaded after the structure setup,
            // so later saves in ExchangeData have values to write.
            this.ItemUI.ImageSource = this.ItemUI.ExpandedImageSource = "/Pelnolia.Icons;component/Basic/CpuDevice_16.png";

            // Init Communication Settings
            this.InitCommunicationSettings();

            // Init LogicAnalyzerSignalItemCollection
            this.InitLogicAnalyzerSignalItemCollection();
        }

        /// <summary>
        /// Gets or sets the LogicAnalyzerSignalItemCollection.
        /// </summary>
        public XElement LogicAnalyzerSignalItemCollectionXml { get; set; }

        /// <summary>
        /// Initializes the LogicAnalyzerSignalItemCollection.
        /// </summary>
        private void InitLogicAnalyzerSignalItemCollection()
        {
            // Holds the XML read from the project until ExchangeLogicAnalyzerSignalItemCollection
            // writes it back or replaces it.
            this.LogicAnalyzerSignalItemCollectionXml = this.ItemData.Configurations.GetXmlValue("logicAnalyzer", "x_value");
        }

        /// <summary>
        /// Saves the LogicAnalyzerSignalItemCollection.
        /// </summary>
        private void ExchangeLogicAnalyzerSignalItemCollection()
        {
            // App is not realy started! Save the already readed value
            if (VPBindingManager.Instance.ModelViewManager.LogicAnalyzerViewModel == null)
            {
                // Without a logic analyzer view model, the XML read at construction is written
                // back unchanged, so saving does not lose it.
                this.ItemData.Configurations.SetValue("logicAnalyzer", "x_value", this.LogicAnalyzerSignalItemCollectionXml);
                return;
            }

            // Save to Project
            XElement newXmlValue = VPBindingManager.Instance.ModelViewManager.LogicAnalyzerViewModel.GetXmlFromSignalItemCollection(this);
            // Otherwise the current signal items are serialized by the view model and replace the
            // stored value.
            this.ItemData.Configurations.SetValue("logicAnalyzer", "x_value", newXmlValue);
        }

        private void InitCommunicationSettings()
        {
            // Create, Initialize and Load must run in this order, and before ExchangeData or
            // RefreshCommunicationSettings use the manager.
            this.CommunicationSettings = new VPDeviceCommunicationManager();
            this.CommunicationSettings.Initialize(this);
            this.CommunicationSettings.Load(this);
        }

        /// <summary>
        /// Refreshes the communication settings.
        /// </summary>
        public void RefreshCommunicationSettings()
        {
            // Relies on the manager created in the constructor; because CommunicationSettings has
            // a public setter, assigning null would make this call throw.
            this.CommunicationSettings.UpdatePcInterfaces(this);
        }

        #endregion

        #region Implementation of IVPItemOwner
        /// <summary>
        /// Tests the add item.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="modulNumber">The modul number.</param>
        /// <param name="rackNumber">The rack number.</param>
        public override bool TestAddItem(IVPItemDataObject data, int modulNumber, int rackNumber = 0)
        {
            // The base checks run first, and a base rejection is final.
            bool canAdd = base.TestAddItem(data, modulNumber, rackNumber);
            if (!canAdd)
            {
                return false;
            }

            // wenn Slio (308C)
            if (this is IVPCpuSlioDevice || this is IVPCpu200Device)
            {
                // Objects of the Slio or 200 device types skip all the CPU 300 placement rules
                // below once the base checks pass.
                return true;
            }

            // Signal modules of category component300V are rejected in racks at or beyond the
            // structure limit, or in slots below 4; for example, with a limit of 4, rack 4 or slot
            // 3 fails while rack 1, slot 4 passes.
            if (data.ItemBaseType.Value == "componentSM"
                && data.ItemCategory.Value == "component300V")
            {
                if ((rackNumber >= this.HardwareStructur.MaxCountOfComponentStructurs) || (modulNumber < 4))
                {
                    canAdd = false;
                }
            }
            else if (data.ItemBaseType.Value == "componentIM"
                && data.ItemCategory.Value == "component300V")
            {
                // An IM360 is allowed only in rack 0, slot 3, and only when more than one
                // structure is allowed.
                if (rackNumber == 0 && modulNumber == 3 && data.ItemGroup.Value == "IM360")
                {
                    if (this.HardwareStructur.MaxCountOfComponentStructurs > 1)
                    {
                        // Any non-virtual bus component in slots 12 to 98 blocks the IM360.
                        var imItems = this.Components.OfType<VPBusComponent>().Where(c => c.SlotNumber > 11 && c.SlotNumber < 99 && c.IsVirtuellComponent == false);
                        if (imItems.Any())
                        {
                            // Steckplatz 3 ist schon belegt (von einer IM 361)
                            canAdd = false;
                        }
                    }
                    else
                    {
                        canAdd = false;
                    }
                }
                else if (rackNumber > 0 && modulNumber == 3 && data.ItemGroup.Value == "IM361")
                {
                }
                else
                {
                    canAdd = false;
                }
            }
            else if ((data.ItemBaseType.Value == "componentSM"
                || data.ItemBaseType.Value == "componentCPMaster")
                && data.ItemCategory.Value == "component300S")
            {
                // component300S signal modules and CP masters are accepted only in rack 100 at
                // slot 101 or higher.
                if (rackNumber == 100 && modulNumber >= 101)
                {
                }
                else
                {
                    canAdd = false;
                }
            }
            else
            {
                // Any other base type and category combination is rejected.
                canAdd = false;
            }

            return canAdd;
        }

        #endregion
        #region Implementation of IVPCommunicatingObject

        /// <summary>
        /// Gets the communication settings.
        /// </summary>
        public IVPDeviceCommunicationManager CommunicationSettings { get; set; }

        /// <summary>
        /// Gets all download objects.
        /// </summary>
        /// <value>All download objects.</value>
        public IEnumerable<IVPDownloadObject> AllDownloadObjects
        {
            get
            {
                // Yields program files first, then hardware configuration files, both from the
                // first CPU; with no CPU the sequence is empty.
                VPComponentCpu mainPlc = Plcs.FirstOrDefault();
                if (mainPlc != null)
                {
                    foreach (IVPDownloadObject dObject in mainPlc.IElemS7Project.DownloadObjects)
                    {
                        yield return dObject;
                    }

                    foreach (IVPDownloadObject download in mainPlc.IvpiElemS7HardwareConfiguration.DownloadObjects)
                    {
                        yield return download;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the download objects.
        /// </summary>
        /// <param name="types">The types.</param>
        /// <returns>All Download Objects</returns>
        public IEnumerable<IVPDownloadObject> GetDownloadObjects(EVPDownloadObjectTypes types)
        {
            VPComponentCpu mainPlc = Plcs.FirstOrDefault();
            if (mainPlc != null)
            {
                // Each case returns one file group from the first CPU; check files are those in
                // AllDownloadObjects flagged IsDownloadCheck. A value matching none of the three
                // cases yields nothing.
                switch (types)
                {
                    case EVPDownloadObjectTypes.PlcProgramFiles:
                        foreach (IVPDownloadObject download in mainPlc.IElemS7Project.DownloadObjects)
                        {
                            yield return download;
                        }

                        break;
                    case EVPDownloadObjectTypes.HardwareConfigFiles:
                        foreach (IVPDownloadObject download in mainPlc.IvpiElemS7HardwareConfiguration.DownloadObjects)
                        {
                            yield return download;
                        }

                        break;
                    case EVPDownloadObjectTypes.CheckFiles:
                        foreach (IVPDownloadObject download in this.AllDownloadObjects.Where(obj => obj.IsDownloadCheck))
                        {
                            yield return download;
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Objects to delete.
        /// </summary>
        /// <value>The Objects to delete.</value>
        public IEnumerable<IVPDownloadObject> ObjectsToDelete
        {
            // Returns null rather than an empty sequence, so callers must check for null before
            // enumerating.
            get { return null; }
        }
        #endregion

        #region Overrides of VPItem

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public override void OnPropertyChanged(string propertyName)
        {
            // Logs the running call count, the property name and the add-to-project state, then
            // lets the base raise the notification.
            var stateChanged = this.IsStateOnAddToProject;
            VPDebugProvider.WriteLine(string.Format("Device Property Change: {0} -- {1} , IsStateOnAddToProject: {2}", ++this._propChangedCount, propertyName, stateChanged));
            base.OnPropertyChanged(propertyName);
        }

        #endregion

        /// <summary>
        /// Exchanges all infobusiness data.
        /// </summary>
        /// <returns></returns>
        protected override bool ExchangeData()
        {
            // The base exchange runs first; the communication settings and logic analyzer saves
            // always follow, and the base result is returned unchanged.
            bool isExchange = base.ExchangeData();

            // Save Communication Settings
            this.CommunicationSettings.Save(this);

            // Save LogicAnalyzerSignalItemCollection
            this.ExchangeLogicAnalyzerSignalItemCollection();

            return isExchange;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                // NameChanged is a public delegate field, not an event; it is called only when the
                // name actually changes and a handler is attached.
                if (value != this.Name
                    && this.NameChanged != null)
                {
                    // Runs before base.Name is assigned, so handlers receive both names while Name
                    // still returns the old one.
                    this.NameChanged(this, new VPCpu300NameChangedArgs(this.Name, value));
                }

                base.Name = value;
            }
        }

        /// <summary>
        /// Represents the delegate VPCpu300NameChangedDelegate delegate.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The instance containing the event data.</param>
        public delegate void VPCpu300NameChangedDelegate(object sender, IVPCpu300NameChangedArgs args);
    }
}
