using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Base of a typed value: holds the value and its error state.
    /// </summary>
    /// <typeparam name="T">Type of the value</typeparam>
    [ComVisible(false)]
    public abstract class VPValueBase<T> : IVPValueBase
    {
        #region Fields

        private T _value;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance holding <paramref name="value"/>.
        /// </summary>
        protected VPValueBase(T value)
        {
            _value = value;
        }

        #endregion

        #region Properties

        #region ValueBaseRelated

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public virtual T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// The value as untyped object; a set value is converted through <see cref="TryCast"/>.
        /// </summary>
        object IVPValueBase.Value
        {
            get { return Value; }
            set { Value = TryCast(value); }
        }

        /// <summary>
        /// Gets the value as string (empty when there is no value).
        /// </summary>
        public string ValueAsString
        {
            get { return Value == null ? string.Empty : Value.ToString(); }
        }

        /// <summary>
        /// Gets the type code of <typeparamref name="T"/>.
        /// </summary>
        public TypeCode ValueTypeCode
        {
            get { return Type.GetTypeCode(typeof(T)); }
        }

        /// <summary>
        /// Gets or sets the sub type of the value.
        /// </summary>
        public EVPValueBaseSubTypes ValueSubTypeCode { get; set; }

        #endregion

        #region ErrorRelated

        /// <summary>
        /// Gets or sets the error code (a communication return code, 0 = no error).
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets whether the value carries an error code.
        /// </summary>
        public bool HasDataError
        {
            get { return ErrorCode != (int)EVPCommunicationReturnCodes.RCNoError; }
        }

        /// <summary>
        /// Gets the name of the error code, or an empty string without error.
        /// </summary>
        public string DataError
        {
            get { return HasDataError ? ((EVPCommunicationReturnCodes)ErrorCode).ToString() : string.Empty; }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Checks whether the value is of the type <paramref name="target"/>.
        /// </summary>
        public abstract bool EqualsType(TypeCode target);

        /// <summary>
        /// Converts <paramref name="value"/> to <typeparamref name="T"/>.
        /// </summary>
        public abstract T TryCast(object value);

        /// <summary>
        /// Returns the verified value.
        /// </summary>
        public abstract T VerifyValue();

        #endregion
    }
}
