/*
 * Converts typed values between .NET objects, strings and the byte arrays held in
 * System.Data.Linq.Binary, using the EVPValueType code to pick the layout. ConvertToBinary and the
 * typed ConvertStringToBinary overload write numbers with BitConverter's bytes reversed, and
 * ConvertTo reverses them back. As a result, integers and floating values written by either come
 * back through ConvertTo under the same code, while dates come back as an int count of seconds.
 * Dates travel as whole seconds since a base instant held by VPBaseDateTimestamps, and text
 * travels as UTF-16. GetValueType picks the code for an object, and the MakeSql and
 * ConvertBinaryStringToByteArray methods turn bytes into "0x"-prefixed hex text and back. The
 * class holds no state.
 */
using System.Data.Linq;
using System.Linq;
using System;
using System.Text;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPData.Values;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Class defining conversion methods
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public static class VPDataConvertFunction
    {
        /// <summary>
        /// Enumeration of possible value types
        /// </summary>
        public enum EVPValueType : byte
        {
            /// <summary>
            /// PelnoliaUndefined is an alias of UNKNOWN. No conversion method has a case for it, so
            /// ConvertToBinary yields empty bytes and ConvertTo returns null.
            /// </summary>
            UNKNOWN = 0,
            /// <summary>
            /// The byte counts in these trailing comments match what ConvertToBinary and the typed
            /// ConvertStringToBinary write for each code; for example UINT32 and DWORD both produce
            /// four bytes.
            /// </summary>
            UINT32 = 1,   // 4 Bytes
            FLOAT = 2,   // 4 Bytes
            DOUBLE = 3,   // 8 Bytes
            STRING = 4,
            /// <summary>
            /// DATETIME is stored as a four-byte seconds count rather than a DateTime.
            /// ConvertToBinary writes GetUtcTimeStamp's uint, the typed ConvertStringToBinary
            /// parses the string as an int count, and ConvertTo hands back an int.
            /// </summary>
            DATETIME = 8,
            BINARY = 16,
            XML = 32,
            /// <summary>
            /// BIT is written as a single byte when it comes from an object, but as lowercased
            /// UTF-16 text when it comes from a string; ConvertTo accepts both forms.
            /// </summary>
            BIT = 64,
            UINT8 = 101,   // 1 Byte
            UINT16 = 102,   // 2 Bytes
            UINT64 = 104,  // 8 Bytes
            INT8 = 105,  	 // 1 Byte
            INT16 = 106,   // 2 Bytes
            INT32 = 107,  // 4 Bytes
            INT64 = 108,  // 8 Bytes
            BYTE = 128,   // 1 Byte
            WORD = 129,   // 2 Bytes
            DWORD = 130,  // 4 Bytes
            /// <summary>
            /// RES1 to RES5 carry no payload in ConvertToBinary, which writes empty bytes, and
            /// ConvertTo returns null for them. The typed ConvertStringToBinary stores their string
            /// as UTF-16 text.
            /// </summary>
            RES1 = 250,
            RES2 = 251,
            RES3 = 252,
            RES4 = 253,
            RES5 = 254,
            /// <summary>
            /// GetValueType returns GUID for Guid objects, yet like UNKNOWN it has no conversion
            /// case, so ConvertToBinary gives empty bytes and ConvertTo gives null.
            /// </summary>
            GUID = 255,
            /// <summary>
            /// The aliases below share numeric values with the codes above, so every switch treats
            /// them as those codes: a PelnoliaString value lands in the RES1 cases and text lands
            /// in the STRING cases.
            /// </summary>
            PelnoliaUndefined = UNKNOWN,
            PelnoliaString = RES1,     // not STRING: VPItemDataContent.SetData(IVPDataParameter) skips the value of this type
            PelnoliaBinary = BINARY,
            text = STRING,
        }

        /// <summary>
        /// Defines the instance of an UTC-timestamp for PELNOLIA IS
        /// </summary>
        public static uint GetUtcTimeStamp()
        {
            // Counts whole seconds from TimeStampBase84 to now in UTC. The cast to uint drops the
            // fraction, so 100.7 seconds becomes 100.
            return (uint)DateTime.UtcNow.Subtract(VPBaseDateTimestamps.TimeStampBase84).TotalSeconds;
        }

        /// <summary>
        /// Defines the instance of an UTC-timestamp for PELNOLIA IS 
        /// initialized using a local DateTime
        /// </summary>
        /// <param name="date">DateTime instance => e.g.: DateTime.UtcNow</param>
        public static uint GetUtcTimeStamp(DateTime date)
        {
            // Local and Unspecified values are both treated as local time and shifted to UTC,
            // while a Utc value is used unchanged. For example, an Unspecified 12:00 in a zone one
            // hour ahead of UTC becomes 11:00 UTC before the base is subtracted.
            if (date.Kind == DateTimeKind.Local || date.Kind == DateTimeKind.Unspecified)
                date = date.ToUniversalTime();
            // Truncates the same way as the parameterless overload; this is the value
            // ConvertToBinary stores for DATETIME.
            return (uint)date.Subtract(VPBaseDateTimestamps.TimeStampBase84).TotalSeconds;
        }

        /// <summary>
        /// Reads a PELNOLIA-Timestamp and gets the corresponding DateTime instance
        /// </summary>
        /// <param name="timestamp">unsigned timestamp</param>
        public static DateTime GetLocalTime(long timestamp)
        {
            // Reverses GetUtcTimeStamp, but starts from S7TimestampBase84Instance rather than
            // TimeStampBase84 and returns local time.
            DateTime result = VPBaseDateTimestamps.S7TimestampBase84Instance;
            // The finally block still converts when AddSeconds throws for a count beyond
            // DateTime's range, but the exception propagates, so no value is returned in that
            // case.
            try
            {
                result = result.AddSeconds(timestamp);
            }
            finally
            {
                result = result.ToLocalTime();
            }
            return result;
        }

        /// <summary>
        /// Converts an ANSI-String to a binary representation
        /// using ASCII methods of conversion.
        /// All bytes of the string will be converted as-is, and
        /// WILL NOT use the code page stated within the string
        /// </summary>
        public static Binary ConvertAnsiStringToBinary(string value)
        {
            // ASCIIEncoding replaces each character above 0x7F with a single '?' byte.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] result = encoding.GetBytes(value);
            // An empty string yields one zero byte instead of an empty Binary.
            return result.Length > 0 ? new Binary(result) : new Binary(new byte[] { 0 });
        }

        /// <summary>
        /// Converts a string to a binary representation
        /// Uses Unicode (2 bytes per character) conversion
        /// </summary>
        public static Binary ConvertStringToBinary(string value)
        {
            // UnicodeEncoding's default is little-endian UTF-16 without a byte order mark, so "AB"
            // becomes four bytes, low byte first for each character.
            UnicodeEncoding encoding = new UnicodeEncoding();
            byte[] result = encoding.GetBytes(value);
            // Follows the same rule as the ANSI variant, so empty input gives a single zero byte;
            // the typed overload instead returns an empty Binary for "".
            return result.Length > 0 ? new Binary(result) : new Binary(new byte[] { 0 });
        }

        /// <summary>
        /// Converts the value to a binary representation
        /// </summary>
        public static Binary ConvertToBinary(IVPContentValue value)
        {
            // The implicit byte[]-to-Binary conversion makes this an empty Binary, which is what
            // is returned when the value or its raw Value is null.
            Binary result = new byte[] { };
            byte[] binary = new byte[] { };
            if (value != null)
            {
                var rawValue = value.Value;
                if (rawValue != null)
                {
                    // Each numeric case fetches the value through GetValueAsType and writes
                    // BitConverter's bytes reversed. On a little-endian machine that puts the most
                    // significant byte first; for example, a ushort 0x1234 comes out as {0x12,
                    // 0x34}.
                    switch (value.ValueType)
                    {
                        // BIT, UINT8 and BYTE all store exactly one byte.
                        case EVPValueType.BIT:
                        case EVPValueType.UINT8:
                        case EVPValueType.BYTE:
                            {
                                var singleByte = value.GetValueAsType<byte>();
                                binary = new byte[] { singleByte };
                            }
                            break;

                        case EVPValueType.INT8:
                            {
                                sbyte singleByte = value.GetValueAsType<sbyte>();
                                // unchecked keeps the two's-complement bits, so -1 is stored as
                                // 0xFF; ConvertTo's INT8 case maps it back.
                                binary = new byte[] { unchecked((byte)singleByte) };
                            }
                            break;

                        case EVPValueType.UINT16:
                        case EVPValueType.WORD:
                            {
                                var twoByte = value.GetValueAsType<ushort>();
                                binary = BitConverter.GetBytes(twoByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.INT16:
                            {
                                var twoByte = value.GetValueAsType<short>();
                                binary = BitConverter.GetBytes(twoByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.DWORD:
                        case EVPValueType.UINT32:
                            {
                                var fourByte = value.GetValueAsType<uint>();
                                binary = BitConverter.GetBytes(fourByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.INT32:
                            {
                                var fourByte = value.GetValueAsType<int>();
                                binary = BitConverter.GetBytes(fourByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.INT64:
                            {
                                var eightByte = value.GetValueAsType<long>();
                                binary = BitConverter.GetBytes(eightByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.UINT64:
                            {
                                var eightByte = value.GetValueAsType<ulong>();
                                binary = BitConverter.GetBytes(eightByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.FLOAT:
                            {
                                var fourByte = value.GetValueAsType<float>();
                                binary = BitConverter.GetBytes(fourByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.DOUBLE:
                            {
                                var eightByte = value.GetValueAsType<double>();
                                binary = BitConverter.GetBytes(eightByte).Reverse().ToArray();
                            }
                            break;

                        case EVPValueType.DATETIME:
                            {
                                var date = value.GetValueAsType<DateTime>();
                                // The DateTime is reduced to a uint seconds count via
                                // GetUtcTimeStamp, so sub-second parts are lost. Its Kind decides
                                // whether it is shifted to UTC first.
                                uint timestamp = GetUtcTimeStamp(date);
                                binary = BitConverter.GetBytes(timestamp).Reverse().ToArray();
                            }
                            break;

                        // STRING and XML share UTF-16 encoding with no terminator. An empty string
                        // gives zero bytes here, not the single zero byte that
                        // ConvertStringToBinary(string) returns.
                        case EVPValueType.STRING:
                        case EVPValueType.XML:
                            {
                                UnicodeEncoding encoding = new UnicodeEncoding();
                                binary = encoding.GetBytes(value.GetValueAsType<string>());
                            }
                            break;

                        case EVPValueType.BINARY:
                            {
                                // The byte array from GetValueAsType goes into the Binary without
                                // any reversal.
                                binary = value.GetValueAsType<byte[]>();
                            }
                            break;

                        // The reserved codes, including PelnoliaString through its alias, produce
                        // an empty Binary, as do unlisted codes such as GUID and UNKNOWN.
                        case EVPValueType.RES1:
                        case EVPValueType.RES2:
                        case EVPValueType.RES3:
                        case EVPValueType.RES4:
                        case EVPValueType.RES5:
                            {
                                binary = new byte[] { };
                            }
                            break;

                        default: binary = new byte[] { }; break;
                    }
                    result = new Binary(binary);
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a string of type valueType to a binary 
        /// representation
        /// </summary>
        public static Binary ConvertStringToBinary(EVPValueType valueType, string value)
        {
            byte[] outBytes = null;
            // The string must not be null, since Length is read first. An empty string skips the
            // type switch and becomes an empty Binary whatever the type.
            if (value.Length > 0)
            {
                switch (valueType)
                {
                    // BIT keeps the text rather than a flag byte: "True" is lowercased to "true"
                    // and stored as eight UTF-16 bytes, which ConvertTo later reads back as true.
                    case EVPValueType.BIT:
                        {
                            UnicodeEncoding encoding = new UnicodeEncoding();
                            value = value.ToLower();
                            outBytes = encoding.GetBytes(value);
                        }
                        break;

                    case EVPValueType.UINT8:
                    case EVPValueType.BYTE:
                        {
                            // A failed parse, such as "300" or "abc", leaves the single byte at
                            // zero.
                            outBytes = new byte[1];
                            byte singleByte;
                            if (byte.TryParse(value, out singleByte))
                            {
                                // Going through char and taking byte 0 keeps the parsed value on a
                                // little-endian machine: "200" becomes char U+00C8, whose first
                                // byte is 0xC8.
                                outBytes[0] = BitConverter.GetBytes(Convert.ToChar(singleByte))[0];
                            }
                        }
                        break;

                    case EVPValueType.INT8:
                        {
                            outBytes = new byte[1];
                            sbyte singleSByte;
                            if (sbyte.TryParse(value, out singleSByte))
                            {
                                // The unchecked conversion of the sbyte to char sign-extends, so
                                // "-1" gives U+FFFF with first byte 0xFF, matching the
                                // two's-complement byte ConvertToBinary writes.
                                outBytes[0] = BitConverter.GetBytes(unchecked((char)singleSByte))[0];
                            }
                        }
                        break;

                    case EVPValueType.UINT16:
                    case EVPValueType.WORD:
                        {
                            ushort shortValue;
                            // Unparseable or out-of-range text yields zeros of the type's full
                            // width instead of failing. Otherwise the bytes are reversed as in
                            // ConvertToBinary, so "4660" gives {0x12, 0x34}.
                            if (!UInt16.TryParse(value, out shortValue))
                                outBytes = new byte[2] { 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(shortValue).Reverse().ToArray();

                        }
                        break;

                    case EVPValueType.INT16:
                        {
                            Int16 shortValue;
                            if (!Int16.TryParse(value, out shortValue))
                                outBytes = new byte[2] { 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(shortValue).Reverse().ToArray();
                        }
                        break;

                    case EVPValueType.UINT32:
                    case EVPValueType.DWORD:
                        {
                            UInt32 intValue;
                            if (!UInt32.TryParse(value, out intValue))
                                outBytes = new byte[4] { 0x0, 0x0, 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(intValue).Reverse().ToArray();
                        }
                        break;

                    case EVPValueType.INT32:
                        {
                            Int32 intValue;
                            if (!Int32.TryParse(value, out intValue))
                                outBytes = new byte[4] { 0x0, 0x0, 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(intValue).Reverse().ToArray();
                        }
                        break;

                    case EVPValueType.UINT64:
                        {
                            UInt64 longValue;
                            if (!UInt64.TryParse(value, out longValue))
                                outBytes = new byte[8] { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(longValue).Reverse().ToArray();
                        }
                        break;

                    case EVPValueType.INT64:
                        {
                            Int64 longValue;
                            if (!Int64.TryParse(value, out longValue))
                                outBytes = new byte[8] { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(longValue).Reverse().ToArray();
                        }
                        break;

                    case EVPValueType.FLOAT:
                        {
                            string localeTempered = value;
                            // Parsing uses fixed en-GB rules, so '.' is the decimal point and ','
                            // groups thousands whatever the machine's culture: "1,234.5" parses to
                            // 1234.5. Exponents are not among these NumberStyles, so "1e3" falls
                            // to the zero bytes.
                            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
                            float floatValue;
                            if (!float.TryParse(localeTempered, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowLeadingSign, cultureInfo, out floatValue))
                                outBytes = new byte[4] { 0x0, 0x0, 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(floatValue).Reverse().ToArray();
                        }
                        break;

                    case EVPValueType.DOUBLE:
                        {
                            string localeTempered = value;
                            double doubleValue;
                            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
                            // DOUBLE follows the same en-GB parsing as FLOAT but writes eight
                            // bytes.
                            if (!double.TryParse(localeTempered, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowLeadingSign, cultureInfo, out doubleValue))
                                outBytes = new byte[8] { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(doubleValue).Reverse().ToArray();
                        }
                        break;

                    case EVPValueType.DATETIME:
                        {
                            int timestamp;
                            // The text must already be a seconds count, since a formatted date
                            // string fails to parse and gives zeros. It is parsed as int, so
                            // negative counts are accepted and counts above int's range give
                            // zeros, unlike ConvertToBinary, which writes a uint.
                            if (!int.TryParse(value, out timestamp))
                                outBytes = new byte[] { 0x0, 0x0, 0x0, 0x0 };
                            else
                                outBytes = BitConverter.GetBytes(timestamp).Reverse().ToArray();
                        }
                        break;

                    // XML, STRING, BINARY and the reserved codes all store the raw UTF-16 text.
                    // For BINARY this means hex text such as "0x0A" is stored as its characters,
                    // not as the byte 0x0A.
                    case EVPValueType.XML:
                    case EVPValueType.STRING:
                    case EVPValueType.BINARY:
                    case EVPValueType.RES1:
                    case EVPValueType.RES2:
                    case EVPValueType.RES3:
                    case EVPValueType.RES4:
                    case EVPValueType.RES5:
                        {
                            UnicodeEncoding encoding = new UnicodeEncoding();
                            outBytes = encoding.GetBytes(value);
                        }
                        break;
                }
            }
            else
            {
                // Empty input encodes to a zero-length array, so the result is an empty Binary for
                // every type.
                UnicodeEncoding encoding = new UnicodeEncoding();
                outBytes = encoding.GetBytes(value);
            }
            return new Binary(outBytes);
        }

        /// <summary>
        /// Converts a byte array to an ANSI string
        /// </summary>
        public static string ConvertToAnsiString(byte[] value)
        {
            // Each byte above 0x7F decodes to '?'. The array must not be null.
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetString(value);
        }

        /// <summary>
        /// Converts a Binary Blob (byte[]) to a Unicode-String
        /// Uses Unicode (2 Bytes per character) for convertion
        /// </summary>
        public static string ConvertToString(byte[] value)
        {
            // Reads little-endian UTF-16, the encoding that ConvertStringToBinary(string) writes.
            UnicodeEncoding encoding = new UnicodeEncoding();
            return encoding.GetString(value);
        }

        /// <summary>
        /// Converts a binary array to a string representation, that holds its valueType.
        /// </summary>
        public static string ConvertToString(EVPValueType valueType, byte[] value)
        {
            string result = string.Empty;
            // Formatting relies on each boxed value's ToString, which uses the current culture for
            // FLOAT and DOUBLE. Codes for which ConvertTo returns null, such as the reserved ones,
            // yield string.Empty.
            object convOut = ConvertTo(valueType, value);
            if (convOut != null)
            {
                result = convOut.ToString();
            }
            return result;
        }

        /// <summary>
        /// Converts a binary array to a proper typed value object.
        /// </summary>
        public static object ConvertTo(EVPValueType valueType, byte[] value)
        {
            // Number cases reverse the bytes back into BitConverter's order before reading. A
            // zero-length array reads as zero, and a shorter-than-width array makes BitConverter
            // throw. A longer array is read from its last bytes: UINT16 {0x00, 0x12, 0x34}
            // reverses to {0x34, 0x12, 0x00} and gives 0x1234.
            switch (valueType)
            {
                case EVPValueType.BIT:
                    {
                        // ToArray copies the input, so clearing bytes below leaves the caller's
                        // array untouched. An empty array becomes one zero byte, which reads as
                        // false.
                        byte[] buffer = Enumerable.ToArray<byte>(value);
                        if (buffer.Length == 0)
                            buffer = new byte[1];
                        // A four-byte buffer whose first and third bytes are 0x30 has both
                        // cleared, so BitConverter.ToBoolean then sees a zero first byte and
                        // returns false.
                        if (buffer.Length == 4 && buffer[0] == 0x30 && buffer[2] == 0x30)
                        {
                            buffer[0] = 0x00;
                            buffer[2] = 0x00;
                        }
                        // Handles the text form from ConvertStringToBinary, where "false" and "0"
                        // give false. Otherwise only whether the first byte is non-zero decides
                        // the result, so the one-byte forms 0x00 and 0x01 from ConvertToBinary
                        // read as false and true.
                        string bitText = ConvertToString(buffer);
                        if (bitText == "false" || bitText == "0")
                            return false;
                        return BitConverter.ToBoolean(buffer, 0);
                    }

                case EVPValueType.UINT8:
                case EVPValueType.BYTE:
                    {
                        // A length other than one falls through to return null, and that includes
                        // an empty array.
                        if (value.Length == 1)
                            return value[0];
                    }
                    break;

                case EVPValueType.INT8:
                    {
                        if (value.Length == 1)
                        {
                            // Bytes above 127 map to negatives: 0xFF gives -(256 - 255) = -1 and
                            // 0x80 gives -128. A length other than one returns null.
                            sbyte result = (value[0] > 127 ? Convert.ToSByte(-(256 - value[0])) : Convert.ToSByte(value[0]));
                            return result;
                        }
                    }
                    break;

                case EVPValueType.UINT16:
                case EVPValueType.WORD:
                    {
                        var buffer = value.Reverse().ToArray();
                        if (buffer.Length == 0)
                            buffer = new byte[2];
                        return BitConverter.ToUInt16(buffer, 0);
                    }

                case EVPValueType.INT16:
                    {
                        var buffer = value.Reverse().ToArray();
                        if (buffer.Length == 0)
                            buffer = new byte[2];
                        return BitConverter.ToInt16(buffer, 0);
                    }

                case EVPValueType.UINT32:
                case EVPValueType.DWORD:
                    {
                        var buffer = value.Reverse().ToArray();
                        if (buffer.Length == 0)
                            buffer = new byte[4];
                        return BitConverter.ToUInt32(buffer, 0);

                    }

                case EVPValueType.INT32:
                    {
                        var buffer = value.Reverse().ToArray();
                        if (buffer.Length == 0)
                            buffer = new byte[4];
                        return BitConverter.ToInt32(buffer, 0);
                    }

                case EVPValueType.UINT64:
                    {
                        var buffer = value.Reverse().ToArray();
                        if (buffer.Length == 0)
                            buffer = new byte[8];
                        return BitConverter.ToUInt64(buffer, 0);
                    }

                case EVPValueType.INT64:
                    {
                        var buffer = value.Reverse().ToArray();
                        if (buffer.Length == 0)
                            buffer = new byte[8];
                        return BitConverter.ToInt64(buffer, 0);
                    }

                case EVPValueType.FLOAT:
                case EVPValueType.DOUBLE:
                    {
                        var buffer = value.Reverse().ToArray();
                        // A four-byte FLOAT reads as a float. Any other length, including eight
                        // bytes under FLOAT, is read as a double, and an empty array yields 0.0.
                        if (valueType == EVPValueType.FLOAT && buffer.Length == 4)
                            return BitConverter.ToSingle(buffer, 0);
                        if (buffer.Length == 0)
                            buffer = new byte[8];
                        return BitConverter.ToDouble(buffer, 0);
                    }

                case EVPValueType.DATETIME:
                    {
                        // Returns the stored seconds as an int, not a DateTime; GetLocalTime turns
                        // such a count into a DateTime.
                        var buffer = value.Reverse().ToArray();
                        if (buffer.Length == 0)
                            buffer = new byte[4];
                        return BitConverter.ToInt32(buffer, 0);
                    }

                case EVPValueType.XML:
                case EVPValueType.STRING:
                    {
                        UnicodeEncoding encoding = new UnicodeEncoding();
                        // Decodes little-endian UTF-16, matching the STRING and XML encoding used
                        // when writing.
                        return encoding.GetString(value);
                    }

                case EVPValueType.BINARY:
                    // The same array instance is returned, not a copy.
                    return value;

                // Reserved and unlisted codes return null, which ConvertToString turns into
                // string.Empty.
                case EVPValueType.RES1:
                case EVPValueType.RES2:
                case EVPValueType.RES3:
                case EVPValueType.RES4:
                case EVPValueType.RES5:
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Converts a hexadecimal string (optionally prefixed with 0x) into a byte array
        /// </summary>
        /// <param name="binaryString">hexadecimal string</param>
        public static byte[] ConvertBinaryStringToByteArray(string binaryString)
        {
            // Null or empty input gives an empty array rather than an exception.
            if (string.IsNullOrEmpty(binaryString))
                return new byte[] { };

            // Every "0x" in the string is removed, not just a prefix, so "0x0A0xFF" reads like
            // "0AFF".
            binaryString = binaryString.Replace("0x", "");
            // Integer division drops an odd trailing digit: for "ABC" the array has one byte, the
            // loop reads "AB", and the length check in the loop condition stops it before "C".
            byte[] result = new byte[binaryString.Length / 2];
            int resultPosition = 0;
            for (int strIdx = 0; strIdx < binaryString.Length && result.Length > (strIdx / 2); strIdx += 2)
            {
                string part = binaryString.Substring(strIdx, 2);
                // HexNumber accepts either letter case, and a non-hex pair makes byte.Parse throw.
                // For example, "0x0AFF" gives {0x0A, 0xFF}, the inverse of MakeSqlBinaryStream.
                result[resultPosition] = byte.Parse(part, System.Globalization.NumberStyles.HexNumber);
                resultPosition = resultPosition + 1;
            }
            return result;
        }

        /// <summary>
        /// Converts a binary stream into a binary string formatted 
        /// according to MS-SQL.
        /// </summary>
        public static string MakeSqlBinaryStream(Binary binary)
        {
            // Each byte becomes two uppercase hex digits after "0x", so {0x0A, 0xFF} gives
            // "0x0AFF". An empty Binary gives just "0x", unlike the byte[] overload.
            byte[] values = binary.ToArray();
            string str = Enumerable.Aggregate<byte, string>(values, "0x", (current, part) => current + string.Format("{0:X2}", part));
            return str;
        }

        /// <summary>
        /// Converts a binary stream into a binary string formatted 
        /// according to MS-SQL.
        /// </summary>
        public static string MakeSqlBinaryStream(byte[] stream)
        {
            // Null or empty input returns string.Empty rather than "0x".
            if (stream != null && stream.Length > 0)
            {
                // Both branches produce the same text. Above 1024 bytes a StringBuilder appends in
                // place, while Aggregate builds a new string for every byte, so its cost grows
                // with the square of the length.
                if (stream.Length > 1024)
                {
                    StringBuilder sb = new StringBuilder("0x");
                    foreach (byte bt in stream)
                    {
                        sb.AppendFormat("{0:X2}", bt);
                    }
                    return string.Format("{0}", sb.ToString());
                }
                else
                {
                    string str = stream.Aggregate<byte, string>("0x", (current, part) => current + string.Format("{0:X2}", part));
                    return string.Format("{0}", str);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts a byte-Array into a Binary Object
        /// </summary>
        public static Binary MakeSqlBinaryInstance(byte[] bytes)
        {
            return new Binary(bytes);
        }

        /// <summary>
        /// Determines the VPDataConvertFunction.VPValueType for 
        /// given object value
        /// </summary>
        public static EVPValueType GetValueType(object value)
        {
            // A null value falls through to STRING.
            if (value != null)
            {
                var type = value.GetType();
                // Arrays of any element type count as BINARY, and this check runs before the type
                // code is read.
                if (type.IsArray)
                    return EVPValueType.BINARY;

                if (type == typeof(XElement))
                    return EVPValueType.XML;

                // Guid must be tested here because its TypeCode is Object, which the switch maps
                // to BINARY.
                if (type == typeof(Guid))
                    return EVPValueType.GUID;

                // Enums report their underlying type's code, so an int-backed enum maps to INT32.
                // Char maps to UINT8, and unsigned 16- and 32-bit values map to WORD and DWORD
                // rather than UINT16 and UINT32.
                var objType = Type.GetTypeCode(type);
                switch (objType)
                {
                    case TypeCode.Object: return EVPValueType.BINARY;
                    case TypeCode.Boolean: return EVPValueType.BIT;
                    case TypeCode.SByte: return EVPValueType.INT8;
                    case TypeCode.Char: return EVPValueType.UINT8;
                    case TypeCode.Byte: return EVPValueType.BYTE;

                    case TypeCode.Int16: return EVPValueType.INT16;
                    case TypeCode.UInt16: return EVPValueType.WORD;

                    case TypeCode.Int32: return EVPValueType.INT32;
                    case TypeCode.UInt32: return EVPValueType.DWORD;

                    case TypeCode.Int64: return EVPValueType.INT64;
                    case TypeCode.UInt64: return EVPValueType.UINT64;

                    case TypeCode.Single: return EVPValueType.FLOAT;
                    case TypeCode.Double: return EVPValueType.DOUBLE;

                    case TypeCode.DateTime: return EVPValueType.DATETIME;
                    case TypeCode.String: return EVPValueType.STRING;
                }
            }
            // Type codes without a case, such as Decimal and DBNull, also end here as STRING.
            return EVPValueType.STRING;
        }
    }
}
