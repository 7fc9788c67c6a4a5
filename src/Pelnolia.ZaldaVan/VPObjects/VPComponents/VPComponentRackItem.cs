/*
 * Holds a display snapshot of one rack slot: caption, rack and slot numbers, order number and
 * formatted address strings copied from a component, so a slot can be shown even when it holds
 * nothing. The constructor and the Component setter subscribe to the component's PropertyChanged
 * and ChangeComponent events. Each property change re-runs InitializeProperties, which copies
 * values through the change-checked setters and then calls GetComponentAddresses to build address
 * text from the bus component's sizes and start/end addresses. Virtual bus components are hidden
 * from Component and exposed through VirtuellComponent instead, so such a slot counts as empty
 * although its addresses can still be filled.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Globalization;

using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Every public value except Device and SlioPowerModuleRangeInfo is a copy taken from the
    /// wrapped component, and setting one directly only lasts until the component next raises
    /// PropertyChanged.
    /// </summary>
    [ComVisible(false)]
    public class VPComponentRackItem : VPObject, IVPComponentPlaceholder
    {
        private Int32 _slotNumber;
        private Int32 _rackNumber;
        private String _orderNumber;
        private String _firmwareInfo;
        private String _comment;
        private String _inputAdress;
        private String _outputAddress;
        private String _virtuellDprOutputStartAddress;
        private String _virtuellDprInputStartAddress;
        private String _caption;
        /// <summary>
        /// May be a virtual bus component; Component and VirtuellComponent split it by the virtual
        /// flag, but address building reads this field directly.
        /// </summary>
        private VPComponent _component;
        private String _diagnosticAddress;
        private VPSlioPowerModuleRangeInfo _slioPowerModuleRangeInfo;

        #region Construction
        /// <summary>
        /// The component may be null, giving an empty slot with blank caption, order number and
        /// addresses. Handlers are attached before InitializeProperties, so the first copy of
        /// values already runs with events wired.
        /// </summary>
        public VPComponentRackItem(VPComponent cmp, VPDevice ownerDevice)
        {
            Device = ownerDevice;
            _component = cmp;

            if (_component != null)
            {
                _component.PropertyChanged += OnComponentPropertyChanged;
                _component.ChangeComponent += OnComponentChange;
            }
            InitializeProperties();
        }
        #endregion

        #region Public members
        public VPDevice Device { get; set; }
        /// <summary>
        /// Returns the component only when it is a bus component flagged virtual, and null
        /// otherwise; Component returns the complementary case, so at most one of the two is
        /// non-null.
        /// </summary>
        public VPComponent VirtuellComponent
        {
            get
            {
                var busCmp = _component as VPBusComponent;
                if (busCmp != null)
                {
                    if (busCmp.IsVirtuellComponent)
                    {
                        return _component;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Forwards to Component, so a virtual component is hidden from IVPComponentPlaceholder
        /// callers too.
        /// </summary>
        IVPComponent IVPComponentPlaceholder.Component
        {
            get
            {
                return Component;
            }
        }

        /// <summary>
        /// Returns null for a virtual bus component, so IsEmpty and InitializeProperties treat a
        /// slot holding one as empty.
        /// </summary>
        public VPComponent Component
        {
            get
            {
                var busCmp = _component as VPBusComponent;
                if (busCmp != null)
                {
                    if (busCmp.IsVirtuellComponent)
                    {
                        return null;
                    }
                }
                return _component;
            }
            set
            {
                // Handlers are removed from the previous component only when a different instance
                // is assigned, so a replaced component stops pushing its changes into this slot.
                if (_component != null && !ReferenceEquals(value, _component))
                {
                    _component.PropertyChanged -= OnComponentPropertyChanged;
                    _component.ChangeComponent -= OnComponentChange;                    
                }
                _component = value;
                if (_component != null)
                {
                    _component.PropertyChanged += OnComponentPropertyChanged;
                    _component.ChangeComponent += OnComponentChange;
                }
                
                // Values are re-copied from the new component, or blanked for null or virtual,
                // before the Component change is announced, so listeners see matching fields.
                InitializeProperties();
                this.RaisePropertyChanged(p => p.Component);
            }

        }

       
        public String Caption
        {
            get { return _caption; }
            set
            {
                // Like most setters here, this notifies only when the value differs, so repeated
                // InitializeProperties runs triggered by component events raise nothing for
                // unchanged values.
                if (value != _caption)
                {
                    _caption = value;
                    this.RaisePropertyChanged(p => p.Caption);
                }
            }
        }

        /// <summary>
        /// True for a null component and also for a virtual bus component, because it reads
        /// Component rather than the field.
        /// </summary>
        public Boolean IsEmpty
        {
            get { return Component == null; }
        }

        public Int32 RackNumber
        {
            get { return _rackNumber; }
            set
            {
                if (value != _rackNumber)
                {
                    _rackNumber = value;                    
                    this.RaisePropertyChanged(p => p.RackNumber);
                }
            }
        }

        public Int32 SlotNumber
        {
            get { return _slotNumber; }
            set
            {
                if (value != _slotNumber)
                {
                    _slotNumber = value;
                    this.RaisePropertyChanged(p => p.SlotNumber);
                }
            }
        }

        public String OutputAdress 
        {
            get { return _outputAddress; }
            set
            {
                if (value != _outputAddress)
                {
                    _outputAddress = value;
                    this.RaisePropertyChanged(p => p.OutputAdress);
                }
                
            }
        }
        public String InputAdress
        {
            get { return _inputAdress; }
            set
            {
                if (value != _inputAdress)
                {
                    _inputAdress = value;
                    this.RaisePropertyChanged(p => p.InputAdress);
                }

            }
        }

        public String DiagnosticAddress
        {
            get { return _diagnosticAddress; }
            set
            {
                if (value != _diagnosticAddress)
                {
                    _diagnosticAddress = value;
                    this.RaisePropertyChanged(p => p.DiagnosticAddress);
                }
            }
        }

        public String VirtuellDprOutputStartAddress
        {
            get { return _virtuellDprOutputStartAddress; }
            set
            {
                // Unlike the other string setters, this one notifies on every assignment, so each
                // address pass that reaches it raises a notification even for the same text.
                _virtuellDprOutputStartAddress = value;
                this.RaisePropertyChanged(p => p.VirtuellDprOutputStartAddress);
            }
        }

        public String VirtuellDprInputStartAddress
        {
            get { return _virtuellDprInputStartAddress; }
            set
            {
                _virtuellDprInputStartAddress = value;
                this.RaisePropertyChanged(p => p.VirtuellDprInputStartAddress);
            }
        }

        public String Comment
        {
            get { return _comment; }
            set
            {
                if (value != _comment)
                {
                    _comment = value;
                    this.RaisePropertyChanged(p => p.Comment);
                }
            }
        }

        public String FirmwareInfo
        {
            get { return _firmwareInfo; }
            set
            {
                if (value != _firmwareInfo)
                {
                    _firmwareInfo = value;
                    this.RaisePropertyChanged(p => p.FirmwareInfo);
                }
            }
        }

        public String OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                if (value != _orderNumber)
                {
                    _orderNumber = value;
                    this.RaisePropertyChanged(p => p.OrderNumber);
                }
            }
        }

        public VPSlioPowerModuleRangeInfo SlioPowerModuleRangeInfo
        {
            get { return _slioPowerModuleRangeInfo; }
            set
            {
                _slioPowerModuleRangeInfo = value;
                this.RaisePropertyChanged(o => o.SlioPowerModuleRangeInfo);
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Updates the values of the input and output address of the components array according to the current configuration.
        /// </summary>
        public void UpdateAddresses()
        {
            // Works from the stored field, so it also refreshes addresses for a virtual bus
            // component that Component hides; for a non-bus component nothing changes.
            GetComponentAddresses();
        }

        #endregion

        #region private methods
        /// <summary>
        /// Reacts to change component event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void OnComponentChange(IVPComponent sender)
        {
            // Only announces Component again; values are re-read through
            // OnComponentPropertyChanged, not here.
            this.RaisePropertyChanged(p => p.Component);
        }

        /// <summary>
        /// Reacts on component property changes from outside (e.g. via Component setting)
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event params.</param>
        private void OnComponentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the component, whatever its name, triggers a full re-copy.
            InitializeProperties();
        }

        private void InitializeProperties()
        {
            // Goes through Component, so a virtual bus component takes the else branch and blanks
            // caption, order number and addresses.
            if (Component != null)
            {
                Caption = _component.Caption;
                RackNumber = _component.RackNumber;
                SlotNumber = _component.SlotNumber;
                OrderNumber = _component.ModulOrderInfo;

                // A nonzero CP diagnostic address is written as a plain number; for zero the
                // previous DiagnosticAddress text stays.
                if (Component is VPComponentCp && (Component as VPComponentCp).DiagnosticAddress != 0)
                {
                    DiagnosticAddress = Convert.ToString((Component as VPComponentCp).DiagnosticAddress);
                }

                GetComponentAddresses();
            }
            else
            {
                Caption = string.Empty;
                OrderNumber = string.Empty;
                InputAdress = OutputAdress = string.Empty;
            }
        }

        private void GetComponentAddresses()
        {
            // Only bus components carry address data; any other component returns here without
            // clearing existing address text.
            var busCmp = _component as VPBusComponent;

            if (busCmp == null)
            {
                return;
            }

            // Both addresses are cleared first so a type that sets only one of them, or a case
            // that sets neither such as the CPU, does not keep text from an earlier pass; types
            // without a case end with both empty.
            InputAdress = OutputAdress = string.Empty;
            switch (busCmp.BusComponentType)
            {
                // For an unknown type only a positive diagnostic address is shown, with an
                // asterisk appended, e.g. 1020 becomes "1020*".
                case EVPBusComponentType.Unknown:
                    if (busCmp.DiagnosticAddress > 0)
                    {
                        DiagnosticAddress = string.Format("{0}*", busCmp.DiagnosticAddress);
                    }

                    break;

                case EVPBusComponentType.VBusCpuComponent:
                    break;

                case EVPBusComponentType.VBusDigitalInputComponent:
                case EVPBusComponentType.VBusAnalogInputComponent:
                case EVPBusComponentType.VBusImComponent:
                    // Address text is a single number when the data occupies exactly one byte and
                    // a "start-end" range otherwise, e.g. start 4, end 7 gives "4-7". A module
                    // without input bits shows its starred diagnostic address instead, if
                    // positive.
                    if (busCmp.BitSizeInput > 0)
                    {
                        if (busCmp.ByteSizeInput == 1)
                        {
                            InputAdress = busCmp.InputStartAdress.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            InputAdress = string.Format("{0}-{1}", busCmp.InputStartAdress, busCmp.InputEndAdress);
                        }
                    }
                    else if (busCmp.DiagnosticAddress > 0)
                    {
                        DiagnosticAddress = string.Format("{0}*", busCmp.DiagnosticAddress);
                    }

                    // Input-type modules can still report output bytes, formatted by the same
                    // one-byte-or-range rule.
                    if (busCmp.BitSizeOutput > 0)
                    {
                        if (busCmp.ByteSizeOutput == 1)
                        {
                            OutputAdress = busCmp.OutputStartAdress.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            OutputAdress = string.Format("{0}-{1}", busCmp.OutputStartAdress, busCmp.OutputEndAdress);
                        }
                    }
                    // Only the input-side virtual DPR start is refreshed for these types; the
                    // output-side value keeps its last text.
                    VirtuellDprInputStartAddress = busCmp.VirtuellDprInputStartAddress.ToString(CultureInfo.InvariantCulture);
                    break;

                case EVPBusComponentType.VBusDigitalOutputComponent:
                case EVPBusComponentType.VBusAnalogOutputComponent:

                    // Output-type modules format outputs and then any inputs, and refresh only the
                    // output-side virtual DPR start.
                    if (busCmp.BitSizeOutput > 0)
                    {
                        if (busCmp.ByteSizeOutput == 1)
                        {
                            OutputAdress = busCmp.OutputStartAdress.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            OutputAdress = string.Format("{0}-{1}", busCmp.OutputStartAdress, busCmp.OutputEndAdress);
                        }
                    }
                    if (busCmp.BitSizeInput > 0)
                    {
                        if (busCmp.ByteSizeInput == 1)
                        {
                            InputAdress = busCmp.InputStartAdress.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            InputAdress = string.Format("{0}-{1}", busCmp.InputStartAdress, busCmp.InputEndAdress);
                        }
                    }
                    VirtuellDprOutputStartAddress = busCmp.VirtuellDprOutputStartAddress.ToString(CultureInfo.InvariantCulture);
                    break;

                case EVPBusComponentType.VBusDigitalInOutComponent:
                case EVPBusComponentType.VBusAnalogInOutComponent:
                case EVPBusComponentType.VBusCpComponent:

                    // Presence is decided by byte size here, unlike the bit-size checks in the
                    // other groups.
                    if (busCmp.ByteSizeInput > 0)
                    {
                        InputAdress = (busCmp.ByteSizeInput == 1)
                            ? busCmp.InputStartAdress.ToString(CultureInfo.InvariantCulture)
                            : string.Format("{0}-{1}", busCmp.InputStartAdress, busCmp.InputEndAdress);
                    }
                    if (busCmp.ByteSizeOutput > 0)
                    {
                        OutputAdress = (busCmp.ByteSizeOutput == 1)
                            ? busCmp.OutputStartAdress.ToString(CultureInfo.InvariantCulture)
                            : string.Format("{0}-{1}", busCmp.OutputStartAdress, busCmp.OutputEndAdress);
                    }

                    break;

                case EVPBusComponentType.VBusFmComponent:
                    // Function modules format output and input like the output group but leave
                    // both virtual DPR start addresses untouched.
                    if (busCmp.BitSizeOutput > 0)
                    {
                        if (busCmp.ByteSizeOutput == 1)
                        {
                            OutputAdress = busCmp.OutputStartAdress.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            OutputAdress = string.Format("{0}-{1}", busCmp.OutputStartAdress, busCmp.OutputEndAdress);
                        }
                    }
                    if (busCmp.BitSizeInput > 0)
                    {
                        if (busCmp.ByteSizeInput == 1)
                        {
                            InputAdress = busCmp.InputStartAdress.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            InputAdress = string.Format("{0}-{1}", busCmp.InputStartAdress, busCmp.InputEndAdress);
                        }
                    }

                    break;

                case EVPBusComponentType.VBusInOutComponent:
                    // Plain in/out components always show only start addresses, never a range,
                    // with no size check, and refresh both virtual DPR starts.
                    InputAdress = busCmp.InputStartAdress.ToString(CultureInfo.InvariantCulture);
                    OutputAdress = busCmp.OutputStartAdress.ToString(CultureInfo.InvariantCulture);
                    VirtuellDprInputStartAddress = busCmp.VirtuellDprInputStartAddress.ToString(CultureInfo.InvariantCulture);
                    VirtuellDprOutputStartAddress = busCmp.VirtuellDprOutputStartAddress.ToString(CultureInfo.InvariantCulture);
                    break;

                case EVPBusComponentType.VBusImInOutComponent:
                    // Both address texts and a starred diagnostic address are written with no size
                    // or zero check, so a zero diagnostic shows as "0*".
                    InputAdress = busCmp.ByteSizeInput == 1
                                      ? busCmp.InputStartAdress.ToString(CultureInfo.InvariantCulture)
                                      : string.Format("{0}-{1}", busCmp.InputStartAdress, busCmp.InputEndAdress);
                    OutputAdress = busCmp.ByteSizeOutput == 1
                                       ? busCmp.OutputStartAdress.ToString(CultureInfo.InvariantCulture)
                                       : string.Format("{0}-{1}", busCmp.OutputStartAdress, busCmp.OutputEndAdress);
                    DiagnosticAddress = string.Format("{0}*", busCmp.DiagnosticAddress);

                    VirtuellDprInputStartAddress = busCmp.VirtuellDprInputStartAddress.ToString(CultureInfo.InvariantCulture);
                    VirtuellDprOutputStartAddress = busCmp.VirtuellDprOutputStartAddress.ToString(CultureInfo.InvariantCulture);
                    break;
            }
        }
        #endregion
    }
}
