namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPObjects.VPComponents;

    /// <summary>
    /// Plain settings holder. InputMapping and OutputMapping are not created here; they stay null
    /// until a caller assigns them.
    /// </summary>
    [ComVisible(false)]
    public class VPElemS7MotionControlMapping : IVPElemS7MotionControlMapping
    {
        /// <summary>
        /// Gets or sets the ethercat master bus type.
        /// </summary>
        /// <value>
        /// <see cref="EVPMotionBusType"/>
        /// </value>
        public EVPMotionBusType BusType { get; set; }

        /// <summary>
        /// Gets or sets the motion control mapping type.
        /// </summary>
        /// <value>
        /// <see cref="EVPMotionMappingType"/>
        /// </value>
        public EVPMotionMappingType MotionMappingType { get; set; }

        /// <summary>
        /// Gets or sets the define motion profile version.
        /// </summary>
        /// <value>
        /// Motion profile version.
        /// </value>
        public uint ProfileVersion { get; set; }

        /// <summary>
        /// Gets or sets the define motion cycle time.
        /// </summary>
        /// <value>
        /// Motion cycle time.
        /// </value>
        public uint CycleTime { get; set; }

        /// <summary>
        /// Gets or sets the bus input mapping table.
        /// </summary>
        /// <value>
        /// Input mapping table. Collection of VPElemS7MotionControlMappingEntry.
        /// </value>
        public Collection<IVPElemS7MotionControlMappingEntry> InputMapping { get; set; }

        /// <summary>
        /// Gets or sets the bus output mapping table.
        /// </summary>
        /// <value>
        /// Output mapping table. Collection of VPElemS7MotionControlMappingEntry.
        /// </value>
        public Collection<IVPElemS7MotionControlMappingEntry> OutputMapping { get; set; }

        /// <summary>
        /// Gets or sets the circular telegram slave address offset.
        /// </summary>
        /// <value>
        /// Address offset.
        /// </value>
        /// <remarks>
        /// This parameter is important to configure 1- or 2-dimensional dynamic data drivers.
        /// </remarks>
        public uint SlaveAddress { get; set; }

        /// <summary>
        /// Gets or sets the emulated slave address for process data.
        /// </summary>
        /// <value>
        /// Emulated slave address in upper 16-bit and related process data in lower 16-bit. Normally <c>0x00000000</c>.
        /// </value>
        public uint LowerSlaveDataAddress { get; set; }
    }
}
