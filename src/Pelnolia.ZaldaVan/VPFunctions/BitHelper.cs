using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    /// <summary>
    /// Enthält Funktionalitäten zum manipulieren von Bits in Byte/Word-Werten
    /// </summary>
    [ComVisible(false)]
    public sealed class BitHelper
    {

        /// <summary>
        /// Überprüft ob das Bit an der angegebenen Stelle im Byte gesetzt ist
        /// </summary>
        /// <param name="b">Byte in dem das Bit gesucht werden soll</param>
        /// <param name="pos">Bit-Position</param>
        /// <returns>Gibt true zurück, wenn das Bit im byte auf 1 gesetzt ist, andernfalls false</returns>
        public static bool GetBit(byte b, int pos)
        {
            return (b & ((byte)(1 << pos))) != 0;
        }

        /// <summary>
        /// Extrahiert die angegebene Anzahl an Bits aus einem byte
        /// </summary>
        /// <param name="b">Byte aus dem die Bits gelesen werden sollen</param>
        /// <param name="offset">Startposition</param>
        /// <param name="count">Anzahl Bits</param>
        /// <returns>Extrahierte Bits (0-((2^<paramref name="count"/>)-1) in 32Bit)</returns>
        public static int GetBits(byte b, int offset, int count)
        {
            return (b >> offset) & (1 << count) - 1;
        }

        /// <summary>
        /// Prüft ob das Bit an der entsprechenden Stelle eines 16-Bit Wertes gesetzt ist
        /// </summary>
        /// <param name="word">16-Bit Wert der überprüft werden soll</param>
        /// <param name="pos">Bit-Position</param>
        /// <returns></returns>
        public static bool GetBit(ushort word, int pos)
        {
            return (word & (1 << pos)) > 0;
        }

        /// <summary>
        /// Setzt ein einzelnes Bit im Byte auf einen definierten Wert
        /// </summary>
        /// <param name="b">Byte das manipuliert werden soll</param>
        /// <param name="pos">Position des Bits</param>
        /// <param name="value">Wert des Bits</param>
        /// <returns></returns>
        public static byte SetBit(byte b, byte pos, bool value)
        {
            if (value)
                return (byte)(b | (byte)(1 << pos));
            return (byte)(b & ~((byte)(1 << pos)));
        }

        /// <summary>
        /// Setzt mehrere Bits im Kopierten Byte auf einen bestimmten wert
        /// </summary>
        /// <param name="newValue"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <param name="sourceValue"></param>
        /// <returns></returns>
        public static byte SetBits(byte newValue, byte offset, byte count, byte sourceValue)
        {
            int index = 0;

            for (int i = offset; i < offset + count; i++)
            {
                bool isSet = BitHelper.GetBit(newValue, index);
                sourceValue = BitHelper.SetBit(sourceValue, (byte)i, isSet);
                index++;
            }
            return sourceValue;
        }
    }
}
