/*
 * Converts strings to integers, booleans and doubles and back, and copes with untidy input: the
 * parsers trim whitespace, read only the leading run of valid digits, and usually return 0 or
 * false rather than throwing. AnyStringToInt chooses a radix from the prefix: 0x or #x means hex,
 * a leading 0 means octal, and anything else is decimal. StringToInt and HexStringToInt first try
 * the framework parser and fall back to digit-by-digit loops. The IsHex and IsDec checks return
 * the count of valid digits instead of a bool, so 0 means invalid and callers test for a value
 * greater than 0. Formatting and parsing of doubles is pinned to en-GB, so '.' is always the
 * decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    // ReSharper disable once CheckNamespace
    [ComVisible(false)]
    public class VPStringHelper
    {
        /// <summary>
        /// Add byte arrays without external references.
        /// </summary>
        /// <param name="arrays"></param>
        /// <returns>all combined byte arrays</returns>
        public static byte[] AddByteArray(params byte[][] arrays)
        {
            // A null outer array gives null, but null entries inside it are skipped, so
            // AddByteArray(new byte[]{1,2}, null, new byte[]{3}) yields {1,2,3}.
            if (arrays == null)
            {
                return null;
            }

            // The first pass sums the lengths of the non-null arrays, so the result is allocated
            // once at its final size; num is then reused as the write offset in the second pass.
            long num = 0;

            for (int i = 0; i < arrays.GetLength(0); i++)
            {
                if (arrays[i] != null)
                {
                    num += arrays[i].Length;
                }
            }

            byte[] buffer = new byte[num];
            num = 0;

            for (int j = 0; j < arrays.GetLength(0); j++)
            {
                if (arrays[j] != null)
                {
                    Array.Copy(arrays[j], 0, buffer, num, arrays[j].Length);
                    num += arrays[j].Length;
                }
            }

            return buffer;
        }

        public static bool StringToBool(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            // Input is trimmed and lowercased, so " TRUE " matches. Only "true", "1" and "0x1"
            // give true; every other text, including "yes" or "2", falls through to false.
            str = str.Trim();

            str = str.ToLower();

            if (str == "true")
            {
                return true;
            }
            if (str == "false")
            {
                return false;
            }
            if (str == "1")
            {
                return true;
            }
            if (str == "0")
            {
                return false;
            }

            if (str == "0x1")
            {
                return true;
            }
            if (str == "0x0")
            {
                return false;
            }

            return false;
        }

        public static int HexStringToInt(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }

            int num = 0;

            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-GB");

            // The HexNumber style accepts surrounding whitespace but no 0x prefix and no sign. It
            // maps eight-digit values onto the full int range, so "FFFFFFFF" gives -1.
            if (int.TryParse(str, NumberStyles.HexNumber, provider, out num))
            {
                try
                {
                    int val = int.Parse(str, NumberStyles.HexNumber);
                    return val;
                }
                catch
                {
                }
            }

            // Anything TryParse rejects, such as "1FZ" or "1F 2", is handed to
            // HexStringToIntSpecial. That method keeps the leading hex digits, giving 31 for both.
            return VPStringHelper.HexStringToIntSpecial(str);
        }

        /// <summary>
        /// 入力文字列からint型に変換
        /// </summary>
        /// <remarks>
        /// Skip invalid character without error
        /// </remarks>
        /// <param name="str">入力文字列</param>
        /// <returns>変換したint型文字列</returns>
        public static int HexStringToIntSpecial(string str)
        {
            int num1 = 0;
            int num2 = 0;
            
            str = str.Trim();

            for (int index1 = str.Length, index2 = 0; index2 < index1; ++index2)
            {
                // Digit values come from the character code: '0' is 48, 'A' minus 55 is 10 and 'a'
                // minus 87 is 10, so "2a" gives 2*16+10 = 42. The first non-hex character ends the
                // loop, and the value read so far is kept.
                if (str[index2] >= '0' && str[index2] <= '9')
                    num1 = Convert.ToInt32((int)str[index2] - 48);
                else if (str[index2] >= 'A' && str[index2] <= 'F')
                    num1 = Convert.ToInt32((int)str[index2] - 55);
                else if (str[index2] >= 'a' && str[index2] <= 'f')
                    num1 = Convert.ToInt32((int)str[index2] - 87);
                else
                    break;
                num2 = num2 * 16 + num1;
            }

            return num2;
        }

        public static string IntToHexString(object num)
        {
            // The X format needs an integral value: 255 gives "FF", while a double rejects X with
            // a FormatException.
            string hex = $"{num:X}";

            return hex;
        }

        /// <summary>
        /// is the argument a hex string.
        /// </summary>
        /// <param name="str">Text to check</param>
        /// <returns>is hex string</returns>
        public static int IsHexString(string str)
        {
            int num = 0;

            if (str == null)
            {
                return 0;
            }

            str = str.Trim();

            str = str.ToUpper();

            // The result is the number of characters checked. A fully valid string returns its
            // trimmed length ("1aF" gives 3), any invalid character resets the result to 0, and an
            // empty or blank string also gives 0.
            for (int i = str.Length, index = 0; index < i; ++index)
            {
                if ((str[index] < '0' || str[index] > '9') && (str[index] < 'A' || str[index] > 'F'))
                {
                    num = 0;
                    break;
                }
                num = index + 1;
            }

            return num;
        }

        /// <summary>
        /// is the argument a "0x" hex string.
        /// </summary>
        /// <param name="str">Text to check</param>
        /// <returns>is 0x hex string</returns>
        public static int IsHex0xString(string str)
        {
            int num = 0;

            if (str == null)
            {
                return 0;
            }

            str = str.Trim();

            str = str.ToUpper();

            // The input must be at least "0x" plus one digit. The prefix check is case-insensitive
            // after ToUpper, and the return counts only the digits after the prefix, so "0x1F"
            // gives 2.
            if (str.Length < 3)
            {
                return 0;
            }

            if (str[0] != '0')
            {
                return 0;
            }

            if (str[1] != 'X')
            {
                return 0;
            }

            str = str.Substring(2);

            for (int i = str.Length, index = 0; index < i; ++index)
            {
                if ((str[index] < '0' || str[index] > '9') && (str[index] < 'A' || str[index] > 'F'))
                {
                    num = 0;
                    break;
                }
                num = index + 1;
            }

            return num;
        }

        /// <summary>
        /// is the argument a signed decimal string.
        /// </summary>
        /// <param name="str">Text to check</param>
        /// <returns>is decimal string</returns>
        public static int IsDecString(string str)
        {
            int num = 0;
            
            // str must not be null, since it is trimmed without a check.
            str = str.Trim();
            
            for (int i = str.Length, index = 0; index < i; ++index)
            {
                // A '-' is accepted only at index 0, so "-12" gives 3, "1-2" gives 0 and a lone
                // "-" gives 1.
                if ((str[index] < '0' || str[index] > '9') && (index != 0 || str[0] != '-'))
                {
                    num = 0;
                    break;
                }
                num = index + 1;
            }

            return num;
        }

        /// <summary>
        /// is the argument an unsigned decimal string.
        /// </summary>
        /// <param name="str">Text to check</param>
        /// <returns>is unsigned decimal string</returns>
        public static int IsDecUString(string str)
        {
            int num = 0;

            str = str.Trim();

            for (int i = str.Length, index = 0; index < i; ++index)
            {
                // This is the same count as IsDecString, but any sign is invalid, so "-12" gives
                // 0.
                if (str[index] < '0' || str[index] > '9')
                {
                    num = 0;
                    break;
                }
                num = index + 1;
            }

            return num;
        }

        public static int OctStringToInt(string str)
        {
            int outIntValue = 0;
            int outValue = 0;

            str = str.Trim();

            // The loop condition stops at the first character outside '0'..'7', so "017" gives
            // 1*8+7 = 15 and "089" gives 0.
            for (int i = str.Length, index = 0; index < i && str[index] >= '0' && str[index] <= '7'; ++index)
            
            {
                outIntValue = Convert.ToInt32((int) str[index] - 48);
                outValue = outValue * 8 + outIntValue;
            }

            return outValue;
        }

        public static int AnyStringToInt(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }

            int num = 0;

            str = str.Trim();

            str = str.ToLower();

            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }

            // One leading underscore is dropped, so "_0x1f" is read as "0x1f"; an input that was
            // only "_" ends as 0.
            if (str[0] == '_')
            {
                str = str.Remove(0, 1);
            }

            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }

            int length = str.Length;

            // Prefixes are considered only for inputs of three or more characters. "0x1f" gives 31
            // and "010" is read as octal, giving 8. Two-character inputs such as "07" or "0x" go
            // to StringToInt and give 7 and 0.
            if (length > 2)
            {
                string substring = str.Substring(0, 2);

                if ((substring == "0x") && length > 2 || (substring == "#x") && length > 2)
                {
                    str = str.Substring(2);
                    num = VPStringHelper.HexStringToInt(str);
                }
                else if (str.Substring(0, 1) == "0")
                {
                    num = VPStringHelper.OctStringToInt(str);
                }
                else
                {
                    num = VPStringHelper.StringToInt(str);
                }
            }
            else
            {
                num = VPStringHelper.StringToInt(str);
            }

            return num;
        }

        public static int StringToInt(string str)
        {
            int result = 0;

            // int.TryParse uses the current culture and the Integer style, so " -42 " is accepted
            // here. Only input it rejects reaches the manual fallback below.
            if(int.TryParse(str, out result))
            {
                return result;
            }

            if (str == null)
            {
                return 0;
            }

            if (str == "")
            {
                return 0;
            }

            str = str.Trim();

            if (str.Length == 0)
            {
                return 0;
            }

            // "0x1F" is rejected by TryParse and parsed as hex here, giving 31.
            if (IsHex0xString(str) > 0)
            {
                str = str.Substring(2);
                return VPStringHelper.HexStringToInt(str);
            }

            int length = str.Length;

            bool flag = false;

            // A leading '-' is stripped and applied again after the digits are read, and length is
            // reduced to match the shorter string.
            if (str[0] == '-')
            {
                str = str.Remove(0, 1);
                --length;
                flag = true;
            }

            // Only the leading run of decimal digits counts: "12abc" gives 12, "-7kg" gives -7 and
            // "abc" gives 0.
            for (int i = 0; i < length; ++i)
            {
                int num2 = Convert.ToInt32((int)str[i] - 48);

                if ((num2 >= 0) && (num2 <= 9))
                {
                    result = ((result * 10) + num2);
                }
                else
                {
                    break;
                }
            }


            if (flag)
            {
                result = -result;
            }

            return result;
        }

        public static int GetStringValue(string str)
        {
            int returnValue = 0;

            // Strings with a 0x prefix go through AnyStringToInt, which reads them as hex.
            // Everything else, null included, goes to StringToInt, so a leading 0 is read as
            // decimal here ("010" gives 10), not octal.
            if (IsHex0xString(str) != 0)
            {
                returnValue = AnyStringToInt(str);
            }
            else
            {
                returnValue = StringToInt(str);
            }

            return returnValue;
        }

        public static string CastToString(double value, string format = null)
        {
            // en-GB fixes '.' as the decimal separator and ',' as the group separator whatever the
            // machine culture, so 1234.5 with "{0:N2}" gives "1,234.50". A given format must be a
            // composite format string with a {0} placeholder.
            var provider = CultureInfo.CreateSpecificCulture("en-GB");

            if (string.IsNullOrEmpty(format))
                return string.Format(provider, "{0}", value);
            else
                return string.Format(provider, format, value);
        }

        public static bool CastToDouble( string value, out double newValue)
        {
            var provider = CultureInfo.CreateSpecificCulture("en-GB");

            newValue = 0;

            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Every comma becomes a dot before parsing, so "3,5" gives 3.5. A grouped value such
            // as "1,234.5" turns into "1.234.5", which fails, so newValue stays 0 and false is
            // returned.
            value = value.Replace(',', '.');

            if (double.TryParse(value, NumberStyles.Number,provider, out newValue))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }
}
