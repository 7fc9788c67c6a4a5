/*
 * Holds a byte buffer that is built by appending and later read at fixed offsets. Every Append
 * call goes through GeneralFunctions.AddByteArray, which builds a new array, so appends work even
 * while Bytes is still null; Insert methods overwrite bytes already present and never grow the
 * buffer. Multi-byte values are split through the shared ByteHelper.Instance: the plain variants
 * write its higher-numbered Byte properties first, the Rev variants Byte0 first. Read methods copy
 * the requested span, reverse it and hand it to BitConverter.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPFunctions;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    [ComVisible(false)]
    public class VPBinary
    {
        public byte[] Bytes { get; set; }

        /// <summary>
        /// Bytes is null until the first append, and Length reports 0 then.
        /// </summary>
        public int Length
        {
            get
            {
                if (Bytes == null) return 0;
                return Bytes.Length;
            }
        }

        #region INSERT / APPEND FUNCTIONS

        public void AppendZeroBytes(int count)
        {
            Bytes = GeneralFunctions.AddByteArray(Bytes, new byte[count]);
        }

        public void AppendByte(byte b)
        {
            Bytes = GeneralFunctions.AddByteArray(Bytes, new byte[] { b });
        }

        public void InsertByte(int position, byte b)
        {
            // A position beyond the end is ignored without error; Bytes must already be non-null.
            if (Bytes.Length < (position + 1)) return;

            Bytes[position] = b;
        }

        public void AppendTwoBytes(ushort value)
        {
            byte[] array = new byte[2];
            // The byte reads below rely on this assignment to the shared helper instance just
            // before them.
            ByteHelper.Instance.Integer0 = value;
            //first byte has to be inverted (K2-170610)
            array[0] = ByteHelper.Instance.Byte1;
            array[1] = ByteHelper.Instance.Byte0;

            // add new bytes
            Bytes = GeneralFunctions.AddByteArray(Bytes, array);
        }

        public void AppendTwoBytesRev(ushort value)
        {
            byte[] array = new byte[2];
            ByteHelper.Instance.Integer0 = value;
            array[0] = ByteHelper.Instance.Byte0;
            array[1] = ByteHelper.Instance.Byte1;
            // add new bytes
            Bytes = GeneralFunctions.AddByteArray(Bytes, array);
        }

        public void InsertTwoBytes(int position, int value)
        {
            // Two bytes must fit from position, otherwise nothing is written; of the int value,
            // only the helper's Byte1 and Byte0 are written.
            if (Bytes.Length < (position + 2)) return;

            ByteHelper.Instance.Integer0 = value;
            Bytes[position] = ByteHelper.Instance.Byte1;
            Bytes[position + 1] = ByteHelper.Instance.Byte0;
        }

        public void InsertTwoBytesRev(int position, int value)
        {
            if (Bytes.Length < (position + 2)) return;

            ByteHelper.Instance.Integer0 = value;
            Bytes[position] = ByteHelper.Instance.Byte0;
            Bytes[position + 1] = ByteHelper.Instance.Byte1;
        }

        public void AppendFourBytes(int value)
        {
            byte[] array = new byte[4];
            ByteHelper.Instance.Integer0 = value;
            //first byte has to be inverted
            array[0] = ByteHelper.Instance.Byte3;
            array[1] = ByteHelper.Instance.Byte2;
            array[2] = ByteHelper.Instance.Byte1;
            array[3] = ByteHelper.Instance.Byte0;

            // add new bytes
            Bytes = GeneralFunctions.AddByteArray(Bytes, array);
        }

        public void AppendFourBytesRev(int value)
        {
            byte[] array = new byte[4];
            ByteHelper.Instance.Integer0 = value;
            array[0] = ByteHelper.Instance.Byte0;
            array[1] = ByteHelper.Instance.Byte1;
            array[2] = ByteHelper.Instance.Byte2;
            array[3] = ByteHelper.Instance.Byte3;

            // add new bytes
            Bytes = GeneralFunctions.AddByteArray(Bytes, array);
        }

        public void AppendBytes(byte[] bytes)
        {
            Bytes = GeneralFunctions.AddByteArray(Bytes, bytes);
        }

        /// <summary>
        /// Only for initialize new area! (does not work with existing bytes)
        /// </summary>
        /// <param name="count"></param>
        /// <param name="value"></param>
        public void AppendBytes(int count, byte value)
        {
            // Builds count copies of value and appends them: (3, 0xFF) adds FF FF FF.
            byte[] bytes = new byte[count];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = value;
            }
            Bytes = GeneralFunctions.AddByteArray(Bytes, bytes);
        }

        public void InsertBytes(int position, byte[] bytes)
        {
            // Unlike the other Insert methods there is no length check, so running past the end
            // throws IndexOutOfRangeException after the earlier bytes are already written.
            foreach (byte byteItem in bytes)
            {
                Bytes[position++] = byteItem;
            }
        }

        #endregion INSERT / APPEND FUNCTIONS

        #region BYTE CONVERTER METHODS

        public short ReadInt16(int offset)
        {
            // The span is reversed before BitConverter, which reads in host order, so on a
            // little-endian host the first byte at offset is most significant: 01 02 reads as 258.
            return BitConverter.ToInt16(GetReversedBytesFromArray(2, offset), 0);
        }

        public int ReadInt32(int offset)
        {
            return BitConverter.ToInt32(GetReversedBytesFromArray(4, offset), 0);
        }

        public ushort ReadUInt16(int offset)
        {
            return BitConverter.ToUInt16(GetReversedBytesFromArray(2, offset), 0);
        }

        public uint ReadUInt32(int offset)
        {
            return BitConverter.ToUInt32(GetReversedBytesFromArray(4, offset), 0);
        }

        public byte ReadByte(int offset)
        {
            return Bytes[offset];
        }

        public sbyte ReadSByte(int offset)
        {
            return (sbyte)Bytes[offset];
        }

        public byte[] GetPartialBlock(int startOffset, int length)
        {
            byte[] rvPart = new byte[length];
            // Array.Copy throws when startOffset plus length runs past the end of Bytes.
            Array.Copy(Bytes, startOffset, rvPart, 0, length);
            return rvPart;
        }

        private byte[] GetReversedBytesFromArray(int count, int offset)
        {
            byte[] array = new byte[count];
            // Copying first keeps the reversal from touching Bytes itself.
            Array.Copy(Bytes, offset, array, 0, count);
            Array.Reverse(array);
            return array;
        }

        #endregion BYTE CONVERTER METHODS
    }
}
