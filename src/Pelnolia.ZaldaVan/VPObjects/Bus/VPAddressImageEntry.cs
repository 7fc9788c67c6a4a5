using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPElements;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// One address range of the address image: the bytes StartAdress..EndAdress that a component,
    /// an element of a component or a fieldbus holds.
    /// </summary>
    [ComVisible(false)]
    public class VPAddressImageEntry : IVPAddressImageEntry
    {
        #region Constructors

        /// <summary>
        /// Creates an entry that is not yet placed in an image.
        /// </summary>
        /// <param name="component">The component that holds the addresses.</param>
        /// <param name="element">The element of the component that holds the addresses, or null.</param>
        /// <param name="fieldbus">The fieldbus over which the addresses are reached, or null.</param>
        /// <param name="byteSize">Number of bytes.</param>
        /// <param name="bitSize">Number of bits.</param>
        public VPAddressImageEntry(IVPComponent component, VPElement element, IVPFieldbusConfiguration fieldbus, uint byteSize, uint bitSize)
        {
            Component = component;
            Element = element;
            Fieldbus = fieldbus;
            ByteSize = byteSize;
            BitSize = bitSize;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Getter for the component.
        /// </summary>
        public IVPComponent Component { get; private set; }

        /// <summary>
        /// Getter for the Element.
        /// </summary>
        public VPElement Element { get; private set; }

        /// <summary>
        /// Getter for the Fieldbus.
        /// </summary>
        public IVPFieldbusConfiguration Fieldbus { get; private set; }

        /// <summary>
        /// Gets or sets the start address.
        /// </summary>
        public uint StartAdress { get; set; }

        /// <summary>
        /// Gets or sets the end address.
        /// </summary>
        public uint EndAdress { get; set; }

        /// <summary>
        /// Gets or sets the byte size.
        /// </summary>
        public uint ByteSize { get; set; }

        /// <summary>
        /// Gets or sets the bit size.
        /// </summary>
        public uint BitSize { get; set; }

        #endregion
    }
}
