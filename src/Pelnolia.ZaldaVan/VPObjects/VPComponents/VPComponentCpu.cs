/*
 * Models a CPU component inside a device. A nested factory creator builds it for component data in
 * the "componentCPU" category, and Init assigns Vbus and display slot numbers to the CPU's
 * on-board communication interfaces. Configuration values such as the config type and the
 * parameter classes are read on demand from the item's definitions, with a default when a value is
 * absent. On-board IOs, the S7 code project and the hardware configuration are found among the
 * component's own elements and sub-items. Virtual Ethernet elements come from sibling CP
 * components of the owning device. AddElement and RemoveElement keep the sub-item list, the
 * device's address manager and the change state in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
  /// <summary>
  /// Diese Klasse beschreibt eine CPU
  /// </summary>
  [ComVisible(false)]
  public class VPComponentCpu : VPBusComponent, ICmpDynamicCpu
  {
    /// <summary>
    /// Registriert den internen CreationService
    /// </summary>
    public static bool RegisterCreator()
    {
      // The constructor is protected, so the nested creator registered here is the only way shown
      // to build instances from "componentCPU" data; the factory's result is passed back
      // unchanged.
      return VPComponentFactory.Instance.RegisterCreator(new VPCmpCpuCreator());
    }

    /// <summary>
    /// Enthält die OB61-Einstellungen für die OB61-Simulation
    /// </summary>
    public IVPOb61Settings Ob61Settings { get; set; }

    #region CpuConfigTyp 
    /// <summary>
    /// Each member's value equals the CPU model number, so a numeric definition string maps
    /// directly onto a member.
    /// </summary>
    public enum VPCpuConfigType 
    {
      Cpu318 = 318,
      Cpu317 = 317,
      Cpu313 = 313,
      Cpu312 = 312
    }
    #endregion

    /// <summary>
    /// Liefert die S7 CodeProject Instanz der Cpu
    /// </summary>
    public IElemS7Project S7CodeProject
    {
      get
      {
        // Returns the first sub-item that implements the interface, or null when no sub-item does.
        foreach (var item in this.SubItems)
        {
          if (item is IElemS7Project)
            return (IElemS7Project)item;
        }
        return null;
      }
      private set { }
    }

    /// <summary>
    /// Liefert die S7 HardwareConfigurationProject Instanz der Cpu
    /// </summary>
    public IVPIElemS7HardwareConfiguration S7HardwareConfigurationProject
    {
      get
      {
        foreach (var item in this.SubItems)
        {
          if (item is IVPIElemS7HardwareConfiguration)
            return (IVPIElemS7HardwareConfiguration)item;
        }
        return null;
      }
    }

    /// <summary>
    /// Liefert das S7 HardwareConfigurationProject interface des Elements.
    /// </summary>
    public IVPIElemS7HardwareConfiguration IvpiElemS7HardwareConfiguration
    {
      get { return S7HardwareConfigurationProject; }
    }

    /// <summary>
    /// Liefert das S7 CodeProject interface der SPS.
    /// </summary>
    public IElemS7Project IElemS7Project
    {
      get { return S7CodeProject; }
    }

    /// <summary>
    /// Liefert eine Auflistung der OnBoardIO Elemente. Diese sind sortiert nach ChildSlot.
    /// </summary>
    public IEnumerable<VPElementOnBoardIO> OnBoardIos
    {
      // Sorting by ChildSlot here means the Vbus and Speedbus subsets and the tree items below
      // keep slot order as well.
      get { return Elements.OfType<VPElementOnBoardIO>().OrderBy(e => e.ChildSlot); }
    }

    /// <summary>
    /// Liefert eine Auflistung der OnBoardIO Elemente, welche den Vbus unterstützen.
    /// </summary>
    public IEnumerable<VPElementOnBoardIO> OnBoardVbusIos
    {
      // The category comparison is exact and case-sensitive, so an IO whose category differs only
      // in letter case is left out.
      get { return OnBoardIos.Where(io => io.Category == "element300V"); }
    }

    /// <summary>
    /// Liefert eine Auflistung der OnBoardIO Elemente, welche den Speedbus unterstützen.
    /// </summary>
    public IEnumerable<VPElementOnBoardIO> OnBoardSpeedbusIos
    {
      get { return OnBoardIos.Where(io => io.Category == "element300S"); }
    }
    /// <summary>
    /// Liefert den Konfigurations-Typ der CPU.
    /// </summary>
    public VPCpuConfigType ConfigType
    {
      get
      {
        var cT = ItemData.Definitions.GetValue("configType", "value");
        if (!string.IsNullOrEmpty(cT))
        {
          // int.Parse throws for text that is not an integer, so a malformed configType value
          // surfaces as an exception rather than as the default.
          var val = int.Parse(cT);
          switch (val)
          {
            case 317:
              return VPCpuConfigType.Cpu317;
          }

          VPCpuConfigType cfgType;
          // For example, "318" yields Cpu318 and "312" yields Cpu312, while a missing or empty
          // value falls through to Cpu318 below.
          return Enum.TryParse(cT, out cfgType) ? cfgType : VPCpuConfigType.Cpu318;
        }
        return VPCpuConfigType.Cpu318;
      }
    }

    /// <summary>
    /// Liefert oder setzt die BaugruppenParameter für den Konfigurationsdatensatz
    /// </summary>
    public IVPCpuTechnicalParameters TechnicalParameters { get; set; }

    /// <summary>
    /// Liefert oder setzt die Ob-Parameter für den Konfigurationsdatensatz.
    /// </summary>
    public IVPCpuObParameters ObParameters { get; set; }

    /// <summary>
    /// Liefert die Slotbreite der CPU
    /// </summary>
    public byte CpuSlotWidth
    {
      get
      {
        var cpuSlotWidth = ItemData.Definitions.GetValue("cpuSlotWidth", "value");
        if (!string.IsNullOrEmpty(cpuSlotWidth))
        {
          // byte.Parse throws for non-numeric text or values above 255; a missing or empty
          // definition gives 1. The following class getters each read their own key with the same
          // rule.
          var slotWidth = byte.Parse(cpuSlotWidth);
          return slotWidth;
        }
        return 1;
      }
    }

    /// <summary>
    /// Liefert die Config-Class der CPU
    /// </summary>
    public byte CpuConfigClass
    {
      get
      {
        var cpuConfigClass = ItemData.Definitions.GetValue("cpuConfigClass", "value");
        if (!string.IsNullOrEmpty(cpuConfigClass))
        {
          var configClass = byte.Parse(cpuConfigClass);
          return configClass;
        }
        return 1;
      }
    }
        
    /// <summary>
    /// Liefert die Paramter-Class der CPU
    /// </summary>
    public byte CpuParameterClass
    {
      get
      {
        var cpuParams = ItemData.Definitions.GetValue("cpuParameters", "value");
        if (!string.IsNullOrEmpty(cpuParams))
        {
          var paramClass = byte.Parse(cpuParams);
          return paramClass;
        }
        return 1;
      }
    }

    /// <summary>
    /// Liefert die SpeedBus-Class der CPU
    /// </summary>
    public byte CpuSpeedBusParameterClass
    {
      get
      {
        var cpuSpeedBusParams = ItemData.Definitions.GetValue("speedBusParameters", "value");
        if (!string.IsNullOrEmpty(cpuSpeedBusParams))
        {
          var paramClass = byte.Parse(cpuSpeedBusParams);
          return paramClass;
        }
        return 1;
      }
    }

    /// <summary>
    /// Liefert die ModulParameter-Class der CPU
    /// </summary>
    public byte CpuTechnicalParameterClass
    {
      get
      {
        var cpuTecParams = ItemData.Definitions.GetValue("cpuTechnicalParameters", "value");
        if (!string.IsNullOrEmpty(cpuTecParams))
        {
          var tecParamClass = byte.Parse(cpuTecParams);
          return tecParamClass;
        }
        return 1;
      }
    }

    /// <summary>
    /// Liefert die Ob-Parameter-Class der CPU
    /// </summary>
    public byte CpuObParamClass
    {
      get
      {
        var cpuObParams = ItemData.Definitions.GetValue("cpuObParameters", "value");
        if (!string.IsNullOrEmpty(cpuObParams))
        {
          var obParamClass = byte.Parse(cpuObParams);
          return obParamClass;
        }
        return 1;
      }
    }


    /// <summary>
    /// Liefert eine Textdarstellung die im Projektbaum verwendet wird. (Bsp: CPU315 [Rack:0, Slot:2])
    /// </summary>
    public override string TreeCaption
    {
      // The name comes from the owner's definitions, not the CPU's own; with templ_name "X", rack
      // 0 and slot 2 the result is "X [Rack:0, Slot2]".
      get { return $"{ItemOwner.ItemData.Definitions.GetValue("templ_name", "value")} [Rack:{RackNumber}, Slot{SlotNumber}]"; }
    }

    /// <summary>
    /// Liefert eine Auflistung an Elementen, welche im Projektbaum an der CPU angezeigt werden sollen.
    /// </summary>
    public override IEnumerable<object> TreeItems
    {
      get
      {
        foreach (var io in OnBoardIos.Where(onBoardIo => onBoardIo.IsVisible))
        {
          // Only IOs whose UI provides a tree node contribute, so a visible IO without one is
          // skipped silently.
          if (io != null && io.ItemUI != null && io.ItemUI.IsItemTree)
            yield return io.ItemUI.ItemTree;
        }
      }
    }

    /// <summary>
    /// Erzeugt eine neue Instanz der VPComponentCpuKlasse
    /// </summary>
    protected VPComponentCpu(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
      : base(owner, data, ownerProject)
    {
      // The expand marker is set only when a visible on-board IO already exists at construction;
      // IOs added later do not change it here.
      if (OnBoardIos.Any(onBoardIo => onBoardIo.IsVisible))
        ItemUI.ItemTree.HasTreeItems = true;

      // Setzt Standardsettings für OB61
      Ob61Settings = new VPOb61Settings();
    }

    #region VPComponent Overrides
    /// <summary>
    /// Führt Initialisierungen am Item durch.
    /// </summary>
    public override void Init()
    {
      base.Init();

      // The same icon is used for the collapsed and expanded states.
      ItemUI.ImageSource = ItemUI.ExpandedImageSource = "/Pelnolia.Icons;component/Basic/CpuComponent_16.png";
      // Runs on every Init after base initialisation, so slot numbers are reassigned each time the
      // item is initialised.
      InitializeOnBoardPeripherie();
    }

    #endregion


    /// <summary>
    /// Initialisiert die OnBoardPeripherie der CPU.
    /// </summary>
    public void InitializeOnBoardPeripherie()
    {
      // The presence check upper-cases the group, but the assignments below compare exact group
      // names.
      if (OnBoardCps.Any(f => f.ItemData.ItemGroup.Value.ToUpper() == "ETHERCAT"))
      {
        var profinetCounter = 0;
        // Counts PORT interfaces in enumeration order: the first gets Vbus slot 1 and every later
        // one gets 4. Groups not listed keep their existing slot.
        foreach (var onBoardCp in OnBoardCps)
        {
          var cpItemGroup = onBoardCp.ItemData.ItemGroup.Value;
          if (cpItemGroup == "MPI")
            onBoardCp.OnBoardValues.VBusChildSlot = 3;
          else if (cpItemGroup == "PORT")
            onBoardCp.OnBoardValues.VBusChildSlot = (++profinetCounter) == 1 ? 1 : 4;
          else if (cpItemGroup == "Profibus")
            onBoardCp.OnBoardValues.VBusChildSlot = 1;
          else if (cpItemGroup == "EtherCAT")
          {
            onBoardCp.OnBoardValues.VBusChildSlot = 2;
            onBoardCp.OnBoardValues.ModulType = 1;
          }
        }
      }
      else
      {
        // Without EtherCAT, slots follow enumeration order: three CPs receive 1, 2 and 3.
        var cpCounter = 0; // Wird auf 1 erhöht. Siehe nächstes Statement.
        foreach (var onBoardCp in OnBoardCps)
        {
          onBoardCp.OnBoardValues.VBusChildSlot = ++cpCounter;
        }
      }

      // Display numbering is separate from the Vbus slots set above and runs after them.
      InitializeUiForOnBoardInterfaces();
    }

    /// <summary>
    /// Initialisiert die interne Anzeige der OnBoardInterfaces
    /// </summary>
    private void InitializeUiForOnBoardInterfaces()
    {
      // The query is deferred; each case turns it into an array once, so the owner's components
      // are not enumerated again for the checks that follow.
      var virtualComponentElements = this.GetVirualEthernetComponentElements();
      // The module order number selects a fixed display layout; unknown order numbers use the
      // default branch.
      switch (ModulOrderInfo)
      {
        case "014-CEF0R00":
        case "015-CEFPR00":
          var interfaceOne = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "Profibus");
          if (interfaceOne != null)
            interfaceOne.UiInterfaceChildSlotNumber = 3;

          var interfaceTwo = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "MPI");
          if (interfaceTwo != null)
            interfaceTwo.UiInterfaceChildSlotNumber = 2;

          var interfaceThree = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "PROFINET");
          if (interfaceThree != null)
            interfaceThree.UiInterfaceChildSlotNumber = 4;

          var ethernetElement = virtualComponentElements as VPElementCp[] ?? virtualComponentElements.ToArray();
          // Nothing follows the switch, so returning early here has the same effect as break.
          if (!ethernetElement.Any()) return;
          ethernetElement.First().UiInterfaceChildSlotNumber = 1;
          break;

        case "015-CEFNR00":
          var profinetOne = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "Profibus");
          if (profinetOne != null)
            profinetOne.UiInterfaceChildSlotNumber = 3;

          var profinetTwo = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "MPI");
          if (profinetTwo != null)
            profinetTwo.UiInterfaceChildSlotNumber = 2;

          var cpOne = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "EtherCAT");
          if (cpOne != null)
            cpOne.UiInterfaceChildSlotNumber = 4;


          var cpTwo = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "PROFINET");
          if (cpTwo != null)
            cpTwo.UiInterfaceChildSlotNumber = 6;

          var ethernet = virtualComponentElements as VPElementCp[] ?? virtualComponentElements.ToArray();
          if (!ethernet.Any()) return;
          ethernet.First().UiInterfaceChildSlotNumber = 1;
          break;

        case "315-2AG12":
        case "315-2AG13":
          // Pre-increment from 1 numbers CPs from 2, so three CPs get 2, 3 and 4, and the first
          // Ethernet element then also gets 4.
          var timeOut = 1U;
          foreach (var onBoardCp in OnBoardCps)
          {
            onBoardCp.UiInterfaceChildSlotNumber = ++timeOut;
          }
          var ethernetComponentElements = virtualComponentElements as VPElementCp[] ?? virtualComponentElements.ToArray();
          if (!ethernetComponentElements.Any()) return;
          ethernetComponentElements.First().UiInterfaceChildSlotNumber = 4;
          break;
        default:
          var interfaceOne1 = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "MPI");
          if (interfaceOne1 != null)
            interfaceOne1.UiInterfaceChildSlotNumber = 2;


          var interfaceTwo1 = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "Profibus");
          if (interfaceTwo1 != null)
            interfaceTwo1.UiInterfaceChildSlotNumber = 3;

          var interfaceThree1 = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "PROFINET");
          if (interfaceThree1 != null)
            interfaceThree1.UiInterfaceChildSlotNumber = 8;

          var interfaceThree2 = OnBoardCps.FirstOrDefault(elem => elem.ItemData.ItemGroup.Value == "EtherCAT");
          if (interfaceThree2 != null)
            interfaceThree2.UiInterfaceChildSlotNumber = 8;

          // In the default layout, the first Ethernet element is shown at 5 and a second at 8, the
          // same number given to PROFINET and EtherCAT.
          var ethernetElements = virtualComponentElements as VPElementCp[] ?? virtualComponentElements.ToArray();
          if (ethernetElements.Any())
          {
            ethernetElements.First().UiInterfaceChildSlotNumber = 5;
            if (ethernetElements.Count() > 1)
            {
              ethernetElements.Skip(1).First().UiInterfaceChildSlotNumber = 8;
            }
          }
          break;
      }
    }

    /// <summary>
    /// Liefert die Elemente der virtuell genutzten Komponente.
    /// </summary>
    /// <returns>Enumerable der Elemente</returns>
    public IEnumerable<VPElementCp> GetVirualEthernetComponentElements()
    {
      // Components not owned by a device have no sibling CPs, so an empty sequence is returned.
      var device = ItemOwner as IVPDevice;

      if (device == null)
        return Enumerable.Empty<VPElementCp>();

      // Only elements of virtual CP components that implement the Ethernet interface are kept.
      // Cast throws when such an element does not derive from VPElementCp. The result reflects the
      // device's contents at the time it is enumerated.
      return device.Components.OfType<VPComponentCp>().Where(cmp => cmp.IsVirtuellComponent)
        .SelectMany(cmp => cmp.Elements).OfType<IVPElementCpEthernet>().Cast<VPElementCp>();
    }

    /// <summary>
    /// Einfügen eines Elements in die Komponente
    /// </summary>
    public IVPElement AddElement(VPItemDataObject element)
    {
      // Default data objects and owners that are not devices are rejected with null, as is a null
      // result from the element factory.
      if (!(element is VPItemDataObjectFactory.VPItemDataObjectFactoryCreator.VPDefaultDataObject) &&
        (ItemOwner is IVPDevice))
      {
        var newElem = VPElementFactory.Instance.CreateElement(this, element, ItemOwner.OwnerProject);
        if (newElem != null)
        {
          // The element is initialised and flagged as new before it joins the sub-items. Its
          // addresses are then appended to the device's images, and only then is the component
          // flagged as changed.
          newElem.Init();
          newElem.SetObjectAsNew();
          SubItems.Add(newElem);
          ((IVPDevice)ItemOwner).AddressManager.AppendToImages(this, newElem);
          this.SetObjectAsChanged();
          return newElem;
        }
      }
      return null;
    }

    /// <summary>
    /// Löschen eines Elements der Komponente
    /// </summary>
    public bool RemoveElement(IVPElement element)
    {
      // Unlike AddElement, this requires the concrete VPDevice type as owner; otherwise nothing is
      // removed and false is returned.
      if (element != null && ItemOwner is VPDevice)
      {
        var cp = element as VPElementCp;
        if (cp != null)
        {
          ((VPDevice)ItemOwner).AddressManager.RemoveAddressesByType(cp, true);
        }

        // The cast throws for an element that is not a VPItem. The result of Remove is ignored, so
        // true is returned even if the element was not a sub-item; its status is still set to
        // Deleted.
        SubItems.Remove((VPItem)element);
        element.ItemData.Status = VPTypes.Enumeration.EVPItemStatus.Deleted;
        element.SetObjectAsDeleted();
        this.SetObjectAsChanged();
        return true;
      }
      return false;
    }

    private sealed class VPCmpCpuCreator : VPComponentFactoryCreator
    {
      public override VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
      {
        if (data == null)
          return null;

        // Null data, or data of any other class or category, yields null.
        if (data.ItemClass.Value == "component" && data.ItemCategory.Value == "componentCPU")
          return new VPComponentCpu(owner, data, ownerProject);

        return null;
      }
    }

  }
}
