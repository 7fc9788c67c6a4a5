namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    using System;
    using System.Collections.Generic;
    using Pelnolia.ZaldaVan.VPObjects.Bus;
    using Pelnolia.ZaldaVan.VPObjects.VPData;
    using Pelnolia.ZaldaVan.VPObjects.VPModuls;
    using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
    using Pelnolia.ZaldaVan.VPTypes.Extension;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Pelnolia.ZaldaVan.VPManagement;
    using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;

    /// <summary>
    /// Diese Klasse beschreibt ein Feldbussystem
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
  public abstract class VPFieldbusConfiguration : VPObject,
    IVPFieldbusConfiguration,
    IElementConfiguration,
    IVPExchangeable,
    IVPS7NetworkPropertiesHolder {
    #region Events

    public event EventHandler SlaveAdded;

    public event EventHandler SlaveRemoved;

    public event EventHandler SlaveMoved;

    #endregion Events

    #region Properties

    #region IVPBussystem properties

    /// <summary>
    /// Gibt den Namen des Bussystems zurück oder setzt ihn.
    /// </summary>
    public virtual string NameOfBussystem { get; set; }

    /// <summary>
    /// Gibt die Nummer des Bussystems zurück oder setzt sie.
    /// </summary>
    public virtual int NumberOfBussystem { get; set; }

    /// <summary>
    /// Holt die Subnetzid (HiWord-Anteil)
    /// </summary>
    public virtual int S7SubnetIdHiWord { get; set; }

    /// <summary>
    /// Holt die Subnetzid (LoWord-Anteil)
    /// </summary>
    public virtual int S7SubnetIdLoWord { get; set; }

    /// <summary>
    /// Liefert oder setzt die Slaves des Feldbussystem (Nur einen Stil verwenden; entweder IEnumerable oder IEnumerable<T), da sonst Conflicting-Fehler auftreten:
    /// http://stackoverflow.com/questions/12437904/c-sharp-class-implementing-both-ienumerablet-and-ienumerable
    /// </summary>
    public virtual IEnumerable<VPDevice> Slaves
    {
      get;
      // Only this class and subclasses can replace the slave collection. SlaveDeviceInterfaces
      // returns whatever it currently holds.
      protected set;
    }

    #endregion IVPFieldbusConfiguration properties

    #region IVPBussystem interface properties

    /// <summary>
    /// Gibt die Slaves des Feldbussystems zurück oder setzt sie.
    /// </summary>
    public IEnumerable<IVPDevice> SlaveDeviceInterfaces => this.Slaves;

    /// <summary>
    /// Gibt die Moduleinterface des Moduls zurück oder setzt sie.
    /// </summary>
    public IVPIElemFieldbusMaster MasterElement { get; protected set;  }

    /// <summary>
    /// Gets or sets the diagnostic address of the master.
    /// </summary>
    public int DiagnosticAddress { get; set; }
    

    /// <summary>
    /// Gets a value indicating whether the is a diagnostic address support.
    /// </summary>
    public virtual bool SupportDiagnosticAddress => false;

    /// <summary>
    /// Gets a value indicating whether the is a fieldbus diagnostic support.
    /// </summary>
    public virtual bool IsFieldbusDiagnosticsSupported => false;

    /// <summary>
    /// Gibt der Cycletime im Slavedevice zurück oder setzt sie.
    /// </summary>
    public virtual uint CycleTimeOfIoData { get; set; }

    /// <summary>
    /// Gibt an, ob die Variablen der Devicekomponenten des Bussystems aktualissiert werden müssen.
    /// </summary>
    public virtual bool SupportedSynchronizeWithOb6X { get; set; }

    #endregion IVPBussystem interface properties

    #endregion Properties

    #region Operations

    #region IVPBussystem interface operations

    /// <summary>
    /// Prüft ob das Hinuzfügen eines Slaves ins Bussystem möglich ist.
    /// </summary>
    /// <param name="data">IVPItemDataObject</param>
    /// <returns>bool True, wenn der Slave hinzugefügt werden kann.</returns>
    public abstract bool TestAddSlave(IVPItemDataObject data);

    /// <summary>
    /// Initialize base fieldbus system
    /// </summary>
    /// <returns>True, wenn keine Fehler aufgetreten sind</returns>
    public virtual bool Init() {
      // The base implementation has nothing to initialize and always succeeds.
      return true;
    }

        /// <summary>
        /// Fügt einen Slave zu dem Bussystem hinzu.
        /// </summary>
        /// <param name="item">IVPItem</param>
        /// <param name="appendNewItem">Gibt an, ob das Item neu angehängt wird.</param>
        /// <param name="index">Gibt den Index im Bussystem an.</param>
        /// <returns>True, wenn das Item erfolgreich hinzugefügt wurde.</returns>
        public abstract bool AddSlave(IVPItem item, bool appendNewItem, int index = -1);

    /// <summary>
    /// Entfernt einen Slave vom Bussystem.
    /// </summary>
    /// <param name="device">VPDevice</param>
    public abstract void RemoveSlave(VPDevice device);

    /// <summary>
    /// Prüft, ob die Verschiebung des Slaves möglich ist.
    /// </summary>
    /// <param name="busDevice">VPDevice</param>
    /// <param name="toPosition">Zielposition</param>
    /// <returns>True, wenn das Slave verschoben werden kann.</returns>
    public abstract bool TestMoveSlave(VPDevice busDevice, int toPosition);

    /// <summary>
    /// Verschiebt den Slave an eine neue Position im Bussystem.
    /// </summary>
    /// <param name="busDevice">VPDevice</param>
    /// <param name="toPosition">Zielposition</param>
    public abstract void MoveSlave(VPDevice busDevice, int toPosition);

    /// <summary>
    /// Generate OPC-Variables for given Component
    /// </summary>
    /// <param name="component"></param>
    /// <param name="variablesConfiguration"></param>
    /// <returns></returns>
    public abstract bool GenerateVariablesForComponent(IVPBusComponent component, IElemVariablesConfiguration variablesConfiguration);

    /// <summary>
    /// Update Variables of Components
    /// </summary>
    /// <param name="component"></param>
    public abstract bool UpdateComponentsVariables(IVPBusComponent component);

    /// <summary>
    /// Meldet den SDB-Manager ab.
    /// </summary>
    public abstract void DeregisterSdbManager();

    #endregion IVPBussystem interface operations

    /// <summary>
    /// Lädt die Slaves vom VPDataAccess in die VPFieldbusConfiguration.
    /// </summary>
    /// <returns></returns>
    public bool Load() {

      // Slaves are restored by matching each stored "guid" attribute against the "slaveGuid" value
      // of every project device. Entries with a missing or empty guid are skipped.
      XElement slaves = this.MasterElement.ItemData.Configurations.GetXmlValue("slaves", "x_value");


      if (slaves != null) {
        var slaveList = slaves.XPathSelectElements("device");

        foreach (var slave in slaveList) {
          if (slave.Attribute("guid") != null && !string.IsNullOrEmpty(slave.Attribute("guid").Value)) {
            // new Guid throws FormatException when the stored string is not a valid GUID, and that
            // ends the whole load.
            Guid guidFromLastRun = new Guid(slave.Attribute("guid").Value);
            foreach (IVPDevice device in MasterElement.OwnerProject.Devices) {
              VPItem item = device as VPItem;
              if (item != null) {
                var slaveGuidService = item.ItemData.Configurations.GetValue("slaveGuid", "value");
                // Devices without a slaveGuid can never match and are passed over.
                if (!string.IsNullOrEmpty(slaveGuidService)) {
                  var result = guidFromLastRun.CompareTo(new Guid(slaveGuidService));
                  if (result == 0) {
                    // appendNewItem is false because the device is being restored, not newly
                    // appended. The break stops at the first device with that guid, so each stored
                    // entry adds at most one slave.
                    this.AddSlave(item, false);
                    break;
                  }
                }
              }
            }
          }
        }
      }

 

      // busId is parsed only when busName is non-empty, so the two are expected to be stored
      // together. int.Parse throws if busId is then empty or not numeric.
      if (!string.IsNullOrEmpty(this.MasterElement.ItemData.Configurations.GetValue("busName", "value"))) {
        this.NameOfBussystem = this.MasterElement.ItemData.Configurations.GetValue("busName", "value");
        this.NumberOfBussystem = int.Parse(this.MasterElement.ItemData.Configurations.GetValue("busId", "value"));
      }

      // The subnet id follows the same pairing: the HiWord's presence gates parsing of both
      // halves.
      if (!string.IsNullOrEmpty(this.MasterElement.ItemData.Configurations.GetValue("subNetHiWord", "value"))) {
        this.S7SubnetIdHiWord = int.Parse(this.MasterElement.ItemData.Configurations.GetValue("subNetHiWord", "value"));
        this.S7SubnetIdLoWord = int.Parse(this.MasterElement.ItemData.Configurations.GetValue("subNetLoWord", "value"));
      }

      // The diagnostic address is read only for systems that support it, mirroring Save, which
      // writes it only in that case.
      if (this.SupportDiagnosticAddress && !string.IsNullOrEmpty(this.MasterElement.ItemData.Configurations.GetValue("busDiagnosticAddress", "value")))
      {
        this.DiagnosticAddress = int.Parse(this.MasterElement.ItemData.Configurations.GetValue("busDiagnosticAddress", "value"));
      }

      return true;
    }

    /// <summary>
    /// Speichert die Slaves vom VPFieldbusConfiguration in den VPDataAccess.
    /// </summary>
    /// <returns></returns>
    public bool Save() {
      // Each slave is written as a "device" element with its type and its "slaveGuid" value. Load
      // matches on the guid only, so the type attribute is not read back.
      var slaves = new XElement("slaves");


      // Speichert die Devices.
      foreach (VPDevice busDevice in Slaves) {
        var device = new XElement("device");
        device.Add(new XAttribute("type", busDevice.GetType()));
        var serviceGuid = busDevice.ItemData.Configurations.GetValue("slaveGuid", "value");
        device.Add(new XAttribute("guid", serviceGuid));
        slaves.Add(device);
      }


      // Bus name, id and both subnet words are always written so a later Load can restore them.
      // Save always returns true.
      this.MasterElement.ItemData.Configurations.SetValue("slaves", "x_value", slaves);
      this.MasterElement.ItemData.Configurations.SetValue("busName", "value", this.NameOfBussystem);
      this.MasterElement.ItemData.Configurations.SetValue("busId", "value", this.NumberOfBussystem);
      this.MasterElement.ItemData.Configurations.SetValue("subNetHiWord", "value", this.S7SubnetIdHiWord);
      this.MasterElement.ItemData.Configurations.SetValue("subNetLoWord", "value", this.S7SubnetIdLoWord);
      if (this.SupportDiagnosticAddress)
      {
        this.MasterElement.ItemData.Configurations.SetValue("busDiagnosticAddress", "value", this.DiagnosticAddress);
      }

      return true;
    }

    /// <summary>
    /// Exchange
    /// </summary>
    public bool Exchange() {
      // Exchange persists through Save and so always returns true.
      return this.Save();
    }

    /// <summary>
    /// Download
    /// </summary>
    /// <remarks>Not Implementet</remarks> 
    public bool Download() {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Upload
    /// </summary>
    /// <remarks>Not Implementet</remarks> 
    public bool Upload() {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Export
    /// </summary>
    /// <remarks>Not Implementet</remarks> 
    public bool Export() {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Import
    /// </summary>
    /// <remarks>Not Implementet</remarks> 
    public bool Import() {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Compare
    /// </summary>
    /// <remarks>Not Implementet</remarks> 
    public bool Compare(IElementConfiguration config) {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Fügt einen Slave zum Bussystem hinzu. Hängt diesen aber ans Ende an.
    /// </summary>
    /// <param name="item">IVPItem, welches hinzugefügt werden soll.</param>
    /// <returns>True, wenn das Item erfolgreich hinzugefügt wurde.</returns>
    public bool AddSlave(IVPItem item) {
      // Appends at the end: appendNewItem is true and index keeps its default of -1.
      return this.AddSlave(item, true);
    }

    /// <summary>
    /// Fügt einen Slave zum Bussystem hinzu.
    /// </summary>
    /// <param name="item">IVPItem, welches hinzugefügt werden soll.</param>
    /// <param name="index">Gibt den Index im Bussystem an.</param>
    /// <returns>True, wenn das Item erfolgreich hinzugefügt wurde.</returns>
    public bool AddSlave(IVPItem item, int index) {
      // Inserts the item at the given index, with appendNewItem true.
      return this.AddSlave(item, true, index);
   }

    #endregion Operations

    #region Event Invokers

    /// <summary>
    /// This funtions triggers the SlaveAdded event.
    /// </summary>
    protected virtual void OnSlaveAdded() {
      // The invokers do nothing when no handler is attached.
      if (null != this.SlaveAdded) {
        this.SlaveAdded(this, EventArgs.Empty);
      }

    }

    /// <summary>
    /// This funtions triggers the SlaveRemoved event.
    /// </summary>
    protected virtual void OnSlaveRemoved() {
      if (null != this.SlaveRemoved) {
        this.SlaveRemoved(this, EventArgs.Empty);
      }
    }

    protected virtual void OnSlaveMoved(int oldIndex, int newIndex) {
      if (null != this.SlaveMoved) {
        // Handlers get VPSlaveMovedArgs through a plain EventHandler, so they must cast the
        // EventArgs to read the old and new positions.
        this.SlaveMoved(this, new VPSlaveMovedArgs(oldIndex, newIndex));
      }
    }

    public class VPSlaveMovedArgs : EventArgs {
      public VPSlaveMovedArgs(int oldIndex, int newIndex) {
        this.OldIndex = oldIndex;
        this.NewIndex = newIndex;
      }

      public int OldIndex;
      public int NewIndex;
    }

 

    #endregion Event Invokers
  }
}
