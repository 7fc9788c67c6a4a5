using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// Interface access to the bus component.
    /// </summary>
    [ComVisible(false)]
    public interface IVPBusComponent : IVPComponent, IVPItem, IVPGlobalEventCacheOwner, IVPExchangeable
    {
        /// <summary>
        /// Getter und Setter of the DiagnosticAddress.
        /// </summary>
        int DiagnosticAddress { get; set; }

        /// <summary>
        /// Gets the start address input.
        /// </summary>
        int InputStartAdress { get; }

        /// <summary>
        /// Gets the end address input.
        /// </summary>
        int InputEndAdress { get; }

        /// <summary>
        /// Gets the start address output.
        /// </summary>
        int OutputStartAdress { get; set; }

        /// <summary>
        /// Gets the end address output.
        /// </summary>
        int OutputEndAdress { get; }

        /// <summary>
        /// Input offset for VBLOCK cpu's.
        /// </summary>
        int VirtuellDprInputStartAddress { get; set; }

        /// <summary>
        /// Output offset for VBLOCK cpu's.
        /// </summary>
        int VirtuellDprOutputStartAddress { get; set; }

        /// <summary>
        /// Gets or sets the S7-configuration value for the input range..
        /// </summary>
        int VarClass { get; set; }

        /// <summary>
        /// V-Bus Property for S7 configuration., Bytegröße des Daten-Quittungsverkehrs beim Input des Knotens.
        /// </summary>
        int ByteSizeInput { get; set; }

        /// <summary>
        /// V-Bus Property for S7 configuration, Bitgröße des Daten-Quittungsverkehrs beim Input des Knotens.
        /// </summary>
        int BitSizeInput { get; set; }

        /// <summary>
        /// V-Bus Property for S7 configuration,  Bytegröße des Daten-Quittungsverkehrs beim Output des Knotens.
        /// </summary>
        int ByteSizeOutput { get; set; }

        /// <summary>
        /// V-Bus Property for S7 configuration, Bitgröße des Daten-Quittungsverkehrs beim Output des Knotens.
        /// </summary>
        int BitSizeOutput { get; set; }

        /// <summary>
        /// Gets or sets the bus component type.
        /// </summary>
        EVPBusComponentType BusComponentType { get; set; }

        /// <summary>
        /// Gets or sets the VPBusType.
        /// </summary>
        EVPBusType BusType { get; set; }

        /// <summary>
        /// Gets or sets the byte size channel.
        /// </summary>
        int ByteSizeChannel { get; set; }

        /// <summary>
        /// Gets or sets the bit size channel.
        /// </summary>
        int BitSizeChannel { get; set; }

        /// <summary>
        /// Gets or sets the channel count in component.
        /// </summary>
        int ChannelCount { get; set; }

        /// <summary>
        /// Gets or sets the channel count input.
        /// </summary>
        int ChannelCountInput { get; set; }

        /// <summary>
        /// Gets or sets the channel count Output.
        /// </summary>
        int ChannelCountOutput { get; set; }

        /// <summary>
        /// Gets a value indicating whether it is a virtuell component.
        /// </summary>
        bool IsVirtuellComponent { get; set; }

        /// <summary>
        /// Bool which indicates if the outplay tool can show alarming OB's for this component.
        /// </summary>
        bool SupportedAlarming { get; set; }

        /// <summary>
        /// Holds the corresponding error OB address, if the bus type supports a create (cpu dependetn).
        /// </summary>
        int AlarmingOb { get; set; }

        /// <summary>
        /// Type code for special VBus equipment
        /// </summary>
        int VBusTypeCode { get; set; }

        /// <summary>
        /// Size identifier for special VBus equipment
        /// </summary>
        int VBusSizeIdentifier { get; set; }

        /// <summary>
        ///  Type code for special VBus equipment to centren config (actually only for input!).
        /// </summary>
        int S7TypeCode { get; set; }

        /// <summary>
        /// Gibt an, ob diagnostische Adressen für den Bustypen unterstützt werden.
        /// </summary>
        bool IsDiagnosticAddress { get; set; }

        /// <summary>
        /// Gets or sets the TpaNumber if the component type supports a tpa.
        /// </summary>
        byte TpaNumber { get; set; }

        /// <summary>
        /// Gets a value indicating whether support tpa.
        /// </summary>
        bool SupportTpa { get; }
    }
}
