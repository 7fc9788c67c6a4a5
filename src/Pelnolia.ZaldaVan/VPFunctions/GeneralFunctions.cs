/*
 * Static helpers for raw byte and char arrays: joining byte arrays while skipping null parts,
 * testing two arrays for identical contents, parsing a separator-delimited string into bytes, and
 * printing integers as fixed-width binary text with the most significant bit on the left. The
 * methods share no state, and CompareByteArrays is CompareByteArraysWithExceptions with an empty
 * exception list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Pelnolia.ZaldaVan.VPObjects;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    [ComVisible(false)]
    public static class GeneralFunctions
    {
        public static byte[] AddByteArray(params byte[][] arrays)
        {
            // A null argument list yields null, whereas null entries inside the list are simply
            // skipped.
            if (arrays == null) return null;

            // The first pass only sums lengths so the result is allocated once; the second pass
            // copies each part in order, so {1,2}, null, {3} gives {1,2,3}.
            Int64 sizeCnt = 0;

            //determine length
            for (int i = 0; i < arrays.GetLength(0); i++)
            {
                if (arrays[i] != null)
                {
                    sizeCnt += arrays[i].Length;
                }
            }

            byte[] rv = new byte[sizeCnt];
            Int64 offset = 0;

            for (int i = 0; i < arrays.GetLength(0); i++)
            {
                if (arrays[i] != null)
                {
                    Array.Copy(arrays[i], 0, rv, offset, arrays[i].Length);
                    offset += arrays[i].Length;
                }
            }

            return rv;
        }

        public static int CompareByteArrays(byte[] array1, byte[] array2)
        {
            return CompareByteArraysWithExceptions(array1, array2, new List<int>());
        }

        /// <summary>
        /// Returns 0 for a match and -1 for everything else, including any null, so the value
        /// carries no ordering. Indexes in exceptionIndexes are not compared: {1,2,3} against
        /// {1,9,3} with [1] gives 0.
        /// </summary>
        public static int CompareByteArraysWithExceptions(byte[] array1, byte[] array2, List<int> exceptionIndexes)
        {
            if (array1 == null) return -1;
            if (array2 == null) return -1;
            if (array1.Length != array2.Length) return -1;

            for (int i = 0; i < array1.GetLength(0); i++)
            {
                if (exceptionIndexes.Contains(i) == false)
                {
                    if (array1[i] != array2[i]) return -1;
                }
            }
            return 0;
        }

        public static int CompareCharArrays(char[] array1, char[] array2)
        {
            // Unlike the byte version, null arrays throw here instead of returning -1.
            if (array1 == null) throw new ArgumentNullException("array1");
            if (array2 == null) throw new ArgumentNullException("array2");
            if (array1.Length != array2.Length) return -1;

            for (int i = 0; i < array1.GetLength(0); i++)
            {
                if (array1[i] != array2[i]) return -1;
            }
            return 0;
        }

        public static byte[] SplitStringToByteArray(string text, char c)
        {
            if (text == null) throw new ArgumentNullException("text");

            // Passing occurrences + 1 as the limit lets every separator split. Pieces that fail
            // byte.TryParse, such as empty, non-numeric or above 255, stay 0: "10,x,300" with ','
            // gives {10,0,0}.
            var occuranceCount = text.Count(item => item == c);
            var strSplit = text.Split(new char[] { c }, occuranceCount + 1);
            var retVal = new byte[strSplit.Count()];

            for (Int32 i = 0; i < strSplit.Count(); i++)
            {
                byte value;
                if (byte.TryParse(strSplit[i], out value))
                    retVal[i] = value;
            }
            return retVal;
        }

        public static string GetBinaryOfByte(byte zahl)
        {
            StringBuilder binary = new StringBuilder(9);
            binary.Insert(0, "00000000");
            // Position i receives bit 7 - i, so 5 prints as "00000101".
            for (int i = 7; i >= 0; i--)
            {
                if ((zahl & (0x01 << (7 - i))) > 0)
                    binary[i] = '1';
            }
            return binary.ToString();
        }

        public static string GetBinaryOfUInt16(ushort zahl)
        {
            StringBuilder binary = new StringBuilder(17);
            binary.Insert(0, "0000000000000000");
            for (int i = 15; i >= 0; i--)
            {
                if ((zahl & (0x01 << (15 - i))) > 0)
                    binary[i] = '1';
            }
            // A space goes between the high and low eight bits: 0x0102 prints as "00000001
            // 00000010".
            binary.Insert(8, " ");
            return binary.ToString();
        }

        public static string GetBinaryOfUInt32(uint zahl)
        {
            StringBuilder binary = new StringBuilder(35);
            binary.Insert(0, "00000000000000000000000000000000");
            for (int i = 31; i >= 0; i--)
            {
                if ((zahl & (0x01 << (31 - i))) > 0)
                    binary[i] = '1';
            }
            // Each insert index counts the spaces added before it, so 8, 17 and 26 leave four
            // groups of eight digits.
            binary.Insert(8, " ");
            binary.Insert(17, " ");
            binary.Insert(26, " ");
            return binary.ToString();
        }

    }
}
