using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPData;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents
{
    /// <summary>
    /// Access to the OB61 frame.
    /// </summary>
    [ComVisible(false)]
    public interface IVPOb61Settings
    {
        #region public properties

        /// <summary>
        /// Gets or sets a value indicating whether the ob6x is active.
        /// </summary>
        bool IsOb6XActive { get; set; }

        /// <summary>
        /// Gets or sets the ob6x number.
        /// </summary>
        byte Ob6XNumber { get; set; }

        /// <summary>
        /// Gets or sets the cyclic factor.
        /// </summary>
        byte CyclicFactor { get; set; }

        /// <summary>
        /// Gets or sets the Ti/To mode.
        /// </summary>
        byte TiToModi { get; set; }

        /// <summary>
        /// Gets or sets the TimeTi.
        /// </summary>
        uint TimeTi { get; set; }

        /// <summary>
        /// Gets or sets the TimeTo.
        /// </summary>
        uint TimeTo { get; set; }

        /// <summary>
        /// Gets or sets the DelayTime.
        /// </summary>
        uint DelayTime { get; set; }

        /// <summary>
        /// Gets or sets the ObPriority.
        /// </summary>
        byte ObPriority { get; set; }

        /// <summary>
        /// Gets or sets the IoSystemNumber.
        /// </summary>
        byte IoSystemNumber { get; set; }

        /// <summary>
        /// Gets or sets the TpaNumber.
        /// </summary>
        byte TpaNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if the slice bus synchronizable.
        /// </summary>
        bool IsLocalSliceBusSynchronizable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether new local modules are set automatically.
        /// </summary>
        bool IsAutomaticSettingForNewLocalModules { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the settings are fixed.
        /// </summary>
        bool IsFixedSettings { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Reset all properties to the default.
        /// </summary>
        void InitDefaultProperties();

        /// <summary>
        /// Save all properties to the ItemData.
        /// </summary>
        /// <param name="itemData"></param>
        void Save(IVPItemDataObject itemData);

        /// <summary>
        /// Load all properties from the ItemData.
        /// </summary>
        /// <param name="itemData"></param>
        void Load(IVPItemDataObject itemData);

        #endregion
    }
}
