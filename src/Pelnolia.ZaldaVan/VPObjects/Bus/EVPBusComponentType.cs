using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// Aufzählung der möglichen Komponenten auf dem V-Bus System.
    /// </summary>
    [ComVisible(false)]
    public enum EVPBusComponentType
    {
        /// <summary>
        /// V-Bus Digital input component.
        /// </summary>
        VBusDigitalInputComponent,

        /// <summary>
        /// V-bus Digital output component.
        /// </summary>
        VBusDigitalOutputComponent,

        /// <summary>
        /// V-Bus Analog Input Komponente.
        /// </summary>
        VBusAnalogInputComponent,

        /// <summary>
        /// V-Bus Analog Output Komponente.
        /// </summary>
        VBusAnalogOutputComponent,

        /// <summary>
        /// V-Bus Digital In-Out Komponente.
        /// </summary>
        VBusDigitalInOutComponent,

        /// <summary>
        /// V-Bus Analog In-Out Komponente.
        /// </summary>
        VBusAnalogInOutComponent,

        /// <summary>
        /// V-Bus In-Out Komponente - Mix aus analogen und digitalem In-Out.
        /// </summary>
        VBusInOutComponent,

        /// <summary>
        /// S-Bus In-Application module input-output component.
        /// </summary>
        VBusImComponent,

        /// <summary>
        /// S-Bus In-Application module combined input and output components.
        /// </summary>
        VBusImInOutComponent,

        /// <summary>
        /// S-Bus compact CPU component .       
        /// </summary>
        VBusCpuComponent,

        /// <summary>
        /// S-Bus compact CP component.
        /// </summary>
        VBusCpComponent,

        /// <summary>
        /// S-Bus Technologiemodul - Cp mit TPA.
        /// </summary>
        VBusFmComponent,

        /// <summary>
        /// Unknown component type.
        /// </summary>
        Unknown,

        /// <summary>
        /// EtherCAT drive option module without inputs.
        /// </summary>
        VBusEtherDrive,

        /// <summary>
        /// EtherCAT drive option module with inputs.
        /// </summary>
        VBusEtherDriveF
    }
}
