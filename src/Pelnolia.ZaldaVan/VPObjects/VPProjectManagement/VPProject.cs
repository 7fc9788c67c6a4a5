/*
 * Models a project as an item that owns devices and a document folder, and drives adding, naming,
 * removing and moving devices, project initialization, data exchange before saving, compilation
 * and command handling. Devices enter through AddItem: CreateDevice builds and initializes each
 * one, then AppendDevice names it, wires it to a fieldbus or Ethernet master and places it in
 * SubItems, links that RemoveDevice later undoes. Long passes such as Init and the three compile
 * phases run as background tasks while the caller blocks on a VPWaitFor that the task sets when it
 * ends. Many steps stop the consistency engines and restart them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPDocument;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
    [ComVisible(false)]
    public partial class VPProject : VPItem, IVPItemUIOwner, IVPCommandExecuter, IVPTreeItemExtension, IVPProject, IVPCompileable, IVPExchangeable, IVPTreeItemRename, IVPMultiThreaded {
        #region fields

        /// <summary>
        /// These three names are command parameter values: CommandCanExecute compares them with
        /// VPCommand.Parameter, and CommandExecuted also matches DeleteConnectionCmd against the
        /// routed command's name.
        /// </summary>
        private const string AddConnectionCmd = "addConnection";

        private const string DeleteConnectionCmd = "deleteConnection";

        private const string EditConnectionCmd = "editConnection";

        /// <summary>
        /// The device currently flagged as active; it changes only through the ActiveDevice setter,
        /// which clears the flag on the old device and sets it on the new one.
        /// </summary>
        private IVPDevice _activeDevice;

        private string _comment;

        private string _lastModificator;

        private DateTime _creationTime;

        private DateTime _lastModificationTime;

        /// <summary>
        /// Backing field for HasChanges; setting it to false broadcasts ProjectIsSaved to all
        /// sub-items, and Compile sets it to true on every run.
        /// </summary>
        private bool _hasChanges;

        /// <summary>
        /// Outcome of the latest Compile call: reset to false at its start, set to true once the
        /// pre-compile phase succeeds, then ANDed with each area's compile result.
        /// </summary>
        private bool _isCompileSuccess;

        /// <summary>
        /// The project's own stored flag; the IsObjectChangeNotificationSuspended getter combines
        /// it with IsObjectNotificationForce, and the setter does not pass it on to child objects.
        /// </summary>
        private bool _isObjectChangeNotificationSuspended;

        /// <summary>
        /// Assigned through ConnectionManager, whose setter resolves remote nodes right away;
        /// CommandExecuted uses it to remove connections.
        /// </summary>
        private IVPProjectConnectionManager _connectionManager;
        /// <summary>
        /// Filled lazily by the Commands getter from the command factory on first access and reused
        /// afterwards.
        /// </summary>
        private VPCommands _commands;

        #endregion

        /// <summary>
        /// Registers the creators for document folders and text documents before the project's own
        /// creator. Only the result of the project registration is returned, so the outcome of the
        /// first two calls is not reported to the caller.
        /// </summary>
        public static bool RegisterCreator() {
            VPDocumentFolder.RegisterCreator();
            VPS7TextDocument.RegisterCreator();
            return VPItemFactory.Instance.RegisterCreator(new VPProjectCreator());
        }

        /// <summary>
        /// Forced notification wins: while IsObjectNotificationForce is true the getter returns
        /// false, whatever the stored flag says.
        /// </summary>
        public override bool IsObjectChangeNotificationSuspended {
            get {
                return !IsObjectNotificationForce && _isObjectChangeNotificationSuspended;
            }
            protected set {
                _isObjectChangeNotificationSuspended = value;//Is not propagated to child objects
            }
        }

        #region properties

        /// <summary>
        /// Set up in Initialize as a tree item with the project icon; TreeItems, Rename and
        /// ExchangeData read it.
        /// </summary>
        public IVPItemUI ItemUI { get; set; }

        /// <summary>
        /// The first sub-item that is an IVPDocumentOwner, or null if there is none; ExchangeData
        /// exchanges it before any device.
        /// </summary>
        public IVPDocumentOwner DocumentFolderRoot {
            get {
                return SubItems.OfType<IVPDocumentOwner>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Filters SubItems down to VPDevice instances lazily on each enumeration; the CPU, master
        /// and slave lists below narrow this further by the kind of component a device holds.
        /// </summary>
        public IEnumerable<IVPDevice> Devices {
            get {
                return SubItems.OfType<VPDevice>().Select(item => item);
            }
        }

        /// <summary>
        /// The Cast always succeeds because Devices yields only VPDevice objects; the filter keeps
        /// devices that hold a CPU component.
        /// </summary>
        public IEnumerable<IVPDevice> CpuDevices {
            get {
                return Devices.Cast<VPDevice>().Where(device => device.HasCpuComponent);
            }
        }

        /// <summary>
        /// Devices that carry a fieldbus master component.
        /// </summary>
        public IEnumerable<IVPDevice> FieldbusMasterDevices {
            get {
                return Devices.Cast<VPDevice>().Where(device => device.HasMasterComponent);
            }
        }

        /// <summary>
        /// Devices that carry a fieldbus slave component; RemoveDevice detaches these from their
        /// bus configurations.
        /// </summary>
        public IEnumerable<IVPDevice> FieldbusSlaveDevices {
            get {
                return Devices.Cast<VPDevice>().Where(device => device.HasSlaveComponent);
            }
        }

        /// <summary>
        /// Null when the owner is not a project solution.
        /// </summary>
        public IVPProjectSolution OwnerProjectSolution {
            get {
                return ItemOwner as IVPProjectSolution;
            }
        }

        public IVPDevice ActiveDevice {
            get {
                return _activeDevice;
            }
            set {
                // The assignment is ignored when it repeats the current device, or when a device
                // is already active and the new value is not an IVPActiveableDevice. So null never
                // clears an active device, while the first device to become active may be of any
                // type.
                if (_activeDevice != null && !(value is IVPActiveableDevice) || _activeDevice == value) {
                    return;
                }

                // Clears the flag on the outgoing device before the new one is stored.
                if (_activeDevice != null) {
                    _activeDevice.IsActive = false;
                }

                // The global handler receives the old device and the new value before the field
                // changes, so handlers can see both.
                VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, SVPGlobalHanderIDs.OnSetChangedActiveDeviceDelegateId, _activeDevice, value);
                _activeDevice = value;

                if (_activeDevice != null) {
                    _activeDevice.IsActive = true;
                }
                //ActiveDevice changed
                //I have updated the commands UI
                UpdateCommands();
                this.RaisePropertyChanged(p => p.ActiveDevice);
            }
        }

        public string FreePlcName {
            get {
                // Tries PLC_01, PLC_02 and so on, with at least two digits, so the hundredth
                // candidate is PLC_100, and returns the first name CheckName accepts. The bare PLC
                // fallback is reached only when the loop runs out at int.MaxValue.
                for (var i = 0; i < int.MaxValue; i++) {
                    var name = string.Format("PLC_{0:00}", i + 1);
                    if (CheckName(name)) {
                        return name;
                    }
                }
                return "PLC";
            }
        }

        public string FreeHMIName {
            get {
                // Same search as FreePlcName with the HMI_ prefix, e.g. HMI_01 when no item is
                // named HMI_01 yet, otherwise HMI_02.
                for (var i = 0; i < int.MaxValue; i++) {
                    var name = string.Format("HMI_{0:00}", i + 1);
                    if (CheckName(name)) {
                        return name;
                    }
                }
                return "HMI";
            }
        }

        public string FreeDeviceName {
            get {
                // Same search with the Device_ prefix; AppendDevice uses it for devices that are
                // neither CPU nor HMI and receive no other name.
                for (var i = 0; i < int.MaxValue; i++) {
                    var name = string.Format("Device_{0:00}", i + 1);
                    if (CheckName(name)) {
                        return name;
                    }
                }
                return "Device";
            }
        }

        public IVPProjectConnectionManager ConnectionManager {
            get {
                return _connectionManager;
            }
            set {
                _connectionManager = value;
                // The setter calls ResolveRemoteNodes on the new manager at once, so it needs a
                // non-null value.
                _connectionManager.ResolveRemoteNodes();
            }
        }

        /// <summary>current Owner of the Project</summary>
        public IVPUser Author {
            get;
            set;
        }

        public string Comment {
            get {
                return _comment;
            }
            set {
                _comment = value;
                this.RaisePropertyChanged(p => p.Comment);
            }
        }

        /// <summary>
        /// Mirrors Author. Reading returns Author.Name, or an empty string when there is no author.
        /// Writing looks the user up by name through user management and stores the result as
        /// Author.
        /// </summary>
        public string Creator {
            get {
                if (Author == null) {
                    return string.Empty;
                }
                return Author.Name;
            }
            set {
                Author = VPBindingManager.Instance.UserManagement.GetUser(value);
                this.RaisePropertyChanged(p => p.Creator);
            }
        }

        public string LastModificator {
            get {
                return _lastModificator;
            }
            set {
                _lastModificator = value;
                this.RaisePropertyChanged(p => p.LastModificator);
            }
        }

        public DateTime CreationTime {
            get {
                // Year 1 means the field still holds default(DateTime), so the first read stamps
                // the current local time and keeps it from then on.
                if (_creationTime.Year == 1) {
                    _creationTime = DateTime.Now;
                }
                return _creationTime;
            }
            set {
                _creationTime = value;
                this.RaisePropertyChanged(p => p.CreationTime);
            }
        }

        public DateTime LastModificationTime {
            get {
                return _lastModificationTime;
            }
            set {
                _lastModificationTime = value;
                this.RaisePropertyChanged(p => p.LastModificationTime);
            }
        }

        public bool HasChanges {
            get {
                return _hasChanges;
            }
            set {
                _hasChanges = value;
                // Only clearing the flag notifies sub-items, with the ProjectIsSaved message;
                // setting it to true just raises the property change.
                if (!_hasChanges) {
                    SendMessageToAllSubItems((uint) EVPMessages.ProjectIsSaved);
                }
                this.RaisePropertyChanged(p => p.HasChanges);
            }
        }

        public string TreeCaption {
            get {
                // Reads the configuration name, which Rename writes and ExchangeData copies into
                // the saved description and name fields.
                return ItemData.Configurations.Name;
            }
        }

        public IEnumerable<VPObject> TreeBusinessItems {
            get {
                // A project supplies no business items to the tree, so this is always null.
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Initialisierung
        /// </summary>
		/// <param name="data">container of project data</param>
        private VPProject(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject) {
            // Instances are built only by VPProjectCreator, which calls this constructor after
            // checking that the data describes a project.
            Initialize();
        }

        /// <summary>
        /// Initialisiert die Klasse VPProjekt
        /// </summary>
        private void Initialize() {
			try {
                // Change notifications are suspended while the UI and the command setup are built;
                // the finally block lifts the suspension even if a step throws.
                IsObjectChangeNotificationSuspended = true;

                ItemUI = new VPItemUI(this) {
                    IsItemTree = true,
					ExpandedImageSource = "/Pelnolia.Icons;component/Basic/Project_16.png",
                    ImageSource = "/Pelnolia.Icons;component/Basic/Project_16.png"
                };

				// Binds the project's commands to the command manager; OnDispose unregisters them
				// again.
				VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this);

                //create Author
                if (String.IsNullOrEmpty(ItemData.Configurations.Autor)) {
                    // A project with no stored author gets the current user. Creator, which is
                    // that user's name or empty if there is no current user, is written back to
                    // the data.
                    Author = VPBindingManager.Instance.UserManagement.CurrentUser;
                    ItemData.Configurations.Autor = Creator;
                }
            } finally {
                IsObjectChangeNotificationSuspended = false;
            }
		}

        /// <summary>
        /// Notificates the status message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="type">The type.</param>
        public static void NotificateStatusMessage(string message, EVPErrorTypes type = EVPErrorTypes.Info) {
            // Without a model view manager there is nowhere to show the message, so it is dropped.
            if (VPBindingManager.Instance.ModelViewManager == null) {
                return;
            }
            try {
                VPBindingManager.Instance.ModelViewManager.ProjectManager.MessageNotification(message, type);
                // DoEvents lets the dispatcher render the message while the caller keeps working
                // on the same thread. Any exception from either call is swallowed, so status
                // output never interrupts the caller.
                VPBackgroundThreadingDispatcher.DoEvents();
            } catch (Exception) {
            }
        }

        /// <summary>teste Berechtigung zum Anhängen von Baugruppe</summary>
        /// <param name="data">das DatenObjekt der Baugruppe</param>
        /// <returns>Erfolg?</returns>
        public override bool TestAddItem(IVPItemDataObject data) {
            // Delegates with no master element, so only the data's class and category decide.
            return TestAddItem(data, null);
        }

        /// <summary>teste Berechtigung zum Anhängen von Baugruppe an ...</summary>
        /// <param name="data">das DatenObjekt der Baugruppe</param>
        /// <param name="masterElement">das Element der die neue Baugruppe gehangen werden soll (optional)</param>        
        /// <returns>Erfolg?</returns>
        public bool TestAddItem(IVPItemDataObject data, IVPElement masterElement) {
            var success = false;

            // Null data cannot be added; the caller gets false instead of an exception.
            if (data == null) {
                return false;
            }

            // Only data objects of class device qualify; anything else is refused before the
            // category is checked.
            if (data.ItemClass.Value != "device") {
                return false;
            }

            // CPU and HMI devices may sit directly in the project; other categories are refused
            // unless a fieldbus master accepts them below.
            if (data.ItemCategory.Value == "cpuDevice" || data.ItemCategory.Value == "hmiDevice") {
                success = true;
            }

            // A master element replaces the category result. A fieldbus master asks its bus
            // configuration whether the slave fits, and a CP Ethernet element accepts only HMI
            // devices. So a cpuDevice offered to a CP Ethernet element yields false, and any other
            // master type keeps the category result.
            if (masterElement != null) {
                if (masterElement is IVPIElemFieldbusMaster) {
                    success = ((IVPIElemFieldbusMaster) masterElement).FieldbusConfiguration.TestAddSlave(data);
                } else if (masterElement is IVPElementCpEthernet) {
                    success = data.ItemCategory.Value == "hmiDevice";
                }
            }
            return success;
        }

        public override IVPItem AddItem(IVPItemDataObject data) {
            return AddItem(data, null);
        }

        public override IVPItem AddItem(IVPItemDataObject data, string name) {
            // Wraps the single data object in an array and returns the first result. That result
            // is null when creation failed, and also when the device was built but AppendDevice
            // rejected it, because that array slot is never filled.
            var devices = AddItem(new[] {data}, name, null);
            if (devices != null && devices.Any()) {
                return devices.First();
            }
            return null;
        }

        /// <summary>
        /// Bauguppe zu Projekt anhängen
        /// </summary>
        /// <param name="data">Datenobjekt der Baugruppe</param>
        /// <param name="name">device name</param>
        /// <param name="masterElement">das MasterElement der die neue Baugruppe gehangen erhält (z.B. wenn der Baugruppe an ein Bus angehangen werden soll)</param>        
        /// <returns>Das Object der Baugruppe oder im Fehlerfall null</returns>
        public IVPItem AddItem(IVPItemDataObject data, string name, IVPElement masterElement) {
            // Without an explicit name, a device placed on a fieldbus master takes the master's
            // default slave name.
            if (string.IsNullOrEmpty(name) && masterElement is IVPIElemFieldbusMaster) {
                name = ((IVPIElemFieldbusMaster) masterElement).GetSlaveDefaultName();
            }
            var devices = AddItem(new[] {data}, name, masterElement);
            if (devices != null && devices.Any()) {
                return devices.First();
            }
            return null;
        }

        /// <summary>
        /// Bauguppe zu Projekt anhängen
        /// </summary>
        /// <param name="dataObjects">Datenobjekt der Baugruppe</param>
        /// <param name="name">name of device</param>
        /// <param name="masterElement">das MasterElement der die neue Baugruppe gehangen erhält (z.B. wenn der Baugruppe an ein Bus angehangen werden soll)</param>        
        /// <param name="index">position on fieldbus system</param>
        /// <returns>Das Object der Baugruppe oder im Fehlerfall null</returns>
        public IVPItem[] AddItem(IVPItemDataObject[] dataObjects, string name, IVPElement masterElement = null, int index = -1) {
            VPDevice newDevice = null;
            IVPItem[] newDevices = null;
            try {
                // Command notification stays suspended for the whole batch. The finally block
                // lifts it between the ProjectItemNewCreated and ProjectItemInitFinished
                // broadcasts.
                VPBindingManager.Instance.ModelViewManager.CommandManager.IsCommandNotificationSuspended = true;

                // One slot per data object, in input order; a slot stays null when its device
                // could not be appended.
                newDevices = new IVPItem[dataObjects.Length];

                NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.InsertDevice), EVPErrorTypes.Info);

                var nameCounter = 0;
                // For a batch, a trailing number becomes a counter. With three objects, Slave_005
                // gives base Slave and counter 5, and A_B_002 gives base A_B and counter 2. A name
                // with another number of underscores keeps the counter at 0, and every device then
                // gets the name unchanged. A suffix that does not parse or reads 0 also keeps the
                // counter at 0, and then every device gets only the base.
                if (!String.IsNullOrEmpty(name) && dataObjects.Count() > 1) {
                    var splittedName = name.Split('_');
                    if (splittedName.Length == 2) {
                        name = splittedName[0];
                        int.TryParse(splittedName[1], out nameCounter);
                    } else if (splittedName.Length == 3) {
                        name = splittedName[0] + "_" + splittedName[1];
                        int.TryParse(splittedName[2], out nameCounter);
                    }
                }
                // Opens a progress dialog labelled for inserting device data, unless a progress
                // dialog is already open.
                ShowProgress(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.InsertDeviceData));

                for (var counter = 0; counter < dataObjects.Length; counter++) {
                    var dataObject = dataObjects[counter];
                    // A null entry aborts the whole batch with null. Devices already appended stay
                    // in the project, and they still get the messages sent by the finally block.
                    if (dataObject == null) {
                        VPLoggingFunctions.Debug(this, ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.FailedLoadingAccessDeviceData));
                        NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.LoadingDeviceData), EVPErrorTypes.Error);
                        return null;
                    }

                    var startTime = DateTime.Now;
                    // Elapsed times in these log lines are milliseconds: DateTime ticks are 100
                    // ns, so the tick difference divided by 10000 gives ms.
                    VPLoggingFunctions.Debug(this, string.Format(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.StartCreateDevice), (DateTime.Now.Ticks - startTime.Ticks)/10000));
                    // CreateDevice clones the data and initializes the device and its bus systems
                    // before it is attached anywhere.
                    newDevice = CreateDevice(dataObject);
                    // A failed creation also ends the batch with null, after hiding the progress
                    // dialog.
                    if (newDevice == null) {
                        HideProgress();
                        return null;
                    }
                    VPDialogProviderFactory.DoProgressRefresh();
                    VPLoggingFunctions.Debug(this, string.Format(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.LogMessageDebugDeviceData), ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeviceData), newDevice.Name, 
                        newDevice.ItemData.Definitions.GetValue("catalog_id", "value"), (DateTime.Now.Ticks - startTime.Ticks)/10000));
                    // Marks the device as being added; AppendDevice clears the flag once it has
                    // named and stamped the device.
                    newDevice.IsStateOnAddToProject = true;

                    try {
                        // E.g. base Slave with counter 5 gives Slave_005 for the first object and
                        // Slave_007 for the third. With counter 0 the name is passed as is,
                        // possibly null, which lets AppendDevice choose a default name.
                        var deviceName = nameCounter != 0 ? String.Format("{0}_{1:000}", name, nameCounter + counter) : name;
                        // A rejected append shows an error and disposes the device. Its slot stays
                        // null and the loop goes on with the next data object.
                        if (!AppendDevice(newDevice, masterElement, deviceName, index)) {
                            new ZaldaVanException(this, "::AppendDevice",
                                                  string.Format(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.LoadingDeviceData), newDevice.ItemData.Definitions.GetValue("templ_name"))).
                                ShowError();
                            newDevice.Dispose();
                        } else {
                            VPLoggingFunctions.Debug(this,
                                                     string.Format(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.LogMessageDebugDeviceData),
                                                                   ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeviceData), newDevice.Name,
                                                                   newDevice.ItemData.Definitions.GetValue("catalog_id", "value"),
                                                                   (DateTime.Now.Ticks - startTime.Ticks)/10000));



                            VPLoggingFunctions.Write(
                                this, string.Format("{0} [{1}]", ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeviceData), newDevice.Name),
                                VPLogCategory.ProjectLog);

                            VPDialogProviderFactory.DoProgressRefresh();
                            newDevices[counter] = newDevice;
                        }
                    } catch (Exception ex) {
                        // An exception while naming or appending is shown as an error for this
                        // device only, and the loop continues. The exception message serves as the
                        // format string, with the template name as its argument.
                        new ZaldaVanException(this, "::AppendDevice",
                                              String.Format(ex.Message, newDevice.ItemData.Definitions.GetValue("templ_name"))).ShowError();
                    }
                }
                // The returned array can hold null entries for devices that failed, so callers
                // must check each slot.
                return newDevices;
            } finally {
                // This also runs after an early null return, so devices appended before the abort
                // still get both messages.
                if (newDevices != null) {
                    foreach (var addedDevice in newDevices.OfType<VPDevice>()) {
                        addedDevice.SendMessageToAllSubItems((uint) EVPMessages.ProjectItemNewCreated);
                    }
                }
                // ProjectItemNewCreated is handled while command notification is still suspended;
                // ProjectItemInitFinished is handled after notification has been restored.
                VPBindingManager.Instance.ModelViewManager.CommandManager.IsCommandNotificationSuspended = false;

                if (newDevices != null) {
                    foreach (var addedDevice in newDevices.OfType<VPDevice>()) {
                        addedDevice.SendMessageToAllSubItems((uint) EVPMessages.ProjectItemInitFinished);
                    }
                }
                HideProgress();
            }
        }

        public void AddItemAndUpdateUiAsync(IVPItemDataObject dataObject) {
            // Queues the add on the WPF dispatcher and returns at once. The device is added and
            // the UI refreshed later on the dispatcher thread, and the caller gets no result or
            // error back.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                   {
                                                                       AddItem(dataObject);
                                                                       UpdateUserInterface();
                                                                   }));
        }

        #region AppendDevice

        /// <summary>
        /// Baugruppe zu Projekt anhängen und die Objekte initialisieren
        /// </summary>
        /// <param name="index">Position material name on fieldbus system, index == -1 ->append to end of list instance</param>
        public bool AppendDevice(VPDevice device, IVPElement masterElement = null, string name = null, int index = -1) {
            var success = true;
            try {
                // The consistency engines stay stopped while the device is wired in, and they
                // restart in finally even when an exception escapes.
                VPBindingManager.Instance.ConsistencyManager.StopEngines();
                // The first device appended to a project without an active device becomes the
                // active one.
                if (ActiveDevice == null) {
                    ActiveDevice = device;
                }

                // A device that already has a name keeps it. Otherwise the order is: the passed
                // name, then PLC_nn for a device with a CPU component, HMI_nn for the hmiDevice
                // category, the master's default slave name, and finally Device_nn.
                if (string.IsNullOrEmpty(device.Name)) {
                    if (!string.IsNullOrEmpty(name)) {
                        device.ItemData.Configurations.Name = name;
                    } else if (device.HasCpuComponent) {
                        device.ItemData.Configurations.Name = FreePlcName;
                    } else if (device.ItemData.ItemCategory.Value == "hmiDevice") {
                        device.ItemData.Configurations.Name = FreeHMIName;
                    } else {
                        if (masterElement != null) {
                            name = ((IVPIElemFieldbusMaster) masterElement).GetSlaveDefaultName();
                        }
                        device.ItemData.Configurations.Name = !String.IsNullOrEmpty(name) ? name : FreeDeviceName;
                    }
                }

                // The author is the logged-in user's name, falling back to the operating system
                // account name when nobody is logged in.
                var user = VPBindingManager.Instance.UserManagement.CurrentUser != null ? VPBindingManager.Instance.UserManagement.CurrentUser.Name : Environment.UserName;

                device.ItemData.Configurations.Autor = user;

                // Stamps the creation time as a UTC timestamp and links the device to the project
                // through the project's data GUID in ownerid.
                device.ItemData.Definitions.SetValue("creationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(DateTime.Now));

                device.ItemData.Data.SetValue("ownerid", ItemData.DataGuid);

                if (VPDialogProviderFactory.IsProgressActive) {
                    VPDialogProviderFactory.DoProgressRefresh();
                }

                // Flags the device as new and the project as changed, then clears the add-state
                // flag set by AddItem.
                device.SetObjectAsNew();

                this.SetObjectAsChanged();

                device.IsStateOnAddToProject = false;

                if (VPDialogProviderFactory.IsProgressActive) {
                    VPDialogProviderFactory.DoProgressRefresh();
                }

                // Only a master element links the device further. On a fieldbus master it becomes
                // a slave, at index or at the end when index is -1. On a CP Ethernet element it
                // joins the connected devices, and an HMI also takes the element's owner's owner
                // as its CPU device.
                if (masterElement != null) {
                    if (masterElement is IVPIElemFieldbusMaster) {
                        success = (index != -1) ? ((IVPIElemFieldbusMaster) masterElement).FieldbusConfiguration.AddSlave(device, index) : ((IVPIElemFieldbusMaster) masterElement).FieldbusConfiguration.AddSlave(device);
                        // A slave gets its address manager and its variables configurations only
                        // after the bus has accepted it; CreateDevice sets up address managers for
                        // master devices only.
                        if (success) {
                            device.InitAdressManager();
                            InitializeFieldbusSlavesVariablesConfiguration(device);

                            var ownerElement = masterElement as VPElement;
                            if (ownerElement != null) {
                                // The master element's slave list changed, so it is marked as
                                // changed too.
                                ownerElement.SetObjectAsChanged();
                            }
                        }
                    } else if (masterElement is IVPElementCpEthernet) {
                        ((IVPElementCpEthernet) masterElement).ConnectedDevices.Add(device);
                        if (device is IVPHmiDevice) {
                            ((IVPHmiDevice) device).CpuDevice = masterElement.ItemOwner.ItemOwner as IVPDevice;
                        }
                    }
                }

                if (VPDialogProviderFactory.IsProgressActive) {
                    VPDialogProviderFactory.DoProgressRefresh();
                }

                // Only an accepted device enters SubItems. A slave the bus refused stays outside
                // the project, although its name, author and stamps were already written above.
                if (success) {
                    SubItems.Add(device);
                }
            } finally {
                VPBindingManager.Instance.ConsistencyManager.StartEngines();
            }
            return success;
        }

        /// <summary>
        /// Calls Init on the variables configuration of every variables element in the device's bus
        /// components; elements without a configuration are skipped.
        /// </summary>
        private static void InitializeFieldbusSlavesVariablesConfiguration(VPDevice device) {
            var components = device.Components.OfType<IVPBusComponent>();
            components.ForEach(fc =>
                               fc.Elements.OfType<VPElementVariables>().Where(var => null != var.VariablesConfiguration).ForEach(ev => ev.VariablesConfiguration.Init()));
        }

        #endregion

        /// <summary>
        /// Instanziere das Geräteobjekt mit Bausteinen, die den Bussystemen hinzugefügt werden sollen
        /// </summary>
        /// <param name="dataObject">Daten-Datei für Baugruppe</param>
        public VPDevice CreateDevice(IVPItemDataObject dataObject) {
            try {
                // The engines stay stopped during creation and restart in finally on every path,
                // the null returns included.
                VPBindingManager.Instance.ConsistencyManager.StopEngines();

                // Builds the device from the object returned by Clone() rather than from the
                // passed data object.
                var dataObjectCopy = dataObject.Clone();

                if (VPDialogProviderFactory.IsProgressActive) {
                    VPDialogProviderFactory.DoProgressRefresh();
                }

                // A failed clone logs the failure, hides the progress dialog, reports an error and
                // returns null; AddItem then aborts its batch.
                if (dataObjectCopy == null) {
                    VPLoggingFunctions.Debug(this, ZaldaVanLanguageManager.Instance.GetText(5000050));
                    HideProgress();
                    NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText(5000051), EVPErrorTypes.Error);
                    return null;
                }

                var newItem = VPItemFactory.Instance.CreateItem(this, dataObjectCopy, this);
                var newDevice = newItem as VPDevice;

                if (VPDialogProviderFactory.IsProgressActive) {
                    VPDialogProviderFactory.DoProgressRefresh();
                }

                // The factory picks a creator based on the data. A result that is not a VPDevice
                // counts as nothing loaded and yields null.
                if (newDevice == null) {
                    HideProgress();
                    NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.NothingLoaded), EVPErrorTypes.Error);
                    return null;
                }
                // Init runs first, then the bus systems are set up. Only devices with a master
                // component get an address manager here; slaves get theirs in AppendDevice after a
                // bus accepts them.
                newDevice.Init();
                newDevice.InitBussystems();

                if (newDevice.HasMasterComponent) {
                    newDevice.InitAdressManager();
                }

                return newDevice;
            } finally {
                VPBindingManager.Instance.ConsistencyManager.StartEngines();
            }
        }

        /// <summary>
        /// Checks if new device has not an equal name like an existing device.
        /// </summary>
        /// <param name="name">name of the new device</param>
        /// <returns>Name is different (true) or is equal (false)</returns>
        private bool CheckName(string name) {
            //check the project
            var matches = from item in SubItems where ItemData.Configurations.Name == name select item;
            // A match in either query makes the name count as taken. The Free*Name getters keep
            // trying numbers until this check returns true.
            if (matches.Count() != 0) {
                return false;
            }
            //check subItems
            return SubItems.All(item => item.ItemData.Configurations.Name != name);
        }

        /// <summary>
        /// Aktualisiert die Benutzerschnittstelle
        /// </summary>
        public void UpdateUserInterface() {
            try {
                // Refreshes the SubItems binding and the project tree, raises an Adddevice change
                // and reports that the insertion is done.
                this.RaisePropertyChanged(p => p.SubItems);

                VPBindingManager.NotifyProjectTree();
                OnObjectChanged(EVPStatusChangeType.Adddevice);
                NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.InsertDone), EVPErrorTypes.Success);
            } finally {
                // The handler registered under this fixed id runs even when one of the refresh
                // steps throws.
                VPDynamicEventManager.InvokeHandler("{1D4F1703-6D82-4E01-911F-A35CCC21FE0B}");
            }
        }

        /// <summary>
        /// Teste die Berechtigung, Baugruppe zu löschen
        /// </summary>
        /// <param name="device">das Object der Baugruppe</param>
        public bool TestRemoveItem(VPDevice device) {
            // Only a CPU 300 device with a master component can be refused; every other device may
            // be removed.
            if (device is VPCpu300Device) {
                var cpu = (VPCpu300Device) device;
                if (cpu.HasMasterComponent) {
                    foreach (var busComponent in device.FieldbusMasters) {
                        foreach (var elemBusSystem in busComponent.MasterElements) {
                            var bussystem = elemBusSystem.FieldbusConfiguration;
                            // The first bus system that has slaves decides, and later ones are not
                            // checked. Removal is allowed only when this device is that bus's
                            // first slave and the bus has no other: slaves [this] give true,
                            // [this, other] or [other] give false.
                            if (bussystem != null && bussystem.Slaves != null && bussystem.Slaves.Any()) {
                                return bussystem.Slaves.ElementAt(0) == device ? bussystem.Slaves.Count() <= 1 : false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Entfernt eine Baugruppe
        /// </summary>
        public bool RemoveItems(ICollection<VPDevice> deviceList, bool withQuestion = true) {
            // One confirmation covers the whole list; passing null selects the question about the
            // selected devices.
            if (withQuestion && !ConfirmRemoveItem(null)) {
                return false;
            }

            ShowProgress(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeleteDevice));

            // Each device is removed in turn. The progress dialog, the tree and the status message
            // are updated once after the loop.
            foreach (var device in deviceList) {
                RemoveDevice(device);
            }

            HideProgress();
            this.RaisePropertyChanged(p => p.SubItems);

            VPBindingManager.NotifyProjectTree();
            OnObjectChanged(EVPStatusChangeType.Removedevice);
            NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeletingDone), EVPErrorTypes.Success);

            return true;
        }

        /// <summary>Entfernt eine Baugruppe</summary>
        /// <param name="device">das Object der Baugruppe</param>
        public bool RemoveItem(VPDevice device, bool withQuestion = true) {
            // Declining the confirmation returns false before anything is changed.
            if (withQuestion && !ConfirmRemoveItem(device)) {
                return false;
            }

            // Follows the same steps as RemoveItems for a single device, with an extra info
            // message before the progress dialog opens.
            NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeleteDevice), EVPErrorTypes.Info);
            ShowProgress(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeleteDevice));

            RemoveDevice(device);

            HideProgress();
            this.RaisePropertyChanged(p => p.SubItems);

            VPBindingManager.NotifyProjectTree();
            OnObjectChanged(EVPStatusChangeType.Removedevice);
            NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeletingDone), EVPErrorTypes.Success);
            return true;
        }


        private void RemoveDevice(VPDevice device) {
            // Command bindings are removed here only for devices still in Added status, skipping
            // disposed sub-items. HMI devices lose theirs further down in any case.
            if (device.ItemData.Status == EVPItemStatus.Added) {
                if (device.SubItems != null) {
                    foreach (var item in device.SubItems) {
                        if (item.IsDisposed) {
                            continue;
                        }

                        item.RemoveCommandBindings();
                    }
                }
                device.RemoveCommandBindings();
            }

            // Every application opened for the device is closed before its links are cut.
            VPBindingManager.Instance.ModelViewManager.ApplicationManager.CloseAllApplications(device);

            // A slave is taken off every bus configuration attached to its slave elements.
            if (device.HasSlaveComponent) {
                device.FieldbusSlaves.ForEach(c => c.SlaveElements.ForEach(e => {
                    if (e.FieldbusConfiguration != null) {
                        e.FieldbusConfiguration.RemoveSlave(device);
                    }
                }));
            }

            VPLoggingFunctions.Write(this, string.Format("{0} [{1}]", ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeleteFromProject), device.Name), VPLogCategory.ProjectLog);
            VPDialogProviderFactory.DoProgressRefresh();
            // An HMI is taken off its PLC's Ethernet element, the PLC is marked as changed, and
            // the HMI's command bindings are removed.
            if (device is IVPHmiDevice) {
                var hmiDevice = (IVPHmiDevice) device;
                var plcDevice = hmiDevice.CpuDevice as VPCpu300Device;
                if (plcDevice != null) {
                    ResetConnectedDevice(hmiDevice, plcDevice);
                    plcDevice.ItemData.Status = EVPItemStatus.Changed;
                    plcDevice.SetObjectAsChanged();
                }
                hmiDevice.RemoveCommandBindings();
            }

            // Removing a CPU clears the CPU link of every web HMI on its Ethernet element, marks
            // those HMIs changed, and fires the fixed-id handler on each HMI's web project.
            if (device is VPCpu300Device) {
                var ethernetConnection = GetEthernetConnection(device);

                if (ethernetConnection != null) {
                    foreach (var connectedDevice in ethernetConnection.ConnectedDevices.OfType<IVPHmiDevice<IVPHmiWebComponent>>()) {
                        ((IVPHmiDevice) connectedDevice).CpuDevice = null;
                        connectedDevice.ItemData.Status = EVPItemStatus.Changed;
                        connectedDevice.SetObjectAsChanged();
                        VPDynamicEventManager.InvokeHandler(connectedDevice.ExtendedComponent.HmiWebProject, "{4596844C-6194-423F-BC47-44E26F5A40CE}", connectedDevice);
                    }
                }
            }

            // Connections of the device's hardware configuration are cleared before the device
            // leaves SubItems and is marked deleted.
            if (device.HardwareConfiguration != null) {
                device.HardwareConfiguration.ConnectionManager.ClearConnections();
            }
            SubItems.Remove(device);
            device.ItemData.Status = EVPItemStatus.Deleted;
            device.SetObjectAsDeleted();

            //device removed from project
            //remove all entries from output window
            if (VPBindingManager.Instance.OutputManager.Controllers.ContainsKey(SVPOutputControllerIds.S7ConsistencyController)) {
                VPBindingManager.Instance.OutputManager.Controllers[SVPOutputControllerIds.S7ConsistencyController].ClearOutput(c => c.Device == device);
            }
        }

        private static bool ConfirmRemoveItem(VPDevice device) {
            var dialogCaption = ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.DeviceDelete, "@Gerät löschen..");

            // A null device selects the question about the selected devices; otherwise the
            // device's tree caption fills the {0} placeholder.
            var dialogtext = device == null
                                 ? string.Format(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.MayDeleteSelected, "@Möchten Sie die ausgewählten Baugruppen löschen?"))
                                 : string.Format(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.WantDeleteDevice, "@Möchten Sie das Gerät {0} löschen?"), device.TreeCaption);

            var dialogCaptionbaseMsg = ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.NoticeDeviceWillBeDelete, "@Achtung! - Wenn Sie mit Ja bestätigen wird das Gerät persistent aus dem Projekt entfernt.");

            // Any answer other than Yes cancels the removal.
            if (VPDialogProviderFactory.ShowUserRequestDialog(dialogCaption, dialogtext, dialogCaptionbaseMsg, null, 
                EVPMessageButtons.YesNoButton, "/Pelnolia.Icons;component/Basic/Help_128.png") != EVPDialogButtonTypes.YesButton) {
                return false;
            }
            return true;
        }

        public IVPElementCpEthernet GetEthernetConnection(IVPDevice device) {
            // Considers CP components that are not fieldbus masters and returns the Ethernet
            // element of the first one that has one, or null if none does. SingleOrDefault throws
            // when one component holds more than one Ethernet element.
            var comps = device.Components.Where(item => item is VPComponentCp);
            var ethElem = comps.Where(component => !(component is ICmpFieldbusMaster)).OfType<VPComponentCp>().Select(componentCp => componentCp.Elements.SingleOrDefault(item => item is IVPElementCpEthernet))
                .OfType<IVPElementCpEthernet>().FirstOrDefault();

            return ethElem;
        }

        private void ResetConnectedDevice(IVPHmiDevice hmiDevice, IVPDevice plcDevice) {
            var ethElem = GetEthernetConnection(plcDevice);
            // Nothing to undo when the PLC has no Ethernet element or the HMI is not in its list.
            // Otherwise the HMI is removed and the element marked changed.
            if (ethElem == null || !ethElem.ConnectedDevices.Contains(hmiDevice)) {
                return;
            }
            ethElem.ConnectedDevices.Remove(hmiDevice);
            ethElem.ItemData.Status = EVPItemStatus.Changed;
            ethElem.SetObjectAsChanged();
        }

        public bool TestMoveItem(VPDevice busDevice, IVPElement masterElement, int toPosition) {
            // Moving is only possible on a fieldbus master, and its bus configuration decides
            // whether toPosition is valid.
            return masterElement != null && masterElement is IVPIElemFieldbusMaster && ((IVPIElemFieldbusMaster) masterElement).FieldbusConfiguration.TestMoveSlave(busDevice, toPosition);
        }

        public void MoveItem(VPDevice busDevice, IVPElement masterElement, int toPosition) {
            // Other master types are ignored, and no Movedevice change is raised for them.
            if (masterElement != null && masterElement is IVPIElemFieldbusMaster) {
                ((IVPIElemFieldbusMaster) masterElement).FieldbusConfiguration.MoveSlave(busDevice, toPosition);
                OnObjectChanged(EVPStatusChangeType.Movedevice);
            }
        }

        internal void Init() {
            // Sets up the global progress so each device step and each hardware load advances it
            // by one; GetInitProgressCount computes the matching total.
            VPBindingManager.Instance.GlobalProgressExtensionInstance.IntervalOfProgressValueNotification = 1;
            VPBindingManager.Instance.GlobalProgressExtensionInstance.ProgressValue = 0;
            VPBindingManager.Instance.GlobalProgressExtensionInstance.ProgressCount = GetInitProgressCount();

            VPDialogProviderFactory.ShowProgress(ProgressAnimationColor.Green, String.Format("{0} ({2}/{2})\n({1})", ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.InitProject, "@Initialize project.."), Name, 2), fontsize: 16, progressExtension: VPBindingManager.Instance.GlobalProgressExtensionInstance);

            // The task sets IsDone in its finally block, which releases the wait below whether it
            // succeeded or failed.
            var waitFor = new VPWaitFor(new TimeSpan(0, 30, 0));

            var task = new Func<object, bool>(o => {
                                                  try {
                                                      // Each phase covers all devices before the next one
                                                      // starts: Init, then bus systems, then address
                                                      // managers, then loading every S7 hardware
                                                      // configuration element.
                                                      foreach (var device in Devices.OfType<VPDevice>()) {
                                                          device.Init();
                                                          VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();
                                                      }

                                                      foreach (var device in Devices.OfType<VPDevice>()) {
                                                          device.InitBussystems();
                                                          VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();
                                                      }

                                                      foreach (var device in Devices.OfType<VPDevice>()) {
                                                          device.InitAdressManager();
                                                          VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();
                                                      }

                                                      var s7Hw =
                                                          Devices.SelectMany(d => d.Components).SelectMany(c => c.Elements).OfType<IVPIElemS7HardwareConfiguration>
                                                              ();

                                                      foreach (var elem in s7Hw) {
                                                          elem.Load();
                                                          VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();
                                                      }

                                                      return true;
                                                  } catch (Exception exc) {
                                                      // On an exception the error is logged with source,
                                                      // type, target site and stack, the task returns
                                                      // false, and the remaining steps are skipped.
                                                      VPLoggingFunctions.Write(this, exc.Message + " \nSource: " + exc.Source,
                                                                               VPLogCategory.Error);
                                                      VPBindingManager.Instance.LogManager.Write(this,
                                                                                                 " \nType: " +
                                                                                                 exc.TargetSite
                                                                                                    .ReflectedType +
                                                                                                 " \nTargetSite: " +
                                                                                                 exc.TargetSite +
                                                                                                 "\nCallStack: " +
                                                                                                 exc.StackTrace);
                                                      return false;
                                                  } finally {
                                                      waitFor.IsDone = true;
                                                  }
                                              });

            // Runs the work off the calling thread; the task's boolean result is not read here.
            this.StartLongRunTask(task, this);

            // The caller blocks here until the task signals through waitFor.
            VPApplicationDispatcherContainer.WaitToUntilSignalSet(waitFor);

            // Fills the bar completely even if the task stopped early.
            VPBindingManager.Instance.GlobalProgressExtensionInstance.ProgressValue =
                VPBindingManager.Instance.GlobalProgressExtensionInstance.ProgressCount;

            OnObjectChanged(EVPStatusChangeType.Change);
        }

        /// <summary>
        /// Get number of progress steps for project intilization
        /// </summary>
        /// <returns>count of steps</returns>
		private int GetInitProgressCount() {
            // Three steps per device (Init, InitBussystems, InitAdressManager) plus one per S7
            // hardware configuration element; e.g. 4 devices and 2 such elements give 14.
            var result = 0;
            try {
                if (Devices != null) {
                    // If counting throws, the exception is logged and the total counted so far is
                    // returned.
                    result += (Devices.OfType<VPDevice>().Count()*3);
                    result += Devices.SelectMany(d => d.Components).SelectMany(c => c.Elements).OfType<IVPIElemS7HardwareConfiguration>().Count();
                }
            } catch (Exception ex) {
                VPLoggingFunctions.Debug(this, ex);
            }
            return result;
        }

        /// <summary>Zeigt den ProgressBar und den angepassen Text an</summary>
        private static void ShowProgress(string progressLabel) {
            // An open progress dialog is left as it is, so a nested call keeps the first label; an
            // empty label falls back to the insert-device text.
            if (VPDialogProviderFactory.IsProgressActive == false) {
                if (String.IsNullOrEmpty(progressLabel)) {
                    progressLabel = ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.InsertDeviceData);
                }
                VPDialogProviderFactory.ShowProgress(ProgressAnimationColor.Green, progressLabel, 16.0);
            }
        }

        /// <summary>
        /// Hides the progress message
        /// </summary>
        private static void HideProgress() {
            // Hiding is skipped when no progress dialog is open, so callers can call this on every
            // exit path.
            if (VPDialogProviderFactory.IsProgressActive) {
                VPDialogProviderFactory.HideProgress();
            }
        }

        #region IVPExchangeable

        internal bool ExchangeData() {
            // The global progress advances once here, once after the project fields, once per
            // device and once at the end.
            VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();

            // Project fields are written only while the item info exists and is busy. The document
            // folder, the devices and the validation are handled in every case.
            if (ItemUI.IsItemInfo && ItemUI.ItemInfo.IsBusy) {
                // An existing modifier name is kept; an empty one is filled with the current user
                // or the operating system account name.
                if (String.IsNullOrEmpty(LastModificator)) {
                    LastModificator = VPBindingManager.Instance.UserManagement.CurrentUser != null
                                          ? VPBindingManager.Instance.UserManagement.CurrentUser.Name
                                          : Environment.UserName;
                }
                LastModificationTime = DateTime.Now;
                //save Project
                ItemData.Data.SetValue("description", ItemData.Configurations.Name);
                var name = TreeCaption.Replace(" ", "_");
                if (name.Length > 64) {
                    name = name.Substring(0, 64);
                }
                ItemData.Data.SetValue("name", name);
                ItemData.Data.SetValue("sort", "elementary");
                // ownerid is written only when the project has an owner.
                if (ItemOwner != null) {
                    ItemData.Data.SetValue("ownerid", ItemOwner.ItemData.DataGuid);
                }
                // Times are stored as UTC timestamps; reading CreationTime here stamps the current
                // time if it was never set.
                ItemData.Definitions.SetValue("creationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(CreationTime));
                ItemData.Definitions.SetValue("modificationUser", "value", LastModificator);
                ItemData.Definitions.SetValue("modificationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(LastModificationTime));

                ItemData.Configurations.SetValue("name", "value", TreeCaption);
                ItemData.Configurations.Comment = Comment;
            }

            VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();

            // A failing document folder exchange stops with false and a log entry before any
            // device is touched.
            if (DocumentFolderRoot != null && !DocumentFolderRoot.Exchange()) {
                VPLoggingFunctions.Write(this, "Exchange document data is failed", VPLogCategory.ProjectLog);
                return false;
            }

            // Devices are exchanged in order, and the first failure returns false, so later
            // devices are not exchanged.
            foreach (var device in Devices.Where(dvc => dvc != null)) {
                VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();
                //save Device
                if (!device.Exchange()) {
                    VPLoggingFunctions.Write(this, ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.FailedExchangeDevicedata), VPLogCategory.ProjectLog);
                    return false;
                }
            }

            // After all devices exchanged, the item data validates them; a failure is logged with
            // the project name and returns false.
            if (!ItemData.Validate(Devices.Cast<VPDevice>())) {
                VPLoggingFunctions.Write(this, string.Format(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.FailedValidateDevices), Name), VPLogCategory.ProjectLog);
                return false;
            }

            VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();

            OnObjectChanged(EVPStatusChangeType.Change);

            return true;
        }

        #endregion

        #region IVPCompileable

        public EVPCompilerArea ContextArea {
            get {
                return EVPCompilerArea.Global;
            }
        }

        public bool Compile(bool isRecompile) {
            try {
                // Consistency engines and project tree notifications stay paused for the whole
                // compile; the finally block restores both.
                VPBindingManager.Instance.ConsistencyManager.StopEngines();

                VPLoggingFunctions.Write(this, ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.Compile), VPLogCategory.ProjectLog);

                NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.MessageCompile), EVPErrorTypes.Info);

                // The outcome starts false and becomes true only when OnBeforeCompile succeeds.
                // Each area task then ANDs in its own result.
                _isCompileSuccess = false;

                if (OnBeforeCompile(isRecompile)) {
                    _isCompileSuccess = true;

                    VPDialogProviderFactory.ShowProgress(ProgressAnimationColor.Blue, ZaldaVanLanguageManager.Instance.GetText(5000067), fontsize: 16.0);

                    var waitFor = new VPWaitFor(new TimeSpan(0, 30, 0));
                    VPBindingManager.IsNotifyProjectTreeSuspended = true;
                    //perform Compile
                    this.StartTask(new Func<bool, bool>(recompile => {
                        try {
                            // E.g. owners found in areas A, B, A give A: [first, third] and B:
                            // [second], keeping discovery order within each list.
                            var areaList = GetCompileOwners(this).Aggregate(new Dictionary<EVPCompilerArea, IList<IVPCompileable>>(),
                                                                            (current, item) => {
                                                                                if (!current.ContainsKey(item.ContextArea)) {
                                                                                    current.Add(item.ContextArea, new List<IVPCompileable>());
                                                                                }
                                                                                current[item.ContextArea].Add(item);
                                                                                return current;
                                                                            });

                            // The log line for each item names its owner's owner and the item
                            // itself.
                            var tasks = areaList.Select(area => this.StartAttachedTask(new Func<IList<IVPCompileable>, bool>(list => {
                                _isCompileSuccess &= list.Aggregate(true, (current, compileable) => {
                                                                              var item = compileable as IVPItem;
                                                                              if (item != null) {
                                                                                  var name = item.ItemOwner.ItemOwner.Name;
                                                                                  VPLoggingFunctions.Info(this, String.Format(ZaldaVanLanguageManager.Instance.GetText(5000200), name, item.Name));
                                                                              }

                                                                              // Uses & rather than && so every item in the area
                                                                              // compiles even after an earlier one failed.
                                                                              return current & compileable.Compile(recompile);
                                                                          });
                                return _isCompileSuccess;
                            }), area.Value));

                            // Task.WaitAll rethrows an AggregateException when an area task threw;
                            // the finally block still sets IsDone, so the waiting caller is
                            // released.
                            Task.WaitAll(tasks.Cast<Task>().ToArray());
                        } finally {
                            waitFor.IsDone = true;
                        }
                        return true;
                    }), isRecompile);

                    // The calling thread blocks here until the compile task has signalled.
                    VPApplicationDispatcherContainer.WaitToUntilSignalSet(waitFor);

                    // OnAfterCompile runs after every successful pre-compile phase; its result
                    // does not change _isCompileSuccess.
                    OnAfterCompile(isRecompile);
                }

                VPLoggingFunctions.Write(this, ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.CompileDone), VPLogCategory.ProjectLog);
                // The compile outcome reaches the user only through this status message.
                if (_isCompileSuccess) {
                    NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText(100010017), EVPErrorTypes.Success);
                } else {
                    NotificateStatusMessage(ZaldaVanLanguageManager.Instance.GetText(100010018), EVPErrorTypes.Error);
                }
            } finally {
                HideProgress();
                // Every compile, including a failed or skipped one, marks the project as changed
                // and raises a Change notification.
                HasChanges = true;
                OnObjectChanged(EVPStatusChangeType.Change);
                VPBindingManager.IsNotifyProjectTreeSuspended = false;
                VPBindingManager.Instance.ConsistencyManager.StartEngines();
            }
            // Returns HasChanges, which the finally block has just set to true, rather than the
            // compile outcome.
            return HasChanges;
        }

        public bool OnBeforeCompile(bool isRecompile) {
            // The lambda below captures and updates this flag, so the area tasks' results reach
            // the value returned at the end.
            var isPreCompileSuccess = true;
            try {
                VPDialogProviderFactory.ShowProgress(ProgressAnimationColor.Blue, ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.PrepareCompile, "@Vorbereitung Kompilierung"), fontsize: 16.0);

                var waitFor = new VPWaitFor(new TimeSpan(0, 30, 0));

                // Runs OnBeforeCompile for every compile owner, using the same grouping by area
                // and one attached task per area as Compile.
                this.StartTask(new Func<bool, bool>(recompile => {
                    try {
                        var areaList = GetCompileOwners(this).Aggregate(new Dictionary<EVPCompilerArea, IList<IVPCompileable>>(),
                                                                        (current, item) => {
                                                                            if (!current.ContainsKey(item.ContextArea)) {
                                                                                current.Add(item.ContextArea, new List<IVPCompileable>());
                                                                            }
                                                                            current[item.ContextArea].Add(item);
                                                                            return current;
                                                                        });

                        var tasks = areaList.Select(area => this.StartAttachedTask(new Func<IList<IVPCompileable>, bool>(list => {
                            isPreCompileSuccess &= list.Aggregate(true, (current, compileable) => {
                                                                            var item = compileable as VPItem;
                                                                            if (item != null) {
                                                                                var name = item.ItemOwner.ItemOwner.Name;
                                                                                VPLoggingFunctions.Info(this, String.Format(ZaldaVanLanguageManager.Instance.GetText(5000200), name, item.Name));
                                                                            }

                                                                            // & keeps every item's pre-compile step running even
                                                                            // after an earlier one failed.
                                                                            return current & compileable.OnBeforeCompile(recompile);
                                                                        });

                            return isPreCompileSuccess;
                        }), area.Value));

                        Task.WaitAll(tasks.Cast<Task>().ToArray());
                    } finally {
                        waitFor.IsDone = true;
                    }
                    return isPreCompileSuccess;
                }), isRecompile);
                VPApplicationDispatcherContainer.WaitToUntilSignalSet(waitFor);

                VPLoggingFunctions.Write(this, ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.BeforeCompileDone), VPLogCategory.ProjectLog);
            } finally {
                HideProgress();
            }
            // Read after the wait, so it holds the combined result of all area tasks.
            return isPreCompileSuccess;
        }

        public bool OnAfterCompile(bool isRecompile) {
            // Runs OnAfterCompile for every compile owner, grouped by area like the other two
            // phases; the captured flag carries the combined result back.
            var isPostCompileSuccess = true;
            try {
                VPDialogProviderFactory.ShowProgress(ProgressAnimationColor.Blue, ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.FollowCompile, "@Abschliessen der Kompilierung"), fontsize: 16.0);

                var waitFor = new VPWaitFor(new TimeSpan(0, 30, 0));

                this.StartTask(new Func<bool, bool>(recompile => {
                    try {
                        var areaList = GetCompileOwners(this).Aggregate(new Dictionary<EVPCompilerArea, IList<IVPCompileable>>(),
                                                                        (current, item) => {
                                                                            if (!current.ContainsKey(item.ContextArea)) {
                                                                                current.Add(item.ContextArea, new List<IVPCompileable>());
                                                                            }
                                                                            current[item.ContextArea].Add(item);
                                                                            return current;
                                                                        });

                        var tasks = areaList.Select(area => this.StartAttachedTask(new Func<IList<IVPCompileable>, bool>(list => {
                            isPostCompileSuccess &= list.Aggregate(true, (current, compileable) => {
                                                                             var item = compileable as VPItem;
                                                                             if (item != null) {
                                                                                 var name = item.ItemOwner.ItemOwner.Name;
                                                                                 VPLoggingFunctions.Info(this, String.Format(ZaldaVanLanguageManager.Instance.GetText(5000200), name, item.Name));
                                                                             }

                                                                             // & keeps every item's post-compile step running
                                                                             // even after an earlier one failed.
                                                                             return current & compileable.OnAfterCompile(recompile);
                                                                         });
                            return isPostCompileSuccess;
                        }), area.Value));

                        Task.WaitAll(tasks.Cast<Task>().ToArray());
                    } finally {
                        waitFor.IsDone = true;
                    }
                    return isPostCompileSuccess;
                }), isRecompile);
                VPApplicationDispatcherContainer.WaitToUntilSignalSet(waitFor);

                VPLoggingFunctions.Write(this, ZaldaVanLanguageManager.Instance.GetText(5000203), VPLogCategory.ProjectLog);
            } finally {
                HideProgress();
            }
            // Returned to Compile, which ignores it.
            return isPostCompileSuccess;
        }

        /// <summary>
        /// Walks the item tree depth-first and yields each compileable sub-item before its
        /// descendants; the project itself is never included. The foreach casts every sub-item to
        /// VPItem.
        /// </summary>
        private IEnumerable<IVPCompileable> GetCompileOwners(IVPItem item) {
            if (item != null) {
                foreach (VPItem subItem in item.SubItems) {
                    if (subItem is IVPCompileable) {
                        yield return subItem as IVPCompileable;
                    }
                    foreach (var owner in GetCompileOwners(subItem)) {
                        yield return owner;
                    }
                }
            }
        }

        #endregion

        #region visualization

        public string AddConnectionCmdName {
            get {
                return AddConnectionCmd;
            }
        }

        public string DeleteConnectionCmdName {
            get {
                return DeleteConnectionCmd;
            }
        }

        public string EditConnectionCmdName {
            get {
                return EditConnectionCmd;
            }
        }

        public VPCommand MainCommand {
            get {
                // The first command flagged as main, or null when none is.
                return Commands.FirstOrDefault(cmd => cmd.IsMainCommand);
            }
        }


        public VPCommands Commands {
            get {
                // The command set is generated once on first access and reused afterwards.
                return _commands ?? (_commands = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this));
            }
        }

        private void UpdateCommands() {
            //Update ActiveModuleCommandCommand Businessobject (ActiveDevice)
            foreach (var vpCommand in Commands) {
                // Commands with the activeModuleCommunication parameter act on the active device;
                // an active device that is not a VPDevice leaves them with a null business object.
                if (!String.IsNullOrEmpty(vpCommand.Parameter) && vpCommand.Parameter == "activeModuleCommunication") {
                    vpCommand.BusinessObject = ActiveDevice as VPDevice;
                }
            }
            // The command manager is told afterwards, so it can refresh command state for the new
            // device.
            VPBindingManager.Instance.ModelViewManager.CommandManager.OnActiveDeviceChanged();
        }

        public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            if (e == null) {
                return;
            }
            // Enabled by default; only routed UI commands known to the command manager are
            // narrowed below.
            e.CanExecute = true;

            if (!(e.Command is RoutedUICommand)) {
                return;
            }

            var routedCmd = e.Command as RoutedUICommand;
            var command = VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(routedCmd);
            if (command != null) {
                // activeModuleCommunication needs a business object with a communication manager,
                // and downloadProject needs an active device that has one. Delete-connection needs
                // a connection node as its active parameter, and add and edit connection ask the
                // event manager.
                if (command.Parameter == "activeModuleCommunication") {
                    if (command.BusinessObject is IVPCommunicationManagerOwner) { //is deviceCommunication
                        e.CanExecute = true;
                    } else {
                        e.CanExecute = false;
                    }
                } else
                    if (command.Parameter == "downloadProject") {
                        e.CanExecute = ActiveDevice is IVPCommunicationManagerOwner;
                    } else
                        if (command.Parameter == DeleteConnectionCmd) {
                            e.CanExecute = (command.ActivParameters is IVPConnectionNode);
                        } else
                            if (command.Parameter == AddConnectionCmd || command.Parameter == EditConnectionCmd) {
                                e.CanExecute = VPBindingManager.Instance.ModelViewManager.EventManager.CanExecuteItemAction(this, command);
                            }
            }
        }

        public void CommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            if (e == null) {
                return;
            }

            if (e.Command is RoutedUICommand) {
                var routedCmd = e.Command as RoutedUICommand;
                // Dispatches on the routed command's name; names without a case go to the event
                // manager as item actions on the project.
                switch (routedCmd.Name) {
                    case "rename":
                        VPModelCommands.ProjectTreeNodeRename.Execute(this, null);
                        break;
                    case "compileProject":
                        Compile(false);
                        break;
                    case "recompileProject":
                        Compile(true);
                        break;
                    case "collapseProjectTreeItems":
                        VPBindingManager.Instance.ModelViewManager.ProjectManager.IsExpandedProjectTree = false;
                        break;
                    case "expandProjectTreeItems":
                        VPBindingManager.Instance.ModelViewManager.ProjectManager.IsExpandedProjectTree = true;
                        break;
                    case "collapseCatalogTreeItems":
                        VPBindingManager.Instance.CatalogManager.IsExpandedCatalogTree = false;
                        break;
                    case "expandCatalogTreeItems":
                        VPBindingManager.Instance.CatalogManager.IsExpandedCatalogTree = true;
                        break;
                    case "collapsePropertyTreeItems":
                        VPBindingManager.Instance.ModelViewManager.GlobalSvgPropertyTreeModel.CollapseAllTreeItems();
                        break;
                    case "expandPropertyTreeItems":
                        VPBindingManager.Instance.ModelViewManager.GlobalSvgPropertyTreeModel.ExpandAllTreeItems();
                        break;
                    // Adds the first pending data object, using DataTag as the device name,
                    // refreshes the UI and clears both. It then runs the first stacked command if
                    // there is one, or else the new device's command whose parameter equals
                    // CommandTag.
                    case "afterAddDevice":
                        IVPItem newItem = null;
                        if (VPBindingManager.Instance.ModelViewManager.DataStack.Count != 0) {
                            newItem = AddItem(VPBindingManager.Instance.ModelViewManager.DataStack[0], VPBindingManager.Instance.ModelViewManager.DataTag as string);
                            UpdateUserInterface();

                            VPBindingManager.Instance.ModelViewManager.RemoveFromDataStack(VPBindingManager.Instance.ModelViewManager.DataStack[0]);
                            VPBindingManager.Instance.ModelViewManager.DataTag = null;
                        }

                        if (VPBindingManager.Instance.ModelViewManager.CommandStack.Count != 0) {
                            VPBindingManager.Instance.ModelViewManager.CommandStack[0].ModelCommand.Execute(null, null);

                            VPBindingManager.Instance.ModelViewManager.RemoveFromCommandStack(VPBindingManager.Instance.ModelViewManager.CommandStack[0]);
                        } else if (!String.IsNullOrEmpty(VPBindingManager.Instance.ModelViewManager.CommandTag as string)) {
                            var newDevice = newItem as IVPCommandExecuter;
                            if (newDevice != null) {
                                var deviceCommand = newDevice.Commands.FirstOrDefault(command => command.Parameter == VPBindingManager.Instance.ModelViewManager.CommandTag as string);
                                if (deviceCommand != null) {
                                    VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(newDevice as VPItem, deviceCommand);
                                }
                            }
                        }
                        break;
                    // Removes the connection node carried by the command, when there is one and a
                    // connection manager is set.
                    case DeleteConnectionCmd:
                        var cmd = VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(routedCmd);
                        if (cmd != null) {
                            var connectionNode = cmd.ActivParameters as IVPConnectionNode;
                            if (ConnectionManager != null && connectionNode != null) {
                                ConnectionManager.RemoveConnection(connectionNode, true);
                            }
                        }
                        break;
                    default:
                        if (VPBindingManager.Instance.ModelViewManager.EventManager != null) {
                            var cmd1 = VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(routedCmd);
                            if (cmd1 != null) {
                                VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(this, cmd1);
                            }
                        }
                        break;
                }
            }

            // After every command, known or not, open applications are told that the project
            // context changed.
            if (VPBindingManager.Instance.ModelViewManager.ApplicationManager != null) {
                VPBindingManager.Instance.ModelViewManager.ApplicationManager.OnChangeProjectContext();
            }
        }

        #endregion

        protected override void OnDispose() {
            // Drops the dynamic event registrations and the commands registered in Initialize
            // before the base cleanup runs.
            VPDynamicEventManager.UnregisterAll(this);
            VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this);
            base.OnDispose();
        }

        internal class VPProjectCreator : VPItemFactoryCreator {
            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) {
                // Null data yields null rather than an exception.
                if (data == null) {
                    return null;
                }

                // Only data of class item and type project produces a project; anything else
                // yields null.
                if (data.ItemClass.Value == "item" && data.ItemType.Value == "project") {
                    return new VPProject(owner, data, ownerProject);
                }

                return null;
            }
        }

        #region FieldbusSystem

        public IEnumerable<IVPFieldbusConfiguration> AllFieldbusSystems {
            get {
                // Yields the bus configuration of every master element on CPU 300 devices,
                // skipping elements that have none; it is evaluated lazily on each enumeration.
                foreach (var cpu in Devices.OfType<VPCpu300Device>()) {
                    foreach (var busMaster in cpu.FieldbusMasters) {
                        foreach (var masterElement in busMaster.MasterElements) {
                            if (masterElement.FieldbusConfiguration == null) {
                                continue;
                            }
                            yield return masterElement.FieldbusConfiguration;
                        }
                    }
                }
            }
        }

        public bool IsFieldbusNumberFree(int numberOfBussystem, IVPS7NetworkPropertiesHolder fieldbus) {
            // With no fieldbus given, the number must be unused by every bus. Otherwise the given
            // bus itself is ignored, so a bus keeping its own number counts as free.
            return (fieldbus == null) ? Enumerable.All(AllFieldbusSystems, bus => bus.NumberOfBussystem != numberOfBussystem) : /*all*/
                       !Enumerable.Any(AllFieldbusSystems, bus => bus.NumberOfBussystem == numberOfBussystem && bus != fieldbus); /*all without 'fieldbus'*/
        }

        public void CheckAndAdjustSubNetNumber(IVPS7NetworkPropertiesHolder fieldbus) {
            if (IsFieldbusNumberFree(fieldbus.NumberOfBussystem, fieldbus)) {
                return;
            }
            // Steps the number up by one at most 100 times. E.g. 1 and 2 taken, 3 free gives 3; if
            // no number is free, it ends 100 above where it started.
            for (var counter = 0; counter < 100; counter++) {
                fieldbus.NumberOfBussystem += 1;
                if (IsFieldbusNumberFree(fieldbus.NumberOfBussystem, fieldbus)) {
                    return;
                }
            }
        }

        public bool IsFieldbusNameFree(string nameOfBussystem, IVPS7NetworkPropertiesHolder fieldbus) {
            // With no fieldbus given, the name must differ from every bus name.
            return (fieldbus == null) ? Enumerable.All(AllFieldbusSystems, bus => bus.NameOfBussystem != nameOfBussystem) : /*all*/
                (Enumerable.FirstOrDefault(AllFieldbusSystems, bus => bus.NameOfBussystem == nameOfBussystem) == null /*all without 'fieldbus'*/ || Enumerable.FirstOrDefault(AllFieldbusSystems, bus => bus.NameOfBussystem == nameOfBussystem) != fieldbus || true);
        }

        public void CheckAndAdjustSubNetName(IVPS7NetworkPropertiesHolder fieldbus) {
            if (!IsFieldbusNameFree(fieldbus.NameOfBussystem, fieldbus)) {
                for (var counter = 0; counter < 100; counter++) {
                    // Candidates append a three-digit counter to the current name, e.g. PROFIBUS
                    // becomes PROFIBUS001, then PROFIBUS002, for up to 100 tries. If none is free,
                    // the name stays unchanged.
                    var newName = String.Format("{0}{1:000}", fieldbus.NameOfBussystem, counter + 1);
                    if (IsFieldbusNameFree(newName, fieldbus)) {
                        fieldbus.NameOfBussystem = newName;
                        return;
                    }
                }
            }
        }

        public bool IsFieldbusSubNetIdFree(string subnetIdHiWord, string subnetIdLoWord, IVPFieldbusConfiguration fieldbus) {
            int hiWord = 0, loWord = 0;
            // Both words are parsed as hexadecimal, e.g. 001A gives 26; if either fails to parse,
            // the id counts as taken.
            return int.TryParse(subnetIdHiWord, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hiWord) && int.TryParse(subnetIdLoWord, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out loWord) && IsFieldbusSubNetIdFree(hiWord, loWord, fieldbus);
        }

        public bool IsFieldbusSubNetIdFree(int hiWord, int loWord, IVPS7NetworkPropertiesHolder fieldbus) {
            var AlreadyUsedFromFieldbus = Enumerable.Any(AllFieldbusSystems, bus => bus.S7SubnetIdHiWord == hiWord && bus.S7SubnetIdLoWord == loWord && bus != fieldbus);
            // An id is also taken when an Ethernet element on a CPU device uses it; unlike the bus
            // check, this check does not exclude the passed fieldbus.
            var AlreadyUsedFromCommEth = Enumerable.Any(CpuDevices.SelectMany(device => device.Components).SelectMany(component => component.Elements).OfType<IVPElementCpEthernet>(), ethElem => ethElem.S7SubnetIdHiWord == hiWord && ethElem.S7SubnetIdLoWord == loWord);
            return (!AlreadyUsedFromFieldbus && !AlreadyUsedFromCommEth);
        }

        public void CheckAndAdjustSubNetId(IVPS7NetworkPropertiesHolder fieldbus) {
            // The suggested id is hi = number of bus systems + 11 and lo = the bus number; e.g. 3
            // buses and bus number 2 give 14/2.
            var hiWord = Enumerable.Count(AllFieldbusSystems) + 11;
            var loWord = fieldbus.NumberOfBussystem;
            // The suggestion replaces the id only when both words are still 0; a set id is checked
            // as it stands.
            if (fieldbus.S7SubnetIdHiWord == 0 && fieldbus.S7SubnetIdLoWord == 0) {
                fieldbus.S7SubnetIdHiWord = hiWord;
                fieldbus.S7SubnetIdLoWord = loWord;
            }
            if (IsFieldbusSubNetIdFree(fieldbus.S7SubnetIdHiWord, fieldbus.S7SubnetIdLoWord, fieldbus)) {
                return;
            }
            // On a clash, hi climbs by one from the suggestion and lo is reset to the bus number,
            // e.g. 15/2 and then 16/2, for up to 100 tries. If none is free, the last tried id
            // remains.
            for (var counter = 0; counter < 100; counter++) {
                fieldbus.S7SubnetIdHiWord = ++hiWord;
                fieldbus.S7SubnetIdLoWord = loWord;
                if (IsFieldbusSubNetIdFree(fieldbus.S7SubnetIdHiWord, fieldbus.S7SubnetIdLoWord, fieldbus)) {
                    return;
                }
            }
        }

        #endregion
    }
}
