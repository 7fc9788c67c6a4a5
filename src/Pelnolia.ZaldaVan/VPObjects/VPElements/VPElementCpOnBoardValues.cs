/*
 * Holds the on-board bus settings of a CP element as plain integers and a component type, read
 * once from the item data's configurations and definitions. VPElementCp creates an instance each
 * time its IsOnBoard flag changes and calls Save from Exchange, so edits made through the
 * properties stay in memory until then. Save writes back only the input and output addresses, the
 * byte size and the child slot; the type codes and the size identifier are read but not persisted
 * here.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    using System.Runtime.InteropServices;
    using Pelnolia.ZaldaVan.VPObjects.Bus;
    using Pelnolia.ZaldaVan.VPObjects.VPData;

    [ComVisible(false)]
    public class VPElementCpOnBoardValues
    {
        /// <summary>
        /// Loaded from the "typeCode" configuration key.
        /// </summary>
        private int _s7TypeCode;

        private int _vbusSizeIdentifier;

        private int _vbusTypeCode;

        private int _vbusInputAdress;

        private int _vbusOutputAdress;

        #region Property
        /// <summary>
        /// Gets or sets the current cpd modul type.
        /// </summary>
        public int ModulType { get; set; }

        /// <summary>
        /// Gets or sets the virtual bus byte size
        /// </summary>
        public int VBusByteSize
        {
            get
            {
                return this._vbusByteSize;
            }

            set
            {
                this._vbusByteSize = value;
            }
        }

        /// <summary>
        /// Backed by the "byteSize" configuration key, which Save also writes back under that key.
        /// </summary>
        private int _vbusByteSize;

        /// <summary>
        /// Gets or sets the bus component type.
        /// </summary>
        public EVPBusComponentType BusComponentType
        {
            get
            {
                return this._vbusComponentType;
            }

            set
            {
                this._vbusComponentType = value;
            }
        }

        /// <summary>
        /// Gets or sets the S7 type code
        /// </summary>
        public int S7TypeCode
        {
            get
            {
                return this._s7TypeCode;
            }

            set
            {
                this._s7TypeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the virtual bus output address
        /// </summary>
        public int VBusOutputAdress
        {
            get
            {
                return this._vbusOutputAdress;
            }

            set
            {
                this._vbusOutputAdress = value;
            }
        }

        /// <summary>
        /// Gets or sets the virtual bus input address
        /// </summary>
        public int VBusInputAdress
        {
            get
            {
                return this._vbusInputAdress;
            }

            set
            {
                this._vbusInputAdress = value;
            }
        }

        /// <summary>
        /// Gets or sets the virtual bus type code
        /// </summary>
        public int VBusTypeCode
        {
            get
            {
                return this._vbusTypeCode;
            }

            set
            {
                this._vbusTypeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the virtual size identifier
        /// </summary>
        public int VBusSizeIdentifier
        {
            get
            {
                return this._vbusSizeIdentifier;
            }

            set
            {
                this._vbusSizeIdentifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the item data get or sets
        /// </summary>
        public IVPItemDataObject ItemData { get; set; }

        /// <summary>
        /// Gets or sets the current owner
        /// </summary>
        public IVPItemOwner Owner { get; set; }

        /// <summary>
        /// Child module slot number, kept under the "childModulNr" key.
        /// </summary>
        private int _vbusChildSlot;

        public int VBusChildSlot
        {
            get
            {
                return this._vbusChildSlot;
            }

            set
            {
                this._vbusChildSlot = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Field initialisers run before the constructor body, so the type stays Unknown unless one
        /// of the ioType/ioCategory pairs below matches.
        /// </summary>
        private EVPBusComponentType _vbusComponentType = EVPBusComponentType.Unknown;

        /// <summary>
        /// Load all information
        /// </summary>
        internal VPElementCpOnBoardValues(IVPItemOwner owner, IVPItemDataObject data)
        {
            // The data object must not be null, because its Configurations and Definitions are
            // read right away.
            this.Owner = owner;
            this.ItemData = data;

            // The module type is not read from the item data and starts at 0.
            this.ModulType = 0;

            // Each value falls back to 0 when the key is missing or its text is not a valid int,
            // for example "12a" or a number out of the int range.
            if (!int.TryParse(this.ItemData.Configurations.GetValue("vbusSizeIdentifier", "value"), out this._vbusSizeIdentifier))
            {
                this._vbusSizeIdentifier = 0;
            }

            if (!int.TryParse(this.ItemData.Configurations.GetValue("vbusTypeCode", "value"), out this._vbusTypeCode))
            {
                this._vbusTypeCode = 0;
            }

            if (!int.TryParse(this.ItemData.Configurations.GetValue("vbusInputAdress", "value"), out this._vbusInputAdress))
            {
                this._vbusInputAdress = 0;
            }

            if (!int.TryParse(this.ItemData.Configurations.GetValue("vbusOutputAdress", "value"), out this._vbusOutputAdress))
            {
                this._vbusOutputAdress = 0;
            }

            if (!int.TryParse(this.ItemData.Configurations.GetValue("byteSize", "value"), out this._vbusByteSize))
            {
                this._vbusByteSize = 0;
            }

            if (!int.TryParse(this.ItemData.Configurations.GetValue("typeCode", "value"), out this._s7TypeCode))
            {
                this._s7TypeCode = 0;
            }

            if (!int.TryParse(this.ItemData.Configurations.GetValue("childModulNr", "value"), out this._vbusChildSlot))
            {
                this._vbusChildSlot = 0;
            }

            // Both definition values must match exactly, case included; the six pairs are
            // distinct, so at most one branch sets the type.
            var ioType = this.ItemData.Definitions.GetValue("ioType", "value");
            var ioCategory = this.ItemData.Definitions.GetValue("ioCategory", "value");

            if ((ioType == "input") && (ioCategory == "digital"))
            {
                this._vbusComponentType = EVPBusComponentType.VBusDigitalInputComponent;
            }

            if ((ioType == "output") && (ioCategory == "digital"))
            {
                this._vbusComponentType = EVPBusComponentType.VBusDigitalOutputComponent;
            }

            if ((ioType == "input") && (ioCategory == "analog"))
            {
                this._vbusComponentType = EVPBusComponentType.VBusAnalogInputComponent;
            }

            if ((ioType == "output") && (ioCategory == "analog"))
            {
                this._vbusComponentType = EVPBusComponentType.VBusAnalogOutputComponent;
            }

            // CP modules use the pair "inoutput" and "cp"; interface modules use "im" for both
            // values.
            if ((ioType == "inoutput") && (ioCategory == "cp"))
            {
                this._vbusComponentType = EVPBusComponentType.VBusInOutComponent;
            }

            if ((ioType == "im") && (ioCategory == "im"))
            {
                this._vbusComponentType = EVPBusComponentType.VBusImComponent;
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Save the current content
        /// </summary>
        internal void Save()
        {
            // Values go back under the same keys they were read from; ModulType, S7TypeCode,
            // VBusTypeCode, VBusSizeIdentifier and BusComponentType are not saved.
            this.ItemData.Configurations.SetValue("vbusInputAdress", "value", this._vbusInputAdress);
            this.ItemData.Configurations.SetValue("vbusOutputAdress", "value", this._vbusOutputAdress);
            this.ItemData.Configurations.SetValue("byteSize", "value", this._vbusByteSize);
            this.ItemData.Configurations.SetValue("childModulNr", "value", this._vbusChildSlot);
        }
        #endregion
    }
}
