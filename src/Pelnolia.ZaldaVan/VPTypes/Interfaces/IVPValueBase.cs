/*
 * Declares a COM-hidden contract for a value holder that exposes its value untyped, as text and by
 * type codes, plus a settable error code and read-only error state.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System;
    using System.Runtime.InteropServices;
    using VPTypes.Enumeration;

    [ComVisible(false)]
    public interface IVPValueBase
    {
        #region Properties

        #region ValueBaseRelated

        object Value { get; set; }

        string ValueAsString { get; }

        TypeCode ValueTypeCode { get; }
        EVPValueBaseSubTypes ValueSubTypeCode { get; set; }

        #endregion

        #region ErrorRelated
        int ErrorCode { get; set; }

        bool HasDataError { get; }

        string DataError { get; }

        #endregion

        #endregion

        /// <summary>
        /// Its argument is the same kind of code that ValueTypeCode reports.
        /// </summary>
        bool EqualsType(TypeCode target);
    }
}
