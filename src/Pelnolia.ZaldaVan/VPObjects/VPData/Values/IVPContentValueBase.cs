/*
 * Reports a stored value's EVPValueType and tests it against a System.TypeCode or against another
 * object's type.
 */
using static Pelnolia.ZaldaVan.VPManagement.VPDataConvertFunction;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData.Values
{
  [ComVisible(false)]
  public interface IVPContentValueBase
  {
    EVPValueType ValueType { get; }

    bool EqualsType(System.TypeCode target);

    bool EqualsPelnoliaType(object value);
  }
}
