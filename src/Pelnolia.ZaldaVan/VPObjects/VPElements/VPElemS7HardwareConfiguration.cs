using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// The S7 hardware configuration of a CPU: holds the address manager and the connection manager of the CPU device
    /// and the parameters of the system data blocks (SDB), which it keeps in its data object.
    /// </summary>
    [ComVisible(false)]
    public class VPElemS7HardwareConfiguration : VPElement, IVPIElemS7HardwareConfiguration
    {
        #region Creator

        /// <summary>
        /// Registers the creator in the element factory.
        /// </summary>
        public static bool RegisterCreator()
        {
            return VPElementFactory.Instance.RegisterCreator(new VPElemS7HardwareConfigurationCreator());
        }

        /// <summary>
        /// Creates the hardware configuration from an element of base type "s7HardwareProject".
        /// </summary>
        private sealed class VPElemS7HardwareConfigurationCreator : VPElementFactoryCreator
        {
            public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                    return null;

                return data.ItemClass.Value == "element" &&
                       data.ItemBaseType.Value == VPItemBaseTypeAttribute.BaseTypeAttribute.S7HardwareConfigurationProject
                    ? new VPElemS7HardwareConfiguration(ownerDevice, data, ownerProject)
                    : null;
            }
        }

        #endregion

        #region Fields

        private const string ParametersConfiguration = "sdbParameters";

        private readonly Dictionary<(ushort Sdb, ushort Group, ushort Parameter), VPS7HardwareConfigurationValue> _parameters =
            new Dictionary<(ushort Sdb, ushort Group, ushort Parameter), VPS7HardwareConfigurationValue>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the hardware configuration of the CPU component <paramref name="owner"/>, with the address manager of its device.
        /// </summary>
        protected VPElemS7HardwareConfiguration(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            AddressManager = new VPAddressManager(ItemOwner.ItemOwner as VPCpu300Device);
            ConnectionManager = new VPDeviceConnectionManager(ItemOwner as IVPComponent);
            DownloadObjects = new List<IVPDownloadObject>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the address manager of the CPU device.
        /// </summary>
        public IVPAddressManager AddressManager { get; private set; }

        /// <summary>
        /// Gets the connection manager of the CPU device.
        /// </summary>
        public IVPDeviceConnectionManager ConnectionManager { get; private set; }

        /// <summary>
        /// Gets or sets the compiled system data blocks to download.
        /// </summary>
        public IEnumerable<IVPDownloadObject> DownloadObjects { get; set; }

        #endregion

        #region Process image

        /// <summary>
        /// Builds the process image of the device (an S7 IO module was added).
        /// </summary>
        public void InitProcessImage(IVPDevice device)
        {
            AddressManager.InitProcessImages(device);
        }

        /// <summary>
        /// Removes the process image of the device (an S7 IO module was removed).
        /// </summary>
        public void RemoveProcessImage(IVPDevice device)
        {
            AddressManager.RemoveProcessImages(device);
        }

        #endregion

        #region SDB parameters

        /// <summary>
        /// Gets the parameter of the system data block, or null when it was never set.
        /// </summary>
        public IVPS7HardwareConfigurationValue GetParameter(ushort sdbNumber, ushort groupNumber, ushort paramNumber)
        {
            VPS7HardwareConfigurationValue value;
            return _parameters.TryGetValue((sdbNumber, groupNumber, paramNumber), out value) ? value : null;
        }

        /// <summary>
        /// Sets the parameter of the system data block (e.g. the station name, SDB 0 group 21 parameter 2).
        /// </summary>
        public void ChangeParameter(ushort sdbIdentifier, ushort groupIdentifier, ushort parameterIdentifer, string value)
        {
            VPS7HardwareConfigurationValue parameter;
            if (!_parameters.TryGetValue((sdbIdentifier, groupIdentifier, parameterIdentifer), out parameter))
            {
                parameter = new VPS7HardwareConfigurationValue();
                _parameters.Add((sdbIdentifier, groupIdentifier, parameterIdentifer), parameter);
            }

            parameter.ValueAsString = value;
            this.SetObjectAsChanged();
        }

        #endregion

        #region IElementConfiguration

        /// <summary>
        /// Initialises the element from its data object (also when it is added to a CPU).
        /// </summary>
        public override void Init()
        {
            ((IElementConfiguration)this).Init();
        }

        bool IElementConfiguration.Init()
        {
            base.Init();
            return Load();
        }

        /// <summary>
        /// Reads the SDB parameters from the configuration "sdbParameters" of the data object.
        /// </summary>
        public bool Load()
        {
            _parameters.Clear();
            var parameters = ItemData.Configurations.GetXmlValue(ParametersConfiguration, "x_value");
            if (parameters == null)
                return true;

            foreach (var parameter in parameters.Elements("parameter"))
            {
                var key = ((ushort)(int)parameter.Attribute("sdb"), (ushort)(int)parameter.Attribute("group"), (ushort)(int)parameter.Attribute("number"));
                _parameters[key] = new VPS7HardwareConfigurationValue { ValueAsString = parameter.Value };
            }

            return true;
        }

        /// <summary>
        /// Writes the SDB parameters into the configuration "sdbParameters" of the data object.
        /// </summary>
        public bool Save()
        {
            if (_parameters.Count == 0)
                return true;

            var parameters = new XElement(ParametersConfiguration,
                _parameters.OrderBy(p => p.Key).Select(p => new XElement("parameter",
                    new XAttribute("sdb", p.Key.Sdb), new XAttribute("group", p.Key.Group), new XAttribute("number", p.Key.Parameter),
                    p.Value.ValueAsString)));
            ItemData.Configurations.SetValue(ParametersConfiguration, "x_value", parameters);
            return true;
        }

        /// <summary>
        /// Saves the element into its data object.
        /// </summary>
        public bool Exchange()
        {
            return Save();
        }

        /// <summary>
        /// True when the other configuration is a hardware configuration with the same SDB parameters.
        /// </summary>
        public bool Compare(IElementConfiguration config)
        {
            var other = config as VPElemS7HardwareConfiguration;
            return other != null && other._parameters.Count == _parameters.Count &&
                   _parameters.All(p => other._parameters.TryGetValue(p.Key, out var value) && value.ValueAsString == p.Value.ValueAsString);
        }

        /// <summary>
        /// Loading into the PLC needs a PLC online; none is reachable here.
        /// </summary>
        public bool Download()
        {
            return ReportNotPossible("Download of the hardware configuration", NoPlcReachable);
        }

        /// <summary>
        /// Loading from the PLC needs a PLC online; none is reachable here.
        /// </summary>
        public bool Upload()
        {
            return ReportNotPossible("Upload of the hardware configuration", NoPlcReachable);
        }

        /// <summary>
        /// The export writes the system data blocks, which only the SDB compiler of the product builds.
        /// </summary>
        public bool Export()
        {
            return ReportNotPossible("Export of the hardware configuration", NoSdbCompiler);
        }

        /// <summary>
        /// The import reads system data blocks, which only the SDB compiler of the product understands.
        /// </summary>
        public bool Import()
        {
            return ReportNotPossible("Import of the hardware configuration", NoSdbCompiler);
        }

        #endregion

        #region Plugin Interface

        /// <summary>
        /// Exports hardware configuration and S7 program of the device to a WLD file (memory card image).
        /// </summary>
        public void ExportDeviceToWldFile(string path, bool withDialogResult = false)
        {
            ReportNotPossible("WLD export of the device", NoSdbCompiler, withDialogResult);
        }

        /// <summary>
        /// Exports the hardware configuration (the system data blocks) to a WLD file.
        /// </summary>
        public void ExportHwToWldFile(string path, bool withDialogResult = false)
        {
            ReportNotPossible("WLD export of the hardware configuration", NoSdbCompiler, withDialogResult);
        }

        /// <summary>
        /// Exports the S7 program of the device to a WLD file.
        /// </summary>
        public void ExportStep7ProgramToWldFile(string path, bool withDialogResult = false)
        {
            ReportNotPossible("WLD export of the S7 program", NoBlockCompiler, withDialogResult);
        }

        #endregion

        #region Private methods

        private const string NoPlcReachable = "no PLC is reachable from this installation.";

        private const string NoSdbCompiler = "it needs the system data blocks from the SDB compiler of the product, which this installation does not have.";

        private const string NoBlockCompiler = "it needs the S7 blocks compiled by the product, which this installation does not have.";

        /// <summary>
        /// Writes to the log and the output window (and with <paramref name="withDialog"/> shows) that the job was not done and why.
        /// </summary>
        private bool ReportNotPossible(string job, string reason, bool withDialog = false)
        {
            var message = string.Format("{0} of {1} was not done: {2}", job, ItemOwner.ItemOwner.Name, reason);
            VPLoggingFunctions.Write(this, message, VPLogCategory.Error);
            if (withDialog)
                VPDialogProviderFactory.ShowUserRequestDialog(job, message, buttons: EVPMessageButtons.OkButton);
            return false;
        }

        #endregion

        #region Nested types

        /// <summary>
        /// A parameter value of a system data block.
        /// </summary>
        private sealed class VPS7HardwareConfigurationValue : IVPS7HardwareConfigurationValue
        {
            public string ValueAsString { get; set; }
        }

        #endregion
    }
}
