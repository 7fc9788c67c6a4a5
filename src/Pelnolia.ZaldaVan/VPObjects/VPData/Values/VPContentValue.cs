/*
 * Wraps single typed values in content objects that carry an EVPValueType tag, and builds those
 * objects from loosely typed input. Callers normally go through
 * VPContentValueFactory.CreateContentValue, which either infers the tag with
 * VPDataConvertFunction.GetValueType or takes it as given. It then hands the value to the nested
 * creator, which swaps a null for a per-type default, converts the input and picks the concrete
 * class. Each concrete class exposes an untyped IVPContentValue.Value whose setter first checks
 * the incoming object with EqualsPelnoliaType and then converts it, silently ignoring values that
 * fail the check. GetValueAsType reads the value back in a small set of target types, and several
 * classes return the target's default for types they don't handle.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPData.Values
{
    using System;
    using System.Data.Linq;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Xml.Linq;
    using VPManagement;
    using VPTypes.BaseTypes;

    /// <summary>
    /// Shared base for the content classes; it stores the value together with its EVPValueType tag
    /// and supplies the type check and fallback conversion used by every subclass's untyped setter.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPContentValueBase<TType> : VPValueBase<TType>
    {
        /// <inheritdoc />
        public override TType Value { get; set; }

        /// <summary>
        ///   Gets the type of the value.
        /// </summary>
        /// <value>The type of the value.</value>
        public VPDataConvertFunction.EVPValueType ValueType { get; private set; }

        /// <summary>
        ///   Initializes a new instance of the <see cref="VPContentValueBase{TType}" /> class.
        /// </summary>
        /// <param name="value"> The value. </param>
        /// <param name="valueType"> Type of the value. </param>
        protected VPContentValueBase(TType value, VPDataConvertFunction.EVPValueType valueType) : base(value)
        {
            // Value is an overriding auto-property, so it is assigned here as well as being passed
            // to the base constructor; ValueType has a private setter and is fixed from this point
            // on.
            Initialize(value, valueType);
        }

        /// <summary>
        ///   Initializes the specified value.
        /// </summary>
        /// <param name="value"> The value. </param>
        /// <param name="valueType"> Type of the value. </param>
        private void Initialize(TType value, VPDataConvertFunction.EVPValueType valueType)
        {
            ValueType = valueType;
            Value = value;
        }

        /// <summary>
        ///   Equalses the type.
        /// </summary>
        /// <param name="target"> The target. </param>
        /// <returns> </returns>
        public override bool EqualsType(TypeCode target)
        {
            // Delegates entirely to the base's ValueTypeCode, comparing it with the requested
            // TypeCode.
            return ValueTypeCode.Equals(target);
        }

        /// <summary>
        /// Equals the type of the pelnolia.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <returns></returns>
        public bool EqualsPelnoliaType(object value)
        {
            // The incoming object is first converted with this instance's TryCast, and the
            // converted result is what gets classified, so a value the subclass can convert (such
            // as a numeric string for a numeric type) is classified as the target type.
            var type = VPDataConvertFunction.GetValueType(TryCast(value));

            bool result = (ValueType == type);
            // An exact tag match accepts the value at once; otherwise the switch below allows a
            // few tag pairs to stand in for each other.
            if (result)
            {
                return true;
            }

            switch (ValueType)
            {
                // INT8 and BYTE accept each other, so an instance tagged INT8 accepts a value
                // classified as BYTE and the reverse.
                case VPDataConvertFunction.EVPValueType.INT8:
                case VPDataConvertFunction.EVPValueType.BYTE:
                    result = (type == VPDataConvertFunction.EVPValueType.BYTE) || (type == VPDataConvertFunction.EVPValueType.INT8);
                    break;
                // UINT16 and WORD are treated as the same tag, matching how the factory stores
                // WORD requests as UINT16.
                case VPDataConvertFunction.EVPValueType.UINT16:
                case VPDataConvertFunction.EVPValueType.WORD:
                    result = (type == VPDataConvertFunction.EVPValueType.WORD) || (type == VPDataConvertFunction.EVPValueType.UINT16);
                    break;
                // UINT32 and DWORD are treated as the same tag, matching how the factory stores
                // DWORD requests as UINT32.
                case VPDataConvertFunction.EVPValueType.UINT32:
                case VPDataConvertFunction.EVPValueType.DWORD:
                    result = (type == VPDataConvertFunction.EVPValueType.DWORD) || (type == VPDataConvertFunction.EVPValueType.UINT32);
                    break;
                // DATETIME also accepts a value classified as STRING, so date text passes the
                // check and is parsed by the DateTime setter.
                case VPDataConvertFunction.EVPValueType.DATETIME:
                    result = (type == VPDataConvertFunction.EVPValueType.STRING) || (type == VPDataConvertFunction.EVPValueType.DATETIME);
                    break;
                default:
                    // For every other tag, the comparison uses the classification of the raw value
                    // rather than of the converted one.
                    result = Equals(ValueType, VPDataConvertFunction.GetValueType(value));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Fallback conversion for subclasses that do not override it: Convert.ChangeType to TType,
        /// with any exception swallowed.
        /// </summary>
        public override TType TryCast(object value)
        {
            try
            {
                return (TType)Convert.ChangeType(value, typeof(TType));
            }
            catch (Exception)
            {
            }

            // After a failed conversion, null yields default(TType) and anything else keeps the
            // current Value; for example, with TType int and input "abc", the FormatException is
            // swallowed and the existing Value is returned unchanged.
            return value == null ? default(TType) : Value;
        }

        /// <summary>
        /// Verifies the value.
        /// </summary>
        /// <returns></returns>
        public override TType VerifyValue()
        {
            // Performs no check and returns the stored value as is.
            return Value;
        }
    }

    /// <summary>
    /// Boolean content; the factory creates it for the BIT tag.
    /// </summary>
    [ComVisible(false)]
    public class VPContentValueBool : VPContentValueBase<bool>, IVPContentValue, IVPContentValueBase
    {
        public VPContentValueBool(bool value, VPDataConvertFunction.EVPValueType valueType) : base(value, valueType)
        {
        }

        /// <summary>
        /// Only an actual bool is converted; null and every other type, including the string
        /// "true", give false.
        /// </summary>
        public override bool TryCast(object value)
        {
            if (value != null && typeof(bool).IsInstanceOfType(value))
            {
                return (bool)value;
            }

            return false;
        }

        public IVPContentValue Clone()
        {
            return new VPContentValueBool(Value, ValueType);
        }

        object IVPContentValue.Value
        {
            get
            {
                return Value;
            }

            set
            {
                // A value that fails the type check is dropped without an error, and a value that
                // passes but is not a bool is also left unassigned.
                if (!EqualsPelnoliaType(value))
                {
                    return;
                }

                if (value is bool)
                {
                    Value = (bool)value;
                }
            }
        }

        /// <summary>
        /// Bool maps to itself, string gives "True" or "False", and the listed integer types get 1
        /// or 0; for example, true read as byte yields int 1, which the final ChangeType turns into
        /// byte 1.
        /// </summary>
        public TValue GetValueAsType<TValue>()
        {
            object ret = default(TValue);
            Type type = typeof(TValue);

            if (type == typeof(bool))
            {
                ret = Value;
            }
            else if (type == typeof(string))
            {
                ret = Value.ToString();
            }
            else if (type == typeof(byte))
            {
                ret = Value ? 1 : 0;
            }
            else if (type == typeof(short) || type == typeof(ushort))
            {
                ret = Value ? 1 : 0;
            }
            else if (type == typeof(int) || type == typeof(uint))
            {
                ret = Value ? 1 : 0;
            }

            // For a target not listed above, ret is still default(TValue), so for instance a
            // double request returns 0.0.
            return (TValue)Convert.ChangeType(ret, typeof(TValue));
        }
    }

    /// <summary>
    /// Date and time content; integer input is treated as a timestamp and passed through
    /// VPDataConvertFunction.GetLocalTime.
    /// </summary>
    [ComVisible(false)]
    public class VPContentValueDateTime : VPContentValueBase<DateTime>, IVPContentValue, IVPContentValueBase
    {
        public VPContentValueDateTime(DateTime value, VPDataConvertFunction.EVPValueType valueType) : base(value, valueType)
        {
        }
        /// <summary>
        /// Tries DateTime, then a boxed int as a timestamp, then parsing the value's string form;
        /// null or unparsable input falls through to the current local time rather than the stored
        /// Value.
        /// </summary>
        public override DateTime TryCast(object value)
        {
            if (value != null)
            {
                if (value is DateTime)
                {
                    return (DateTime)value;
                }
                if (value is int)
                {
                    return VPDataConvertFunction.GetLocalTime(Convert.ToInt64(value));
                }
                try
                {
                    DateTime result;
                    if (DateTime.TryParse(value.ToString(), out result))
                    {
                        return result;
                    }
                }
                catch (Exception)
                {
                }
            }
            return DateTime.Now;
        }

        public IVPContentValue Clone()
        {
            return new VPContentValueDateTime(Value, ValueType);
        }

        object IVPContentValue.Value
        {
            get
            {
                return Value;
            }

            set
            {
                if (!EqualsPelnoliaType(value))
                {
                    return;
                }

                // A DateTime or an int is stored directly; any input that is not a string then
                // returns, so only strings reach the parse below.
                if (value is DateTime)
                {
                    Value = (DateTime)value;
                }

                if (value is int)
                {
                    Value = VPDataConvertFunction.GetLocalTime(Convert.ToInt64(value));
                }

                if (!(value is string))
                {
                    return;
                }

                DateTime date;
                // If a string fails to parse, the current Value stays as it was.
                if (DateTime.TryParse(value.ToString(), out date))
                {
                    Value = date;
                }
            }
        }

        /// <summary>
        /// Supports DateTime, string, long and int targets; any other TValue gets its default.
        /// </summary>
        public TValue GetValueAsType<TValue>()
        {
            object ret = default(TValue);
            Type type = typeof(TValue);

            if (type == typeof(DateTime))
            {
                ret = Value;
            }
            else if (type == typeof(string))
            {
                // Formats the value with the current culture, so the text depends on the thread's
                // culture settings.
                ret = Value.ToString(CultureInfo.CurrentCulture);
            }
            else if (type == typeof(long))
            {
                // DateTime.ToBinary packs the ticks together with the DateTimeKind into one long,
                // so the long can be restored with DateTime.FromBinary.
                ret = Value.ToBinary();
            }
            else if (type == typeof(int))
            {
                // Converts to a UTC timestamp through VPDataConvertFunction and narrows the result
                // to int with an unchecked cast.
                ret = (int)VPDataConvertFunction.GetUtcTimeStamp(Value);
            }

            return (TValue)ret;
        }
    }

    /// <summary>
    /// Byte-array content; the Value may be null.
    /// </summary>
    [ComVisible(false)]
    public class VPContentValueBinary : VPContentValueBase<byte[]>, IVPContentValue, IVPContentValueBase
    {
        public VPContentValueBinary(byte[] value, VPDataConvertFunction.EVPValueType valueType) : base(value, valueType)
        {
        }
        /// <summary>
        /// Any array is cast to byte[]; null or a non-array gives null.
        /// </summary>
        public override byte[] TryCast(object value)
        {
            if (value != null)
            {
                if (value.GetType().IsArray)
                {
                    return (byte[])value;
                }
            }
            return null;
        }

        public IVPContentValue Clone()
        {
            // Cloning a null value gives an empty array rather than null, so a clone is never
            // null.
            if (Value == null)
            {
                return new VPContentValueBinary(new byte[0], ValueType);
            }

            // Array.Clone copies every byte, so the clone and the original do not share storage.
            return new VPContentValueBinary((byte[])Value.Clone(), ValueType);
        }

        object IVPContentValue.Value
        {
            get
            {
                return Value;
            }

            set
            {
                // Null clears the value before the type check runs, so a null assignment always
                // succeeds.
                if (value == null)
                {
                    Value = null;
                    return;
                }

                if (!EqualsPelnoliaType(value))
                {
                    return;
                }

                var type = value.GetType();
                // A byte[] is stored by reference, while a System.Data.Linq.Binary is copied out
                // with ToArray; other types that pass the check are not stored.
                if (type == typeof(byte[]))
                {
                    Value = (byte[])value;
                }
                else if (type == typeof(Binary))
                {
                    Value = ((Binary)value).ToArray();
                }
            }
        }

        /// <summary>
        /// Only a byte[] target returns the value; any other TValue returns its default.
        /// </summary>
        public TValue GetValueAsType<TValue>()
        {
            object ret = default(TValue);

            Type type = typeof(TValue);

            if (type == typeof(byte[]))
            {
                ret = Value;
            }

            return (TValue)ret;
        }
    }

    /// <summary>
    /// Text content; the factory also uses it for any tag it has no specific case for.
    /// </summary>
    [ComVisible(false)]
    public class VPContentValueString : VPContentValueBase<string>, IVPContentValue, IVPContentValueBase
    {
        public VPContentValueString(string value, VPDataConvertFunction.EVPValueType valueType) : base(value, valueType)
        {
        }
        /// <summary>
        /// Never returns null: null becomes the empty string and anything else becomes its ToString
        /// text.
        /// </summary>
        public override string TryCast(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.ToString();
        }

        public IVPContentValue Clone()
        {
            return new VPContentValueString(Value, ValueType);
        }

        object IVPContentValue.Value
        {
            get
            {
                return Value;
            }

            set
            {
                // Unlike the other setters, this one skips EqualsPelnoliaType, so any object is
                // accepted and stored as its string form, and null becomes the empty string.
                if (value == null)
                {
                    Value = string.Empty;
                    return;
                }
                Value = value.ToString();
            }
        }

        /// <summary>
        /// Only a string target returns the value; any other TValue returns its default.
        /// </summary>
        public TValue GetValueAsType<TValue>()
        {
            object ret = default(TValue);

            Type type = typeof(TValue);

            if (type == typeof(string))
            {
                ret = Value;
            }

            return (TValue)ret;
        }
    }

    /// <summary>
    /// Holds any numeric type; the factory creates it for sbyte, byte, short, ushort, int, uint,
    /// long, ulong, float and double.
    /// </summary>
    [ComVisible(false)]
    public class VPContentValueNumeric<TType> : VPContentValueBase<TType>, IVPContentValue, IVPContentValueBase
    {
        public VPContentValueNumeric(TType value, VPDataConvertFunction.EVPValueType valueType) : base(value, valueType)
        {
        }

        public IVPContentValue Clone()
        {
            return new VPContentValueNumeric<TType>(Value, ValueType);
        }

        /// <summary>
        /// Uses the base TryCast, so for example a tag INT32 instance given the string "42" stores
        /// 42 if the string passes the type check.
        /// </summary>
        object IVPContentValue.Value
        {
            get
            {
                return Value;
            }

            set
            {
                if (!EqualsPelnoliaType(value))
                {
                    return;
                }

                Value = TryCast(value);
            }
        }

        /// <summary>
        /// Enum targets are converted to the enum's underlying type, and the boxed result is then
        /// cast to the enum; for example, a double 2.0 read as an int-based enum becomes int 2 and
        /// then that enum member.
        /// </summary>
        public TValue GetValueAsType<TValue>()
        {
            Type type = typeof(TValue);

            if (typeof(TValue).IsEnum)
            {
                type = Enum.GetUnderlyingType(typeof(TValue));
            }

            // Convert.ChangeType rounds when it narrows a floating value to an integer type, so
            // 2.5 becomes 2 and 3.5 becomes 4, and it throws OverflowException when the value does
            // not fit.
            var convResult = Convert.ChangeType(Value, type);

            return (TValue)convResult;
        }
    }

    /// <summary>
    /// VPContentValueXML Class
    /// </summary>
    [ComVisible(false)]
    public class VPContentValueXml : VPContentValueBase<XElement>, IVPContentValue, IVPContentValueBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VPContentValueXml"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="valueType">Type of the value.</param>
        public VPContentValueXml(XElement value, VPDataConvertFunction.EVPValueType valueType) : base(value, valueType)
        {
        }
        /// <summary>
        /// Converts the value 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override XElement TryCast(object value)
        {
            // An XElement is returned as it is; any other non-null value is parsed from its
            // ToString text, and parse errors are swallowed.
            if (value != null)
            {
                if (typeof(XElement).IsInstanceOfType(value))
                {
                    return (XElement)value;
                }
                else
                {
                    try
                    {
                        var element = XElement.Parse(value.ToString(), LoadOptions.None);

                        return element;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Null input or text that fails to parse yields a null element.
            return null;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public IVPContentValue Clone()
        {
            // The new instance gets the same XElement reference, so changes to the element tree
            // show through both instances.
            return new VPContentValueXml(Value, ValueType);
        }

        object IVPContentValue.Value
        {
            get
            {
                return Value;
            }

            set
            {
                if (!EqualsPelnoliaType(value))
                {
                    return;
                }

                // If the value passes the type check but cannot be parsed as XML, TryCast returns
                // null and the stored element becomes null.
                Value = TryCast(value);
            }
        }

        /// <summary>
        /// XElement returns the element itself and string returns its serialized XML; other targets
        /// get their default.
        /// </summary>
        public TValue GetValueAsType<TValue>()
        {
            object ret = default(TValue);

            Type type = typeof(TValue);

            if (type == typeof(XElement))
            {
                ret = Value;
            }
            else if (type == typeof(string))
            {
                ret = Value.ToString();
            }

            return (TValue)ret;
        }
    }

    [ComVisible(false)]
    public class VPContentValueGuid : VPContentValueBase<Guid>, IVPContentValue, IVPContentValueBase
    {
        public VPContentValueGuid(Guid value, VPDataConvertFunction.EVPValueType valueType) : base(value, valueType)
        {
        }

        /// <summary>
        /// Tries a Guid, then parsing the string form; unparsable input keeps the current Value,
        /// while null gives Guid.Empty.
        /// </summary>
        public override Guid TryCast(object value)
        {
            if (value != null)
            {
                if (typeof(Guid).IsInstanceOfType(value))
                {
                    return (Guid)value;
                }

                Guid result;
                if (Guid.TryParse(value.ToString(), out result))
                {
                    return result;
                }
                return Value;
            }
            return Guid.Empty;
        }

        public IVPContentValue Clone()
        {
            return new VPContentValueGuid(Value, ValueType);
        }

        object IVPContentValue.Value
        {
            get
            {
                return Value;
            }

            set
            {
                if (!EqualsPelnoliaType(value))
                {
                    return;
                }

                Value = TryCast(value);
            }
        }

        /// <summary>
        /// String uses Guid's default hyphenated format, and byte[] gives the 16-byte ToByteArray
        /// layout; other targets get their default.
        /// </summary>
        public TValue GetValueAsType<TValue>()
        {
            object ret = default(TValue);

            Type type = typeof(TValue);

            if (type == typeof(Guid))
            {
                ret = Value;
            }
            else if (type == typeof(string))
            {
                ret = Value.ToString();
            }
            else if (type == typeof(byte[]))
            {
                ret = Value.ToByteArray();
            }

            return (TValue)ret;
        }
    }

    /// <summary>
    /// Entry point that turns a raw object and a type tag into the matching content class.
    /// </summary>
    [ComVisible(false)]
    public class VPContentValueFactory
    {
        internal class VPContentValueFactoryCreator
        {
            /// <summary>
            /// Each numeric case replaces a null with zero of that type and converts with the
            /// matching Convert method, which throws on text that is not a number or on values out
            /// of range.
            /// </summary>
            public virtual IVPContentValue Create(object value, VPDataConvertFunction.EVPValueType type)
            {
                var pelnoliaType = type;

                switch (pelnoliaType)
                {
                    // DWORD requests are stored with the UINT32 tag; WORD becomes UINT16 and UINT8
                    // becomes BYTE in the same way, so the stored tag can differ from the one
                    // passed in.
                    case VPDataConvertFunction.EVPValueType.UINT32:
                    case VPDataConvertFunction.EVPValueType.DWORD:
                        if (value == null)
                        {
                            value = (uint)0;
                        }
                        return new VPContentValueNumeric<uint>(Convert.ToUInt32(value), VPDataConvertFunction.EVPValueType.UINT32);

                    case VPDataConvertFunction.EVPValueType.FLOAT:
                        if (value == null)
                        {
                            value = (float)0;
                        }
                        return new VPContentValueNumeric<float>(Convert.ToSingle(value), type);

                    case VPDataConvertFunction.EVPValueType.DOUBLE:
                        if (value == null)
                        {
                            value = (double)0;
                        }
                        return new VPContentValueNumeric<double>(Convert.ToDouble(value), type);

                    // The value must be a bool or null, because a boxed value of any other type
                    // cannot be unboxed to bool.
                    case VPDataConvertFunction.EVPValueType.BIT:
                        if (value == null)
                        {
                            value = false;
                        }
                        return new VPContentValueBool((bool)value, type);

                    case VPDataConvertFunction.EVPValueType.INT8:
                        if (value == null)
                        {
                            value = (sbyte)0;
                        }
                        return new VPContentValueNumeric<sbyte>(Convert.ToSByte(value), type);

                    case VPDataConvertFunction.EVPValueType.UINT16:
                    case VPDataConvertFunction.EVPValueType.WORD:
                        if (value == null)
                        {
                            value = (ushort)0;
                        }
                        return new VPContentValueNumeric<ushort>(Convert.ToUInt16(value), VPDataConvertFunction.EVPValueType.UINT16);

                    case VPDataConvertFunction.EVPValueType.UINT64:
                        if (value == null)
                        {
                            value = (ulong)0;
                        }
                        return new VPContentValueNumeric<ulong>(Convert.ToUInt64(value), type);

                    case VPDataConvertFunction.EVPValueType.UINT8:
                    case VPDataConvertFunction.EVPValueType.BYTE:
                        if (value == null)
                        {
                            value = (byte)0;
                        }
                        return new VPContentValueNumeric<byte>(Convert.ToByte(value), VPDataConvertFunction.EVPValueType.BYTE);

                    case VPDataConvertFunction.EVPValueType.INT16:
                        if (value == null)
                        {
                            value = (short)0;
                        }
                        return new VPContentValueNumeric<short>(Convert.ToInt16(value), type);

                    case VPDataConvertFunction.EVPValueType.INT32:
                        if (value == null)
                        {
                            value = (int)0;
                        }
                        return new VPContentValueNumeric<int>(Convert.ToInt32(value), type);

                    case VPDataConvertFunction.EVPValueType.INT64:
                        if (value == null)
                        {
                            value = (long)0;
                        }
                        return new VPContentValueNumeric<long>(Convert.ToInt64(value), type);

                    // Null becomes the empty string; anything else becomes its ToString text.
                    case VPDataConvertFunction.EVPValueType.STRING:
                        return new VPContentValueString(value == null ? string.Empty : value.ToString(), type);

                    // Null becomes VPBaseDateTimestamps.TimeStampBase84, and a boxed int is passed
                    // through GetLocalTime as a timestamp.
                    case VPDataConvertFunction.EVPValueType.DATETIME:
                        if (value == null)
                        {
                            value = VPBaseDateTimestamps.TimeStampBase84;
                        }
                        if (!(value is DateTime))
                        {
                            if (value is int)
                            {
                                value = VPDataConvertFunction.GetLocalTime(Convert.ToInt64(value));
                            }
                            else
                            {
                                int dateTimeStamp;
                                DateTime parsedDate;
                                // Other input is first tried as integer text and used as a
                                // timestamp, then as date text, and finally falls back to
                                // TimeStampBase84; for example "1000" goes to GetLocalTime(1000).
                                value = int.TryParse(value.ToString(), out dateTimeStamp)
                                    ? VPDataConvertFunction.GetLocalTime(dateTimeStamp)
                                    : DateTime.TryParse(value.ToString(), out parsedDate)
                                        ? parsedDate
                                        : VPBaseDateTimestamps.TimeStampBase84;
                            }
                        }
                        return new VPContentValueDateTime((DateTime)value, type);

                    case VPDataConvertFunction.EVPValueType.BINARY:
                        {
                            // Binary values are copied out with ToArray, while byte arrays are
                            // kept by reference; null or any other type leaves the content value
                            // null.
                            byte[] binValueArray = null;
                            if (value != null)
                            {
                                if (value is Binary)
                                {
                                    binValueArray = ((Binary)value).ToArray();
                                }
                                else
                                {
                                    if (value.GetType().IsArray && value.GetType().GetElementType() == typeof(byte))
                                    {
                                        binValueArray = (byte[])value;
                                    }
                                }
                            }
                            return new VPContentValueBinary(binValueArray, type);
                        }

                    case VPDataConvertFunction.EVPValueType.XML:
                        // GetXmlContent never throws, because any failure gives a placeholder
                        // element.
                        return new VPContentValueXml(GetXmlContent(value), type);

                    case VPDataConvertFunction.EVPValueType.GUID:
                        // Null becomes Guid.Empty; any other value must already be a boxed Guid
                        // for the unboxing cast to succeed.
                        return new VPContentValueGuid(value == null ? Guid.Empty : (Guid)value, type);

                    default:
                        // Unlisted tags are stored as text, and the value must not be null here
                        // because ToString is called on it directly.
                        return new VPContentValueString(value.ToString(), type);
                }
            }

            /// <summary>
            /// A null value makes ToString throw inside the try, so null input also ends up as the
            /// placeholder element named "default", the same result as text that is not valid XML.
            /// </summary>
            private static XElement GetXmlContent(object value)
            {
                try
                {
                    return value is XElement
                        ? (XElement)value
                        : XElement.Parse(value.ToString());
                }
                catch (Exception)
                {
                    return new XElement("default");
                }
            }
        }

        /// <summary>
        /// A static instance that is shared and created when the type is first used; separately
        /// constructed factories each get their own creator.
        /// </summary>
        public static VPContentValueFactory Instance = new VPContentValueFactory();
        private readonly VPContentValueFactoryCreator _creator;

        public VPContentValueFactory()
        {
            _creator = new VPContentValueFactoryCreator();
        }

        /// <summary>
        /// Lets VPDataConvertFunction.GetValueType choose the tag from the value itself, then
        /// builds the content value through the same creator as the overload below.
        /// </summary>
        public IVPContentValue CreateContentValue(object value)
        {
            var type = VPDataConvertFunction.GetValueType(value);
            var val = _creator.Create(value, type);

            return val;
        }

        public IVPContentValue CreateContentValue(object value, VPDataConvertFunction.EVPValueType type)
        {
            return _creator.Create(value, type);
        }
    }
}
