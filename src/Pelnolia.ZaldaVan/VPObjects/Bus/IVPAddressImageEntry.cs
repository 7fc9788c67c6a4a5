using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPElements;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// Interface access to the address image entry.
    /// </summary>
    [ComVisible(false)]
    public interface IVPAddressImageEntry
    {
        /// <summary>
        /// Getter for the component.
        /// </summary>
        IVPComponent Component { get; }

        /// <summary>
        /// Getter for the Element.
        /// </summary>
        VPElement Element { get; }

        /// <summary>
        /// Getter for the Fieldbus.
        /// </summary>
        IVPFieldbusConfiguration Fieldbus { get; }

        /// <summary>
        /// Gets or sets the start address.
        /// </summary>
        uint StartAdress { get; set; }

        /// <summary>
        /// Gets or sets the end address.
        /// </summary>
        uint EndAdress { get; set; }

        /// <summary>
        /// Gets or sets the byte size.
        /// </summary>
        uint ByteSize { get; set; }

        /// <summary>
        /// Gets or sets the bit size.
        /// </summary>
        uint BitSize { get; set; }
    }
}
