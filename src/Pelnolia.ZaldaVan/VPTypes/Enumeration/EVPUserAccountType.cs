/*
 * Account types on a short base: All = -1, so Security and Function take 0 and 1.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPUserAccountType : short
    {
        All = -1,

        Security,

        Function,
    }
}
