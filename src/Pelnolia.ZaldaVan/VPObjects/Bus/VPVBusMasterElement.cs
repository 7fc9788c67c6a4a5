/*
 * Models the master side of a virtual fieldbus group as a project element that collects its slave
 * elements. A private nested creator builds the element only for item data marked as a "VBUS"
 * master element, and RegisterCreator hands that creator to the shared element factory. After
 * construction, Init reads the slave GUIDs stored in the item's configuration, resolves each one
 * through the owning device, and appends the matches to SlaveElements. Most capability properties
 * return fixed defaults, which a subclass can override where they are virtual. MasterElement
 * returns the instance itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.Bus {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPVBusMasterElement : VPElement, IVPIElemFieldbusMaster {
        #region Methoden

        #region HiVis Referenzen

        /// <summary>
        /// Passes a new creator to the shared element factory and returns the factory's Boolean
        /// result, so this must run before the factory is asked to build master elements.
        /// </summary>
        public static Boolean RegisterCreator() {
            return VPElementFactory.Instance.RegisterCreator(new VPVBusMasterElementCreator());
        }

        #endregion

        #endregion

        /// <summary>
        /// Filled only by Init through AddSlave, and never cleared here.
        /// </summary>
        private Collection<VPVBusSlaveElement> _slaveElements = new Collection<VPVBusSlaveElement>();
        public Collection<VPVBusSlaveElement> SlaveElements {
            get {
                return _slaveElements;
            }
            private set {
                _slaveElements = value;
            }
        }
        /// <summary>
        /// The virtual defaults below are false, -1 and 0, and a subclass can override them. The
        /// non-virtual flags are fixed for every master of this type.
        /// </summary>
        public virtual bool IsVirtuellBusMaster { get { return false; } }
        public Boolean HasEthernet { get { return false; } }
        public virtual Int32 NumberOfAppendableSlaves { get { return -1; } }
        public UInt16 Sdb2000Number { get; set; }
        public Int32 DiagnosticAddress { get; set; }
        public Boolean SupportDiagnosticAddress { get { return false; } }
        public Boolean IsFieldbusDiagnosticsSupported { get { return false; } }
        /// <summary>
        /// The setter ignores its value, so reading the property afterwards still gives 0 unless a
        /// subclass overrides both parts.
        /// </summary>
        public virtual UInt32 CycleTimeOfIoData { get { return 0; } set { } }
        /// <summary>
        /// Support sync of ASI modules with OB61, for accelerate the starting of the AS.
        /// </summary>
        public virtual Boolean SupportedSynchronizeWithOb6X {
            // The getter always returns false and the setter ignores the value, so a subclass has
            // to override this to report support.
            get { return false; }
            set {
                //Default. Do nothing.
            }
        }
        /// <summary>
        /// Constructed by CreateItem Factory
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="data"></param>
        /// <param name="ownerProject"></param>
        protected VPVBusMasterElement(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
          : base(owner, data, ownerProject) {
        }


        #region Overrides

        /// <summary>
        /// Builds the slave list from configuration. Each child of the "slaves" value is expected
        /// to hold GUID text. Entries are appended without clearing, so calling Init a second time
        /// adds the same slaves again. The result is true whenever the loop finishes.
        /// </summary>
        public Boolean Init() {
            // The device is taken from the owner's owner, two levels up, and not from the direct
            // owner.
            VPDevice ownerDevice = ItemOwner.ItemOwner as VPDevice;
            var slaveDevices = ownerDevice.FieldbusSlaves;
            
            XElement slaveRefs = ItemData.Configurations.GetXmlValue("slaves", "x_value");
            foreach (var slaveRef in slaveRefs.Elements()) {
                // Guid.Parse throws FormatException for text that is not a GUID, and that ends
                // Init with nothing further added.
                Guid slaveElementGuid = Guid.Parse(slaveRef.Value);
                
                // Lookup goes through the owning device, so the GUID has to name a component
                // element of that same device.
                VPElement slaveElement = ownerDevice.GetComponentElement(slaveElementGuid);

                // References that resolve to nothing, or to an element that is not a fieldbus
                // slave, are skipped without any error.
                if (slaveElement != null && slaveElement is IElemFieldbusSlave) {
                    AddSlave(slaveElement as IElemFieldbusSlave);
                }
            }

            return true;
        }

        private void AddSlave(IElemFieldbusSlave slaveElement) {
            _slaveElements.Add(slaveElement as VPVBusSlaveElement);
        }
        public Boolean Load() {

            throw new NotImplementedException();
        }
        public Boolean Save() {
            throw new NotImplementedException();
        }
        public Boolean Download() {
            throw new NotImplementedException();
        }
        public Boolean Upload() {
            throw new NotImplementedException();
        }
        public Boolean Export() {
            throw new NotImplementedException();
        }
        public Boolean Import() {
            throw new NotImplementedException();
        }
        public Boolean Compare(IElementConfiguration config) {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Unlike its neighbours, this returns true without doing anything.
        /// </summary>
        public Boolean Exchange() {
            return true;
        }
        #endregion
        #region IVPBusMasterElement

        public IVPFieldbusConfiguration FieldbusConfiguration {
            get {
                return null;
            }
            set {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Returns null for every SDB type number, because the master contributes no parameter
        /// block of its own.
        /// </summary>
        public Byte[] CreateParameterBinary(UInt16 sdbTypNumber) {
            // MasterElement has no SDB 
            return null;
        }
        public IEnumerable<VPDevice> Slaves {
            get {
                throw new NotImplementedException();
            }
        }
        public IEnumerable<IVPDevice> SlaveDeviceInterfaces {
            get {
                throw new NotImplementedException();
            }
        }
        public int NumberOfBussystem {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }
        public string NameOfBussystem {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }
        public int ByteLenghtParameterData {
            get {
                throw new NotImplementedException();
            }
        }
        public int ByteLenghtBaugruppenData {
            get {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Gives the same fixed name for every slave, whatever slaves already exist.
        /// </summary>
        public string GetSlaveDefaultName() {

            return "Slave";
        }
        public void RemoveSlave(VPDevice device) {
            throw new System.NotImplementedException();
        }
        public Boolean TestMoveSlave(VPDevice busDevice, Int32 toPosition) {
            throw new System.NotImplementedException();
        }
        public void MoveSlave(VPDevice busDevice, Int32 toPosition) {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Returns the instance itself, so callers holding the interface reach this same object.
        /// </summary>
        public IVPIElemFieldbusMaster MasterElement {
            get { return this; }
        }

        #region IVPBusMasterSupportMultiEthernetProtocols

        public Int32 S7SubnetIdHiWord {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        public Int32 S7SubnetIdLoWord {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        #endregion

        #endregion

        #region VPVBusMasterElementCreator

        private sealed class VPVBusMasterElementCreator : VPElementFactoryCreator {
            #region VPElementFactoryCreator Member

            /// <summary>
            /// Matches on three data fields at once. For example, class "element", type
            /// "masterElement" and group "VBUS" produces a master, while the same values with group
            /// "PROFIBUS" give null.
            /// </summary>
            public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data,
                                             IVPProject ownerProject) {
                // Null data yields null before any field is read, so the checks below never touch
                // a null object.
                if (data == null) {
                    return null;
                }

                if (data.ItemClass.Value == "element" && data.ItemType.Value == "masterElement" &&
                    data.ItemGroup.Value == "VBUS") {
                    return new VPVBusMasterElement(ownerDevice, data, ownerProject);
                }

                return null;
            }

            #endregion
        }

        #endregion
    }
}
