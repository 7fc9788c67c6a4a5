/*
 * Models a device in a project: a node in the item tree whose sub items are hardware components
 * placed in rack slots, with typed views over them such as CPU, IO and fieldbus master or slave.
 * The constructor sets up the tree UI, the lazily built command list and the stored catalog
 * filter, and Init then initialises components, sorts them, builds the rack structure and
 * initialises their elements, in that order. Adding, moving and removing components all keep
 * SubItems sorted by rack then slot, rebuild or update HardwareStructur and shift the virtual bus
 * components. They also raise the add, remove and move events. Routed UI commands are answered in
 * CommandCanExecute and CommandExecuted, and ExchangeData writes the device's current state into
 * its item data before its components exchange theirs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Xml.Linq;
using System.Xml.XPath;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    /// A device node that owns its components as sub items, answers routed commands for itself and
    /// writes its state back to item data on exchange.
    /// </summary>
    [ComVisible(false)]
    public class VPDevice : VPModule, IVPCommandExecuter, IVPCommandExecuteProvider, IVPDevice, IVPGlobalEventCacheOwner,
        IVPItemUIOwner, IVPTreeItemExtension, IVPExchangeable, IDataErrorInfo, IVPTreeItemDelete
    {
        #region Fields (15) 

        /// <summary>
        /// One constant serves CommandCanExecute, CommandExecuted and DeleteCommand, so the routed
        /// command name and the command lookup stay in step.
        /// </summary>
        private const string DeleteCommandName = "deleteDevice";

        /// <summary>
        /// Rebuilt by Initialize(this) in Init, CompleteImStructur and RemoveComponent, so it
        /// follows the current components. The setter swaps the object without rebuilding it.
        /// </summary>
        private VPDeviceHardwareStructur _hardwareStructur = new VPDeviceHardwareStructur();
        private bool _isActive;
        /// <summary>
        /// Guards Init so it runs once per instance. Only the constructor clears it.
        /// </summary>
        private bool _isInitialize;
        /// <summary>
        /// The command list is generated on the first read of Commands, not in the constructor.
        /// </summary>
        private readonly Lazy<VPCommands> _commands;

        /// <summary>
        /// GetValidationError returns null at once for any property name not in this list, so only
        /// Name is ever checked.
        /// </summary>
        private static readonly string[] ValidatedProperties =
        {
            "Name"
        };

        #endregion Fields 

        #region EventHandling (3) 

        /// <summary>
        /// Raised by FireEventAddComponent with the new component as sender and null event
        /// arguments.
        /// </summary>
        public event EventHandler AddComponentEvent;
        public event EventHandler RemoveComponentEvent;
        /// <summary>
        /// Raised with the moved component as sender and a VPComponentMovedEventArgs that carries
        /// its old and new slot and rack.
        /// </summary>
        public event EventHandler ComponentMovedEvent;
        #endregion EventHandling 

        #region Constructors (2) 

        /// <summary>
        /// Protected, so instances come from the nested VPDeviceCreator through the item factory.
        /// </summary>
        protected VPDevice(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            ItemUI = new VPItemUI(this) { IsItemTree = true };

            // This default icon is used unless the item definitions hold a non-empty "icon" value,
            // which is then taken as a path in the icons assembly.
            var icon = "/Pelnolia.ZaldaVan.VPGui;component/Images/Server16.png";
            if (!String.IsNullOrEmpty(ItemData.Definitions.GetValue("icon", "value")))
                icon = String.Format("/Pelnolia.Icons;component/{0}", ItemData.Definitions.GetValue("icon", "value"));
            _commands = new Lazy<VPCommands>(InitializeCommands);
            // Fills ComponentFilter from the stored configuration. It is left null when nothing is
            // stored.
            LoadComponentFilters();

            ItemUI.ExpandedImageSource = icon;
            ItemUI.ImageSource = icon;

            // Pairs with UnregisterCommands in OnDispose.
            VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this);
            ComponentRackType = VPComponentRackType.UNKNOW;
            // Both start at 11. CompleteImStructur can change CountOfLocalModuls later, and it
            // restores the default from DefaultCountOfLocalModuls.
            CountOfLocalModuls = DefaultCountOfLocalModuls = 11;
            _isInitialize = false;
        }

        /// <summary>
        /// Always returns true once the creator is registered with the item factory.
        /// </summary>
        public static bool RegisterCreator()
        {
            VPItemFactory.Instance.RegisterCreator(new VPDeviceCreator());
            return true;
        }
        #endregion Constructors 

        #region Properties (32) 

        public bool IsStateOnAddToProject { get; set; }

        /// <summary>
        /// The setter also raises TreeCaption, because that caption embeds Name.
        /// </summary>
        public override string Name
        {
            get { return ItemData.Configurations.Name; }
            set
            {
                if (ItemData.Configurations.Name != value)
                {
                    ItemData.Configurations.Name = value;
                    this.RaisePropertyChanged(p => p.Name);
                    this.RaisePropertyChanged(p => p.TreeCaption);
                }
            }
        }

        public string Autor
        {
            get { return ItemData.Configurations.Autor; }
            set
            {
                if (ItemData.Configurations.Autor != value)
                {
                    ItemData.Configurations.Autor = value;
                    this.RaisePropertyChanged(p => p.Autor);
                }
            }
        }

        public IVPItemUI ItemUI { get; set; }


        public VPComponentRackType ComponentRackType { get; set; }

        /// <summary>
        /// Assigning a new structure does not call Initialize on it.
        /// </summary>
        public VPDeviceHardwareStructur HardwareStructur
        {
            get { return _hardwareStructur; }
            set { _hardwareStructur = value; }
        }

        /// <summary>
        /// Each read builds a new list from SubItems. A list already obtained is not affected when
        /// SubItems changes later, for example during RemoveComponent.
        /// </summary>
        public IEnumerable<IVPComponent> Components
        {
            get { return SubItems.OfType<VPComponent>().ToList(); }
        }

        public IEnumerable<ICmpCpu> CpuComponents
        {
            get { return Components.OfType<ICmpCpu>(); }
        }

        public bool HasCpuComponent
        {
            get { return CpuComponents.Any(); }
        }

        /// <summary>
        /// Reads SubItems directly rather than Components, so any sub item implementing ICmpIo is
        /// included, whether or not it is a VPComponent.
        /// </summary>
        public IEnumerable<ICmpIo> IOs
        {
            get { return SubItems.OfType<ICmpIo>(); }
        }

        public IEnumerable<ICmpFieldbusMaster> FieldbusMasters
        {
            get { return Components.OfType<ICmpFieldbusMaster>(); }
        }

        public bool HasMasterComponent
        {
            get { return FieldbusMasters.Any(); }
        }

        public IEnumerable<ICmpFieldbusSlave> FieldbusSlaves
        {
            get { return Components.OfType<ICmpFieldbusSlave>(); }
        }

        public bool HasSlaveComponent
        {
            get { return FieldbusSlaves.Any(); }
        }

        /// <summary>
        /// A change is also pushed to ItemUI.ItemTree.IsActive, so ItemUI must hold a tree item
        /// before this setter is used.
        /// </summary>
        public virtual bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    this.RaisePropertyChanged(p => p.IsActive);
                    ItemUI.ItemTree.IsActive = value;
                }
            }
        }

        /// <summary>
        /// True only if some fieldbus slave component has a first slave element with a
        /// FieldbusConfiguration, meaning that slave is connected to a bus. Only the first slave
        /// element of each component is looked at.
        /// </summary>
        public bool IsDezentralComponent
        {
            get
            {
                if (!HasSlaveComponent)
                    return false;
                foreach (IVPComponent component in Components)
                    if (component is ICmpFieldbusSlave)
                        if (((ICmpFieldbusSlave) component).SlaveElements.FirstOrDefault() != null &&
                            ((ICmpFieldbusSlave) component).SlaveElements.FirstOrDefault().FieldbusConfiguration != null)
                            return true;
                return false;
            }
        }

        /// <summary>
        /// For example, Name "Dev1" with template name "T" gives "Dev1 [T]".
        /// </summary>
        public virtual string TreeCaption
        {
            get { return string.Format("{0} [{1}]", Name, ItemData.Definitions.GetValue("templ_name", "value")); }
        }

        public string TemplateName
        {
            get { return ItemData.Definitions.GetValue("templ_name", "value"); }
        }

        /// <summary>
        /// A lazy iterator: the first enumeration builds Commands if they do not exist yet. Only
        /// commands whose UI is marked as a tree item are yielded.
        /// </summary>
        public virtual IEnumerable<object> TreeItems
        {
            get
            {
                foreach (var cmd in Commands)
                    if (cmd.ItemUI.IsItemTree)
                        yield return cmd.ItemUI.ItemTree;
            }
        }

        public virtual IEnumerable<VPObject> TreeBusinessItems
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the highest slot number of any occupied rack item across all racks, or 0 when
        /// none is occupied. For example, occupied slots 2 and 5 in rack 0 and slot 4 in rack 1
        /// give 5.
        /// </summary>
        public byte LastSlotNumber
        {
            get
            {
                int lastSlotNumber = 0;
                foreach (var r in HardwareStructur.ComponentRacks)
                {
                    foreach (var rackItem in r.Items)
                    {
                        if (rackItem.Component == null)
                            continue;

                        if (rackItem.SlotNumber > lastSlotNumber)
                            lastSlotNumber = rackItem.SlotNumber;
                    }
                }

                return (byte)lastSlotNumber;
            }
        }

        /// <summary>
        /// Unlike the Name and Autor setters, a real change here also marks the object as changed.
        /// </summary>
        public string Comment
        {
            get { return ItemData.Configurations.Comment;  }
            set 
            {
                if (ItemData.Configurations.Comment != value)
                {
                    ItemData.Configurations.Comment = value;
                    this.RaisePropertyChanged(p => p.Comment);
                    this.SetObjectAsChanged();
                }
                    
            }
        }

        /// <summary>
        /// GetTwoFreeSlots searches for free slots up to CountOfLocalModuls + 4.
        /// </summary>
        public int CountOfLocalModuls { get; set; }

        public int DefaultCountOfLocalModuls { get; set; }

        /// <summary>
        /// The first CPU's order info wins, then the first fieldbus slave's order info, then the
        /// item data name.
        /// </summary>
        public virtual string ShortInfo
        {
            get
            {
                if (HasCpuComponent)
                {
                    return ((VPComponent)CpuComponents.ElementAt(0)).ModulOrderInfo;
                }
                if (HasSlaveComponent)
                {
                    return ((VPComponent)FieldbusSlaves.ElementAt(0)).ModulOrderInfo;
                }

                return ItemData.Name;
            }
        }

        /// <summary>
        /// Formats the slave id of the first slave element found across all slave components with
        /// three digits, so SlaveId 7 gives "Id: 007". Returns empty when there is no slave
        /// element.
        /// </summary>
        public string IdInfo
        {
            get
            {
                if (HasSlaveComponent)
                {
                    foreach (IElemFieldbusSlave se in FieldbusSlaves.SelectMany(cmpFieldbusSlave => cmpFieldbusSlave.SlaveElements))


                        return string.Format("Id: {0:000}", se.SlaveId);
                }

                return string.Empty;
            }
        }

        public bool IsDprAddressDevice { get; set; }

        public virtual Guid[] ComponentFilter { get ; set; }

        public bool IsAddressManagerInitialize { get; set; }

        /// <summary>
        /// Taken from the first element, across all components, that implements
        /// IVPIElemS7HardwareConfiguration. Null when there is none.
        /// </summary>
        public IVPAddressManager AddressManager
        {
            get
            {
                return
                    Components.SelectMany(cmp => cmp.Elements.OfType<IVPIElemS7HardwareConfiguration>(),
                        (cmp, elem) => elem.AddressManager).FirstOrDefault();
            }
        }

        /// <summary>
        /// Requires a bus-connected slave whose first slave component has non-zero diagnostic,
        /// input and output start addresses.
        /// </summary>
        public bool IsFieldbusSlaveWithInOutAndDiagnostics
        {
            get
            {
                ICmpFieldbusSlave slave = FieldbusSlaves.FirstOrDefault();
                return IsDezentralComponent && slave != null && slave.DiagnosticAddress != 0 && slave.InputStartAdress != 0 && slave.OutputStartAdress != 0;
            }
        }

        public IVPDeviceConnectionManager ConnectionManager
        {
            get
            {
                // Without a CPU there is no hardware configuration, so there is no connection
                // manager either.
                if (HardwareConfiguration == null)
                    return null;
                return HardwareConfiguration.ConnectionManager;
            }
        }

        public IVPIElemS7HardwareConfiguration HardwareConfiguration
        {
            // Only the first CPU component's configuration is used.
            get { return CpuComponents.Select(cpu => cpu.S7HardwareConfigurationProject).FirstOrDefault(); }
        }
        #endregion Properties 
        #region Methods

        #region Initialization

        /// <summary>
        /// Unregisters commands and releases the UI before the base class disposes.
        /// </summary>
        protected override void OnDispose()
        {
            VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this);
            if (ItemUI != null)
                ItemUI.OnDispose();
            base.OnDispose();
        }

        /// <summary>
        /// The order matters. Components are initialised before SubItems is sorted, and the rack
        /// structure is built from the sorted components. Elements are initialised only after that
        /// structure exists. Later calls return at once because of _isInitialize.
        /// </summary>
        public virtual void Init()
        {
            if (_isInitialize)
                return;

            InitComponents(Components);
            SubItems = VPItemCollection.Sort(SubItems);
            _hardwareStructur.Initialize(this);
            InitElementsWithinComponents(Components);
            _isInitialize = true;
        }

        /// <summary>
        /// One try block wraps the whole loop, so the first exception ends initialisation of the
        /// remaining components. The error goes to both the logging functions and the log manager.
        /// </summary>
        private void InitComponents(IEnumerable<IVPComponent> components)
        {
            try
            {
                foreach (VPComponent component in components)
                    component.Init();
            }
            catch (Exception ex)
            {
                VPLoggingFunctions.Write(this, ex.Message + " \nSource: " + ex.Source, VPLogCategory.Error);
                VPBindingManager.Instance.LogManager.Write(this, string.Concat(" \nType: ", ex.TargetSite.ReflectedType, " \nTargetSite: ", ex.TargetSite, "\nCallStack: ", ex.StackTrace));
            }
        }

        /// <summary>
        /// The try block is per element, so a failing element is logged with its component name and
        /// the loop moves on to the next one. Null elements are skipped.
        /// </summary>
        private void InitElementsWithinComponents(IEnumerable<IVPComponent> components)
        {
            foreach (VPComponent component in components)
            {
                foreach (VPElement element in component.Elements)
                {
                    try
                    {
                        if (element == null)
                            continue;

                        var configuration = element as IElementConfiguration;
                        // Elements implementing IElementConfiguration are initialised through that
                        // interface. All others use VPElement.Init.
                        if (configuration != null)
                            configuration.Init();
                        else
                            element.Init();
                    }
                    catch (Exception ex)
                    {
                        VPLoggingFunctions.Write(this, ex.Message + " \nSource: " + ex.Source, VPLogCategory.Error);
                        VPBindingManager.Instance.LogManager.Write(this, string.Concat(" \nComponent: ", component.Name, " \nType: ", ex.TargetSite.ReflectedType, " \nTargetSite: ", ex.TargetSite, "\nCallStack: ", ex.StackTrace));
                    }
                }
            }
        }

        /// <summary>
        /// Re-initialises every fieldbus master configuration on all components. AddComponent and
        /// RemoveComponent call this when the component involved is a fieldbus master.
        /// </summary>
        internal void InitBussystems()
        {
            foreach (VPComponent component in Components)
            {
                foreach (IVPIElemFieldbusMaster master in component.Elements.OfType<IVPIElemFieldbusMaster>().Where(elem => elem.FieldbusConfiguration != null))
                    master.FieldbusConfiguration.Init();
            }
        }

        /// <summary>
        /// Builds the process image for each S7 hardware configuration element once. The flag is
        /// set only after every element has been processed.
        /// </summary>
        public void InitAdressManager()
        {
            if (IsAddressManagerInitialize)
                return;

            foreach (IVPComponent component in Components)
            {
                foreach (IVPIElemS7HardwareConfiguration element in component.Elements.OfType<IVPIElemS7HardwareConfiguration>())
                    element.InitProcessImage(this);
            }
            IsAddressManagerInitialize = true;
        }

        /// <summary>
        /// Removes this device from each S7 hardware configuration element's process image. The
        /// IsAddressManagerInitialize flag is not changed here.
        /// </summary>
        public void RemoveFromAddressManager()
        {
            foreach (IVPComponent component in Components)
            {
                foreach (IVPIElemS7HardwareConfiguration element in component.Elements.OfType<IVPIElemS7HardwareConfiguration>())
                    element.RemoveProcessImage(this);
            }
        }

        #endregion Initialization

        #region IVPExchangeable interface

        /// <summary>
        /// The whole body runs through BackgroundFunc and returns its result. Device fields are
        /// written only while the item info is busy. Component exchange and validation run every
        /// time, and the first failure returns false after a project log entry.
        /// </summary>
        protected virtual bool ExchangeData()
        {
            return VPApplicationDispatcherContainer.BackgroundFunc(() =>
            {
            // deleted objects are saved and should not be exchanged
            if (ItemData.Status == EVPItemStatus.Deleted)
                return true;

            if (ItemUI.IsItemInfo && ItemUI.ItemInfo.IsBusy)
            {
                // Nametest because limited to 64
                string name = TreeCaption.Replace(" ", "_");

                if (name.Length > 64)
                    name = name.Substring(0, 64);
                ItemData.Data.SetValue("name", name);

                ItemData.Data.SetValue("sort", "elementary");
                // Is project reopen or saveAs the owner is null
                if (ItemOwner != null)
                    ItemData.Data.SetValue("ownerid", ItemOwner.ItemData.DataGuid);

                // Falls back to the operating system user name when no application user is logged
                // in.
                string user = VPBindingManager.Instance.UserManagement.CurrentUser != null
                    ? VPBindingManager.Instance.UserManagement.CurrentUser.Name
                    : Environment.UserName;
                ItemData.Definitions.SetValue("modificationUser", "value", user);
                ItemData.Definitions.SetValue("modificationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(DateTime.Now));
                ItemData.Configurations.Comment = Comment;

                // Writes ComponentFilter back in the shape LoadComponentFilters reads.
                SaveComponentFilters();
            }

            // Any stops at the first component whose Exchange returns false, so later components
            // are not exchanged in that pass.
            if (Components.Where(comp => comp != null)
                .Any(comp => !VPApplicationDispatcherContainer.BackgroundFunc<bool>(comp.Exchange)))
            {
                VPLoggingFunctions.Write(this, string.Format("Exchanging any component data of device {0} is failed", Name), VPLogCategory.ProjectLog);
                return false;
            }

            // Validation runs only after every component has exchanged successfully.
            if (!ItemData.Validate(Components.Cast<VPComponent>()))
            {
                VPLoggingFunctions.Write(this, string.Format("Validate of device {0} is failed", Name), VPLogCategory.ProjectLog);
                return false;
            }
            return true;
            });
        }

        /// <summary>
        /// Reads the XML value stored under "catalogComponentFilterId" and parses each
        /// "componentId" child as a Guid. The Guid constructor throws on text that is not a Guid.
        /// </summary>
        private void LoadComponentFilters()
        {
            var componentIdsElement = ItemData.Configurations.GetXmlValue("catalogComponentFilterId", "x_value");
            if (componentIdsElement != null)
            {
                var componentIdElements = componentIdsElement.XPathSelectElements("componentId");
                ComponentFilter = componentIdElements.Select(guid => new Guid(guid.Value)).ToArray();
            }
        }

        /// <summary>
        /// Writes a "componentIds" element with one "componentId" child per Guid. When
        /// ComponentFilter is null nothing is written, so an earlier stored value stays in place.
        /// </summary>
        private void SaveComponentFilters()
        {
            if (ComponentFilter != null)
            {
                var componentIdsElement = new XElement("componentIds");
                foreach (Guid guid in ComponentFilter)
                {
                    componentIdsElement.Add(new XElement("componentId", guid.ToString()));
                }
                ItemData.Configurations.SetValue("catalogComponentFilterId", "x_value", componentIdsElement);
            }
        }

        /// <summary>
        /// Routes the interface call to the virtual ExchangeData so derived devices can override
        /// it.
        /// </summary>
        bool IVPExchangeable.Exchange()
        {
            return ExchangeData();
        }

        #region IDataErrorInfo

        string IDataErrorInfo.Error
        {
            get
            {
                return Error;
            }
        }

        /// <summary>
        /// Always null, so the object-level error never reports anything.
        /// </summary>
        protected string Error
        {
            get
            {
                return null;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                return this[propertyName];
            }
        }

        protected string this[string propertyName]
        {
            get
            {
                return GetValidationError(propertyName);
            }
        }

        /// <summary>
        /// Besides returning the error text, an empty or duplicate name is replaced directly in the
        /// configuration with the project's free device name. This bypasses the Name setter, so no
        /// PropertyChanged is raised.
        /// </summary>
        private string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
            {
                return null;
            }

            string error = null;
            switch (propertyName)
            {
                case "Name":
                    if (IsStringMissing(Name))
                {
                    error = ZaldaVanLanguageManager.Instance.GetText(5000085);
                    ItemData.Configurations.Name = OwnerProject.FreeDeviceName;
                    }
                    else if (OwnerProject.Devices.Any(dvc => dvc.Name == Name && dvc != this))
                {
                    error = ZaldaVanLanguageManager.Instance.GetText(5000086);
                    ItemData.Configurations.Name = OwnerProject.FreeDeviceName;
                    }
                    break;
            }

            return error;
        }

        /// <summary>
        /// A whitespace-only string also counts as missing, because it trims to empty.
        /// </summary>
        private static bool IsStringMissing(string value)
        {
            return String.IsNullOrEmpty(value) || value.Trim() == String.Empty;
        }

        #endregion // IDataErrorInfo

        #endregion IVPExchangeable interface 

        #region Commands

        /// <summary>
        /// Returns null when no command is flagged as the main command.
        /// </summary>
        public VPCommand MainCommand
        {
            get { return Commands.FirstOrDefault(cmd => cmd.IsMainCommand); }
        }

        public virtual VPCommands Commands
        {
            get { return _commands.Value; }
        }

        /// <summary>
        /// The header and separator are inserted at positions 0 and 1, above the generated
        /// commands. The header text is a lambda, so it follows later renames, and underscores are
        /// doubled so WPF shows them literally instead of as access keys: "Dev_1" becomes "Dev__1".
        /// </summary>
        private VPCommands InitializeCommands()
        {
            var commands = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this);
            commands.Insert(0, new VPCommandHeader("/Pelnolia.Icons;component/Environment/Empty_16.png", () => Name.Replace("_", "__")));
            commands.Insert(1, new VPCommandSeparator());
            return commands;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Command can execute test
            if (e.Command is RoutedUICommand)
            {
                var command = e.Command as RoutedUICommand;
                switch (command.Name)
                {
                    case DeleteCommandName:
                        e.CanExecute = OwnerProject.TestRemoveItem(this);
                        break;

                    // Paste is allowed only with a rack item parameter and clipboard data from the
                    // same catalog filter as the first ComponentFilter entry (Guid.Empty when
                    // there is none) and the same fieldbus type. Every copied item must also fit
                    // from that rack item onward.
                    case "pasteComponent":
                        e.CanExecute = false;
                        var rackItem = e.Parameter as VPComponentRackItem;
                        if (rackItem == null)
                            break;
                        var copiedData = VPBindingManager.Instance.Clipboard.GetCopyPasteWrapper();
                        if (copiedData == null || copiedData.CatalogFilterId != (ComponentFilter ?? new Guid[0]).FirstOrDefault() ||
                            copiedData.FieldbusType != VPComponentCopyPasteWrapper.RetrieveFieldbusType(this))
                            break;
                        e.CanExecute = TestAddItems(copiedData.ItemDatas.ToList(), rackItem);
                        break;
                    case "busDiagnosticsSlave":
                        // Reads the diagnostics support flag from the bus configuration of the
                        // first slave component's first slave element.
                        e.CanExecute = IsDezentralComponent && FieldbusSlaves.First().SlaveElements.First().FieldbusConfiguration.IsFieldbusDiagnosticsSupported;
                        break;

                    default:
                        // Any other routed command is always enabled.
                        e.CanExecute = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Determines whether the specified command is executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        public void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Command execute
            if (e.Command is RoutedUICommand)
            {
                var command = e.Command as RoutedUICommand;
                var cmdName = command.Name;
                switch (cmdName)
                {
                    case DeleteCommandName:
                        OwnerProject.RemoveItem(this);
                        break;

                    // ExchangeData runs first so the copy holds the current state. Configurations
                    // named "slaves" and "ecc" are left out of the copy, which is then pasted into
                    // the owning project.
                    case "duplicateDevice":
                        ExchangeData();
                        VPBindingManager.Instance.Clipboard.Copy(this, configName => configName != "slaves" && configName != "ecc");
                        VPBindingManager.Instance.Clipboard.Paste(OwnerProject);
                        break;

                    case "pasteComponent":
                        {
                            var component = e.Parameter as VPComponentRackItem;
                            List<IVPItemDataObject> items = VPBindingManager.Instance.Clipboard.GetCopyPasteWrapper().ItemDatas.ToList();
                            // Tested again here because the clipboard may have changed since
                            // CanExecute was answered.
                            if (TestAddItems(items, component))
                                AddItems(items, component);
                        }
                        break;

                    case "exportAllWld":
                        // The inner break stops after the first S7 hardware configuration element
                        // of each component, while the outer loop still visits every component.
                        // The two export cases below follow the same pattern.
                        foreach (var component in Components)
                            foreach (var element in component.Elements.OfType<IVPIElemS7HardwareConfiguration>())
                            {
                                element.ExportDeviceToWldFile(null, true);
                                break;
                            }
                        break;

                    case "exportHwWld":
                        foreach (var component in Components)
                            foreach (var element in component.Elements.OfType<IVPIElemS7HardwareConfiguration>())
                            {
                                element.ExportHwToWldFile(null, true);
                                break;
                            }
                        break;

                    case "exportSwWld":
                        foreach (var component in Components)
                            foreach (var element in component.Elements.OfType<IVPIElemS7HardwareConfiguration>())
                            {
                                element.ExportStep7ProgramToWldFile(null, true);
                                break;
                            }
                        break;

                    case "busPropertiesSlave":
                        VPCommand vpCommand = null;
                        IVPIElemFieldbusMaster fieldbusMaster = null;
                        IElemFieldbusSlave fieldbusSlave = null;

                        // Looks for a slave element whose bus configuration lists this device
                        // among its slaves, then asks its master for the command whose parameter
                        // is "fieldbusConfiguration". A master that is not a command executer does
                        // not end the search.
                        foreach (var component in FieldbusSlaves)
                        {
                            foreach (var element in component.SlaveElements)
                            {
                                if (element.FieldbusConfiguration != null)
                                    if (element.FieldbusConfiguration.Slaves.Contains(this))
                                    {
                                        fieldbusSlave = element;
                                        fieldbusMaster = element.FieldbusConfiguration.MasterElement;
                                        if (fieldbusMaster is IVPCommandExecuter)
                                        {
                                            vpCommand = ((IVPCommandExecuter)fieldbusMaster).Commands.FirstOrDefault(c => c.Parameter == "fieldbusConfiguration");
                                            if (vpCommand != null)
                                                break;
                                        }
                                    }
                            }
                            if (vpCommand != null)
                                break;
                        }

                        if (vpCommand != null)
                        {
                            // The slave element becomes the command parameter, and the action is
                            // raised on the master item, not on this device.
                            vpCommand.ActivParameters = fieldbusSlave;
                            VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(fieldbusMaster as VPItem, vpCommand);
                        }
                        break;

                    case "busDiagnosticsSlave":
                        var vpCmdExec = FieldbusSlaves.First().SlaveElements.First().FieldbusConfiguration.MasterElement as IVPCommandExecuter;

                        if (vpCmdExec == null)
                            break;

                        var diagnosticsCommand = vpCmdExec.Commands.FirstOrDefault(c => c.Parameter == "fieldbusDiagnostics");

                        if (diagnosticsCommand == null)
                            break;

                        // For diagnostics this device itself, not the slave element, is passed to
                        // the master's command.
                        diagnosticsCommand.ActivParameters = this;

                        VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(
                            vpCmdExec as VPItem, diagnosticsCommand);
                        break;
                    case "copyRamToRom":
                        if(VPBindingManager.Instance.ModelViewManager != null && VPBindingManager.Instance.ModelViewManager.PlcControlPanelViewModel != null)
                            VPBindingManager.Instance.ModelViewManager.PlcControlPanelViewModel.StartCopyRamToRom();
                        break;
                    default:
                        if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
                        {
                            // Falls back to the command manager's VPCommand for this routed
                            // command. The event parameter replaces the stored one only when it is
                            // not null.
                            var vpCmd = VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(command);

                            if (vpCmd != null)
                            {
                                vpCmd.ActivParameters = e.Parameter ?? vpCmd.ActivParameters;

                                VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(
                                    this, vpCmd);
                }
                        }
                        break;
                }
            }
        }
        #endregion Commands 

        /// <summary>
        /// Ignores the rack, so the first component in SubItems order with that slot number is
        /// returned from any rack.
        /// </summary>
        public VPComponent GetComponent(int slotNumber)
        {
            return Components.Cast<VPComponent>().FirstOrDefault(cmp => cmp.SlotNumber == slotNumber);
        }

        public VPComponent GetComponent(int slotNo, int rackNo)
        {
            return Components.Cast<VPComponent>().FirstOrDefault(cmp => cmp.SlotNumber == slotNo && cmp.RackNumber == rackNo);
        }

        /// <summary>
        /// Matches the "itemGuid" configuration value against the Guid without regard to case, so
        /// an upper-case stored id still matches. Returns the first match or null.
        /// </summary>
        internal VPElement GetComponentElement(Guid slaveId)
        {
            foreach (VPComponent component in Components)
            {
                foreach (VPElement element in component.Elements)
                {
                    string id = element.ItemData.Configurations.GetValue("itemGuid", "value");
                    if (!string.IsNullOrEmpty(id) && id.ToUpper() == slaveId.ToString().ToUpper())
                        return element;
                }
            }
            return null;
        }

        /// <summary>
        /// An empty list is never addable. Otherwise the iterator pairs each item with a
        /// placeholder starting at rackItem, and every pair must pass TestAddItem.
        /// </summary>
        public bool TestAddItems(IList<IVPItemDataObject> items, VPComponentRackItem rackItem)
        {
            if (items.Count == 0)
                return false;
            var iterator = GetPlaceholderIterator(rackItem);
            return iterator.DoesItemListMatches(items, (placeholder, itemData) => TestAddItem(itemData, placeholder.SlotNumber, placeholder.RackNumber));
        }

        public bool TestAddItem(IVPItemDataObject itemData, VPComponentRackItem rackItem)
        {
            return TestAddItem(itemData, rackItem.SlotNumber, rackItem.RackNumber);
        }

        /// <summary>
        /// A slot counts as taken only when a non-virtual bus component already sits at the same
        /// slot and rack. Virtual components never block, because MoveVirtuellComponents moves them
        /// aside. The data argument is not used here.
        /// </summary>
        public virtual bool TestAddItem(IVPItemDataObject data, int modulNumber, int rackNumber = 0)
        {
            IEnumerable<IVPComponent> cmps = from cmp in Components
                                             where cmp is VPBusComponent && !((VPBusComponent)cmp).IsVirtuellComponent
                                             select cmp;

            return !cmps.Cast<VPComponent>().Any(cmp => cmp.SlotNumber == modulNumber && cmp.RackNumber == rackNumber);
        }

        /// <summary>
        /// Adds without testing. CommandExecuted calls TestAddItems first.
        /// </summary>
        public void AddItems(IList<IVPItemDataObject> items, VPComponentRackItem rackItem)
        {
            var iterator = GetPlaceholderIterator(rackItem);
            iterator.ActOnItemPlaceholderPairs(items,
                (placeholder, itemData) => AddComponent(itemData, placeholder.SlotNumber, placeholder.RackNumber));
        }

        public virtual VPComponent AddItem(IVPItemDataObject data, VPComponentRackItem rackItem)
        {
            return AddComponent(data, rackItem.SlotNumber, rackItem.RackNumber);
        }

        /// <summary>
        /// Clones the data so the source, such as a catalog template or clipboard entry, stays
        /// unchanged. It builds the component through the item factory, stamps author, creation
        /// time and owner id, moves virtual components and inserts the new one in rack and slot
        /// order. It then completes the IM structure, raises the add event and runs the follow-up
        /// checks. Returns null when cloning fails or a parameter limit removes the component
        /// again.
        /// </summary>
        public virtual VPComponent AddComponent(IVPItemDataObject data, int modulNumber, int rackNumber = 0, bool automaticImComplete = true)
        {
            var cloneData = data.Clone();
            if (cloneData == null)
            {
                VPLoggingFunctions.Debug(this,
                    string.Format(
                        "::AddItem -> ######### Schwere Ausnahme #########: Die Kopie des Datenobjektes konnte nicht erstellt werden!"));
                return null;
            }

            // if the data does not exists (standard component clipboard copy)
            if (cloneData.Definitions.Data.Count == 0)
            {
                cloneData.Init();
            }
            // if no sub data (standard component clipboard copy)
            if (cloneData.SubObjects.Count == 0)
            {
                ((VPItemDataObject) cloneData).InitSubData(-1);
            }

            VPItem item = VPItemFactory.Instance.CreateItem(this, cloneData, OwnerProject); //Typen holen

            VPComponent newCmp = item as VPComponent;
            // The factory may return another item type for this data, which is refused with an
            // exception.
            if (newCmp == null)
                throw new ZaldaVanException(this, "::AddComponent", "Item instance is not a component type!");

            newCmp.SlotNumber = modulNumber;
            newCmp.RackNumber = rackNumber;


            string user = VPBindingManager.Instance.UserManagement.CurrentUser != null
                    ? VPBindingManager.Instance.UserManagement.CurrentUser.Name
                    : Environment.UserName;

            item.ItemData.Configurations.Autor = user;
            newCmp.ItemData.Definitions.SetValue("creationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(DateTime.Now));

            newCmp.ItemData.Data.SetValue("ownerid", ItemData.DataGuid);

            // Runs before the insert position is worked out, so any virtual components already sit
            // at their new slots.
            MoveVirtuellComponents(modulNumber, rackNumber);

            //Index ermitteln an der die Componente eingefügt werden soll
            int index = -1;
            // SubItems is sorted by rack then slot, so the last component in the same rack with a
            // lower slot fixes the position just after it. For example, rack 0 components at slots
            // 2 and 4 with a new slot 5 give the index right after the slot 4 component.
            foreach (VPComponent component in SubItems.OfType<VPComponent>().Where(component => component.RackNumber == rackNumber && component.SlotNumber < modulNumber))
            {
                index = SubItems.IndexOf(component) + 1;
            }
            // for rack with device avalilable modules
            if (index == -1 && newCmp.RackNumber < 100)
            {
                if (Components.Any(c => c.RackNumber >= 100))
                {
                    var firstRack = SubItems.OfType<IVPComponent>().FirstOrDefault(c => c.RackNumber >= 100);
                    if (firstRack != null)
                    {
                        index = SubItems.IndexOf((VPItem)firstRack) - 1;
                    }
                }
            }

            // expection if index lies outside subitems
            if (index == -1 || index > SubItems.Count - 1)
                SubItems.Add(item);
            else
                SubItems.Insert(index, newCmp);
            
            // CompleteImStructur adds its own component with this flag false, so that addition
            // does not start another IM completion.
            if (automaticImComplete)
                CompleteImStructur(newCmp);
            try
            {
                FireEventAddComponent(newCmp);

                // The base check is always false. When a derived device reports an exceeded limit
                // for a VPComponentIo, its variables are removed from the S7 project and the
                // component is removed again without a question.
                if (CheckIfMaxParameterBytesExceeded(newCmp))
                {
                    var cmp = newCmp as VPComponentIo;
                    if(cmp != null)
                    {
                        cmp.ElemVariables.VariablesConfiguration.RemoveFromS7Project();
                        RemoveComponent(newCmp, true, false);
                        return null;
                    }
                }

                // Test if component has variables to define
                ICmpIo cmpIo = newCmp as ICmpIo;
                // Each slave element with a bus configuration generates the variables of the new
                // IO component.
                if (cmpIo != null && cmpIo.HasExternalVariablesDefinition)
                {
                    var variables = cmpIo.ElemVariables;
                    // Check if variables are instantiated
                    if (variables != null)
                    {
                        // add variables on every fieldbus slave
                        FieldbusSlaves.ForEach(fs => fs.SlaveElements.Where(se => se.FieldbusConfiguration != null).ForEach(
                            ev => ev.FieldbusConfiguration.GenerateVariablesForComponent((newCmp as IVPBusComponent), variables.VariablesConfiguration)));
                    }
                }
            }
            catch (ZaldaVanException ex)
            {
                VPDialogProviderFactory.ShowSystemErrorDialog(ex);
                RemoveComponent(newCmp, true, false);
            }
            
            ((IVPItemUIOwner)item).SetObjectAsNew();

            VPLoggingFunctions.Write(this, String.Format("{0} [{1}, {2}]", ZaldaVanLanguageManager.Instance.GetText(5000039), newCmp.ItemData.Definitions.GetValue("templ_name", "value"), newCmp.SlotNumber), VPLogCategory.ProjectLog);
            
            // A new fieldbus master re-initialises the bus systems if it has a master element, and
            // it always reports a change to the project.
            if (newCmp is ICmpFieldbusMaster)
            {
                if (newCmp.Elements.OfType<IVPIElemFieldbusMaster>().Any())
                {
                    InitBussystems();
                }
                if (OwnerProject is IVPObject)
                    ((IVPObject)OwnerProject).OnObjectChanged(EVPStatusChangeType.Change);
            }

            return newCmp;
        }

        /// <summary>
        /// Base rule: never exceeded. Derived devices can override it.
        /// </summary>
        protected virtual bool CheckIfMaxParameterBytesExceeded(VPComponent newCmp)
        {
            return false;
        }

        /// <summary>
        /// The slot and rack change only when the component is found in a rack item and the target
        /// rack item is empty. Virtual components, SubItems ordering and the moved event run in
        /// every case, and the event carries the requested numbers.
        /// </summary>
        public virtual void MoveComponent(VPComponent component, int toSlotNumber, int toRackNumber = 0)
        {
            VPComponentRackItem fromItem = HardwareStructur.ComponentRacks.SelectMany(rack => rack.Items).FirstOrDefault(rackItem => rackItem.Component == component);
            VPComponentRackItem toItem = HardwareStructur[toRackNumber][toSlotNumber];
            int oldSlotNumber = component.SlotNumber;
            int oldRackNumber = component.RackNumber;

            if (fromItem != null && toItem != null)
            {
                if (toItem.IsEmpty)
                {
                    fromItem.Component = null;
                    component.SlotNumber = toSlotNumber;
                    component.RackNumber = toRackNumber;
                    toItem.Component = component;
                    component.SetObjectAsChanged();
                }
            }

            MoveVirtuellComponents();
            // The move counts as forward when it goes to a higher rack, or to a higher slot in the
            // same rack. This tells MaintainSubItemsInvariant which way to shift the component.
            MaintainSubItemsInvariant(SubItems.IndexOf(component), oldRackNumber < toRackNumber || (oldRackNumber == toRackNumber && oldSlotNumber < toSlotNumber));
            FireEventComponentMoved(component, new VPComponentMovedEventArgs
            {
                OldSlotNumber = oldSlotNumber,
                NewSlotNumber = toSlotNumber,
                OldRackNumber = oldRackNumber,
                NewRackNumber = toRackNumber
            });
        }

        private void FireEventComponentMoved(IVPComponent component, VPComponentMovedEventArgs argument)
        {
            if (ComponentMovedEvent != null)
                ComponentMovedEvent(component, argument);
        }

        internal void FireEventAddComponent(object sender)
        {
            if (AddComponentEvent != null)
                AddComponentEvent(sender, null);
        }

        /// <summary>
        /// Acts only on VPComponentIm components. Adding one at slot 3 of rack 0 adds the catalog
        /// template with that order number at slot 3 of rack 1 and sets CountOfLocalModuls to 11.
        /// Adding one at slot 3 of a higher rack only rebuilds the structure. Removing one from a
        /// rack above 0 drops that rack.
        /// </summary>
        private void CompleteImStructur(VPComponent component, bool isRemoved = false)
        {
            {
                if (!(component is VPComponentIm imComponent))
                {
                    return;
                }

                if (!isRemoved)
                {
                    if (imComponent.SlotNumber == 3 && imComponent.RackNumber == 0)
                    {
                        var c = VPBindingManager.Instance.CatalogManager.GetComponentTemplateByOrder("6ES7 361-3CA01-0AA0", "SYSTEM300");
                        // If the catalog has no such template, no rack is added and the structure
                        // is not rebuilt here.
                        if (c != null)
                        {
                            AddComponent(c, 3, 1, false);
                            CountOfLocalModuls = 11;
                            HardwareStructur.Initialize(this);
                            return;
                        }
                    }
                    else if (imComponent.SlotNumber == 3 && imComponent.RackNumber > 0)
                    {
                        HardwareStructur.Initialize(this);
                        return;
                    }
                }
                else if (imComponent.RackNumber > 0)
                {
                    var rackBefor = HardwareStructur.ComponentRacks.FirstOrDefault(cit => cit.RackNumber == imComponent.RackNumber);
                    if (rackBefor != null)
                        HardwareStructur.ComponentRacks.Remove(rackBefor);

                    // When exactly one rack of the device's own rack type remains, the local
                    // module count returns to its default.
                    if (HardwareStructur.ComponentRacks.Count(cit => cit.Type == ComponentRackType) == 1)
                        CountOfLocalModuls = DefaultCountOfLocalModuls;
                }
            }
        }

        /// <summary>
        /// Nothing happens for racks numbered above 99, for VPCpuSlioDevice devices, or when there
        /// are no virtual bus components. Otherwise GetTwoFreeSlots picks a start slot, and the
        /// virtual components take consecutive slots from there. Each one that actually changes
        /// place is marked changed, shifted within SubItems and reported by the moved event.
        /// </summary>
        public void MoveVirtuellComponents(int modulNumber = 3, int rackNumber = 0)
        {
            if (rackNumber > 99)
                return;
            if ((this as VPCpuSlioDevice) != null)
                return;

            var comps = from component in Components
                        where component is VPBusComponent && ((VPBusComponent) component).IsVirtuellComponent
                        select component;

            var compCollection = comps as IList<IVPComponent> ?? comps.ToList();
            if (!compCollection.Any())
                return;

            int newModulNumber = modulNumber;
            int newRackNumber = rackNumber;

            GetTwoFreeSlots(ref newModulNumber, ref newRackNumber);

            foreach (var virtuellComponent in compCollection.Cast<VPComponent>())
            {
                var slotNumber = virtuellComponent.SlotNumber;
                var rackNumberOld = virtuellComponent.RackNumber;
                if (rackNumberOld != newRackNumber || slotNumber != newModulNumber)
                {
                    virtuellComponent.SlotNumber = newModulNumber;
                    virtuellComponent.RackNumber = newRackNumber;
                    virtuellComponent.SetObjectAsChanged();
                    MaintainSubItemsInvariant(SubItems.IndexOf(virtuellComponent), rackNumberOld < newRackNumber || (rackNumberOld == newRackNumber && slotNumber < newModulNumber));
                    FireEventComponentMoved(virtuellComponent, new VPComponentMovedEventArgs
                    {
                        OldSlotNumber = slotNumber,
                        NewSlotNumber = virtuellComponent.SlotNumber,
                        OldRackNumber = rackNumberOld,
                        NewRackNumber = virtuellComponent.RackNumber
                    });
                }
                // The counter advances for every virtual component, including those already in
                // place, so they stay on consecutive slots.
                newModulNumber = newModulNumber + 1;
            }
        }

        /// <summary>
        /// Gets the two free slots.
        /// </summary>
        /// <param name="startSlotNumber">Start of the slot number.</param>
        /// <param name="startRackNumber">Start of the rack number.</param>
        private void GetTwoFreeSlots(ref int startSlotNumber, ref int startRackNumber)
        {
            // The target rack is the VBUS structure rack count minus one. A start rack of 100 is
            // kept as given.
            var rackNumber = HardwareStructur.ComponentRacks.Count(r => r.Type == VPComponentRackType.VBUS_STRUCTUR) - 1;
            if (startRackNumber == 100)
                rackNumber = startRackNumber;

            var cmps = Components.Where(cmp => cmp is VPBusComponent && !((VPBusComponent)cmp).IsVirtuellComponent && cmp.RackNumber == rackNumber).ToList();
            var maxSlotNumberOfGateway = cmps.Max(cmp => cmp.SlotNumber);

            // Slot numbers below 4 start at 3. In the target rack the search starts one slot
            // higher, and coming from another rack it starts at that rack's highest non-virtual
            // slot. For example, start slot 5 in the target rack with slots 2, 6 and 7 taken tests
            // 6, then 7, then picks 8 because 8 and 9 are both free.
            if (startSlotNumber < 4)
                startSlotNumber = 3;
            if (startRackNumber == rackNumber && startRackNumber != 100)
            {
                // increase the startslot number if you come from another rack
                startSlotNumber = startSlotNumber + 1;
            }
            else
            {
                startSlotNumber = maxSlotNumberOfGateway;
            }
            startRackNumber = rackNumber;

            // The upper bound is CountOfLocalModuls + 4, which is 15 with the default of 11. If no
            // pair of free slots is found, startSlotNumber keeps the value set above.
            for (int i = startSlotNumber; i <= CountOfLocalModuls + 4; i++)
            {
                if (cmps.All(cmp => cmp.SlotNumber != i))
                {
                    if (cmps.All(cmp => cmp.SlotNumber != i + 1))
                    {
                        startSlotNumber = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The predicate decides which empty placeholders accept items. VPCpuSlioDevice and
        /// VPCpu200Device take any empty one. Other devices take empty ones too, except that
        /// VPCpu300Device refuses slots 1 and 2.
        /// </summary>
        private VPComponentPlaceholderIterator GetPlaceholderIterator(VPComponentRackItem rackItem)
        {
            Func<IVPComponentPlaceholder, bool> predicate = null;
            if (this is VPCpuSlioDevice || this is VPCpu200Device)
            {
                predicate = placeHolder => placeHolder.IsEmpty;
            }
            else
            {
                if (predicate == null)
                {
                    predicate = placeHolder =>
                    {
                        if (placeHolder.IsEmpty)
                        {
                            return (!(this is VPCpu300Device) || placeHolder.SlotNumber != 1)
                                   && (!(this is VPCpu300Device) || placeHolder.SlotNumber != 2);
                        }
                        return false;
                    };
                }
            }

            // The iterator gets each rack's items, the start rack item, and the first occupied
            // rack item at or after the start in rack order, or null if there is none.
            return new VPComponentPlaceholderIterator(
                from rack in HardwareStructur.ComponentRacks select rack.Items, rackItem,
                HardwareStructur.ComponentRacks.SelectMany(rack => rack.Items).SkipWhile(item => item != rackItem).FirstOrDefault(item => !item.IsEmpty), predicate);
        }

        /// <summary>
        /// Keeps SubItems sorted by rack then slot after one item has changed position, by moving
        /// it one step at a time until its neighbour is in order. Pairs where either item is not a
        /// VPComponent are skipped without ending the walk. Example: slots 6, 4, 5 in one rack,
        /// moved forward, become 4, 6, 5 and then 4, 5, 6.
        /// </summary>
        private void MaintainSubItemsInvariant(int startIndex, bool forwardMove)
        {
            if (forwardMove)
            {
                for (int i = startIndex; i < SubItems.Count - 1; i++)
                {
                    var componentA = SubItems[i] as VPComponent;
                    var componentB = SubItems[i + 1] as VPComponent;

                    if (componentA == null || componentB == null)
                        continue;

                    if (componentA.RackNumber > componentB.RackNumber ||
                        (componentA.RackNumber == componentB.RackNumber &&
                         componentA.SlotNumber > componentB.SlotNumber))
                    {
                        SubItems.Move(i, i + 1);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                for (int i = startIndex; i > 0; i--)
                {
                    var componentA = SubItems[i] as VPComponent;
                    var componentB = SubItems[i - 1] as VPComponent;

                    if (componentA == null || componentB == null)
                        continue;

                    if (componentA.RackNumber < componentB.RackNumber ||
                        (componentA.RackNumber == componentB.RackNumber &&
                         componentA.SlotNumber < componentB.SlotNumber))
                        break;

                    SubItems.Move(i, i - 1);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation only when withQuestion is true. The component then leaves SubItems
        /// before the IM completion, structure rebuild and virtual component move run, so those
        /// steps no longer see it. It is then reported, marked deleted and logged, and removing a
        /// fieldbus master re-initialises the buses and notifies the project.
        /// </summary>
        public virtual bool RemoveComponent(VPComponent component, bool automaticImComplete = true, bool withQuestion = true)
        {

            if (withQuestion && !ConfirmRemoveComponent(component))
                return false;
            
            component.RemoveCommandBinding(component);
            SubItems.Remove(component);


            if (automaticImComplete)
                CompleteImStructur(component, true);

            HardwareStructur.Initialize(this);
            MoveVirtuellComponents();


            FireEventRemoveComponent(component);

            component.ItemData.Status = EVPItemStatus.Deleted;
            component.SetObjectAsDeleted();
            VPLoggingFunctions.Write(this, string.Format("{0} [{1}, {2}]", ZaldaVanLanguageManager.Instance.GetText(5000046), component.Caption, component.SlotNumber), VPLogCategory.ProjectLog);

            if (component is ICmpFieldbusMaster)
            {
                InitBussystems();
                if (OwnerProject is IVPObject)
                    ((IVPObject)OwnerProject).OnObjectChanged(EVPStatusChangeType.Change);
            }
            return true;
        }

        internal void FireEventRemoveComponent(object sender)
        {
            if (RemoveComponentEvent != null)
                RemoveComponentEvent(sender, null);
        }

        /// <summary>
        /// Returns true only for the Yes button. The language manager gets each text id with a
        /// fallback text.
        /// </summary>
        private static bool ConfirmRemoveComponent(VPComponent component)
        {
            string dlgHeader = ZaldaVanLanguageManager.Instance.GetText(5000040, "@Baugruppe löschen..");
            string dlgText = String.Format(ZaldaVanLanguageManager.Instance.GetText(5000041, "@Möchten Sie die Baugruppe {0} löschen?"), (component).TreeCaption);
            string dlgComment = ZaldaVanLanguageManager.Instance.GetText(5000042, "@Achtung! - Wenn Sie mit Ja bestätigen wird die Baugruppe persistent aus dem Projekt entfernt.");

            // An IM component whose short info starts with "IM 361" uses the rack-removal wording
            // instead of the module wording.
            if (component is VPComponentIm && component.ModulShortInfo.StartsWith("IM 361"))
            {
                dlgHeader = ZaldaVanLanguageManager.Instance.GetText(5000043, "@Baugruppenträger löschen..");
                dlgText = ZaldaVanLanguageManager.Instance.GetText(5000044, "@Möchten Sie den Baugruppenträger löschen?");
                dlgComment = ZaldaVanLanguageManager.Instance.GetText(5000045, "@Achtung! - Wenn Sie mit Ja bestätigen wird der Baugruppenträger persistent aus dem Projekt entfernt.");
            }

            var result = VPDialogProviderFactory.ShowUserRequestDialog(
                    dlgHeader,
                    dlgText,
                    dlgComment,
                    null, EVPMessageButtons.YesNoButton, "/Pelnolia.Icons;component/Basic/Help_128.png");
            if (result != EVPDialogButtonTypes.YesButton)
                return false;
            return true;
        }

        public virtual bool PasteComponent(int rack, int slot)
        {
            if (!VPBindingManager.Instance.ModelViewManager.HasCopyItem)
                return false;

            return true;
        }

        #endregion Methods 

        /// <summary>
        /// Found through the same name constant that the command handlers use.
        /// </summary>
        public VPCommand DeleteCommand
        {
            get { return Commands.GetCommandByName(DeleteCommandName); }
        }

        #region Nested Types

        private class VPDeviceCreator : VPItemFactoryCreator
        {
            #region Methods 

            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                // Creates a VPDevice for item class "device" unless the category is "hmiDevice",
                // and returns null for any other data.
                if (data.ItemClass.Value == "device" && data.ItemCategory.Value != "hmiDevice")
                    return new VPDevice(owner, data, ownerProject);

                return null;
            }

            #endregion Methods 
        }

        #endregion Nested Types 
    }
}
