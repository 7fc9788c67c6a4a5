using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Result of comparing an offline with an online value.
    /// </summary>
    [ComVisible(false)]
    public enum EVPCompareResult
    {
        NonCompare = 0,
        Equal = 1,
        LessThen = 2,
        GreaterThen = 3,
    }
}
