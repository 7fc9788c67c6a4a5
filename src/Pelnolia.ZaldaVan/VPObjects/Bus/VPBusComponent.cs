/*
 * Turns one bus component's item data into runtime properties and keeps them in step with that
 * data. The constructor registers the component's commands with the shared command manager, sets
 * defaults, then calls Load. Load reads definitions and configurations into bus type, component
 * type, bit and byte sizes, addresses, alarm and TPA settings, flags and type codes. ExchangeData
 * writes rack, slot, addresses, alarm OB and TPA number back to the configurations, and copy (and
 * so cut) calls it before the clipboard takes the component. The command handlers decide which
 * commands are enabled, run cut, copy and delete here, and pass any other command to the event
 * manager; OnDispose unregisters what the constructor registered.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// The base class for all bus components.
    /// </summary>
    [ComVisible(false)]
    public class VPBusComponent : VPComponent, IVPBusComponent, IVPCommandExecuter
    {
        #region Fields

        /// <summary>
        /// Load fills this from the "inputStartAddress" configuration, or sets 0 when that value
        /// does not parse; ExchangeData writes it back as UInt32.
        /// </summary>
        private int _inputStartAdress;
        private int _outputStartAdress;
        /// <summary>
        /// Load clamps a negative value to 0 both before and after reading the configuration, and
        /// replaces the value only when "diagnosticAddress" parses.
        /// </summary>
        private int _diagnosticAddress;
        /// <summary>
        /// Load does not read the two virtual DPR fields and ExchangeData does not write them, so
        /// they hold only what is assigned through their properties.
        /// </summary>
        private int _virtuellDprOutputStartAddress;
        private int _virtuellDprInputStartAddress;

        /// <summary>
        /// Load gives this a default of 40, which a parsable "alarmOb" configuration replaces.
        /// </summary>
        private int _alarmingOb;
        /// <summary>
        /// The constructor zeroes this, and Load replaces it only when "tpaNumber" parses as a
        /// byte; text outside 0..255 leaves the current value in place.
        /// </summary>
        private byte _tpaNumber;
        #endregion

        #region Properties

        /// <summary>
        /// Starts as null and is filled on the first read of Commands, then reused for every later
        /// read.
        /// </summary>
        VPCommands _commands;

        /// <summary>
        /// gets or sets the VarClass
        /// </summary>
        public int VarClass { get; set; }

        /// <summary>
        /// gets or sets the ByteSizeInput
        /// </summary>
        public int ByteSizeInput { get; set; }

        /// <summary>
        /// gets or sets the BitSizeInput
        /// </summary>
        public int BitSizeInput { get; set; }

        /// <summary>
        /// gets or sets the ByteSizeOutput
        /// </summary>
        public int ByteSizeOutput { get; set; }

        /// <summary>
        /// gets or sets the BitSizeOutput
        /// </summary>
        public int BitSizeOutput { get; set; }

        /// <summary>
        /// gets or sets the ByteSizeChannel
        /// </summary>
        public int ByteSizeChannel { get; set; }

        /// <summary>
        /// gets or sets the BitSizeChannel
        /// </summary>
        public int BitSizeChannel { get; set; }

        /// <summary>
        /// gets or sets the ChannelCount
        /// </summary>
        public int ChannelCount { get; set; }

        /// <summary>
        /// gets or sets the ChannelCountInput
        /// </summary>
        public int ChannelCountInput { get; set; }

        /// <summary>
        /// gets or sets the ChannelCountOutput
        /// </summary>
        public int ChannelCountOutput { get; set; }

        /// <summary>
        /// gets or sets the BusComponentType
        /// </summary>
        public EVPBusComponentType BusComponentType { get; set; }

        /// <summary>
        /// gets or sets the BusType
        /// </summary>
        public EVPBusType BusType { get; set; }

        /// <summary>
        /// Load reads this from the "s7TypeCode" definition; it stays 0 when that definition is
        /// missing or does not parse.
        /// </summary>
        public int S7TypeCode { get; set; }

        /// <summary>
        /// gets the InputStartAdress
        /// </summary>
        public int InputStartAdress
        {
            get { return _inputStartAdress; }
            set
            {
                // Assigning the same value does nothing, so reloading or rebinding an unchanged
                // address neither marks the object changed nor raises a notification.
                if (_inputStartAdress != value)
                {
                    // InputEndAdress is derived from this value: a start of 100 with ByteSizeInput
                    // 4 gives 103, and with ByteSizeInput 0 the end is 99, one below the start.
                    _inputStartAdress = value;
                    // The object is marked changed before listeners are notified, so a handler
                    // that reacts to the event already sees it flagged.
                    this.SetObjectAsChanged();
                    this.RaisePropertyChanged(p => p.InputStartAdress);
                }
            }
        }

        /// <summary>
        /// gets the calculated InputEndAdress
        /// </summary>
        public int InputEndAdress { get { return InputStartAdress + ByteSizeInput - 1; } }

        /// <summary>
        /// gets the OutputStartAdress
        /// </summary>
        public int OutputStartAdress
        {
            get { return _outputStartAdress; }
            set
            {
                // Same-value assignments are ignored, as for the input address.
                if (_outputStartAdress != value)
                {
                    // OutputEndAdress follows from this value: a start of 256 with ByteSizeOutput
                    // 2 gives 257.
                    _outputStartAdress = value;
                    this.SetObjectAsChanged();
                    this.RaisePropertyChanged(p => p.OutputStartAdress);
                }
            }
        }

        /// <summary>
        /// gets the calculated OutputEndAdress
        /// </summary>
        public int OutputEndAdress { get { return OutputStartAdress + ByteSizeOutput - 1; } }

        /// <summary>
        /// gets the DiagnosticAddress
        /// </summary>
        public int DiagnosticAddress
        {
            get { return _diagnosticAddress; }
            set
            {
                // Only a real change marks the object changed and notifies. This setter does not
                // clamp negative values; only Load does.
                if (_diagnosticAddress != value)
                {
                    _diagnosticAddress = value;
                    this.SetObjectAsChanged();
                    this.RaisePropertyChanged(p => p.DiagnosticAddress);
                }
            }
        }

        /// <summary>
        /// gets or sets the IsDiagnosticAddress
        /// </summary>
        public bool IsDiagnosticAddress { get; set; }

        /// <summary>
        /// gets or sets the VBusTypeCode
        /// </summary>
        public int VBusTypeCode { get; set; }

        /// <summary>
        /// gets or sets the VBusSizeIdentifier
        /// </summary>
        public int VBusSizeIdentifier { get; set; }

        /// <summary>
        /// Unlike the other address setters, this one raises PropertyChanged but does not call
        /// SetObjectAsChanged, so changing it does not flag the object as modified.
        /// </summary>
        public int VirtuellDprOutputStartAddress
        {
            get { return _virtuellDprOutputStartAddress; }
            set
            {
                if (_virtuellDprOutputStartAddress != value)
                {
                    _virtuellDprOutputStartAddress = value;
                    this.RaisePropertyChanged(p => p.VirtuellDprOutputStartAddress);
                }
            }
        }

        /// <summary>
        /// Like the output variant, this notifies listeners without marking the object changed.
        /// </summary>
        public int VirtuellDprInputStartAddress
        {
            get { return _virtuellDprInputStartAddress; }
            set
            {
                if (_virtuellDprInputStartAddress != value)
                {
                    _virtuellDprInputStartAddress = value;
                    this.RaisePropertyChanged(p => p.VirtuellDprInputStartAddress);
                }
            }
        }

        /// <summary>
        /// gets or sets the IsVirtuellComponent.
        /// </summary>
        public bool IsVirtuellComponent { get; set; }

        /// <summary>
        /// gets the IsEmpty.
        /// </summary>
        public virtual bool IsEmpty { get { return false; } }

        /// <summary>
        /// gets the IsMultiSlotExtension.
        /// </summary>
        public virtual bool IsMultiSlotExtension { get { return false; } }

        /// <summary>
        /// gets or sets the SupportedAlarming.
        /// </summary>
        public bool SupportedAlarming { get; set; }

        /// <summary>
        /// gets or sets the AlarmingOb.
        /// </summary>
        public int AlarmingOb
        {
            get { return _alarmingOb; }
            set
            {
                // An actual change marks the object changed and notifies; ExchangeData later
                // stores the value under "alarmOb".
                if (_alarmingOb != value)
                {
                    _alarmingOb = value;
                    this.SetObjectAsChanged();
                    this.RaisePropertyChanged(p => p.AlarmingOb);
                }
            }
        }

        /// <summary>
        /// gets or sets the TpaNumber
        /// </summary>
        public byte TpaNumber
        {
            get { return _tpaNumber; }
            set
            {
                // An actual change marks the object changed and notifies; ExchangeData later
                // stores the value under "tpaNumber".
                if (_tpaNumber != value)
                {
                    _tpaNumber = value;
                    this.SetObjectAsChanged();
                    this.RaisePropertyChanged(p => p.TpaNumber);
                }
            }
        }

        /// <summary>
        /// gets the SupportTpa.
        /// </summary>
        public bool SupportTpa
        {
            // Computed on every read from the owning device and its main CPU; nothing is cached,
            // so the result follows later changes to the CPU's settings.
            get
            {
                // When the owner is not an IVPDevice this is null, neither check below matches,
                // and the getter falls through to false.
                var owner = ItemOwner as IVPDevice;
                // Components on a coupler SLIO device never support TPA.
                if (owner is IVPCouplerSlioDevice) return false;

                var icpu = owner as IVPCpuSlioDevice;
                if (icpu != null)
                {
                    // The owner must also be the concrete VPCpuSlioDevice and must have a MainPlc;
                    // otherwise the answer is false.
                    var cpucontainer = icpu as VPCpuSlioDevice; 
                    if (cpucontainer == null || cpucontainer.MainPlc == null) return false;

                    var baseCpuComponent = cpucontainer.MainPlc as VPComponentCpuMaster;
                    if (baseCpuComponent == null) return false;

                    // The main CPU component itself is excluded, so only the other components on
                    // that device can report TPA support.
                    if (baseCpuComponent == this) return false;

                    // All three conditions must hold: CpuParameterClass above 20, Ob61Settings
                    // present, and at least one master element whose FieldbusConfiguration is
                    // present and supports synchronization. An empty MasterElements makes Any
                    // false.
                    var res =
                        baseCpuComponent.CpuParameterClass > 20 && // VP155B(20)はサポートしない。>はサポートする。
                        baseCpuComponent.Ob61Settings != null && // SLIO-CPUはOB61をサポートしない。
                        baseCpuComponent.MasterElements.Select(
                            me => me.FieldbusConfiguration).Any(
                                fConf => fConf != null && fConf.SupportedSynchronizeWithOb6X
                            ); // CP343-1-ERC, CP342-5-Esiはサポートしない。

                    return res;
                }
                // Owners that are not CPU SLIO devices give false.
                return false;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of VPBusComponent.
        /// </summary>
        /// <param name="owner">the IVPItemOwner.</param>
        /// <param name="data">the IVPItemDataObject.</param>
        /// <param name="ownerProject">the Project.</param>
        protected VPBusComponent(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // Commands are registered before Load runs, and OnDispose removes them with
            // UnregisterCommands.
            VPManagement.VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this, null);
            IsVirtuellComponent = false;
            BusComponentType = EVPBusComponentType.Unknown;
            BusType = EVPBusType.Unknown;
            _tpaNumber = 0;
            // Load runs last, so the category and item type in the item data replace the Unknown
            // defaults set just above.
            Load();
        }

        #endregion

        /// <summary>
        /// Unregistering before the base disposal keeps the command manager from holding a
        /// reference to a disposed component.
        /// </summary>
        protected override void OnDispose()
        {
            VPManagement.VPBindingManager.Instance.ModelViewManager.CommandManager.
                UnregisterCommands(this);
            base.OnDispose();
        }

        #region Load Data All Bus Components
        /// <summary>
        /// Loads all needed data.
        /// </summary>
        private void Load()
        {
            // The sizes start at zero, so any size a definition does not supply stays 0.
            // ChannelCountInput, ChannelCountOutput and the channel sizes are not reset here.
            ByteSizeInput = ByteSizeOutput = BitSizeInput = BitSizeOutput = 0;
            ChannelCount = 0;
            // Guards against a negative value left in the field before the configuration is read.
            if (_diagnosticAddress < 0)
            {
                _diagnosticAddress = 0;
            }

            SupportedAlarming = false;
            _alarmingOb = 40;

			// The category alone fixes BusType: "component300V" and "component200V" give Vbus,
			// "componentSLIO" gives Sliobus, and anything else gives Unknown. The size derivation
			// below depends on the result.
			switch (ItemData.ItemCategory.Value)
			{
				case "component300V":
				case "component200V":
					BusType = EVPBusType.Vbus;
					break;
				case "componentSLIO":
					BusType = EVPBusType.Sliobus;
					break;
				default:
					BusType = EVPBusType.Unknown;
					break;
			}
			String itemType;
            int tempint;
            // For GSD, ESI and GSDML modules the effective type comes from the "gsdModuleType"
            // definition. Every other item uses its own item type directly.
            if (ItemData.ItemType.Value != "moduleGsd" &&
				ItemData.ItemType.Value != "moduleEsi" &&
				ItemData.ItemType.Value != "moduleGsdml") itemType = ItemData.ItemType.Value;
            else itemType = ItemData.Definitions.GetValue("gsdModuleType", "value");

			// Only the integer 1 sets the flag. Any other integer clears it, and text that does
			// not parse leaves it unchanged.
			if (int.TryParse(ItemData.Definitions.GetValue("isDiagnosticAddress", "value"), out tempint))
			{
				if (tempint == 1) IsDiagnosticAddress = true;
				else IsDiagnosticAddress = false;
			}

			// Each case sets BusComponentType and reads raw per-channel bit or byte sizes from the
			// definitions; the generic derivation after the switch turns bits into bytes.
			switch (itemType)
            {
                case "componentDI":
                    BusComponentType = EVPBusComponentType.VBusDigitalInputComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("varClass", "value"), out tempint))
                    {
                        VarClass = tempint;
                    }
                    // Digital input components read an output bit size only in the SLIO category.
                    if (ItemData.ItemCategory.Value == "componentSLIO" &&
                        int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    break;
                case "componentDO":
                    BusComponentType = EVPBusComponentType.VBusDigitalOutputComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("varClass", "value"), out tempint))
                    {
                        VarClass = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    break;
                // The component type depends on the input size just read: a BitSizeInput of 0
                // gives VBusEtherDrive, and any other value gives VBusEtherDriveF.
                case "optionModuleEtherCAT":
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    BusComponentType =
                        BitSizeInput == 0 ? EVPBusComponentType.VBusEtherDrive : EVPBusComponentType.VBusEtherDriveF;
                    break;
                case "optionModuleIo":
                case "optionModuleAxis":
                case "componentDIO":
                case "componentCP342S":
                    BusComponentType = EVPBusComponentType.VBusDigitalInOutComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("varClass", "value"), out tempint))
                    {
                        VarClass = tempint;
                    }
                    break;
                // Analog inputs read byte sizes directly. For 300V and 200V the derivation below
                // skips this type, so these byte sizes remain; for SLIO the derivation still runs
                // and replaces ByteSizeInput whenever BitSizeInput is positive.
                case "componentAI":
                    BusComponentType = EVPBusComponentType.VBusAnalogInputComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("channelCount", "value"), out tempint))
                    {
                        ChannelCount = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("byteSizeChannel", "value"), out tempint))
                    {
                        ByteSizeChannel = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("byteSizeInput", "value"), out tempint))
                    {
                        ByteSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeChannel", "value"), out tempint))
                    {
                        BitSizeChannel = tempint;
                    }
                    break;
                case "componentAO":
                    BusComponentType = EVPBusComponentType.VBusAnalogOutputComponent; 
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("channelCount", "value"), out tempint))
                    {
                        ChannelCount = tempint;
                    }
                    // The output byte size is read only for the 300V and 200V categories; SLIO
                    // reads only the channel byte size, and other categories read neither.
                    if (ItemData.ItemCategory.Value == "component300V" || ItemData.ItemCategory.Value == "component200V")
                    {
                        if (int.TryParse(ItemData.Definitions.GetValue("byteSizeOutput", "value"), out tempint))
                        {
                            ByteSizeOutput = tempint;
                        }
                        if (int.TryParse(ItemData.Definitions.GetValue("byteSizeChannel", "value"), out tempint))
                        {
                            ByteSizeChannel = tempint;
                        }
                    }
                    else if (ItemData.ItemCategory.Value == "componentSLIO")
                    {
                        if (int.TryParse(ItemData.Definitions.GetValue("byteSizeChannel", "value"), out tempint))
                        {
                            ByteSizeChannel = tempint;
                        }
                    }
                    break;
                case "componentAIO":
                    BusComponentType = EVPBusComponentType.VBusAnalogInOutComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("channelCountInput", "value"), out tempint))
                    {
                        ChannelCountInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("channelCountOutput", "value"), out tempint))
                    {
                        ChannelCountOutput = tempint;
                    }
                    // For analog in/out components the explicit byte sizes are read only in the
                    // 300V category; 200V modules get no byte sizes here.
                    if (ItemData.ItemCategory.Value == "component300V")
                    {
                        if (int.TryParse(ItemData.Definitions.GetValue("byteSizeInput", "value"), out tempint))
                        {
                            ByteSizeInput = tempint;
                        }
                        if (int.TryParse(ItemData.Definitions.GetValue("byteSizeOutput", "value"), out tempint))
                        {
                            ByteSizeOutput = tempint;
                        }
                        if (int.TryParse(ItemData.Definitions.GetValue("byteSizeChannel", "value"), out tempint))
                        {
                            ByteSizeChannel = tempint;
                        }
                    }
                    break;
                case "componentCP":
                case "profibusMasterCP":
                    BusComponentType = EVPBusComponentType.VBusCpComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("varClass", "value"), out tempint))
                    {
                        VarClass = tempint;
                    }
                    break;
                case "componentFM":
                    BusComponentType = EVPBusComponentType.VBusFmComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("varClass", "value"), out tempint))
                    {
                        VarClass = tempint;
                    }
                    break;
				// IM components read no sizes, so all of their sizes stay 0.
				case "componentIM":
					BusComponentType = EVPBusComponentType.VBusImComponent;
					break;
				case "componentCP342":
                case "componentCP343":
                    BusComponentType = EVPBusComponentType.VBusInOutComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                        BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
                    break;
                // CPU components read no sizes.
                case "componentCPU300":
                case "componentCPU200":
                    BusComponentType = EVPBusComponentType.VBusCpuComponent;
                    break;
                // Couplers are given the digital input type but still read both an input and an
                // output bit size.
                case "componentCoupler":
                    BusComponentType = EVPBusComponentType.VBusDigitalInputComponent;
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
                    {
                    BitSizeInput = tempint;
                    }
                    if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
                    {
                        BitSizeOutput = tempint;
                    }
					break;
				case "componentGsdml":
					if (int.TryParse(ItemData.Definitions.GetValue("bitSizeInput", "value"), out tempint))
					{
						BitSizeInput = tempint;
					}
					if (int.TryParse(ItemData.Definitions.GetValue("bitSizeOutput", "value"), out tempint))
					{
						BitSizeOutput = tempint;
					}

					// VBusImInOutComponent needs both directions. A module with only inputs or
					// only outputs is Unknown.
					if (BitSizeInput != 0 && BitSizeOutput != 0)
					{
						BusComponentType = EVPBusComponentType.VBusImInOutComponent;
					}
					else
					{
						BusComponentType = EVPBusComponentType.Unknown;
					}

					break;
				// Unrecognized types are Unknown and keep zero sizes. The derivation below can
				// still apply to them when their bus type is Unknown or SLIO.
				default:
					BusComponentType = EVPBusComponentType.Unknown;
					break;
			}

			// Calculate bitsize and bytesize from channels if present.
			if ((ItemData.ItemCategory.Value == "component300V" || ItemData.ItemCategory.Value == "component200V" || BusType == EVPBusType.Unknown) && BusComponentType != EVPBusComponentType.VBusAnalogInputComponent && BusComponentType != EVPBusComponentType.VBusAnalogInOutComponent || ItemData.ItemCategory.Value == "componentSLIO")
			{
				// The condition above is read as (300V or 200V or Unknown bus, and not an analog
				// input or in/out type) or SLIO, because && binds tighter than ||, so every SLIO
				// component qualifies. For example, BitSizeInput 16 gives ByteSizeInput 2, and
				// with ChannelCount 4 these become 64 bits and 8 bytes.
				if (BitSizeInput > 0)
				{
					if (BitSizeInput >= 8)
					{
						// Integer division rounds down, so 12 bits gives 1 byte, and sizes below 8
						// bits are raised to 1 byte by the next check.
						ByteSizeInput = BitSizeInput/8;
					}
					if (BitSizeInput > 0 && BitSizeInput < 8)
					{
						ByteSizeInput = 1;
					}
					// ChannelCount wins whenever it is not zero; ChannelCountInput is used only
					// when ChannelCount is 0 and ChannelCountInput is positive.
					if (ChannelCount != 0)
					{
						BitSizeInput *= ChannelCount;
						ByteSizeInput *= ChannelCount;
					}
					else if (ChannelCountInput > 0)
					{
						BitSizeInput *= ChannelCountInput;
						ByteSizeInput *= ChannelCountInput;
					}
				}
			}
			// For outputs the grouping differs from the input rule: 300V and 200V components other
			// than analog output and in/out qualify, and so does every SLIO component and every
			// component whose bus type is Unknown, whatever its type.
			if ((ItemData.ItemCategory.Value == "component300V" || ItemData.ItemCategory.Value == "component200V") && BusComponentType != EVPBusComponentType.VBusAnalogOutputComponent && BusComponentType != EVPBusComponentType.VBusAnalogInOutComponent || ItemData.ItemCategory.Value == "componentSLIO" || BusType == EVPBusType.Unknown)
			{
				if (BitSizeOutput > 0)
				{
					if (BitSizeOutput >= 8)
					{
						ByteSizeOutput = BitSizeOutput/8;
					}
					if (BitSizeOutput > 0 && BitSizeOutput < 8)
					{
						ByteSizeOutput = 1;
					}
					// As for inputs, ChannelCount takes precedence over ChannelCountOutput. For
					// example, 8 output bits with ChannelCount 2 give 16 bits and 2 bytes.
					if (ChannelCount != 0)
					{
						BitSizeOutput *= ChannelCount;
						ByteSizeOutput *= ChannelCount;
					}
					else if (ChannelCountOutput > 0)
					{
						BitSizeOutput *= ChannelCountOutput;
						ByteSizeOutput *= ChannelCountOutput;
					}
				}
			}

			// The fields are written directly, so loading neither marks the object changed nor
			// raises notifications. A parse failure leaves 0.
			if (!int.TryParse(ItemData.Configurations.GetValue("inputStartAddress", "value"), out _inputStartAdress))
            {
                _inputStartAdress = 0;
            }
            if (!int.TryParse(ItemData.Configurations.GetValue("outputStartAddress", "value"), out _outputStartAdress))
            {
                _outputStartAdress = 0;
            }
            // A missing or unparsable diagnostic address keeps the current value, clamped to 0 if
            // negative.
            if (!int.TryParse(ItemData.Configurations.GetValue("diagnosticAddress", "value"), out tempint))
            {
                if (_diagnosticAddress < 0)
                {
                    _diagnosticAddress = 0;
                }
            }
			else
			{
				_diagnosticAddress = tempint;
			}

            // Only a parsable "alarmOb" replaces the default of 40.
            if (int.TryParse(ItemData.Configurations.GetValue("alarmOb", "value"), out tempint))
            {
                _alarmingOb = tempint;
            }

            byte tempByte;
            // byte.TryParse accepts only 0..255, so a larger stored number keeps the current TPA
            // number.
            if (byte.TryParse(ItemData.Configurations.GetValue("tpaNumber", "value"), out tempByte))
            {
                _tpaNumber = tempByte;
            }

            // Needed for Compile-Entity table
            if (int.TryParse(ItemData.Definitions.GetValue("s7TypeCode", "value"), out tempint))
            {
                S7TypeCode = tempint;
            }
            // These codes and the size identifier keep their current values, 0 after construction,
            // when a definition is missing or does not parse.
            if (int.TryParse(ItemData.Definitions.GetValue("vbusTypeCode", "value"), out tempint))
            {
                VBusTypeCode = tempint;
            }
            if (int.TryParse(ItemData.Definitions.GetValue("vbusIdentifier", "value"), out tempint))
            {
                VBusSizeIdentifier = tempint;
            }

            // A missing or unparsable "isVirtuell" counts as 0. Any nonzero integer, including a
            // negative one, marks the component virtual.
            if (!int.TryParse(ItemData.Configurations.GetValue("isVirtuell", "value"), out tempint))
            {
                tempint = 0;
            }
            if (tempint == 0)
            {
                IsVirtuellComponent = false;
            }
            else
            {
                IsVirtuellComponent = true;
            }

            bool tempbool;
            // bool.TryParse accepts "True" or "False" in any letter case; text such as "1" fails
            // and leaves SupportedAlarming false.
            if (bool.TryParse(ItemData.Definitions.GetValue("alarms", "value"), out tempbool))
            {
                SupportedAlarming = tempbool;
            }
            
        }
        #endregion

        #region Exchange
        /// <summary>
        /// The base exchange runs first and its result is returned unchanged; the writes below only
        /// add rack, slot, address, alarm OB and TPA entries to the configurations.
        /// </summary>
        public override bool ExchangeData()
        {
            bool retVal = base.ExchangeData();
            ItemData.Configurations.SetValue("rackNo", "value", (UInt32)RackNumber);
            ItemData.Configurations.SetValue("slotNo", "value", (UInt32)SlotNumber);
            // Addresses are written from the fields, the same values the properties return, so a
            // later Load reads them back under the same keys.
            ItemData.Configurations.SetValue("inputStartAddress", "value", (UInt32)_inputStartAdress);
            ItemData.Configurations.SetValue("outputStartAddress", "value", (UInt32)_outputStartAdress);
            ItemData.Configurations.SetValue("diagnosticAddress", "value", (UInt32)_diagnosticAddress);
            // The alarm OB is stored as an int and the TPA number as a byte, without the UInt32
            // cast used for the addresses.
            ItemData.Configurations.SetValue("alarmOb", "value", _alarmingOb);
            ItemData.Configurations.SetValue("tpaNumber", "value", _tpaNumber);
            return retVal;
        }
        #endregion

        #region Implement CommandExecuteProvider

        /// <summary>
        /// Reading this goes through Commands, so it may create the command set. It returns the
        /// first command marked as main, or null when there is none.
        /// </summary>
        public VPCommand MainCommand
        {
            get
            {
                foreach (var command in Commands)
                {
                    if (command.IsMainCommand)
                    {
                        return command;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Generated once by the command factory for this component and then cached; derived
        /// classes may override it to supply another set.
        /// </summary>
        public virtual VPCommands Commands
        {
            get
            {
                if (_commands == null)
                {
                    _commands = VPManagement.VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this);
                }
                return _commands;
            }
        }

        /// <summary>
        /// handles the CommandCanExecute method
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">CanExecuteRoutedEventArgs object.</param>
        public virtual void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null argument leaves the command state as it is.
            if (e == null)
            {
                return;
            }

            // Enabled is the default, so commands that are not RoutedUICommand stay enabled.
            e.CanExecute = true;
            if (e.Command is RoutedUICommand)
            {
                var routedCommand = e.Command as RoutedUICommand;
                switch (routedCommand.Name)
                {
                    // Cut, copy and both deletes share the delete check, so a component that
                    // cannot be deleted cannot be copied either.
                    case CUT_COMPONENT_COMMAND_PARAMETER:
                    case COPY_COMPONENT_COMMAND_PARAMETER:
                    case DELETE_COMPONENT_COMMAND_PARAMETER:
                    case DELETE_COMPONENT_SILENTLY_COMMAND_PARAMETER:
                        e.CanExecute = CheckDeleteComponentCommand();
                        break;
                    case SM_DIAGNOSTIC_COMMAND_PARAMETER: // A3870020
                        e.CanExecute = CheckSmDiagnosticCommand();
                        break;
                    // Exporting the HW-Config file is always disabled for this component.
                    case EXPORT_CP_HW_WLD: // A3870007 : HW-Config ファイルの出力機能
                        e.CanExecute = false;
                        break;
                    default:
                        e.CanExecute = true;
                        break;
                }
            }
        }

        /// <summary>
        /// handles the CommandExecuted method
        /// </summary>
        /// <param name="sender">object instance.</param>
        /// <param name="e">ExecutedRoutedEventArgs object.</param>
        public virtual void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Commands that are not RoutedUICommand do nothing here.
            if (e.Command is RoutedUICommand)
            {
                var routedCommand = e.Command as RoutedUICommand;
                switch (routedCommand.Name)
                {
					// The dialog variant of delete asks the user and the silent variant does not;
					// cut always deletes silently.
					case CUT_COMPONENT_COMMAND_PARAMETER:
						ExecuteCutComponentCommand();
						break;
					case COPY_COMPONENT_COMMAND_PARAMETER:
						ExecuteCopyComponentCommand();
						break;
					case DELETE_COMPONENT_COMMAND_PARAMETER:
						ExecuteDeleteComponentCommand(true);
						break;
					case DELETE_COMPONENT_SILENTLY_COMMAND_PARAMETER:
						ExecuteDeleteComponentCommand(false);
						break;
					// Any other command is handed to the event manager together with the VPCommand
					// matching the routed command. Nothing happens when no event manager exists.
					default:
						if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
						{
							VPBindingManager.Instance.ModelViewManager.EventManager.
								OnItemAction(this,
								VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(routedCommand));
						}
						break;
				}
			}
        }

        /// <summary>
        /// executes the cut component command
        /// </summary>
        internal void ExecuteCutComponentCommand()
        {
            // Cut the current element to the clipboard
            ExecuteCopyComponentCommand();
            // The copy must come first so the clipboard holds the component before it leaves its
            // device.
            ExecuteDeleteComponentCommand(false);
        }

        /// <summary>
        /// executes the copy component command
        /// </summary>
        internal void ExecuteCopyComponentCommand()
        {
            // ExchangeData runs first so the copy wrapper sees the current addresses, rack and
            // slot in ItemData.
            ExchangeData();
            VPBindingManager.Instance.Clipboard.Copy(
                new VPComponentCopyPasteWrapper(this),
                delegate(string configName)
                {
                    // The filter leaves out the configuration named "variables" and copies every
                    // other configuration.
                    if (configName == "variables")
                    {
                        return false;
                    }
                    return true;
                });
        }

		private bool CheckDeleteComponentCommand()
		{
            // CPU components and anything in slot 0 cannot be cut, copied or deleted.
            if (this is ICmpCpu || SlotNumber == 0)
            {
                return false;
            }
			return true;
		}

        private bool CheckSmDiagnosticCommand()
        {
            if (this is ICmpCpu || SlotNumber == 0)
            {
                return false;
            }

            // Beyond the delete rule, SM diagnostics need an owner that is an
            // IVPCommunicationManagerOwner.
            if (ItemOwner is IVPCommunicationManagerOwner)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// executes the delete component command.
		/// </summary>
		/// <param name="withQuestion">indicates, if user should be asked.</param>
		protected void ExecuteDeleteComponentCommand(bool withQuestion)
        {
			// Components whose owner is not a VPDevice cannot be removed this way, so the call
			// does nothing.
			var owner = ItemOwner as VPDevice;
			if (owner == null)
			{
				return;
			}

			// When the device reports that removal did not happen, the fieldbus cleanup below is
			// skipped.
			if (!owner.RemoveComponent(this, true, withQuestion))
			{
				return;
			}

            // Only the first fieldbus master element among this component's elements deregisters
            // its SDB manager, and only after removal has succeeded.
            var masterElement = Elements.OfType<IVPIElemFieldbusMaster>().FirstOrDefault();
            if (masterElement != null)
            {
                masterElement.FieldbusConfiguration.DeregisterSdbManager();
            }
        }
		#endregion
	}
}
