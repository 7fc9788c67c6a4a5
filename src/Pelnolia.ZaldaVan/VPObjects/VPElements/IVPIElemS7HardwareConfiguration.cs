using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Hardware configuration of an S7 element, covering address and connection management, process
    /// images of IO modules and parameter access.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPIElemS7HardwareConfiguration : IElementConfiguration, IVPExchangeable
    {
        IVPAddressManager AddressManager { get; }

        IVPDeviceConnectionManager ConnectionManager { get; }

        /// <summary>
        /// to init the processimage if a S7-Io-Module was added
        /// </summary>
        void InitProcessImage(IVPDevice device);

        /// <summary>
        /// to remove the processimage if a S7-Io-Module was removed
        /// </summary>
        void RemoveProcessImage(IVPDevice device);

        /// <summary>
        /// A parameter is addressed by three keys: SDB number, group number and parameter number.
        /// Each is a ushort, so each ranges from 0 to 65535.
        /// </summary>
        IVPS7HardwareConfigurationValue GetParameter(ushort sdbNumber, ushort groupNumber, ushort paramNumber);


        /// <summary>
        /// Replaced as a whole sequence through the setter.
        /// </summary>
        IEnumerable<IVPDownloadObject> DownloadObjects { get; set; }

        /// <summary>
        /// Uses the same three keys as GetParameter. The new value is passed as a string.
        /// </summary>
        void ChangeParameter(ushort sdbIdentifier, ushort groupIdentifier, ushort parameterIdentifer, string value);


        #region Plugin Interface

        /// <summary>
        /// used for pluginloader
        /// </summary>
        void ExportDeviceToWldFile(string path, bool withDialogResult = false);

        /// <summary>
        /// used for pluginloader
        /// </summary>
        void ExportHwToWldFile(string path, bool withDialogResult = false);

        /// <summary>
        /// used for pluginloader
        /// </summary>
        void ExportStep7ProgramToWldFile(string path, bool withDialogResult = false);
        #endregion
    }
}
