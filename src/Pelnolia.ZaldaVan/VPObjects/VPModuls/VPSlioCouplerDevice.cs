/*
 * Represents a SLIO coupler device, built by a nested factory creator from item data whose class
 * is "device" and category "slioDevice". The creator also picks the device's component filter.
 * TestAddItem gates each new component through the base checks, then SLIO category, coupler slot,
 * fieldbus and I/O byte budget checks. Power module range info is refreshed after Init and after
 * each add, remove or move. The range calculator is loaded from ItemData in Init and saved back in
 * ExchangeData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Language;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPSlioCouplerDevice : VPDevice, IVPSlioPowerModuleHandler, IVPCouplerSlioDevice
    {
        /// <summary>
        /// Created lazily on the first TreeItems enumeration if still null, and can also be
        /// replaced through LocalComponents.
        /// </summary>
        private VPCpuLocalComponents _localComponents;
        private readonly VPSlioPowerModuleRangeCalculator _powerModuleRangeCalculator;

        /// <summary>
        /// Returns null for null data or for any class/category pair other than
        /// "device"/"slioDevice".
        /// </summary>
        class VPSlioDeviceCreator : VPItemFactoryCreator
        {
            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                    return null;

                if (data.ItemClass.Value == "device" && data.ItemCategory.Value == "slioDevice")
                {
                    var catalogItem = data.OwnerItem as IVPCatalogItem;
                    var device = new VPSlioCouplerDevice(owner, data, ownerProject);
                    // The filter is chosen in this order: the catalog item id when it is
                    // non-empty, then the EC filter when the name contains "053-1EC00", else the
                    // generic SLIO filter. IsSupportedFieldbusMatches later reads element 0 of
                    // this array.
                    if (catalogItem != null && catalogItem.Id != Guid.Empty)
                        device.ComponentFilter = new[] { catalogItem.Id };
                    else if (data.Name.Contains("053-1EC00"))
                        device.ComponentFilter = new[] { VPCatalogItemFilterIds.FilterSLIOEC };
                    else
                        device.ComponentFilter = new[] { VPCatalogItemFilterIds.FilterSLIO };
                    return device;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns whatever the factory singleton reports for the registration.
        /// </summary>
        public static bool RegisterCreator()
        {
            return VPItemFactory.Instance.RegisterCreator(new VPSlioDeviceCreator());
        }

        /// <summary>
        /// Sets one component structure, the SLIO bus rack type and 64 local modules, and uses one
        /// icon for both the collapsed and expanded states.
        /// </summary>
        protected VPSlioCouplerDevice(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            HardwareStructur.CountOfComponentStructurs = 1;
            ComponentRackType = VPComponentRackType.SLIO_BUS_STRUKTUR;
            CountOfLocalModuls = 64;
            const string imageUrl = "/Pelnolia.Icons;component/Basic/CouplerSlio_16.png";
            ItemUI.ExpandedImageSource = imageUrl;
            ItemUI.ImageSource = imageUrl;
            _powerModuleRangeCalculator = new VPSlioPowerModuleRangeCalculator(10);
        }

        public override void Init()
        {
            base.Init();

            // Loads calculator state from ItemData after base initialization, then refreshes the
            // range info so it reflects the loaded state.
            PowerModuleRangeCalculator.Load(ItemData);
            this.UpdatePowerModuleRangeInfo();
        }

        public override bool TestAddItem(IVPItemDataObject data, int modulNumber, int rackNumber = 0)
        {
            // The && chain short-circuits, so IsInIoByteRange and its warning dialog run only when
            // every earlier check has passed.
            return base.TestAddItem(data, modulNumber, rackNumber) && IsSlioComponent(data) && IsCouplerInSlotZero(data, modulNumber) &&
                   IsSupportedFieldbusMatches(data) && IsInIoByteRange(data);
        }

        protected override bool CheckIfMaxParameterBytesExceeded(VPComponent newCmp)
        {
            // Non-I/O components return true at once. When no SLIO coupler is present, the result
            // is false.
            if (!(newCmp is VPComponentIo))
                return true;
            var couplerSlio = Components.OfType<VPComponentSlioCoupler>().FirstOrDefault();
            if (couplerSlio != null)
            {
                int parameterByteRange = couplerSlio.ParameterByteRange;
                List<VPComponentIo> list = Components.OfType<VPComponentIo>().ToList();
                // Sums over the I/O components currently in Components. Entries without a
                // parameter element or configuration add nothing. For example, first-group lengths
                // 4 and 6 give 10.
                int parameterByteSize = list.Where(cmp => cmp.ElemParameter != null && cmp.ElemParameter.ParameterConfiguration != null)
                    .Sum(componentIo => componentIo.ElemParameter.ParameterConfiguration.GetParameterLengthFirsGroup());

                // Only a sum strictly above the coupler's range shows the warning and returns
                // true; an equal sum passes.
                if (parameterByteSize > parameterByteRange)
                {
                    VPDialogProviderFactory.ShowSystemErrorDialog(new ZaldaVanException(this, "CheckIfMaxParameterBytesExceeded", ZaldaVanLanguageManager.Instance.GetText(5000097, "@Überschreitungen der Parameter Byte Begrenzungen.")) { Type = EVPErrorTypes.Warning });
                    return true;
                }
            }

            return false;
        }

        private static bool IsSlioComponent(IVPItemDataObject data)
        {
            // Both the class "component" and the category "componentSLIO" must match.
            if (data.ItemClass.Value != "component" || data.ItemCategory.Value != "componentSLIO")
                return false;
            return true;
        }

        private static bool IsCouplerInSlotZero(IVPItemDataObject data, int modulNumber)
        {
            // Only the coupler type is tied to module 0; every other item type passes for any
            // slot.
            if (data.ItemType.Value == "componentCoupler" && modulNumber != 0)
                return false;
            return true;
        }

        private bool IsSupportedFieldbusMatches(IVPItemDataObject data)
        {
            // A missing or empty supportedFieldBus value rejects the item. With the EC filter the
            // value must contain "EC"; otherwise it must contain "PB" or "PN".
            string attributeValue = data.Definitions.GetValue("supportedFieldBus", "value");
            if (!string.IsNullOrEmpty(attributeValue))
            {
                if (VPCatalogItemFilterIds.FilterSLIOEC == ComponentFilter[0])
                    return attributeValue.Contains("EC");
                return (attributeValue.Contains("PB") || attributeValue.Contains("PN"));
            }

            return false;
        }

        private bool IsInIoByteRange(IVPItemDataObject data)
        {
            VPComponentSlioCoupler couplerDevice = Components.OfType<VPComponentSlioCoupler>().FirstOrDefault();
            if (couplerDevice != null)
            {
                // Current input and output totals come from the bus components already placed; the
                // new item's bytes are added before comparing.
                int ioByteRangeInput = Components.OfType<VPBusComponent>().Sum(busCmp => busCmp.ByteSizeInput);
                int ioByteRangeOutput = Components.OfType<VPBusComponent>().Sum(busCmp => busCmp.ByteSizeOutput);
                int bitSizeInput = data.Definitions.GetValue<int>("bitSizeInput", "value");
                // Bits are rounded up to whole bytes: 12 bits give 1 + 1 = 2 bytes, and 16 bits
                // give exactly 2.
                int byteSizeInput = ((bitSizeInput/8) + ((bitSizeInput%8) == 0 ? 0 : 1));
                int bitSizeOutput = data.Definitions.GetValue<int>("bitSizeOutput", "value");
                int byteSizeOutput = ((bitSizeOutput/8) + ((bitSizeOutput%8) == 0 ? 0 : 1));
                // Input and output are each checked against the same IoByteRange. With a range of
                // 244 and 240 input bytes used, a 4-byte input fits but a 5-byte one fails.
                bool isOk = ((ioByteRangeInput + byteSizeInput) <= couplerDevice.IoByteRange) && ((ioByteRangeOutput + byteSizeOutput) <= couplerDevice.IoByteRange);
                if (!isOk)
                    VPDialogProviderFactory.ShowSystemErrorDialog(new ZaldaVanException(this, "IsInIoByteRange", ZaldaVanLanguageManager.Instance.GetText(5000096, "@Exceeding the I/O byte boundaries.")) { Type = EVPErrorTypes.Warning });
                return isOk;
            }

            // Without a SLIO coupler there is no byte budget, so the check passes.
            return true;
        }

        public override VPCommands Commands
        {
            get
            {
                VPCommands commands = base.Commands;
                if (commands.Any())
                {
                    // Sets the icon of the "busPropertiesSlave" command from ShortInfo on each
                    // read. Other ShortInfo values leave the icon as base set it.
                    VPCommand busPropertyCommand = (commands.FirstOrDefault(c => c.Parameter == "busPropertiesSlave"));
                    if (busPropertyCommand != null)
                    {
                        if (ShortInfo == "053-1PN00")
                            busPropertyCommand.ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/PnConfiguration_16.png";
                        else if (ShortInfo == "053-1DP00")
                            busPropertyCommand.ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/DpConfiguration_16.png";
                        else if (ShortInfo == "053-1EC00")
                            busPropertyCommand.ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/EcConfiguration_16.png";
                    }
                }
                return commands;
            }
        }

        public override IEnumerable<object> TreeItems
        {
            get
            {
                // Yields the tree node of each command flagged IsItemTree first, then the local
                // components node last.
                foreach (VPCommand cmd in Commands)
                {
                    if (cmd.ItemUI.IsItemTree)
                        yield return cmd.ItemUI.ItemTree;
                }

                if (_localComponents == null)
                    _localComponents = new VPCpuLocalComponents(this) { OwnerDevice = this };

                yield return _localComponents.ItemUI.ItemTree;
            }
        }

        /// <summary>
        /// Used only in the debug line; it is pre-incremented, so the first change logs 1.
        /// </summary>
        private uint _propChangedCount;
        public override void OnPropertyChanged(string propertyName)
        {
            var isStateChange = IsStateOnAddToProject;
            VPDebugProvider.WriteLine($"Device Property Change: {++_propChangedCount} -- {propertyName} , IsStateOnAddToProject: {IsStateOnAddToProject}", null);
            base.OnPropertyChanged(propertyName);
        }

        
        public VPSlioPowerModuleRangeCalculator PowerModuleRangeCalculator
        {
            get { return _powerModuleRangeCalculator; }
        }

        public VPCpuLocalComponents LocalComponents
        {
            get { return _localComponents; }
            set { _localComponents = value; }
        }

        public override VPComponent AddComponent(IVPItemDataObject data, int modulNumber, int rackNumber = 0, bool automaticImComplete = true)
        {
            // Range info is refreshed after the base call whatever it returns.
            var result = base.AddComponent(data, modulNumber, rackNumber, automaticImComplete);
            this.UpdatePowerModuleRangeInfo();
            return result;
        }

        public override bool RemoveComponent(VPComponent component, bool automaticImComplete = true, bool withQuestion = true)
        {
            bool result = base.RemoveComponent(component, automaticImComplete, withQuestion);
            this.UpdatePowerModuleRangeInfo();
            return result;
        }

        public override void MoveComponent(VPComponent component, int toSlotNumber, int toRackNumber = 0)
        {
            // Refreshes range info after the base move, since a component's slot has changed.
            base.MoveComponent(component, toSlotNumber, toRackNumber);
            this.UpdatePowerModuleRangeInfo();
        }

        protected override bool ExchangeData()
        {
            bool result = base.ExchangeData();
            // Saves calculator state into ItemData after the base exchange, and returns the base
            // result unchanged.
            PowerModuleRangeCalculator.Save(ItemData);
            return result;
        }
    }
}
