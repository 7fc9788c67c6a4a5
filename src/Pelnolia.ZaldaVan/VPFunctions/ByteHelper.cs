using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    /// <summary>
    /// Sicht auf einen 32-Bit Wert als Bytes (Byte0 = niederwertigstes Byte), Integer und UShort.
    /// Die gemeinsame Instanz <see cref="Instance"/> ist nicht threadsicher.
    /// </summary>
    [ComVisible(false)]
    public class ByteHelper
    {
        #region Fields

        /// <summary>
        /// Gemeinsame Instanz
        /// </summary>
        public static readonly ByteHelper Instance = new ByteHelper();

        private uint _value;

        #endregion

        #region Properties

        /// <summary>
        /// Der Wert als 32-Bit Integer
        /// </summary>
        public int Integer0
        {
            get { return unchecked((int)_value); }
            set { _value = unchecked((uint)value); }
        }

        /// <summary>
        /// Die unteren 16 Bit des Wertes (Byte1 = High-Byte, Byte0 = Low-Byte)
        /// </summary>
        public ushort UShort0
        {
            get { return (ushort)(_value & 0xFFFF); }
        }

        /// <summary>
        /// Bits 0-7 des Wertes
        /// </summary>
        public byte Byte0
        {
            get { return GetByte(0); }
            set { SetByte(0, value); }
        }

        /// <summary>
        /// Bits 8-15 des Wertes
        /// </summary>
        public byte Byte1
        {
            get { return GetByte(1); }
            set { SetByte(1, value); }
        }

        /// <summary>
        /// Bits 16-23 des Wertes
        /// </summary>
        public byte Byte2
        {
            get { return GetByte(2); }
        }

        /// <summary>
        /// Bits 24-31 des Wertes
        /// </summary>
        public byte Byte3
        {
            get { return GetByte(3); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Setzt einen Int32 aus Bytes in Big-Endian Reihenfolge zusammen (b0 = höchstwertiges Byte)
        /// </summary>
        public int MakeInt32Rev(byte b0, byte b1, byte b2, byte b3)
        {
            return (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
        }

        /// <summary>
        /// Setzt einen UShort aus Bytes in Big-Endian Reihenfolge zusammen (b0 = High-Byte)
        /// </summary>
        public ushort MakeUShortRev(byte b0, byte b1)
        {
            return (ushort)((b0 << 8) | b1);
        }

        private byte GetByte(int index)
        {
            return (byte)(_value >> (index * 8));
        }

        private void SetByte(int index, byte value)
        {
            int shift = index * 8;
            _value = (_value & ~(0xFFu << shift)) | ((uint)value << shift);
        }

        #endregion
    }
}
