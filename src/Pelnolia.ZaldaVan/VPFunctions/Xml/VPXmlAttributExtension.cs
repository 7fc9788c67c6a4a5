/*
 * Extension methods that read an XML attribute as a typed value. A null attribute is treated as
 * absent and yields a default: false, the empty string, Guid.Empty, 0 or default(T). Parse
 * failures also give the default, except in GetEnum, which lets Enum.Parse throw.
 */
using System;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPException;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Pelnolia.ZaldaVan.VPFunctions.Xml
{
    // ReSharper disable once CheckNamespace
    [ComVisible(false)]
    public static class VPXmlAttributExtension
    {
        public static bool GetBool(this XAttribute attribut)
        {
            // The match against "True" is case-insensitive, so "true" and "TRUE" give true, while
            // "1" or "yes" give false.
            return null != attribut && Equals(attribut.Value.ToUpper(), bool.TrueString.ToUpper());
        }

        public static bool GetBool(this XAttribute attribut, bool defaultValue)
        {
            if (null == attribut)
            {
                return defaultValue;
            }

            return Equals(attribut.Value.ToUpper(), bool.TrueString.ToUpper());
        }

        public static string GetString(this XAttribute attribut)
        {
            // An empty value is treated like a missing attribute.
            if (null != attribut && !string.IsNullOrEmpty(attribut.Value))
            {
                return attribut.Value;
            }

            return string.Empty;
        }

        public static string GetString(this XAttribute attribut, string defaultValue)
        {
            if (null != attribut && !string.IsNullOrEmpty(attribut.Value))
            {
                return attribut.Value;
            }

            return defaultValue;
        }

        public static Guid GetGuid(this XAttribute attribut)
        {
            Guid retVal;

            if (null != attribut && Guid.TryParse(attribut.Value, out retVal))
            {
                return retVal;
            }

            return Guid.Empty;
        }

        public static long GetNumeric(this XAttribute attribut)
        {
            long retVal;

            if (null != attribut && long.TryParse(attribut.Value, out retVal))
            {
                return retVal;
            }

            return 0;
        }

        public static TType GetNumeric<TType>(this XAttribute attribut)
            where TType : struct
        {
            object retVal = default(TType);

            try
            {
                if (null != attribut && !string.IsNullOrEmpty(attribut.Value))
                {
                    // Convert.ChangeType parses with the current culture. On failure, the error is
                    // wrapped in a ZaldaVanException together with the attribute and flushed, and
                    // default(TType) is returned.
                    retVal = Convert.ChangeType(attribut.Value, typeof (TType));
                }
            }
            catch (Exception ex)
            {
                var exception = new ZaldaVanException(attribut, "::GetNumeric", ex);
                exception.Flush();
            }

            return (TType) retVal;
        }

        public static double GetReal(this XAttribute attribut)
        {
            double retVal;

            // The value is parsed with the invariant culture and thousands separators allowed, so
            // "1,234.5" gives 1234.5 regardless of machine settings.
            if (null != attribut && double.TryParse(attribut.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retVal))
            {
                return retVal;
            }

            return 0;
        }

        public static T GetEnum<T>(this XAttribute attribut)
            where T : struct, IConvertible
        {
            if (!typeof (T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            object retVal = default(T);

            if (null != attribut)
            {
                // Enum.Parse is case-sensitive here and throws for unknown names or an empty
                // value; only a missing attribute yields default(T).
                retVal = Enum.Parse(typeof (T), attribut.Value);
            }

            return (T) retVal;
        }
    }
}
