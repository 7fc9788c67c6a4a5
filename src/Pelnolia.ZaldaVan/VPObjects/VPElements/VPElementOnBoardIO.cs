/*
 * Models an on-board digital or analog IO element. A nested creator, registered with the element
 * factory, builds it for matching item data, and the constructor registers its commands and then
 * calls Load. Load copies sizes, visibility, slot and addresses from the item's definitions and
 * configuration into properties and derives byte sizes from bit sizes. The three addresses live in
 * backing fields: Load fills them without notification, and the public setters change them with
 * notification. Exchange writes the addresses back as unsigned values and saves any variables and
 * parameter sub-elements, while commands are generated lazily and routed executions are forwarded
 * to the event manager as item actions.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPLabelPrinting;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements {
    /// <summary>
    /// Diese VPItem beschreibt ein On-Board DIO im PELNOLIA-System.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPElementOnBoardIO : VPElement, IVPCommandExecuter, IVPExchangeable, IVPLabelPrintable {

        /// <summary>
        /// Erstellt und registriert den Creator für ElementOnBoardIO
        /// </summary>
        /// <returns></returns>
        public static bool RegisterCreator() {
            // Hands the nested creator to the shared element factory and returns the factory's own
            // result for that registration.
            return VPElementFactory.Instance.RegisterCreator(new VPElementOnBoardDIOCreator());
        }

        #region Fields

        /// <summary>
        /// Backing fields for the three addresses; Load fills them straight from the configuration,
        /// so no change notification fires during construction, and Exchange writes them back.
        /// </summary>
        int _inputStartAdress = 0;
        int _outputStartAdress = 0;
        int _diagnosticAddress = 0;
        /// <summary>
        /// Filled once by the Commands getter on first access and reused afterwards.
        /// </summary>
        VPCommands _commands;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Liefert die 0..1 VPElement
        /// </summary>
        public IElemParameter ElemParameter {
            get {
                // Scans the sub-items in order and returns the first that implements
                // IElemParameter, or null when none does; Enumerable.Cast throws
                // InvalidCastException if a sub-item is not a VPElement, and every read repeats
                // the scan.
                return Enumerable.Cast<VPElement>(this.SubItems).FirstOrDefault(item => item is IElemParameter) as IElemParameter;
            }
        }

        /// <summary>
        /// Liefert das 0..1 VPElement
        /// </summary>
        public IElemVariables ElemVariables {
            get {
                // Same scan as ElemParameter but for IElemVariables; OnDispose and Exchange read
                // it several times per check, so each read is a fresh pass over the sub-items.
                return Enumerable.Cast<VPElement>(this.SubItems).FirstOrDefault(item => item is IElemVariables) as IElemVariables;
            }
        }

        #region Label Printing Properties

        /// <summary>
        /// Gets or sets information about label layout (e.g. position of address or caption on label)
        /// </summary>
        public VPLabelLayoutInfo LabelLayoutInfo { get; private set; }
        #endregion Label Printing Properties

        /// <summary>
        /// Liefert die Kategorie von DiO oder einen leeren string.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Liefert den Typ des Elements im VBUS
        /// </summary>
        public EVPBusComponentType BusComponentType { get; set; }

        /// <summary>
        /// Liefert die Kind-Steckplatz-Nummer.
        /// </summary>
        public int ChildSlot { get; set; }

        /// <summary>
        /// Liefert die VBusCode-Nummer.
        /// </summary>
        public int VBusTypeCode { get; set; }

        /// <summary>
        /// Liefert die Varclass-Nummer.
        /// </summary>
        public int VarClass { get; set; }

        /// <summary>
        /// Liefert die Bit-Größe am Input.
        /// </summary>
        public int BitSizeInput { get; set; }

        /// <summary>
        /// Liefert die Byte-Größe am Input.
        /// </summary>
        public int ByteSizeInput { get; set; }

        /// <summary>
        /// Liefert die Byte-Größe am Output.
        /// </summary>
        public int ByteSizeOutput { get; set; }

        /// <summary>
        /// Liefert die Bit-Größe am Output.
        /// </summary>
        public int BitSizeOutput { get; set; }

        /// <summary>
        /// Liefert die Byte-Größe eines Kanals.
        /// </summary>
        public int ByteSizeChannel { get; set; }

        /// <summary>
        /// Liefert die Anzahl an Kanäle on Output.
        /// </summary>
        public int ChannelCountOutput { get; set; }

        /// <summary>
        /// Liefert die Anzahl an Kanäle am Input.
        /// </summary>
        public int ChannelCountInput { get; set; }

        /// <summary>
        /// Liefert ob das Element Sichtbar ist.
        /// </summary>
        public bool IsVisible { get; set; }

        #region Labelprinting Properties
        /// <summary>
        /// Gets or sets the input start address
        /// </summary>
        public int InputStartAdress {
            get {
                return _inputStartAdress;
            }
            // Each assignment raises PropertyChanged, even when the value does not change.
            set {
                _inputStartAdress = value;
                OnPropertyChanged("InputStartAdress");
            }
        }

        public int InputEndAdress {
            get {
                // Inclusive last input byte address: a start of 100 with ByteSizeInput 4 gives
                // 103, and with ByteSizeInput 0 the result is one below the start. No change
                // notification is raised for this value when the start or the size changes.
                return this.InputStartAdress + this.ByteSizeInput - 1;
            }
        }

        /// <summary>
        /// Gets or sets the output start address
        /// </summary>
        public int OutputStartAdress {
            get {
                return _outputStartAdress;
            }
            set {
                _outputStartAdress = value;
                OnPropertyChanged("OutputStartAdress");
            }
        }

        public int OutputEndAdress {
            get {
                // Output counterpart of InputEndAdress: a start of 64 with ByteSizeOutput 2 gives
                // 65.
                return this.OutputStartAdress + this.ByteSizeOutput - 1;
            }
        }

        /// <summary>
        /// Gets or sets the diagnostic address
        /// </summary>
        public int DiagnosticAddress {
            get {
                return _diagnosticAddress;
            }
            set {
                _diagnosticAddress = value;
                OnPropertyChanged("DiagnosticAddress");
            }
        }

        /// <summary>
        /// Gets the device caption
        /// </summary>
        public string Caption {
            get {
                // Reads the configured name on every access instead of caching it.
                return ItemData.Configurations.Name;
            }
        }

        /// <summary>
        /// Gets the order information
        /// </summary>
        public string ModuleOrderInfo {
            get {
                return "";
            }
        }

        #endregion

        #endregion Properties

        #region Constructors

        protected VPElementOnBoardIO(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject) {

            // Registration is skipped when no ModelViewManager exists, and OnDispose applies the
            // same check before unregistering.
            if (VPBindingManager.Instance.ModelViewManager != null) {
                VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this, null);
            }

            // Runs after the base constructor so ItemData is already available; the property
            // values depend on what Load finds in the stored definition and configuration.
            this.Load();
            this.ItemUI.ExpandedImageSource = "/Pelnolia.Icons;component/Basic/IoComponent_16.png";
            this.ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/IoComponent_16.png";
        }

        #endregion Constructors

        #region Operations
        protected override void OnDispose()
        {
            // Unregisters the commands, then disposes the variables configuration, and only then
            // lets the base class dispose.
            if (VPBindingManager.Instance.ModelViewManager != null) {
                VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this);
            }
            if (ElemVariables != null && ElemVariables.VariablesConfiguration != null) {
                ElemVariables.VariablesConfiguration.Dispose();
            }
            base.OnDispose();
        }

        /// <summary>
        /// Lädt die Definitions- und Konfigurationswerte des Elements.
        /// </summary>
        void Load() {
            // The bus component type defaults to digital and switches to analog only when the item
            // type is exactly elementAIO.
            this.Category = this.ItemData.ItemCategory.Value;
            this.BusComponentType = EVPBusComponentType.VBusDigitalInOutComponent;
            var itemType = this.ItemData.ItemType.Value;
            // Setze den Type der IO Komponent
            if (itemType == "elementAIO")
                this.BusComponentType = EVPBusComponentType.VBusAnalogInOutComponent;

            // One out variable serves every parse below. A property is overwritten only when its
            // text parses, so a missing or non-numeric value leaves the property at its prior
            // value, which is 0 on the first load.
            int conVersionValue;

            var vbusTypeCode = this.ItemData.Definitions.GetValue("vbusTypeCode", "value");
            if (int.TryParse(vbusTypeCode, out conVersionValue))
                this.VBusTypeCode = conVersionValue;

            var varClass = this.ItemData.Definitions.GetValue("varClass", "value");
            if (int.TryParse(varClass, out conVersionValue))
                this.VarClass = conVersionValue;

            var bitSizeInput = this.ItemData.Definitions.GetValue("bitSizeInput", "value");
            if (int.TryParse(bitSizeInput, out conVersionValue)) {
                this.BitSizeInput = conVersionValue;
            }

            var bitSizeOutput = this.ItemData.Definitions.GetValue("bitSizeOutput", "value");
            if (int.TryParse(bitSizeOutput, out conVersionValue))
                this.BitSizeOutput = conVersionValue;

            var channelCntIn = this.ItemData.Definitions.GetValue("channelCountInput", "value");
            if (int.TryParse(channelCntIn, out conVersionValue))
                this.ChannelCountInput = conVersionValue;

            var channelCntOut = this.ItemData.Definitions.GetValue("channelCountOutput", "value");
            if (int.TryParse(channelCntOut, out conVersionValue))
                this.ChannelCountOutput = conVersionValue;

            var byteSizeChannel = this.ItemData.Definitions.GetValue("byteSizeChannel", "value");
            if (int.TryParse(byteSizeChannel, out conVersionValue))
                this.ByteSizeChannel = conVersionValue;

            this.IsVisible = true;
            var isVisible = this.ItemData.Definitions.GetValue("isVisible", "value");
            // Visibility defaults to true and is cleared only when the definition parses to
            // exactly 0: "0" hides the element, while "2", non-numeric text or a missing entry
            // keep it visible.
            if ((int.TryParse(isVisible, out conVersionValue)) && (conVersionValue == 0))
                this.IsVisible = false;

            // Unlike the values above, the child slot and the three addresses are read from the
            // configuration rather than from the definitions.
            var childModulNo = this.ItemData.Configurations.GetValue("childModulNo", "value");
            if (int.TryParse(childModulNo, out conVersionValue))
                this.ChildSlot = conVersionValue;

            var inputStartAddress = this.ItemData.Configurations.GetValue("inputStartAddress", "value");
            // Parses straight into the backing field, which bypasses the setter and its
            // PropertyChanged notification; on a failed parse the field is set to 0, and the two
            // addresses below follow the same pattern.
            if (!int.TryParse(inputStartAddress, out _inputStartAdress)) {
                _inputStartAdress = 0;
            }

            var outputStartAddress = this.ItemData.Configurations.GetValue("outputStartAddress", "value");
            if (!int.TryParse(outputStartAddress, out _outputStartAdress)) {
                _outputStartAdress = 0;
            }

            var diagnosticAddress = this.ItemData.Configurations.GetValue("diagnosticAddress", "value");
            if (!int.TryParse(diagnosticAddress, out _diagnosticAddress)) {
                _diagnosticAddress = 0;
            }

            // Derives bytes from bits. Eight or more bits use integer division, so 16 gives 2 and
            // 12 gives 1; 1 to 7 bits give 1 byte; 0 or negative bits leave ByteSizeInput at its
            // previous value.
            if (this.BitSizeInput > 0) {
                if (this.BitSizeInput >= 8) {
                    this.ByteSizeInput = this.BitSizeInput / 8;
                }

                if (this.BitSizeInput > 0 && this.BitSizeInput < 8) {
                    this.ByteSizeInput = 1;
                }
            }

            // Same rule as for the input: 32 output bits give 4 bytes and 3 bits give 1 byte.
            if (this.BitSizeOutput > 0) {
                if (this.BitSizeOutput >= 8) {
                    this.ByteSizeOutput = this.BitSizeOutput / 8;
                }

                if (this.BitSizeOutput > 0 && this.BitSizeOutput < 8) {
                    this.ByteSizeOutput = 1;
                }
            }


            // The label layout is stored as XML text under x_value. Null or empty text yields a
            // default layout; otherwise XElement.Parse throws XmlException on malformed text, and
            // that exception leaves the constructor.
            var labelLayout = this.ItemData.Definitions.GetValue("labelLayout", "x_value");

            this.LabelLayoutInfo = String.IsNullOrEmpty(labelLayout) ? new VPLabelLayoutInfo() : VPLabelLayoutInfo.Deserialize(XElement.Parse(labelLayout));

        }

        /// <summary>
        /// Liefert das Main-Kommando. Wenn kein Kommando definiert ist, null da NULL da PELNOLIA-Objekt nicht selektierbar ist.
        /// </summary>
        public VPCommand MainCommand {
            // Returns the first command flagged as main in collection order, or null if none is
            // flagged; reading this property triggers command generation through Commands.
            get {
                foreach (VPCommand aCommand in this.Commands) {
                    if (aCommand.IsMainCommand) {
                        return aCommand;
                    }
                }
                return null;
            }
        }

        public VPCommands Commands {
            get {
                // Generated on first access only. Unlike the constructor, this path does not check
                // ModelViewManager for null, so it must exist by then.
                if (_commands == null) {
                    _commands = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this);
                }
                return _commands;
            }
        }

        /// <summary>
        /// Null event args are ignored; every other query, whether or not it is a routed UI
        /// command, ends with CanExecute set to true.
        /// </summary>
        public virtual void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {

            if (e == null) {
                return;
            }

            e.CanExecute = true;
            if (e.Command is RoutedUICommand) {
                RoutedUICommand cmd = e.Command as RoutedUICommand;
                string cmdName = cmd.Name;

                switch (cmdName) {
                    default:   
                        e.CanExecute = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Only RoutedUICommand instances are forwarded. The command manager maps the routed
        /// command back to its VPCommand, and the event manager receives that as an action on this
        /// item. Other commands and null args do nothing, and nothing is forwarded when no event
        /// manager is set.
        /// </summary>
        public virtual void CommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            if (e == null) {
                return;
            }
            if (e.Command is RoutedUICommand) {
                RoutedUICommand cmd = e.Command as RoutedUICommand;
                string cmdName = cmd.Name;

                if (VPBindingManager.Instance.ModelViewManager.EventManager != null) {
                    VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(this, VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(cmd));
                }
            }
        }

        /// <summary>
        /// Writes the current address fields into the configuration as unsigned values, then saves
        /// the variables and parameter configurations when they exist; the method returns true in
        /// every case.
        /// </summary>
        public bool Exchange() {
            this.ItemData.Configurations.SetValue("inputStartAddress", "value", (uint)_inputStartAdress);
            this.ItemData.Configurations.SetValue("outputStartAddress", "value", (uint)_outputStartAdress);
            this.ItemData.Configurations.SetValue("diagnosticAddress", "value", (uint)_diagnosticAddress);
            if (this.ElemVariables != null && this.ElemVariables.VariablesConfiguration != null) {
                this.ElemVariables.VariablesConfiguration.Save();
            }
            if (this.ElemParameter != null && this.ElemParameter.ParameterConfiguration != null) {
                this.ElemParameter.ParameterConfiguration.Save();
            }
            return true;
        }

        #endregion Operations

        #region Creator
        /// <summary>
        /// Erstellt ein VPElementOnBoardIO
        /// </summary>
        /// <remarks>Registrieren im VPElementFactory</remarks>
        private class VPElementOnBoardDIOCreator : VPElementFactoryCreator {

            /// <summary>
            /// Both matching combinations, elementSM in group IO and elementFM in group FM, produce
            /// this same class. Null data or any other combination yields null.
            /// </summary>
            public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data, IVPProject ownerProject) {
                if (data == null) {
                    return null;
                }

                if (data.ItemClass.Value == "element"
                  && data.ItemBaseType.Value == "elementSM"
                  && data.ItemGroup.Value == "IO") {
                    return new VPElementOnBoardIO(ownerDevice, data, ownerProject);
                }
                if (data.ItemClass.Value == "element"
                 && data.ItemBaseType.Value == "elementFM"
                 && data.ItemGroup.Value == "FM") {
                    return new VPElementOnBoardIO(ownerDevice, data, ownerProject);
                }
                return null;

            }
        }

        #endregion

    }

}
