using System;
using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement;
using CatalogFilters = Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
  /// <summary>
  /// Defines the <see cref="VP200VCouplerDevice" />
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VP200VCouplerDevice : VPDevice
  {
    /// <summary>
    /// Defines the _localComponents
    /// </summary>
    private VPCpuLocalComponents _localComponents;

    /// <summary>
    /// Defines the _powerModuleRangeCalculator
    /// </summary>
    private readonly VPSlioPowerModuleRangeCalculator _powerModuleRangeCalculator;

    /// <summary>
    /// captures how many times a property has been changed in this class, for debugging purposes
    /// </summary>
    private uint _propChangedCount = 0;

    /// <summary>
    /// The RegisterCreator
    /// </summary>
    /// <returns>The <see cref="bool"/></returns>
    public new static bool RegisterCreator()
    {
      return VPItemFactory.Instance.RegisterCreator(new VP200VCouplerDeviceCreator());
    }

    /// <summary>
    /// Gets or sets the LocalComponents
    /// </summary>
    public VPCpuLocalComponents LocalComponents { get => _localComponents; set => _localComponents = value; }

    /// <summary>
    /// Gets the TreeItems
    /// </summary>
    public override IEnumerable<object> TreeItems
    {
      get
      {
        foreach (VPCommand comm in Commands)
        {
          if (comm.ItemUI.IsItemTree)
          {
            yield return comm.ItemUI.ItemTree;
          }
        }

        // _localComponents is created the first time enumeration reaches this point, so the tree
        // always ends with the local-components node. A LocalComponents value assigned earlier is
        // reused.
        if (_localComponents == null)
        {
          _localComponents = new VPCpuLocalComponents(this)
          {
            OwnerDevice = this
          };
        }
        yield return _localComponents.ItemUI.ItemTree;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VP200VCouplerDevice"/> class.
    /// </summary>
    /// <param name="owner">The owner<see cref="IVPItemOwner"/></param>
    /// <param name="data">The data<see cref="IVPItemDataObject"/></param>
    /// <param name="ownerProject">The ownerProject<see cref="IVPProject"/></param>
    protected VP200VCouplerDevice(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
      : base(owner, data, ownerProject)
    {
      // The 200V coupler uses a single component structure. CountOfLocalModuls comes from
      // maxNumberPeripheryModules in the catalog definitions.
      HardwareStructur.CountOfComponentStructurs = 1;
      ComponentRackType = VPComponentRackType.VBUS_200V_STRUCTUR;
      CountOfLocalModuls = data.Definitions.GetValue<int>("maxNumberPeripheryModules", "value");
      var image = "/Pelnolia.Icons;component/Basic/200V/CouplerDevice200V_16.png";
      ItemUI.ExpandedImageSource = image;
      ItemUI.ImageSource = image;

      _powerModuleRangeCalculator = new VPSlioPowerModuleRangeCalculator(10);
    }

    /// <summary>
    /// overriden to add additional restrictions
    /// </summary>
    /// <param name="data"></param>
    /// <param name="modulNumber"></param>
    /// <param name="rackNumber"></param>
    /// <returns></returns>
    public override bool TestAddItem(IVPItemDataObject data, int modulNumber, int rackNumber = 0)
    {
      // The checks run left to right and stop at the first failure, so at most one warning dialog
      // appears. The I/O byte check runs before the analog module count, and neither runs when the
      // base test fails or the category is not component200V.
      bool testResult = base.TestAddItem(data, modulNumber, rackNumber);

      return testResult && data.ItemCategory.Value == "component200V"
             && IsInIoByteRange(data) && IsModuleAddable(data);
    }

    /// <summary>
    /// Defines the <see cref="VP200VCouplerDeviceCreator" />
    /// </summary>
    ///
    private class VP200VCouplerDeviceCreator : VPItemFactoryCreator
    {
      /// <summary>
      /// The Create
      /// </summary>
      /// <param name="owner">The owner<see cref="IVPItemOwner"/></param>
      /// <param name="data">The data<see cref="IVPItemDataObject"/></param>
      /// <param name="ownerProject">The ownerProject<see cref="IVPProject"/></param>
      /// <returns>The <see cref="VPItem"/></returns>
      public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
      {
        if (data == null)
        {
          return null;
        }
        // Only data with class device, category couplerDevice and type coupler200Device produces
        // this device. Any other data, and null data, yields null.
        if (data.ItemClass.Value == "device" && data.ItemCategory.Value == "couplerDevice" && data.ItemType.Value == "coupler200Device")
        {
          var item = data.OwnerItem as IVPCatalogItem;
          var res = new VP200VCouplerDevice(owner, data, ownerProject);
          // The catalog item id is used as the filter when available, and otherwise the generic
          // 200V filter.
          if (item != null && item.Id != Guid.Empty)
          {
            res.ComponentFilter = new[] { item.Id };
          }
          else
          {
            res.ComponentFilter = new[] { CatalogFilters.VPCatalogItemFilterIds.Filter200 };
          }
          return res;
        }
        return null;
      }
    }

    /// <summary>
    /// Checks if maximum ParameterBytes are exceeded
    /// </summary>
    /// <param name="newCmp"></param>
    /// <returns>returns true by default, to make sure nothing breaks while executed</returns>
    protected override bool CheckIfMaxParameterBytesExceeded(VPComponent newCmp)
    {
      // Non-I/O components return true without any check.
      if (!(newCmp is VPComponentIo))
      {
        return true;
      }

      // This sums the first-group parameter lengths of all I/O components in Components that have
      // a parameter configuration. It returns true with a warning when the sum exceeds
      // ParameterByteRange, and false when within range or when no coupler is present.
      var coupler = Components.OfType<VPComponent200VCoupler>().FirstOrDefault();
      if (coupler != null)
      {
        var maxParameterBytes = coupler.ParameterByteRange;

        var components = Components.OfType<VPComponentIo>().ToList();
        var currentByteSize = components
                              .Where(cmp => cmp.ElemParameter != null && cmp.ElemParameter.ParameterConfiguration != null)
                              .Sum((componentIo) => componentIo.ElemParameter.ParameterConfiguration.GetParameterLengthFirsGroup());

        if (currentByteSize > maxParameterBytes)
        {
          VPDialogProviderFactory.ShowSystemErrorDialog(new ZaldaVanException(this, "CheckIfMaxParameterBytesExceeded", ZaldaVanLanguageManager.Instance.GetText(5000097, "@Überschreitungen der Parameter Byte Begrenzungen.")) { Type = EVPErrorTypes.Warning });
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Determines whether the new given component is still addable, based on the maximum bytes of I/O data
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool IsInIoByteRange(IVPItemDataObject data)
    {
      // Without a coupler component, every module passes.
      var coupler = Components.OfType<VPComponent200VCoupler>().FirstOrDefault();
      if (coupler != null)
      {
        var currentByteSizeLogicalInput = Components.OfType<VPBusComponent>().Sum(busCmp => busCmp.ByteSizeInput);
        var currentByteSizeLogicalOutput = Components.OfType<VPBusComponent>().Sum(busCmp => busCmp.ByteSizeOutput);


        // Bits round up to whole bytes: 12 bits gives 12 / 8 = 1 plus 1 for the remainder of 4, so
        // 2 bytes, while 16 bits gives exactly 2. The rounded input size is held in logicalOutput
        // and checked against the input total, and the rounded output size in logicalInput against
        // the output total.
        var bitSizeInput = data.Definitions.GetValue<int>("bitSizeInput", "value");
        var byteSizeInput = bitSizeInput / 8;
        var byteModuloRestInput = bitSizeInput % 8 == 0 ? 0 : 1;
        var logicalOutput = byteSizeInput + byteModuloRestInput;

        var bitSizeOutput = data.Definitions.GetValue<int>("bitSizeOutput", "value");
        var byteSizeOutput = bitSizeOutput / 8;
        var byteModuloRestOutput = bitSizeOutput % 8 == 0 ? 0 : 1;
        var logicalInput = byteSizeOutput + byteModuloRestOutput;

        // Both directions are checked against the same IoByteRange, and a total equal to the limit
        // is still allowed.
        var isInByteRange = currentByteSizeLogicalInput + logicalOutput <= coupler.IoByteRange
                         && currentByteSizeLogicalOutput + logicalInput <= coupler.IoByteRange;

        if (!isInByteRange)
        {
          VPDialogProviderFactory.ShowSystemErrorDialog(new ZaldaVanException(this, "IsInIoByteRange", ZaldaVanLanguageManager.Instance.GetText(5000096, "@Exceeding the I/O byte boundaries.")) { Type = EVPErrorTypes.Warning });
        }

        return isInByteRange;
      }

      return true;
    }

    /// <summary>
    /// Determines whether the new given component is still addable, based on the maximum of analog modules
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool IsModuleAddable(IVPItemDataObject data)
    {
      //needs to be defined inline to have a short access to the data object.
      // ReSharper disable once ConvertToLocalFunction
      Func<IVPItemDataObject, bool> checkAnalogModuleFunc = new Func<IVPItemDataObject, bool>(
        (itemDataObject) =>
        {
          return itemDataObject.ItemType.Value == "componentAI"
                 || itemDataObject.ItemType.Value == "componentAO"
                 || itemDataObject.ItemType.Value == "componentAIO";
        });


      var isAddable = true;
      var coupler = Components.OfType<VPComponent200VCoupler>().FirstOrDefault();
      // Only the analog types componentAI, componentAO and componentAIO are limited, and other
      // modules always pass.
      if (coupler != null && checkAnalogModuleFunc.Invoke(data))
      {
        var maxModules = coupler.MaxNumberAnalogModules;
        // The comparison is strict: with MaxNumberAnalogModules at 4, a new analog module is
        // accepted while at most 3 are present.
        isAddable = maxModules > Components.Count(c => checkAnalogModuleFunc.Invoke(c.ItemData));

        if (!isAddable)
        {
          VPDialogProviderFactory.ShowSystemErrorDialog(new ZaldaVanException(this, "IsModuleAddable", string.Format(ZaldaVanLanguageManager.Instance.GetText(5000098, "@Maxmimun number of analog modules ({0}) already added to this device."), maxModules)) { Type = EVPErrorTypes.Warning });
        }
      }

      return isAddable;
    }

    /// <summary>
    /// Gets the item menu to open the dialog for changing the upper limit of data
    /// </summary>
    public override VPCommands Commands
    {
      get
      {
        var comms = base.Commands;
        // The icon is chosen from ShortInfo on every read of Commands. Other ShortInfo values keep
        // the existing icon.
        if (comms.Any())
        {
          var cmd = comms.FirstOrDefault(c => c.Parameter == "busPropertiesSlave");
          if (cmd != null)
          {
            if (ShortInfo == "053-1PN00")
            {
              cmd.ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/PnConfiguration_16.png";
            }
            else if (ShortInfo == "053-1DP00")
            {
              cmd.ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/DpConfiguration_16.png";
            }
            else if (ShortInfo == "053-1EC00")
            {
              cmd.ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/EcConfiguration_16.png";
            }
          }
        }
        return comms;
      }
    }


    public override void OnPropertyChanged(string propertyName)
    {
      var isStateOnAddToProject = this.IsStateOnAddToProject;
      // The prefix increment makes the first logged change show 1. The counter is a uint and wraps
      // to 0 after its maximum.
      VPDebugProvider.WriteLine($"Device Property Change: {++_propChangedCount} -- {propertyName} , IsStateOnAddToProject: {isStateOnAddToProject}", null);
      base.OnPropertyChanged(propertyName);
    }

    public override VPComponent AddComponent(IVPItemDataObject data, int modulNumber, int rackNumber = 0,
      bool automaticImComplete = true)
    {
      var returndata = base.AddComponent(data, modulNumber, rackNumber, automaticImComplete);
      
      return returndata;
    }

    public override bool RemoveComponent(VPComponent component, bool automaticImComplete = true, bool withQuestion = true)
    {
      var data = base.RemoveComponent(component, automaticImComplete, withQuestion);
      

      return data;
    }
  }
}
